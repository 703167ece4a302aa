/*
 * Fills one wardrobe list cell for a single look item, either for the heroine (SetItemSetting) or
 * for another character (SetItemBoySetting). Each setup reads the item XML, takes the row index
 * from the cell GameObject's name, and shows name, thumbnail, points and price. It then shows
 * either a buy button, an owned check (lit when equipped) or option text. A click opens the buy
 * popup for unowned items, or saves the equipped look image and raises a static event so cells can
 * refresh through Item_OnOff_Hero or Item_OnOff_Boy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Item_Girl : MonoBehaviour
{
	public UILabel Label_Item_Name;
	public UI2DSprite Sprite_Item_Img;
	public GameObject Object_Sum;
	public UILabel Label_Sum_Point;
	public GameObject Btn_Buy;
	public UILabel Label_Price;
	public GameObject Object_Item_Check;
	public GameObject Item_Check_On;

	public GameObject Object_Option;
	public UILabel Label_Option;

	string Item_Name = string.Empty;

	//인덱스
	int Item_Index;

	/// <summary>
	/// A value of -1 makes onClickItem use the heroine list; SetItemBoySetting overwrites it with
	/// its boy_index.
	/// </summary>
	int mCh_Index = -1;



	/// <summary>
	/// These are static, so one click notifies every subscribed cell. The equip save happens only
	/// when a handler is attached.
	/// </summary>
	public static event System.Action Action_Item_OnOff_Hero;
	public static event System.Action<int> Action_Item_OnOff_Boy;


	List<xmlItemData> mListItem;
	List<xmlItemData> mListBoyItem;

	int mBuy_Item_Index = 0;



	public void SetItemSetting()
	{

		if (mListItem == null)
		{
			mListItem = new List<xmlItemData>();
			mListItem = XmlParser.Read<xmlItemData>("Data/Xml/Item/Girl/Item_Girl");
		}

		Item_Name = gameObject.name;

		// The index is whatever follows the first 12 characters. For example, a 12-character
		// prefix followed by "5" gives row 5. A shorter name throws ArgumentOutOfRangeException,
		// and non-numeric text throws FormatException.
		Item_Index = int.Parse(Item_Name.Substring(12));

		Label_Item_Name.text = mListItem[Item_Index].look_name;



		Sprite_Item_Img.sprite2D = Resources.Load<Sprite>("Images/Item_Look/Thum/Girl/" + mListItem[Item_Index].look_thumbnail);
		Label_Sum_Point.text = mListItem[Item_Index].look_sum_point;
		if (mListItem[Item_Index].look_sum_point.Equals("0"))
		{
			Object_Sum.gameObject.SetActive(false);
		}

		if (mListItem[Item_Index].look_price.Equals("0"))
		{
			Btn_Buy.gameObject.SetActive(false);
		}
		else
		{
			// N0 adds group separators, so "12000" shows as "12,000" in cultures that use commas.
			Label_Price.text = string.Format("{0:N0}", int.Parse(mListItem[Item_Index].look_price));
		}

		string ID = mListItem[Item_Index].look_id;

		// Owned items hide the buy button and option text. The check is lit only when the saved
		// hero look equals this row's look image.
		if (UserInfoManager.instance().getSaveItem(ID))
		{
			Btn_Buy.SetActive(false);
			Object_Item_Check.SetActive(true);
			Object_Option.SetActive(false);

			if (UserInfoManager.instance().getSaveEquipItem_Hero().Equals(mListItem[Item_Index].look_look_img))
			{
				Item_Check_On.SetActive(true);
			}
			else
			{
				Item_Check_On.SetActive(false);
			}
		}
		else
		{
			// For unowned items with option text, the option replaces the buy button.
			if (!mListItem[Item_Index].look_option.Equals(string.Empty))
			{
				Object_Option.SetActive(true);
				Label_Option.text = mListItem[Item_Index].look_option;
				Btn_Buy.SetActive(false);
				Object_Item_Check.SetActive(false);
			}
		}
	}

	public void SetItemBoySetting(int boy_index = -1)
	{
		mCh_Index = boy_index;
		
		if (mListBoyItem == null)
		{
			mListBoyItem = new List<xmlItemData>();
			// The list is reloaded on every call because the file depends on boy_index; for
			// example, 2 reads "Item_Boy_2".
			mListBoyItem = XmlParser.Read<xmlItemData>(string.Format("Data/Xml/Item/Boy/Item_Boy_{0}", boy_index));
		}
		else
		{
			mListBoyItem.Clear();
			mListBoyItem = new List<xmlItemData>();
			mListBoyItem = XmlParser.Read<xmlItemData>(string.Format("Data/Xml/Item/Boy/Item_Boy_{0}", boy_index));
		}

		Item_Name = gameObject.name;

		Item_Index = int.Parse(Item_Name.Substring(12));

		Label_Item_Name.text = mListBoyItem[Item_Index].look_name;



		Sprite_Item_Img.sprite2D = Resources.Load<Sprite>("Images/Item_Look/Thum/Boy/" + mListBoyItem[Item_Index].look_thumbnail);
		Label_Sum_Point.text = mListBoyItem[Item_Index].look_sum_point;
		if (mListBoyItem[Item_Index].look_sum_point.Equals("0"))
		{
			Object_Sum.gameObject.SetActive(false);
		}
		else
		{
			Object_Sum.gameObject.SetActive(true);
		}

		if (mListBoyItem[Item_Index].look_price.Equals("0"))
		{
			Btn_Buy.SetActive(false);
		}
		else
		{
			Label_Price.text = string.Format("{0:N0}", int.Parse(mListBoyItem[Item_Index].look_price));
		}

		string ID = mListBoyItem[Item_Index].look_id;

		if (UserInfoManager.instance().getSaveItem(ID))
		{
			Btn_Buy.SetActive(false);
			Object_Item_Check.SetActive(true);
			Object_Option.SetActive(false);

			if (UserInfoManager.instance().getSaveEquipItem_BOY(mCh_Index).Equals(mListBoyItem[Item_Index].look_look_img))
			{
				Item_Check_On.SetActive(true);
			}
			else
			{
				Item_Check_On.SetActive(false);
			}
		}
		else
		{
			// Unlike the heroine setup, this branch turns the buy button back on for unowned priced
			// items before checking the option text.
			Btn_Buy.SetActive(!mListBoyItem[Item_Index].look_price.Equals("0"));
			Object_Item_Check.SetActive(false);

			if (!mListBoyItem[Item_Index].look_option.Equals(string.Empty))
			{
				Object_Option.SetActive(true);
				Label_Option.text = mListBoyItem[Item_Index].look_option;
				Btn_Buy.SetActive(false);
			}
		}
	}




	public void onClickItem(GameObject button)
	{
		// The button's parent is the cell, so the index comes from the cell name in the same way
		// as during setup.
		mBuy_Item_Index = int.Parse(button.transform.parent.name.Substring(12));

		if (mCh_Index == -1)
		{
			Debug.Log("mBuy_Item_Index : " + mBuy_Item_Index);
			if (!UserInfoManager.instance().getSaveItem(mListItem[mBuy_Item_Index].look_id))
			{
				Ray_Singleton<PopupManager>.Instance.openPopup_Buy_Look(mCh_Index, mBuy_Item_Index, mListItem);
			}
		}
		else
		{
			if (!UserInfoManager.instance().getSaveItem(mListBoyItem[mBuy_Item_Index].look_id))
			{
				Ray_Singleton<PopupManager>.Instance.openPopup_Buy_Look(mCh_Index, mBuy_Item_Index, mListBoyItem);
			}
		}
	}




	public void onClickItemOnOff(GameObject button)
	{
		mBuy_Item_Index = int.Parse(button.transform.parent.parent.name.Substring(12));

		// The scene name, not mCh_Index, decides whether the heroine or the boy list is equipped.
		if (BCSceneManager.Instance.CurrentSceneName().Equals("Scene_Room_Girl"))
		{
			if (Action_Item_OnOff_Hero != null)
			{

				//여주
				UserInfoManager.instance().setSaveEquipItem_Hero(mListItem[mBuy_Item_Index].look_look_img);
				Scene_Base.Instance.PlayBgm("SFX", "ingame_sfx03");
				Action_Item_OnOff_Hero();
			}
		}
		else
		{
			if (Action_Item_OnOff_Boy != null)
			{
				UserInfoManager.instance().setSaveEquipItem_BOY(mCh_Index, mListBoyItem[mBuy_Item_Index].look_look_img);
				Debug.Log("남주 아이템 : " + UserInfoManager.instance().getSaveEquipItem_BOY(mCh_Index));
				Scene_Base.Instance.PlayBgm("SFX", "ingame_sfx03");
				Action_Item_OnOff_Boy(mCh_Index);
			}
		}
	}

	public void Item_OnOff_Hero()
	{
		// Each cell compares the saved look with its own row, so after an equip event only the
		// matching cell shows the check.
		if (UserInfoManager.instance().getSaveEquipItem_Hero().Equals(mListItem[Item_Index].look_look_img))
		{
			Item_Check_On.SetActive(true);
		}
		else
		{
			Item_Check_On.SetActive(false);
		}
	}

	public void Item_OnOff_Boy()
	{
		if (UserInfoManager.instance().getSaveEquipItem_BOY(mCh_Index).Equals(mListBoyItem[Item_Index].look_look_img))
		{
			Item_Check_On.SetActive(true);
		}
		else
		{
			Item_Check_On.SetActive(false);
		}
	}

}
