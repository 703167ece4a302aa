// Stand-in for NGUI's UIInput: keeps the typed value and shows it on its label, if it has one.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}
