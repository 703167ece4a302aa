/*
 * Drives a scene that lists purchasable items read from XML, showing either a buy button or a go
 * button for each one depending on saved love points and owned items. Start loads the list once,
 * refreshes the buttons and then plays the intro animations. While the scene is enabled, the buy
 * popup triggers the same refresh through an event. Click handlers read an item index from the
 * button's name and share a half-second lock against repeated taps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Split;

using UnityEngine.UI;

public class Scene_Sum : Scene_Base {

    private static Scene_Sum _instance;

    /// <summary>
    /// Returns the Scene_Sum already in the hierarchy if there is one. Otherwise it attaches a new
    /// Scene_Sum to a GameObject named after the type, creating that object when none is found.
    /// </summary>
    public static Scene_Sum Instance_Scene_Sum {
        get {
            if( _instance == null ) {
                _instance = (Scene_Sum) FindObjectOfType( typeof(Scene_Sum) );
                if( _instance == null ) {
                    string _classString = typeof(Scene_Sum).ToString();
                    var _gameObject = GameObject.Find( _classString );
                    if( _gameObject == null ) {
                        _gameObject = new GameObject();
                        _gameObject.name = _classString;
                    }
                    _instance = _gameObject.AddComponent<Scene_Sum>();
                }
            }
            return _instance;
        }
    }

    public GameObject Object_TalkBox;
    public TextFx.TextFxNGUI Label_Tip_Ment;

    public GameObject[] mBtn_Sum_Buy;
    public GameObject[] mBtn_Sum_Go;

    public UILabel[] Label_Price;

    List<xmlItemData> mListSum;

    string mItem_Type = string.Empty;

    int mItem_Index = 0;

    private string BTN_NONE = "btn_look";
    private string BTN_SELECT = "btn_look_sel";

    private bool isActionSelectItem = false;
    private bool isActionEnableItem = false;

    private float move_y_up = 162.35f;
    private float move_y_down = 0f;
    
    private bool isActionBtn = false;
  

	void OnEnable()
    {
		try
		{
			Instance.showTopbar(true, string.Empty);
		}
		catch (UnityEngine.UnityException)
		{
			Debug.Log("Scene_Robby error ");
		}

        // This is unsubscribed in OnDisable, so the popup stops refreshing this scene once it is
        // disabled.
        Popup_Buy_Sum.Action_Item_Refrash += Action_Item_Refrash;
    }

	void OnDisable()
    {
        Popup_Buy_Sum.Action_Item_Refrash -= Action_Item_Refrash;
    }
    
    void OnGUI()
    {

    }

    // Use this for initialization
    IEnumerator Start ()
    {

        isActionSelectItem = true;

        if (mListSum == null)
        {
            mListSum = new List<xmlItemData>();
            mListSum = XmlParser.Read<xmlItemData>("Data/Xml/Sum_Quter/Item_Sum_Quter", false, false);
        }

        Action_Item_Refrash();
        yield return new WaitForSeconds(0.3f);

        Animation anim = Object_TalkBox.GetComponent<Animation>();
        anim.Play("DateTalkBoxAnim");
        yield return new WaitForSeconds(1.0f);

        Label_Tip_Ment.AnimationManager.PlayAnimation(0, 0);

        // This is called by name after 0.5 s; the flag was set to true at the top of Start.
        Invoke("isActionSelectItem_", 0.5f);
    }

    // Update is called once per frame
    void Update ()
    {

    }

    void Action_Item_Refrash()
    {
        for (int i = 0; i < mListSum.Count; i++)
        {
            // Label_Price, both button arrays and LOVE_MAX_POINT are indexed by list position, so
            // each needs at least as many entries as the list.
            Label_Price[i].text = mListSum[i].look_price + "";

            // Reaching the maximum shows the go button whether or not the item is owned. For
            // example, 30 choice points plus 70 common points against a maximum of 100 gives go.
            if (UserInfoManager.instance().getSaveLovePoint_Choice(i) + UserInfoManager.instance().getSaveLovePoint_DateCommon(i) >= Integers.LOVE_MAX_POINT[i])
            {
                    mBtn_Sum_Buy[i].SetActive( false );
                    mBtn_Sum_Go[i].SetActive( true );
                    continue;
            }

            if (UserInfoManager.instance().getSaveItem(mListSum[i].look_id))
            {
                mBtn_Sum_Buy[i].SetActive(false);
                mBtn_Sum_Go[i].SetActive(true);
            }
            else
            {
                mBtn_Sum_Buy[i].SetActive(true);
                mBtn_Sum_Go[i].SetActive(false);
            }
        }
    }

    public void onClickBuyItem( GameObject button )
    {
        if (isActionBtn) return;
        isActionBtn = true;

        // Everything after the first nine characters of the button name must parse as an integer,
        // which becomes the item index.
        int _index = int.Parse(button.name.Substring(9));

        // isActionBtn_ clears the lock after half a second, so taps in between are ignored.
        Invoke("isActionBtn_", 0.5f);
        Ray_Singleton<PopupManager>.Instance.openPopup_Sum_Buy(mListSum, _index );
    }

    public void onClickDate( GameObject button )
    {
        if( isActionBtn ) return;
        isActionBtn = true;


        // Here the index starts after the first eight characters of the name.
        int _index = int.Parse( button.name.Substring( 8 ) );

        Ray_Singleton<PopupManager>.Instance.openPopup_Sum_Select( _index );

        Invoke( "isActionBtn_", 0.5f );
    }

    public void onClickGiveup()
    {
        if (isActionBtn) return;
        isActionBtn = true;

        Invoke("isActionBtn_", 0.5f);
        Ray_Singleton<PopupManager>.Instance.openPopup_Date_Giveup();
    }

    private void isActionBtn_()
    {
        isActionBtn = false;
    }

    public EventDelegate eventDelegateTemplate(GameObject objectParam, string eventName)
	{
		// This targets a Scene_Room_Girl component on this same GameObject, not this scene. It
		// fills the first parameter slot with objectParam, typed as GameObject.
		EventDelegate sendDelegate = new EventDelegate(this.gameObject.GetComponent<Scene_Room_Girl>(), eventName);
		EventDelegate.Parameter sendParam = new EventDelegate.Parameter();
		sendParam.obj = objectParam;
		sendParam.expectedType = typeof(GameObject);
		
		sendDelegate.parameters [0] = sendParam;

		return sendDelegate;
	}


   
}
