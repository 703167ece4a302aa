/*
 * Handles the top bar buttons. Offerwall buttons are matched by exact name to one of four
 * offerwalls. The gold button opens the gold popup, locked against repeat taps for half a second.
 * Back pops the scene unless Scene_Base.ISACTION_ROOM_BACKKEY is set.
 */
using UnityEngine;

public class TopbarScript : MonoBehaviour
{
	public GameObject Object_Offerwall;
	bool isActionBtn = false;


	void SetOfferwallBtn()
	{
	}

	void OnEnable()
	{
	}

	// Use this for initialization
	void Start()
	{
		SetOfferwallBtn();
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void onClickOffewall(GameObject button)
	{
		if (button.name.Equals("Btn_Offerwall_1"))
		{
			BecomeOfferwallAds.Instance.ShowOfferwall1();
		}

		if (button.name.Equals("Btn_Offerwall_2"))
		{
			BecomeOfferwallAds.Instance.ShowOfferwall2();
		}

		if (button.name.Equals("Btn_Offerwall_3"))
		{
			BecomeOfferwallAds.Instance.ShowOfferwall3();
		}

		if (button.name.Equals("Btn_Offerwall_4"))
		{
			BecomeOfferwallAds.Instance.ShowOfferwall4();
		}
	}

	public void onClickGold()
	{
		if (isActionBtn)
		{
			return;
		}

		isActionBtn = true;
		// Invoke finds the method by its string name, so renaming isActionBtn_ would leave the
		// lock set for good.
		Invoke("isActionBtn_", 0.5f);

		Ray_Singleton<PopupManager>.Instance.openPopup_Gold_Event(2);

	}

	void isActionBtn_()
	{
		isActionBtn = false;
	}

	public void onClickBack()
	{
		if (Scene_Base.ISACTION_ROOM_BACKKEY)
		{
			return;
		}

		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP);
	}
}
