/*
 * Shows the priced date items read from an XML file and opens purchase or date popups when their
 * buttons are pressed. Start loads the item list, sets each item's buy or go button from the
 * user's saved items, then plays the talk box and tip text animations in a timed sequence.
 * OnEnable subscribes the same refresh to the buy popup's event so the buttons update after a
 * purchase, and OnDisable removes it. All click handlers share one flag that ignores further
 * clicks for half a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TouchScript;
using TouchScript.Gestures;
using TextFx;

public class Scene_Date : Scene_Base {
	
	public GameObject Object_TalkBox;					///< 톡박스
	public TextFxNGUI Label_Tip_Ment;					///< 텍스트
	
	public GameObject[] mBtn_Date_Buy;					///< 구매버튼
	public GameObject[] mBtn_Date_Go;
	
	public UILabel[] Label_Price;						///< 가격
	
	
	public List<xmlItemData> mListDate;
	
	bool isActionSelectItem;
	bool isActionBtn;
	
	/// <summary>
	/// Cached instance behind Instance_SceneRobby; once set, it is returned without searching the
	/// scene again.
	/// </summary>
	private static Scene_Date _instance;
	
	/// <summary>
	/// Returns the component already in the scene if there is one, otherwise adds one to the object
	/// named after the class, creating that object if none exists.
	/// </summary>
	public static Scene_Date Instance_SceneRobby {
		get {
			if (_instance == null) { 
				_instance = (Scene_Date) FindObjectOfType(typeof(Scene_Date));
				if (_instance == null) {
					string className = typeof(Scene_Date).ToString();
					GameObject rayComponentObject  = GameObject.Find(className);
					if(rayComponentObject == null){
						rayComponentObject = new GameObject();
						rayComponentObject.name = className;
					}
					_instance = rayComponentObject.AddComponent<Scene_Date>();
				}
			}
			return _instance;
		}
	}
	
	void OnEnable() {
		Instance.showTopbar(true, "");
		
		try {
			
		}catch(UnityException e) {
			Debug.Log("Scene_Robby error ");
		}
		
		Popup_Buy_Look.Action_Item_Refash += Action_Item_Refrash;
	}
	
	void OnDisable() {
		Popup_Buy_Look.Action_Item_Refash -= Action_Item_Refrash;
	}
	
	IEnumerator Start()
	{
		// The list is read from XML only when it was not already filled.
		if (mListDate == null) {
			mListDate = new List<xmlItemData>();
			mListDate = XmlParser.Read<xmlItemData>("Data/Xml/Date/Item_Date");
		}
		
		isActionSelectItem = true;
		
		Action_Item_Refrash();
		
		yield return new WaitForSeconds(0.3f);
		
		Animation anim = Object_TalkBox.GetComponent<Animation>();
		anim.Play("DateTalkBoxAnim");	
		
		yield return new WaitForSeconds(1.0f);
		Label_Tip_Ment.AnimationManager.PlayAnimation();
		
		yield return new WaitForSeconds(1.0f);
		
		Invoke("isActionSelectItem_", 0.5f);
	}
	
	
	void Update()
	{	
		
	}
	
	/// <summary>
	/// Uses one index across mListDate, Label_Price and both button arrays, so each array needs at
	/// least as many entries as the list. An owned item shows its go button and hides its buy
	/// button; an unowned item shows the reverse.
	/// </summary>
	void Action_Item_Refrash() {
		
		for(int i =0; i < mListDate.Count; i++) {
			Label_Price[i].text = mListDate[i].look_price;
			
			if(UserInfoManager.instance().getSaveItem(mListDate[i].look_id))
			{
				mBtn_Date_Buy[i].SetActive(false);
				mBtn_Date_Go[i].SetActive(true);
			}
			else
			{
				mBtn_Date_Buy[i].SetActive(true);
				mBtn_Date_Go[i].SetActive(false);
			}

		}
	}
	
	
	/// <summary>
	/// The item number is everything after the first nine characters of the button's name, so a
	/// name with a nine-character prefix followed by "2" opens the purchase popup for item 2. A
	/// shorter or non-numeric name throws.
	/// </summary>
	public void onClickBuyItem(GameObject button)
	{
		if(isActionBtn) return;
		isActionBtn = true;
		
		int cloth_num =  int.Parse(button.name.Substring(9));
		
		Ray_Singleton<PopupManager>.Instance.openPopup_Buy_Look(cloth_num, cloth_num, mListDate);

		// The method is invoked by name, so renaming isActionBtn_ silently leaves the flag set.
		Invoke("isActionBtn_", 0.5f);
	}
	
	public void onClickBuyItem_Tag(GameObject button)
	{
		if(isActionBtn) return;
		isActionBtn = true;

	   	// Same as onClickBuyItem, but the number starts after six characters.
	   	int cloth_num =  int.Parse(button.name.Substring(6));

		Ray_Singleton<PopupManager>.Instance.openPopup_Buy_Look(cloth_num, cloth_num, mListDate);
		
		Invoke("isActionBtn_", 0.5f);
	}
	
	public void onClickDate(GameObject button)
	{
		if(isActionBtn) return;
		isActionBtn = true;

		
		// The number after the first eight characters of the name selects the date.
		int cloth_num =  int.Parse(button.name.Substring(8));
		Ray_Singleton<PopupManager>.Instance.openPopup_Date_Select(cloth_num);
		
		Invoke("isActionBtn_", 0.5f);
	}

	public void onClickGiveup()
	{
		if(isActionBtn) return;
		isActionBtn = true;

		Invoke("isActionBtn_", 0.5f);
		Ray_Singleton<PopupManager>.Instance.openPopup_Date_Giveup();
	}
	

	
	void isActionBtn_()
	{
		isActionBtn = false;
	}


	/// <summary>
	/// Builds an NGUI delegate that calls the named method on this component with objectParam as
	/// its single GameObject argument, so the target method must take exactly one GameObject.
	/// </summary>
	public EventDelegate eventDelegateTemplate(GameObject objectParam, string eventName) {
		EventDelegate eventDelegate = new EventDelegate (gameObject.GetComponent<Scene_Date> (), eventName);
		EventDelegate.Parameter parameter = new EventDelegate.Parameter();
		parameter.obj = objectParam;
		parameter.expectedType = typeof(GameObject);
		eventDelegate.parameters [0] = parameter;
		return eventDelegate;
	}
}
