/*
 * Opens each popup the same way through Open. The prefab is loaded by its type name and
 * instantiated under the owning scene. The popup is then reset to unit scale at the origin,
 * activated, given its data through a per-popup setter and added as a layer. The owner is the top
 * scene's BCScene, or Scene_Base when no scene object is loaded. Each public opener differs only
 * in the popup type and the setter it passes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 팝업을 연다: 팝업 프리팹을 현재 씬 아래에 만들고, 팝업의 setter 를 부른 뒤 현재 씬에 레이어로 추가한다.
/// 스택에 씬이 없으면 루트 Scene_Base 가 주인이다.
/// </summary>
public class PopupManager : Ray_Singleton<PopupManager>
{
	/// <summary>
	/// The prefab's path comes from this prefix and the type name, so Popup_Toast is loaded from
	/// "Prefab/Popup/Popup_Toast".
	/// </summary>
	public const string PREFAB_PATH = "Prefab/Popup/";

	private BCScene Owner()
	{
		// A stack entry whose scene object is null, as while a transition is unloading it, also
		// falls back to Scene_Base.
		if (BCSceneManager.Instance.SceneCount() > 0 && BCSceneManager.Instance.CurrentScene().scene != null)
			return BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>();
		return Scene_Base.Instance;
	}

	private void Open<T>(System.Action<T> setter) where T : BCLayer
	{
		BCScene owner = Owner();
		T popup = Instantiate(Resources.Load<T>(PREFAB_PATH + typeof(T).Name));
		// SetParent keeps the world transform by default, so scale and position are reset
		// afterwards to sit at the parent's origin.
		popup.transform.SetParent(owner.transform);
		popup.transform.localScale = Vector3.one;
		popup.transform.localPosition = Vector3.zero;
		popup.gameObject.SetActive(true);
		// The setter runs before AddLayer, so StartLayer sees the popup already filled in.
		// AddLayer also sets parentScene, which EndLayer needs to leave the list.
		setter(popup);
		owner.AddLayer(popup);
	}

	public void openPopup_AccountCheck()
	{
		Open<Popup_AccountCheck>(popup => popup.SetDefault_Popup());
	}

	public void openPopup_Buy_Date(List<xmlItemData> list, int ch_index)
	{
		Open<Popup_Buy_Date>(popup => popup.SetPopup_Buy_Date(list, ch_index));
	}

	public void openPopup_Buy_Ending(int ch_type, List<xmlItemData> list)
	{
		Open<Popup_Buy_Ending>(popup => popup.SetPopup_Buy_Ending(ch_type, list));
	}

	public void openPopup_Buy_Hint()
	{
		Open<Popup_Buy_Hint>(popup => popup.SetPopup_Buy_Hint());
	}

	public void openPopup_Buy_Look(int ch_type, int item_type, List<xmlItemData> list)
	{
		Open<Popup_Buy_Look>(popup => popup.SetPopup_Buy_Look(ch_type, item_type, list));
	}

	public void openPopup_Coupon()
	{
		Open<Popup_Coupon>(popup => popup.SetPopup_Coupon());
	}

	public void openPopup_Date_Giveup()
	{
		Open<Popup_Date_Giveup>(popup => popup.SetPopup_Date_Giveup());
	}

	public void openPopup_Date_Select(int boy_index)
	{
		Open<Popup_Date_Select>(popup => popup.SetPopup_Date_Select(boy_index));
	}

	public void openPopup_Empty_Gold()
	{
		Open<Popup_Empty_Gold>(popup => popup.SetDefault_Popup());
	}

	public void openPopup_Get_Item(string type, string item_img, string item_name)
	{
		Open<Popup_Get_Item>(popup => popup.SetPopup_Get_Item(type, item_img, item_name));
	}

	public void openPopup_Gold_Event(int toggleIndex)
	{
		// Popup_Gold_Event is filled in through SetPopup_Gem_Event.
		Open<Popup_Gold_Event>(popup => popup.SetPopup_Gem_Event(toggleIndex));
	}

	public void openPopup_Idol()
	{
		Open<Popup_Idol>(popup => popup.SetPopup_Idol());
	}

	public void openPopup_Illust(string fileName, string ending_type)
	{
		Open<Popup_Illust>(popup => popup.SetPopup_Illust(fileName, ending_type));
	}

	public void openPopup_Ingame_Back()
	{
		Open<Popup_Ingame_Back>(popup => popup.SetPopup_Ingame_Back());
	}

	public void openPopup_Input_Name()
	{
		Open<Popup_Input_Name>(popup => popup.SetPopup_Input_Name());
	}

	public void openPopup_Look_Share(int boy_index, string share_id)
	{
		Open<Popup_Look_Share>(popup => popup.SetPopup_Look_Share(boy_index, share_id));
	}

	public void openPopup_LoveCheck()
	{
		Open<Popup_LoveCheck>(popup => popup.SetPopup_LoveCheck());
	}

	public void openPopup_Move_Offerwall()
	{
		Open<Popup_Move_Offerwall>(popup => popup.SetPopup_Move_Offerwall());
	}

	public void openPopup_Profile(int boy_index)
	{
		Open<Popup_Profile>(popup => popup.SetPopup_Profile(boy_index));
	}

	public void openPopup_Review()
	{
		Open<Popup_Review>(popup => popup.SetPopup_Review());
	}

	public void openPopup_SumCheck(int boy_index)
	{
		Open<Popup_SumCheck>(popup => popup.SetPopup_SumCheck(boy_index));
	}

	public void openPopup_Sum_Buy(List<xmlItemData> list, int ch_index)
	{
		// This opener opens Popup_Buy_Sum, although its own name says Sum_Buy.
		Open<Popup_Buy_Sum>(popup => popup.SetPopup_Buy_Sum(list, ch_index));
	}

	public void openPopup_Sum_Select(int boy_index)
	{
		Open<Popup_Sum_Select>(popup => popup.SetPopup_Sum_Select(boy_index));
	}

	public void openPopup_Test()
	{
		Open<Popup_Test>(popup => popup.SetDefault_Popup());
	}

	public void openPopup_Toast(string message)
	{
		Open<Popup_Toast>(popup => popup.SetPopup_Toast(message));
	}
}
