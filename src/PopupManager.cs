using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 팝업을 연다: 팝업 프리팹을 현재 씬 아래에 만들고, 팝업의 setter 를 부른 뒤 현재 씬에 레이어로 추가한다.
/// 스택에 씬이 없으면 루트 Scene_Base 가 주인이다.
/// </summary>
public class PopupManager : Ray_Singleton<PopupManager>
{
	public const string PREFAB_PATH = "Prefab/Popup/";

	private BCScene Owner()
	{
		if (BCSceneManager.Instance.SceneCount() > 0 && BCSceneManager.Instance.CurrentScene().scene != null)
			return BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>();
		return Scene_Base.Instance;
	}

	private T Load<T>() where T : BCLayer
	{
		T popup = Instantiate(Resources.Load<T>(PREFAB_PATH + typeof(T).Name));
		popup.transform.SetParent(Owner().transform);
		popup.transform.localScale = Vector3.one;
		popup.transform.localPosition = Vector3.zero;
		popup.gameObject.SetActive(true);
		return popup;
	}

	private void Open(BCLayer popup)
	{
		Owner().AddLayer(popup);
	}

	public void openPopup_AccountCheck()
	{
		Popup_AccountCheck popup = Load<Popup_AccountCheck>();
		popup.SetDefault_Popup();
		Open(popup);
	}

	public void openPopup_Buy_Date(List<xmlItemData> list, int ch_index)
	{
		Popup_Buy_Date popup = Load<Popup_Buy_Date>();
		popup.SetPopup_Buy_Date(list, ch_index);
		Open(popup);
	}

	public void openPopup_Buy_Ending(int ch_type, List<xmlItemData> list)
	{
		Popup_Buy_Ending popup = Load<Popup_Buy_Ending>();
		popup.SetPopup_Buy_Ending(ch_type, list);
		Open(popup);
	}

	public void openPopup_Buy_Hint()
	{
		Popup_Buy_Hint popup = Load<Popup_Buy_Hint>();
		popup.SetPopup_Buy_Hint();
		Open(popup);
	}

	public void openPopup_Buy_Look(int ch_type, int item_type, List<xmlItemData> list)
	{
		Popup_Buy_Look popup = Load<Popup_Buy_Look>();
		popup.SetPopup_Buy_Look(ch_type, item_type, list);
		Open(popup);
	}

	public void openPopup_Coupon()
	{
		Popup_Coupon popup = Load<Popup_Coupon>();
		popup.SetPopup_Coupon();
		Open(popup);
	}

	public void openPopup_Date_Giveup()
	{
		Popup_Date_Giveup popup = Load<Popup_Date_Giveup>();
		popup.SetPopup_Date_Giveup();
		Open(popup);
	}

	public void openPopup_Date_Select(int boy_index)
	{
		Popup_Date_Select popup = Load<Popup_Date_Select>();
		popup.SetPopup_Date_Select(boy_index);
		Open(popup);
	}

	public void openPopup_Empty_Gold()
	{
		Popup_Empty_Gold popup = Load<Popup_Empty_Gold>();
		popup.SetDefault_Popup();
		Open(popup);
	}

	public void openPopup_Get_Item(string type, string item_img, string item_name)
	{
		Popup_Get_Item popup = Load<Popup_Get_Item>();
		popup.SetPopup_Get_Item(type, item_img, item_name);
		Open(popup);
	}

	public void openPopup_Gold_Event(int toggleIndex)
	{
		Popup_Gold_Event popup = Load<Popup_Gold_Event>();
		popup.SetPopup_Gem_Event(toggleIndex);
		Open(popup);
	}

	public void openPopup_Idol()
	{
		Popup_Idol popup = Load<Popup_Idol>();
		popup.SetPopup_Idol();
		Open(popup);
	}

	public void openPopup_Illust(string fileName, string ending_type)
	{
		Popup_Illust popup = Load<Popup_Illust>();
		popup.SetPopup_Illust(fileName, ending_type);
		Open(popup);
	}

	public void openPopup_Ingame_Back()
	{
		Popup_Ingame_Back popup = Load<Popup_Ingame_Back>();
		popup.SetPopup_Ingame_Back();
		Open(popup);
	}

	public void openPopup_Input_Name()
	{
		Popup_Input_Name popup = Load<Popup_Input_Name>();
		popup.SetPopup_Input_Name();
		Open(popup);
	}

	public void openPopup_Look_Share(int boy_index, string share_id)
	{
		Popup_Look_Share popup = Load<Popup_Look_Share>();
		popup.SetPopup_Look_Share(boy_index, share_id);
		Open(popup);
	}

	public void openPopup_LoveCheck()
	{
		Popup_LoveCheck popup = Load<Popup_LoveCheck>();
		popup.SetPopup_LoveCheck();
		Open(popup);
	}

	public void openPopup_Move_Offerwall()
	{
		Popup_Move_Offerwall popup = Load<Popup_Move_Offerwall>();
		popup.SetPopup_Move_Offerwall();
		Open(popup);
	}

	public void openPopup_Profile(int boy_index)
	{
		Popup_Profile popup = Load<Popup_Profile>();
		popup.SetPopup_Profile(boy_index);
		Open(popup);
	}

	public void openPopup_Review()
	{
		Popup_Review popup = Load<Popup_Review>();
		popup.SetPopup_Review();
		Open(popup);
	}

	public void openPopup_SumCheck(int boy_index)
	{
		Popup_SumCheck popup = Load<Popup_SumCheck>();
		popup.SetPopup_SumCheck(boy_index);
		Open(popup);
	}

	public void openPopup_Sum_Buy(List<xmlItemData> list, int ch_index)
	{
		Popup_Buy_Sum popup = Load<Popup_Buy_Sum>();
		popup.SetPopup_Buy_Sum(list, ch_index);
		Open(popup);
	}

	public void openPopup_Sum_Select(int boy_index)
	{
		Popup_Sum_Select popup = Load<Popup_Sum_Select>();
		popup.SetPopup_Sum_Select(boy_index);
		Open(popup);
	}

	public void openPopup_Test()
	{
		Popup_Test popup = Load<Popup_Test>();
		popup.SetDefault_Popup();
		Open(popup);
	}

	public void openPopup_Toast(string message)
	{
		Popup_Toast popup = Load<Popup_Toast>();
		popup.SetPopup_Toast(message);
		Open(popup);
	}
}
