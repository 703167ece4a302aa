/*
 * Shows the gem count from UserInfoManager with group separators, updated through
 * Scene_Base.RefreshNotification while the label is enabled.
 */
using UnityEngine;

public class Label_Gold : MonoBehaviour
{

	public UILabel Label_Gold_;

	void OnEnable()
	{
		Scene_Base.RefreshNotification += updateGold;
		Scene_Base.refresh();

	}

	void OnDisable()
	{
		// Unsubscribing stops the static event from reaching a disabled or destroyed label.
		Scene_Base.RefreshNotification -= updateGold;
	}

	void updateGold()
	{
		// Both branches write the same text, so only a null label is skipped.
		if (Label_Gold_ != null && Label_Gold_.isActiveAndEnabled)
		{
			Label_Gold_.text = string.Format("{0:N0}", UserInfoManager.instance().getGem());
		}
		else if (Label_Gold_ != null)
		{
			Label_Gold_.text = string.Format("{0:N0}", UserInfoManager.instance().getGem());
		}
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
