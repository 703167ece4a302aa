using UnityEngine;

/// <summary>
/// Shows the account check popup when the permission button is tapped.
/// </summary>
public class Scene_Permission : Scene_Base {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void onClickPermission() {
		Ray_Singleton<PopupManager>.Instance.openPopup_AccountCheck();
	}
}
