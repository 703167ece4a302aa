/*
 * Shows a title card with the partner's name plate, following the same flow as Cover_Ingame.
 * SetCover picks the labels and the partner's localized name from the game mode, the type and
 * boy_index. After the fade-in and title animation, NameSpriteAnimation widens the name sprite
 * step by step until it reaches full width. It then shows the name label and, 3.5 seconds later,
 * fades out to EndLayer. EndLayer fires the static callback and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class Cover_Sum : BCLayer {

	public GameObject mSprite_Bg;
	public GameObject mSprite_In_Bg;

	public static event System.Action  Action_Cover_NextCallback;

	public UILabel Label_EP_Cnt;

	[Header("정보 오브젝트들")]
	public TextFx.TextFxNGUI Label_Title_1;
	public UI2DSprite Sprite_Name;
	public UILabel Label_Nema;
	public UILabel Label_Bot_Title;

	private bool isActionHartCover 				= false;

	private string mStr_Title_1	 				= string.Empty;

	/// <summary>
	/// The name sprite grows from 112 to 237 in steps of 5.
	/// </summary>
	private int nameWidthSize_MAX 				= 237;
	private int nameWidthSize 					= 112;

	void Update() {
	}
	
	public void SetCover(string title, string type, int boy_index = -1)
	{
		mStr_Title_1 = title.Replace("##@@@", UserInfoManager.instance().getSaveUserFullName())
			.Replace("##", UserInfoManager.instance().getSaveNameFirst())
				.Replace("@@@", UserInfoManager.instance().getSaveNameSecund());

		Label_Title_1.SetText(string.Empty);

		if( UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_DATE_PLAY") ) {
			// In date play and for type "104", boy_index is used directly as an index into
			// BOY_NAME_LOCAL, so the caller must pass a valid partner index there.
			Label_Nema.text = Localization.Get(Strings.BOY_NAME_LOCAL[boy_index], true);
			Label_EP_Cnt.text = "DATE";
			Label_Bot_Title.text = "Date";
			Label_Title_1.SetText(mStr_Title_1);
		} else {
			// Type "104" is a spin-off and shows the given partner's name.
			if(type.Equals("104")) {
				Label_Nema.text = Localization.Get(Strings.BOY_NAME_LOCAL[boy_index], true);
				Label_EP_Cnt.text = "SPIN-OFF";
				Label_Bot_Title.text = "Spin-off";
				Label_Title_1.SetText(mStr_Title_1);
			}
			else {
				// The saved index is shown one-based: 0 displays "EP.1".
				int localIndex = UserInfoManager.instance().getSaveStoryIndex()+1;
				Label_EP_Cnt.text = string.Format("EP.{0}", localIndex);

				// With no boy_index, the partner comes from the saved value instead (no name while
				// that is -1 too); the title is used as given, without the name replacements.
				if(boy_index == -1) {
					Debug.Log("UserInfoManager.instance().getSaveDate_Boy_Index() : " + UserInfoManager.instance().getSaveSum_Boy());
					if(UserInfoManager.instance().getSaveSum_Boy() != -1) {
						Label_Nema.text = Localization.Get(Strings.BOY_NAME_LOCAL[UserInfoManager.instance().getSaveSum_Boy()], true);
					}

					mStr_Title_1 = title;
					Label_Title_1.SetText(mStr_Title_1);
				} else {
					// A given partner outside date play replaces the "EP.n" text set above with
					// DATE.
					Label_Nema.text = Localization.Get(Strings.BOY_NAME_LOCAL[boy_index], true);
					Label_EP_Cnt.text = "DATE";
					Label_Bot_Title.text = "Date";

					mStr_Title_1 = title;
					Label_Title_1.SetText(mStr_Title_1);
				}
			}
		}
	}
	
	public override void StartLayer()
	{
		base.StartLayer();
		
		StartPopupAnimation();
	}
	
	private void StartPopupAnimation()
	{
		AnimationUtil.PopupAlphaIn(mSprite_Bg, StartInPopupAnimation, 0.5f);
	}
	
	private void StartInPopupAnimation()
	{
		StartCoroutine(CoverCoroutine());
	}
	
	private IEnumerator CoverCoroutine()
	{
		yield return new WaitForSeconds(1f);
		Label_Title_1.AnimationManager.PlayAnimation(0f, 0);
		
		yield return new WaitForEndOfFrame();
		StartCoroutine(NameSpriteAnimation());
	}

	private IEnumerator NameSpriteAnimation() {
			// From 112, each pass sets the width and waits 0.01 s. After 25 passes the width
			// reaches exactly 237, so 112, 117, … 232 are shown before the final width.
			if(nameWidthSize >= nameWidthSize_MAX) {
				Sprite_Name.width = nameWidthSize_MAX;
				StopCoroutine(NameSpriteAnimation());
				Label_Nema.gameObject.SetActive(true);
				// The fade-out timer starts only once the sprite is at full width.
				StartCoroutine(EndCoroutine());
			} else {
				Sprite_Name.width = nameWidthSize;

				yield return new WaitForSeconds(0.01f);
				nameWidthSize += 5;
				StartCoroutine(NameSpriteAnimation());
			}
	}

	private IEnumerator EndCoroutine()
	{
		yield return new WaitForSeconds(3.5f);
		AnimationUtil.PopupAlphaOut(mSprite_Bg, EndLayer, 1f);
	}

	public void onClickClose()
	{
		onClose();
	} 
	
	private void onClose()
	{
		EndLayer();
	}
	
	public override void EndLayer()
	{
		base.EndLayer();
		
		if(Action_Cover_NextCallback != null) {
			Action_Cover_NextCallback();
		}

		Destroy(gameObject);
	}

}
