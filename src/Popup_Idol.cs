/*
 * A popup that lists idol looks read from an XML file, each with its price and either a buy button
 * or, once the look is owned, a story button. Buying goes through the look purchase popup, and a
 * story pushes the in-game scene with an idol type tag. When Popup_Look_Share raises
 * Action_Idol_Item_Alret, the buttons are redrawn and a reward popup opens; that subscription
 * lasts from StartLayer to EndLayer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Popup_Idol : BCLayer 
{
	public GameObject mSprite_Bg;
	public GameObject mSprite_In_Bg;

	/// <summary>
	/// Loaded once and kept for later calls. Entry i matches Btn_Buy_Look[i], Label_Price[i] and
	/// Btn_Story[i].
	/// </summary>
	List<xmlItemData>		mListIdol;

	int mBoy_Index = 0;

	public GameObject[]		Btn_Buy_Look;
	public UILabel[]		Label_Price;
	public GameObject[]		Btn_Story;

	void Update () 
	{
		
	}

	public void SetPopup_Idol()
	{
		if(mListIdol == null)
		{
			mListIdol = new List<xmlItemData>();
			mListIdol = XmlParser.Read<xmlItemData>("Data/Xml/Idol/Item_Idol");
		}
		
		
		// Every button and label array needs at least mListIdol.Count entries.
		for(int i = 0; i < mListIdol.Count; i++)
		{
			// "{0:N0}" adds group separators with no decimals, for example 12000 becomes "12,000"
			// depending on culture.
			Label_Price[i].text = string.Format("{0:N0}", mListIdol[i].look_price);
			
			if(UserInfoManager.instance().getSaveItem(mListIdol[i].look_id))
			{
				Btn_Buy_Look[i].SetActive(false);
				Btn_Story[i].SetActive(true);
			}
			else
			{
				Btn_Buy_Look[i].SetActive(true);
				Btn_Story[i].SetActive(false);
			}
		}
	}
		
	public override void StartLayer()
	{
		Popup_Look_Share.Action_Idol_Item_Alret += Action_Item_Idol_Refresh;
		
		base.StartLayer();
		
		StartPopupAnimation();
	}
	
	void StartPopupAnimation()
	{
		AnimationUtil.PopupAlphaIn(mSprite_Bg, StartInPopupAnimation, 0.3f);
	}
	
	void StartInPopupAnimation()
	{
	}

	public void onClickBuyIdol(GameObject button)
	{
		// Reads the index from the button name after its first nine characters, and the same index
		// is passed twice.
		mBoy_Index = int.Parse(button.name.Substring(9));
		Debug.Log(button.name + " // " + mBoy_Index);
		
		Ray_Singleton<PopupManager>.Instance.openPopup_Buy_Look(mBoy_Index, mBoy_Index, mListIdol);
	}

	public void onClickStory(GameObject button)
	{
		// Only owned looks open a story. For index 2 the scene receives "INGAME_TYPE_IDOL@2".
		mBoy_Index = int.Parse(button.name.Substring(8));
		if(UserInfoManager.instance().getSaveItem(mListIdol[mBoy_Index].look_id))
		{
			Dictionary<string, object> data = new Dictionary<string, object>( );
			
			data.Add("INGAME_TYPE", string.Format("{0}@{1}", "INGAME_TYPE_IDOL", mBoy_Index));									// 씬 구분자
			
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
		}
	}
	
	/// <summary>
	/// Needs SetPopup_Idol to have run first so that mListIdol is loaded. boy_index picks the name
	/// shown in the reward popup, and item_id is unused.
	/// </summary>
	void Action_Item_Idol_Refresh(int boy_index, string item_id = "")
	{
		for(int i = 0; i < Btn_Buy_Look.Length; i++)
		{
			if(UserInfoManager.instance().getSaveItem(mListIdol[i].look_id))
			{
				Btn_Buy_Look[i].SetActive(false);
				Btn_Story[i].SetActive(true);
			}
			else
			{
				Btn_Buy_Look[i].SetActive(true);
				Btn_Story[i].SetActive(false);
			}
		}
		
		Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_IDOL", "ui_item_idol_story", string.Format("{0} 아이돌 스토리", Localization.Get(Strings.BOY_NAME_LOCAL[boy_index])));
	}
	
	public void onClickClose () 
	{
		onClose();
	}

	void onClose()
	{
		EndLayer();
	}
	
	public override void EndLayer()
	{
		base.EndLayer();

		Popup_Look_Share.Action_Idol_Item_Alret  -= 	Action_Item_Idol_Refresh;

		Destroy(this.gameObject);
	}
}
