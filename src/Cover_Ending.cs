/*
 * Plays the ending cover. SetCover picks the artwork, title text and colors for type "102" or
 * "103" and builds the boy and heroine figures. StartLayer then fades the background in, and a
 * coroutine reveals the image, flash and character animations before closing. Closing, by timer or
 * button, raises Action_Cover_NextCallback and destroys the layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cover_Ending : BCLayer
{
	public static event Action Action_Cover_NextCallback;

	//백그라운드
	public GameObject mSprite_Bg;
	public GameObject mSprite_In_Bg;
	public GameObject mSprite_Ill_Alpha;

	[Header("정보 오브젝트들")]
	public UILabel Label_Title;

	[Header("캡슐애니메이션")]
	public GameObject Object_Capsul;
	public UI2DSprite Sprite_Capsule_Right;

	[Header("빤짝이 애니메이션")]
	public GameObject Object_Flash;
	public UI2DSprite[] Sprite_Flash;

	[Header("케릭터 애니미이션")]
	public GameObject Object_Character;
	public GameObject Ch_Hero;
	public GameObject Ch_Boy;
	public CharcaterManager GIRL_;
	public CharcaterManager[] BOY_;

	public GameObject Ending_Img;

	private string mType;
	private bool isActionHartCover = false;
	private string mIngame_DataType = string.Empty;

	void Update() {
	}

	//커버 세팅
	public void SetCover(string type, string ingame_data_type)
	{
		backKeyEnable = false;
		mType = type;
		mIngame_DataType = ingame_data_type;

		// Types other than "102" and "103" keep the prefab's art and colors but still get
		// characters.
		if (mType.Equals ("102") == true) {
			mSprite_Ill_Alpha.SetActive (true);
			Ending_Img.GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> ("Images/0_default/0_Cover_Look/cover_story_08");
			Label_Title.color = new Color (198f/255f, 0f, 63f/255f, 1f);

			for (int a = 0; a < Sprite_Flash.Length; a++) {
				Sprite_Flash [a].color = new Color (139f / 255f, 130f / 255f, 183f / 255f, 1f);
			}

			Sprite_Flash [0].sprite2D = Resources.Load<Sprite> ("Images/0_default/0_Cover_Look/cover_story_deco_03");
			Sprite_Flash [2].sprite2D = Resources.Load<Sprite> ("Images/0_default/0_Cover_Look/cover_story_deco_03");

			Label_Title.text = Localization.Get ("POPUP_LABEL_13", true);
			// The illustration file number is the saved boy index plus one.
			mSprite_Ill_Alpha.GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> ("Images/Illust/item_illust_boy" + (UserInfoManager.instance ().getSaveSum_Boy () + 1));
		} 

		if (mType.Equals ("103") == true) {
			mSprite_Ill_Alpha.SetActive (false);
			Ending_Img.GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> ("Images/0_default/0_Cover_Look/cover_story_07");
			Label_Title.color = new Color (8f / 255f, 37f / 255f, 98f / 255f, 1f);

			for (int a = 0; a < Sprite_Flash.Length; a++) {
				Sprite_Flash [a].color = new Color (106f / 255f, 166f / 255f, 185f / 255f, 1f);
			}

			Label_Title.text = Localization.Get ("POPUP_LABEL_12", true);
		}

		SetCharacter (mType, mIngame_DataType);
	}

	//케릭터 설정
	void SetCharacter(string type, string ingame_data_type)
	{
		// A saved boy index of -1 falls back to 0, and type "102" uses an eye value of 6 instead
		// of 1 for both figures.
		int index = UserInfoManager.instance ().getSaveSum_Boy ();

		int eye = 1;

		if (index == -1) {
			index = 0;
		}

		if(type.Equals("102") == true) {
			eye = 6;
		}

		// Only the first existing child of each holder is removed before the new figure is added.
		if(Ch_Boy.transform.childCount != 0) {
			Destroy(Ch_Boy.transform.GetChild(0).gameObject);
		}

		if(Ch_Hero.transform.childCount != 0) {
			Destroy(Ch_Hero.transform.GetChild(0).gameObject);
		}

		// A replay data string carries the boy index in its second '@' field, which replaces the
		// saved one; for example, a second field of 2 builds BOY_[2].
		if (ingame_data_type.Contains ("INGAME_TYPE_REPLAY")) {
			string[] arrColone = ingame_data_type.Split('@');
			index = int.Parse(arrColone[1]);
		}

		CharcaterManager boy = Instantiate(BOY_[index]);
		boy.transform.SetParent(Ch_Boy.transform);
		boy.transform.localScale = Vector3.one;
		boy.transform.localPosition = Vector2.one;
		boy.SetBoyChracterUI (index, eye, string.Empty);

		CharcaterManager hero = Instantiate(GIRL_);
		hero.transform.SetParent(Ch_Hero.transform);
		hero.transform.localScale = Vector3.one;
		hero.transform.localPosition = Vector2.one;
		hero.SetHeroChracterUI(eye, string.Empty);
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
		StartCoroutine (CoverCoroutine ());
	}

	/// <summary>
	/// After the 0.5-second fade the steps take 1, 0.8, 0.8 and 3 seconds, so the cover closes
	/// itself about 6.1 seconds after StartLayer.
	/// </summary>
	IEnumerator CoverCoroutine()
	{
		yield return new WaitForSeconds (1f);

		Ending_Img.SetActive (true);

		yield return new WaitForSeconds (0.8f);

		Object_Flash.GetComponent<Animation>().Play("EndingCoverFlashAnim");

		yield return new WaitForSeconds (0.8f);

		Object_Character.GetComponent<Animation>().Play("EndingCoverChAnim");

		yield return new WaitForSeconds (3f);

		EndLayer ();
	}

	//클릭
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

		if (Action_Cover_NextCallback != null)
			Action_Cover_NextCallback ();

		Destroy(gameObject);
	}
}
