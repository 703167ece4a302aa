/*
 * Shows an episode title card and then removes itself. SetCover fills the episode labels from
 * saved game state and puts the player's name into the title. It must run before StartLayer so the
 * text is ready when animation starts. StartLayer fades the background in, then a coroutine plays
 * the title text animation after 1 second and fades out 3 seconds later. The fade-out ends in
 * EndLayer, which also handles a close click.
 */
using UnityEngine;
using System.Collections;

public class Cover_Ingame : BCLayer {

	public GameObject mSprite_Bg;
	public GameObject mSprite_In_Bg;

	public static event System.Action  Action_Cover_NextCallback;

	public UILabel Label_EP_Cnt;
	public UILabel Label_EP_bot_title;

	[Header("정보 오브젝트들")]
	public TextFx.TextFxNGUI Label_Title_1;
	public GameObject[] Object_Animation;

	private string mStr_Title_1	 = string.Empty;

	void Update() {
	}

	public void SetCover(string title, string type)
	{
		// "##@@@" must be replaced first: "##@@@ smiled" becomes the full name, but with "##"
		// first it would become the first name followed by "@@@", which then turns into the second
		// name.
		mStr_Title_1 = title.Replace("##@@@", UserInfoManager.instance().getSaveUserFullName())
			.Replace("##", UserInfoManager.instance().getSaveNameFirst())
				.Replace("@@@", UserInfoManager.instance().getSaveNameSecund());

		// The date common story shows DATE no matter what type is.
		if( UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_DATE_COMMON_STORY") ) {
			Label_EP_Cnt.text = "DATE";
			Label_EP_bot_title.text = "Date";
		} else {
			if(type.Equals("105")) {
				Label_EP_Cnt.text = "BONUS";
				Label_EP_bot_title.text = "Bonus";
			} else {
				// The saved story index is shown one-based, so index 0 displays "EP.1".
				Label_EP_Cnt.text = string.Format("EP.{0}", UserInfoManager.instance().getSaveStoryIndex()+1);
			}
		}

		Label_Title_1.SetText(string.Empty);
		Label_Title_1.SetText(mStr_Title_1.Replace("##@@@", UserInfoManager.instance().getSaveUserFullName()));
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

		yield return new WaitForSeconds(3f);
		// EndLayer runs when the fade-out completes.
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

		// The event is static, so every subscriber is called once per closed cover, from whichever
		// instance ends.
		if(Action_Cover_NextCallback != null) {
			Action_Cover_NextCallback();
		}

		Destroy(gameObject);
	}
}
