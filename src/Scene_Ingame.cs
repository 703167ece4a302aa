/*
 * Plays one scripted story episode, row by row, from an XML list. StartWithData turns the
 * INGAME_TYPE string into an XML resource path, and Start later loads it through SetData, so
 * StartWithData must have run within Start's first 0.4 s wait. Start then either opens a cover
 * popup at row 0 or resumes at the saved row. Each advance (next tap, cover or choice callback,
 * skip) moves mIngameIndex and calls loadIngameData. That method dispatches on the row type: talk
 * rows are drawn by layoutIngame, choice rows open a Choice_Panel, and end rows rewrite
 * UserInfoManager save data and leave the scene. The isAction* flags, cleared by Invoke timers or
 * popup callbacks, gate the next and back inputs, and SetSaveIngameIndex records resume progress.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Scene_Ingame : Scene_Base
{
	/// <summary>
	/// Cached result of Instance_Ingame; filled on first access and reused afterwards.
	/// </summary>
	private static Scene_Ingame _instance;

	[Header("애니메이션용 카메라 ")]
	public GameObject mCameraShake;
	public GameObject CH_Prologue;

	// 모든 데이터 //
	Dictionary<string, object> mDicStory;
	/// <summary>
	/// Raw INGAME_TYPE value, which may carry an "@" suffix. Every mode test in this class uses
	/// Contains on it, so the suffix never blocks a match.
	/// </summary>
	string mData_Type = string.Empty;
	private string TALK_TYPE = string.Empty;

	/// <summary>
	/// Returns the Scene_Ingame found in the scene. If none exists, it reuses a GameObject whose
	/// name equals the type name, or creates one, and adds a new component to it, so the getter
	/// never returns null.
	/// </summary>
	public static Scene_Ingame Instance_Ingame {
		get{
			if (_instance == null)
				_instance = (Scene_Ingame) FindObjectOfType(typeof(Scene_Ingame));

			if (_instance == null) {
				string name = typeof(Scene_Ingame).ToString();
				GameObject obj = GameObject.Find (name);
				
				if(obj == null) {
					obj = new GameObject();
					obj.name = name;
					
				}
				
				_instance = obj.AddComponent<Scene_Ingame>();
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Chooses mXmlPath and the per-mode indices from datas["INGAME_TYPE"]. The mode tests are
	/// independent ifs, so if a string matched several, the last matching block would win. A null
	/// datas leaves every field at its default.
	/// </summary>
	public override void StartWithData (Dictionary<string, object> datas)
	{
		if(datas != null)
		{
			mDicStory = datas;

			// datas must hold an "INGAME_TYPE" key; the Dictionary indexer throws when the key is
			// absent.
			mData_Type = mDicStory["INGAME_TYPE"].ToString();
			Debug.Log("INGAME_TYPE : " + mDicStory["INGAME_TYPE"].ToString() + " // mData_Type : " + mData_Type);

			if(mData_Type.Contains("INGAME_TYPE_PROLOGUE"))
			{
				mXmlPath = string.Format("Data/Xml/Story/Story/episode000");
			}

			if(mData_Type.Contains("INGAME_TYPE_STORY")) {
				// The story index is zero-based and the file number is one-based, padded to two
				// digits. Saved index 2 gives 3, which gives "episode003".
				mXmlPath = string.Format("Data/Xml/Story/Story/episode0{0:00}", UserInfoManager.instance().getSaveStoryIndex () + 1);}

			if(mData_Type.Contains("INGAME_TYPE_DATE_COMMON_STORY")) {
				mXmlPath = string.Format("Data/Xml/Story/Story/episode004_1");}

			if(mData_Type.Contains("INGAME_TYPE_DATE_PLAY"))
			{
				// Also kept in mCh_Index so that Start can pass it to a cover popup. Boy index 1
				// gives "Data/Xml/Story/Date/episode212".
				mCh_Index = UserInfoManager.instance().getSaveDate_Boy_Index();
				mXmlPath = string.Format("Data/Xml/Story/Date/episode{0}12", UserInfoManager.instance().getSaveDate_Boy_Index() + 1);
			}

			if(mData_Type.Contains("INGAME_TYPE_SUM_PLAY"))
			{
				// Quarter episodes are numbered from story index 5. Sum boy 2 with story index 7
				// gives index_ 2 and "Data/Xml/Story/Quter/2/episode302".
				int index_ = UserInfoManager.instance().getSaveStoryIndex() - 5;
				mXmlPath = string.Format("Data/Xml/Story/Quter/{0}/episode{1}{2:00}", 
				                         UserInfoManager.instance().getSaveSum_Boy(), 
				                         UserInfoManager.instance().getSaveSum_Boy() + 1, index_);
			}

			if(mData_Type.Contains("INGAME_TYPE_ENDING"))
			{
				// Expects "INGAME_TYPE_ENDING@<suffix>", so temp[1] needs the "@" to be present.
				// mEnding_Kind keeps "episode" plus the suffix for the end-row logic in
				// loadIngameData.
				string[] temp = mData_Type.Split('@');
				string temp_end = temp[1];
				mXmlPath = string.Format("Data/Xml/Story/Ending/{0}/episode{1}", UserInfoManager.instance().getSaveSum_Boy(), temp_end);
				mEnding_Kind = string.Format("episode{0}", temp_end);
			}

			if(mData_Type.Contains("INGAME_TYPE_REPLAY")) // 다시보기 inGame_type@ index
			{
				string[] temp2 = mData_Type.Split('@');
				string temp_end_replay = temp2[1];
				// The first digit of the suffix is the one-based boy number.
				// "INGAME_TYPE_REPLAY@209" gives mCh_Index_Replay 1, the path
				// "Ending/1/episode209", and mIngame_DataType "INGAME_TYPE_REPLAY@1".
				mCh_Index_Replay = int.Parse(temp_end_replay.Substring(0,1)) - 1;
				mXmlPath = string.Format("Data/Xml/Story/Ending/{0}/episode{1}", mCh_Index_Replay, temp_end_replay);

				mIngame_DataType = string.Format("{0}@{1}", "INGAME_TYPE_REPLAY", mCh_Index_Replay);
				mEnding_Kind = string.Format("episode{0}", temp_end_replay);
			}

			if(mData_Type.Contains("INGAME_TYPE_IDOL"))
			{
				string[] temp2 = mData_Type.Split('@');
				// "INGAME_TYPE_IDOL@2" gives mCh_Index 2 and the path
				// "Data/Xml/Story/Idol/episode311".
				mCh_Index = int.Parse(temp2[1]);
				mXmlPath = string.Format("Data/Xml/Story/Idol/episode{0}11", mCh_Index+1);
			}

			if(mData_Type.Contains("INGAME_TYPE_BONUS"))
			{
				mXmlPath = string.Format("Data/Xml/Story/Bonus/episode500");
			}
		}
	}

	/// <summary>
	/// -1 means no boy has been chosen; it is passed unchanged to the sum cover.
	/// </summary>
	private int mCh_Index = -1;
	private string mEnding_Kind = string.Empty;
	private string mIngame_DataType = string.Empty;

	void Awake()
	{}

	/// <summary>
	/// Resets the screen each time the scene is enabled: it stops audio, shows the fade layer,
	/// hides the top bar, clears both labels and makes the talk box fully transparent, so nothing
	/// from a previous run shows before the first row is drawn.
	/// </summary>
	private void OnEnable()
	{
		AudioController.StopAll ();
		Ingame_FadeInOut.SetActive (true);

		Scene_Base.Instance.showTopbar (false, string.Empty);
		Label_Name.text = string.Empty;
		Label_Message.text = string.Empty;

		float alpha = Object_TalkBox.GetComponent<AnimatedAlpha>().alpha;
		if(alpha > 0) {Object_TalkBox.GetComponent<AnimatedAlpha>().alpha = 0;}

		// 이벤트 등록
		Cover_Ingame.Action_Cover_NextCallback += Action_Cover_NextCallback;
		// The cover, choice and illust events are reached through type names, so they are static.
		// OnDisable removes the same handlers, which keeps repeated enable cycles from piling up
		// duplicate subscriptions.
		Cover_Sum.Action_Cover_NextCallback += Action_Cover_NextCallback;
		Cover_Ending.Action_Cover_NextCallback += Action_Cover_NextCallback;

		Choice_Panel.Action_Choice_Next += Action_Choice_NextCallback;

		Popup_Illust.Action_Ending_Illust += Action_Ending_Illust;

		if (Ch_Pivot_L.transform.childCount != 0)
		{
			// Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay
			// valid while this loop walks every leftover character under the pivot.
			for(int i =0; i < Ch_Pivot_L.transform.childCount; i++) { Destroy(Ch_Pivot_L.transform.GetChild(i).gameObject); }
		}
		if (Ch_Pivot_C.transform.childCount != 0)
		{
			for(int i =0; i < Ch_Pivot_C.transform.childCount; i++) { Destroy(Ch_Pivot_C.transform.GetChild(i).gameObject); }
		}
		if (Ch_Pivot_R.transform.childCount != 0)
		{
			for(int i =0; i < Ch_Pivot_R.transform.childCount; i++) { Destroy(Ch_Pivot_R.transform.GetChild(i).gameObject); }
		}
	}

	/// <summary>
	/// Mirrors every subscription made in OnEnable, so no static event keeps calling into a
	/// disabled scene.
	/// </summary>
	private void OnDisable()
	{
		// 커버 선택 지움 Cover_Ingame,
		Cover_Ingame.Action_Cover_NextCallback -= Action_Cover_NextCallback;
		Cover_Sum.Action_Cover_NextCallback -= Action_Cover_NextCallback;
		Cover_Ending.Action_Cover_NextCallback -= Action_Cover_NextCallback;

		Choice_Panel.Action_Choice_Next -= Action_Choice_NextCallback;

		Popup_Illust.Action_Ending_Illust -= Action_Ending_Illust;
	}

	void Update()
	{
	}

	/// <summary>
	/// Resource path chosen by StartWithData and read only by SetData.
	/// </summary>
	private string mXmlPath = string.Empty;

	/// <summary>
	/// The Temp* fields hold the last applied BGM, speaker name, bubble animation, bubble position
	/// and illustration position. layoutIngame, TalkPosAnim and IllPosAnim compare against them to
	/// find out what changed.
	/// </summary>
	private string TempBGM = string.Empty;
	private string TempName = string.Empty;

	private string TempCh_L = string.Empty;
	private string TempCh_C = string.Empty;
	private string TempCh_R = string.Empty;

	private string TempTalkAnim = string.Empty;
	private string TempTalkPosObj = string.Empty;
	private string TempIllPosObj = string.Empty;

	/// <summary>
	/// Prepares the character look table, then reads the episode rows. The null guard means only
	/// the first call reads mXmlPath; later calls keep the list already loaded.
	/// </summary>
	public void SetData()
	{
		CharcaterManager mCharcater = new CharcaterManager();
		mCharcater.Setting_Look_Table();

		if(mListStory == null)
		{			
			mListStory = new List<xmlData>();
			mListStory = XmlParser.Read <xmlData> (mXmlPath, false, false);
		}
	}

	private List<xmlData> mListStory;
	/// <summary>
	/// Index of the current row in mListStory. Every advance path changes it before calling
	/// loadIngameData.
	/// </summary>
	private int mIngameIndex;

	private string mStrBackground = string.Empty;
	private string mStrMessage = string.Empty;

	private string date_type = string.Empty;

	/// <summary>
	/// The two 0.4 s waits space out loading. After that the scene either shows row 0's cover or
	/// resumes the saved row directly, and finally decides whether the skip button is visible.
	/// </summary>
	IEnumerator Start()
	{
		yield return new WaitForSeconds(0.4f);
		SetData();
		yield return new WaitForSeconds(0.4f);

		// Replay, idol and bonus runs always start from row 0; other modes resume at the row index
		// stored in UserInfoManager.
		if(mData_Type.Contains("INGAME_TYPE_REPLAY"))
		{
			mIngameIndex = 0;
		}
		else if(mData_Type.Contains("INGAME_TYPE_IDOL"))
		{
			mIngameIndex = 0;
		}
		else if(mData_Type.Contains("INGAME_TYPE_BONUS"))
		{
			mIngameIndex = 0;
		}
		else {
			mIngameIndex = UserInfoManager.instance().getSaveIngameIndex();
		}

		// At row 0 the first row's cover_type picks the popup: "100" and "105" use the common
		// cover, "101" and "104" the sum cover, "102" and "103" the ending cover. Any other value
		// opens nothing and leaves isActionCover false, so row 0 is not laid out here and the
		// first next tap loads row 1.
		if(mIngameIndex == 0)
		{
			if(mListStory [0].cover_type.Equals("100"))
			{
				// isActionCover blocks next and back until the cover's callback clears it; that
				// callback also advances to row 1.
				isActionCover = true;
				openPopup_Cover_Common(mListStory[0].cover_title, mListStory[0].cover_type);
			}
			if(mListStory [0].cover_type.Equals("101"))
			{
				isActionCover = true;
				if(mCh_Index != -1)
				{
					openPopup_Cover_Sum(mListStory[0].cover_title, mListStory[0].cover_type, mCh_Index);
				}
				else {
					openPopup_Cover_Sum(mListStory[0].cover_title, mListStory[0].cover_type, mCh_Index);
				}
			}
			if(mListStory [0].cover_type.Equals("102"))
			{
				isActionCover = true;
				openPopup_Cover_Ending("102", mIngame_DataType);
			}
			if(mListStory [0].cover_type.Equals("103"))
			{
				isActionCover = true;
				openPopup_Cover_Ending("103", mIngame_DataType);
			}

			if(mListStory [0].cover_type.Equals("104"))
			{
				isActionCover = true;
				openPopup_Cover_Sum(mListStory[0].cover_title, "104", mCh_Index);
			}

			if(mListStory [0].cover_type.Equals("105"))
			{
				isActionCover = true;
				openPopup_Cover_Common(mListStory[0].cover_title, mListStory[0].cover_type);
			}
		}
		else
		{
			// Resuming mid-episode skips the cover: the fade clears and the saved row is laid out
			// at once. Choice rows keep the talk box hidden.
			Animation fade = Ingame_FadeInOut.GetComponent<Animation>();
			fade.Play("FadeOutAnim");

			loadIngameData();	

			if(mListStory[mIngameIndex].type != Integers.XML_TYPE_CHOICE)
			{
				TalkBox_Enable();
			}
		}

		
		// The skip button is shown once this episode's id (row 0's id) has been saved as seen, or
		// when the test skip flag is set.
		if(UserInfoManager.instance().getSaveItem(mListStory [0].id))
		{
			Btn_Skip.SetActive(true);
		}
		else 
		{ 
			Btn_Skip.SetActive(false); 

			if(UserInfoManager.instance().getSaveTestSkip())
				Btn_Skip.SetActive(true);
		}
	}

	/// <summary>
	/// Runs the row at mIngameIndex according to its type and then records that type in mType,
	/// which SetSaveIngameIndex reads when it decides whether to persist progress.
	/// </summary>
	void loadIngameData()
	{
		int type_ = mListStory[mIngameIndex].type;

		switch (type_) {
		case Integers.XML_TYPE_COMMON_TALK:
			StartCoroutine(layoutIngame(mListStory[mIngameIndex]));
			break;

		case Integers.XML_TYPE_CHOICE:
			// A choice row can still show a bubble and an illustration. isActionChoice blocks back
			// input until Action_Choice_NextCallback clears it.
			TalkPosAnim(mListStory[mIngameIndex].anim_talk, mListStory[mIngameIndex].talk_type, mListStory[mIngameIndex].talk_pos, mStrMessage);
			IllPosAnim(mListStory[mIngameIndex].illust_type, mListStory[mIngameIndex].illust_pos, mListStory[mIngameIndex].illust_file);
			isActionChoice = true;
			TalkBox_Disable();
			
			// Counts choice rows from the top until reaching the row whose idx equals
			// mIngameIndex, which gives this choice's zero-based ordinal. With choices at rows 3
			// and 10 and mIngameIndex 10, index ends at 1.
			int index = -1;
			int k = 0;
			try {
				while (true)
				{
					if(mListStory[k].type == Integers.XML_TYPE_CHOICE)
					{
						index++;
						if(int.Parse(mListStory[k].idx) == mIngameIndex)
							break;
					}
					k += 1;
				}

				StartCoroutine(layoutIngame(mListStory[mIngameIndex]));
				openPopup_Choice(mListStory, mIngameIndex, index);
			}
			catch (System.Exception e) {	
				// If no choice row's idx matches, k runs past the list end and the indexer throws,
				// or int.Parse throws on a bad idx. The catch logs k, the current index and the
				// ordinal reached, and no choice popup opens.
				Debug.LogError("XML_TYPE_CHOICE error : " + e.ToString());
				Debug.LogError("error 선택지 인게임 인덱스 : " + k + "// 현재 인게임인덱스 : " + mIngameIndex + " //몇번째 선택지? : " + index);
			}

			break;

		case Integers.XML_TYPE_CHOICE_END:
			// Steps forward past every row whose tag is nonzero, then loads the first row with tag
			// 0 through a recursive call. Both inner branches act the same, so the list length
			// check changes nothing.
			while (true)
			{
				if(mListStory[mIngameIndex].tag == 0)
				{
					if(mIngameIndex >= mListStory.Count -1)
					{
						loadIngameData();
						break;
					}
					else {
						loadIngameData();
						break;
					}
				}
				else {
					mIngameIndex = mIngameIndex + 1;
				}
			}
			break;

		// Finishing a normal story episode saves progress and leaves the scene asynchronously.
		case Integers.XML_TYPE_STORY_END: StartCoroutine(SetSaveGame()); break;
		case Integers.XML_TYPE_DATE_COMMON_END:
		{
			// Marks the episode as seen and clears the resume index, background, BGM and XML path,
			// so the next visit starts fresh. The play-game marker records which step comes next
			// before returning to the named room scene.
			UserInfoManager.instance().setSaveItem(mListStory[0].id, true);
			UserInfoManager.instance().setSaveIngameIndex(0);
			UserInfoManager.instance().setSaveIngameBackground(string.Empty);
			UserInfoManager.instance().setSaveIngameBGM(string.Empty);
			UserInfoManager.instance().setSaveXmlPath(string.Empty);
			UserInfoManager.instance().setSavePlayGame("INGAME_TYPE_DATE_COMMON_STORY");
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, "Scene_Room_Girl", null);
			break;
		}
		case Integers.XML_TYPE_DATE_SELECT_END:
		{
			// Same reset as the date common end, but the marker says the date selection comes
			// next, and the current scene is replaced by the date scene instead of popped.
			UserInfoManager.instance().setSaveItem(mListStory[0].id, true);
			UserInfoManager.instance().setSaveIngameIndex(0);
			UserInfoManager.instance().setSaveIngameBackground(string.Empty);
			UserInfoManager.instance().setSaveIngameBGM(string.Empty);
			UserInfoManager.instance().setSaveXmlPath(string.Empty);
			UserInfoManager.instance().setSavePlayGame("INGAME_TYPE_DATE");
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "Scene_Date", null);
			break;
		}

		case Integers.XML_TYPE_SUM_SELECT_END:
		{
			// Same reset, with the marker pointing at the sum selection and the scene replaced by
			// the sum scene.
			UserInfoManager.instance().setSaveItem(mListStory[0].id, true);
			UserInfoManager.instance().setSaveIngameIndex(0);
			UserInfoManager.instance().setSaveIngameBackground(string.Empty);
			UserInfoManager.instance().setSaveIngameBGM(string.Empty);
			UserInfoManager.instance().setSaveXmlPath(string.Empty);
			UserInfoManager.instance().setSavePlayGame("INGAME_TYPE_SUM_SELECT");
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "Scene_Sum", null);
			break;
		}

		case Integers.XML_TYPE_END: 
			// Replay runs only mark the episode as seen; they leave story progress, choices and
			// love points untouched.
			if(mData_Type.Contains("INGAME_TYPE_REPLAY"))
			{
				UserInfoManager.instance().setSaveItem(mListStory[0].id, true);

				// Substring(8) skips "episode" plus the first suffix character, so "episode109"
				// gives "09". mEnding_Kind has at least 8 characters only in ENDING and REPLAY
				// modes, where StartWithData sets it.
				string ep = mEnding_Kind.Substring(8);
				if(ep.Equals("09")) // 여자주인공 EP 09 일러스트는 수동
				{
					// For ending "09" the illustration is taken from the first row with
					// illust_type "1"; the bound Count - 1 leaves the last row out of the search.
					for(int i=0;i < mListStory.Count -1; i++)
					{
						if(mListStory[i].illust_type.Equals("1"))
						{
							illust_name = mListStory[i].illust_file;
							break;
						}
					}
				}

				// With no illustration the replay pops straight back. Otherwise the illust popup
				// opens, and its Action_Ending_Illust event later runs initSaveGame.
				if(illust_name.Equals(string.Empty))
				{
					BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
				}
				else {
					// Illustration names are passed without their ".png" extension.
					Ray_Singleton<PopupManager>.Instance.openPopup_Illust(illust_name.Replace(".png", string.Empty), mData_Type);
				}
			}
			else 
			{
				UserInfoManager.instance().setSaveItem(mListStory[0].id, true);

				// Same ending "09" illustration lookup as the replay branch.
				string ep = mEnding_Kind.Substring(8);
				if(ep.Equals("09")) // 여자주인공 EP 09 일러스트는 수동
				{
					for(int i=0;i < mListStory.Count -1; i++)
					{
						if(mListStory[i].illust_type.Equals("1"))
						{
							illust_name = mListStory[i].illust_file;
							break;
						}
					}
				}
				
				// 엔딩 본 선택지 정보 지우기
				for (int m=0; m < 20; m++)
				{
					// Clears every saved choice flag for m 0 to 19 and s 0 to 9, which is 200
					// flags in all.
					for(int s=0; s <10; s++)
					{
						UserInfoManager.instance().setSaveChoice(m, s, false);
					}
				}

				// 러브포인트 초기화
				for (int sum =0; sum < 4; sum++)
				{
					// Resets each of the four slots: the sum love point becomes 0, and the love
					// point becomes LOVE_MAX_POINT[sum] when that slot's quarter item is owned and
					// 0 otherwise. The date common love point is also zeroed.
					SecurityPlayerPrefs.SetInt("save_love_sum_point_" + sum, 0);
					if(UserInfoManager.instance().getSaveItem(Strings.SUM_QUTER_ITEM[sum]))
					{
						SecurityPlayerPrefs.SetInt("save_love_point_" + sum, Integers.LOVE_MAX_POINT[sum]);
					}
					else {SecurityPlayerPrefs.SetInt("save_love_point_" + sum, 0);}
					UserInfoManager.instance().setSaveLovePoint_DateCommon(sum, 0);
				}

				UserInfoManager.instance().setSaveSum_Quter(false);
				// Story index -1 makes a later STORY-mode start format -1 + 1 = 0, which is
				// "episode000".
				UserInfoManager.instance().setSaveStoryIndex(-1);
				UserInfoManager.instance().setSaveIngameIndex(0);
				UserInfoManager.instance().setSaveIngameBackground(string.Empty);
				UserInfoManager.instance().setSaveIngameBGM(string.Empty);
				UserInfoManager.instance().setSavePlayGame(string.Empty);
				UserInfoManager.instance().setSaveDate_Boy_Index(-1);
				UserInfoManager.instance().setSaveSum_Boy(-1);

				// Flags the base scene to show its mid advertisement.
				Scene_Base.Instance.ISACTION_MID_AD = true;

				if(illust_name.Equals(string.Empty))
				{
					if(mData_Type.Contains("INGAME_TYPE_REPLAY"))
					{
						BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
					}
					else 
					{
						// The retention statistics call is keyed by the episode id before
						// returning to the main scene.
						Ray_Singleton<Ray_StatisticsManager>.Instance.SendRetention_Adbrix(mListStory[0].id);
						BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, "Scene_Main", null);
					}
				}
				else {
					Ray_Singleton<Ray_StatisticsManager>.Instance.SendRetention_Adbrix(mListStory[0].id);
					Ray_Singleton<PopupManager>.Instance.openPopup_Illust(illust_name.Replace(".png", string.Empty), mData_Type);
				}


			}
			
			break;
		}

		// For a CHOICE_END row the recursive call has already set mType; this line then sets it
		// again from the row that was finally loaded.
		mType = mListStory[mIngameIndex].type;
	}

	/// <summary>
	/// Set only by the ending "09" search above; it otherwise keeps its earlier value for the
	/// lifetime of this component.
	/// </summary>
	string illust_name = string.Empty;

	/// <summary>
	/// Handler for the ending illust popup's event; it finishes the save and leaves the scene.
	/// </summary>
	void Action_Ending_Illust()
	{
		StartCoroutine(initSaveGame());
	}

	/// <summary>
	/// Applies one talk row in a fixed order: animation, background, BGM, sound effect, speaker
	/// name, illustration, the three character slots, then the message. Waiting for the end of the
	/// frame first lets the previous row's changes settle.
	/// </summary>
	IEnumerator layoutIngame(xmlData data)
	{
		yield return new WaitForEndOfFrame();

		// "-1" or an empty anim plays nothing; "-1" or "0" in background and bgm keeps the saved
		// one, and a "-1" or empty message leaves the text as it is.
		if(!data.anim.Equals("-1") && !data.anim.Equals(string.Empty))
		{
			// A full-screen fade: after 0.7 s the illustrations are cleared and the prologue
			// character hidden, then a further 0.3 s passes, so the swap happens mid-fade before
			// the rest of the row is applied. Other codes go to IngameAnimation.
			if(data.anim.Equals("페이드인아웃") || data.anim.Equals("0"))
			{
				Animation fadeInOut = Ingame_FadeInOut.GetComponent<Animation>();
				fadeInOut.Play("FadeInOutAnim");

				yield return new WaitForSeconds(0.7f);
				IllPosAnim(string.Empty, string.Empty, string.Empty);
				CH_Prologue.SetActive(false);

				yield return new WaitForSeconds(0.3f);
			}
			else {
				IngameAnimation(data.anim);
			}
		}

		if(!data.background.Equals("-1") && !data.background.Equals("0"))
		{
			if(!data.background.Equals(string.Empty))
			{
				// Background names may carry ".png", which is stripped because Resources paths
				// have no extension.
				mSprite_Background.GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> (string.Format("Images/00_background/{0}", data.background.Replace(".png", string.Empty)));
			}
			else {
				if(mData_Type.Contains("INGAME_TYPE_REPLAY")){}
				else if(mData_Type.Contains("INGAME_TYPE_IDOL")){}
				else if(mData_Type.Contains("INGAME_TYPE_BONUS")){}
				else if(mData_Type.Contains("INGAME_TYPE_PROLOGUE")){}
				else {
					// An empty background in the main story modes reloads the saved background.
					// Replay, idol, bonus and prologue runs keep whatever sprite is already shown.
					mSprite_Background.GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> (string.Format("Images/00_background/{0}", UserInfoManager.instance().getSaveIngameBackground()));
				}
			}
		}
		else {
			// For "-1" or "0", the saved background is reapplied when one exists, outside the
			// replay, idol, bonus and prologue modes.
			if(!UserInfoManager.instance().getSaveIngameBackground().Equals(string.Empty))
			{
				if(mData_Type.Contains("INGAME_TYPE_REPLAY")){}
				else if(mData_Type.Contains("INGAME_TYPE_IDOL")){}
				else if(mData_Type.Contains("INGAME_TYPE_BONUS")){}
				else if(mData_Type.Contains("INGAME_TYPE_PROLOGUE")){}
				else {
					mSprite_Background.GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> (string.Format("Images/00_background/{0}", UserInfoManager.instance().getSaveIngameBackground()));
				}
			}
		}

		if(!data.bgm.Equals("-1") && !data.bgm.Equals("0"))
		{
			if(!data.bgm.Equals(string.Empty))
			{
				// TempBGM records the newest explicit track. PlayBgm still runs on every row that
				// names a track, even when it matches TempBGM.
				if(!TempBGM.Equals(data.bgm.Replace(".mp3", string.Empty)))
				{
					TempBGM = data.bgm.Replace(".mp3", string.Empty);
				}
				Scene_Base.Instance.PlayBgm("BGM", data.bgm.Replace(".mp3", string.Empty));
			}
			else
			{
				if(mData_Type.Contains("INGAME_TYPE_REPLAY")){}
				else if(mData_Type.Contains("INGAME_TYPE_IDOL")){}
				else if(mData_Type.Contains("INGAME_TYPE_BONUS")){}
				else if(mData_Type.Contains("INGAME_TYPE_PROLOGUE")){}
				else {
					// An empty BGM plays the saved track only while TempBGM is still empty. After
					// resuming at a row with no BGM the saved track starts once, and later empty
					// rows do not restart it.
					if(TempBGM.Equals(string.Empty)) { TempBGM = UserInfoManager.instance().getSaveIngameBGM(); Scene_Base.Instance.PlayBgm("BGM", TempBGM); }
				}
			}

		}
		else
		{
			if(!UserInfoManager.instance().getSaveIngameBGM().Equals(string.Empty))
			{
				if(mData_Type.Contains("INGAME_TYPE_REPLAY")){}
				else if(mData_Type.Contains("INGAME_TYPE_IDOL")){}
				else if(mData_Type.Contains("INGAME_TYPE_BONUS")){}
				else if(mData_Type.Contains("INGAME_TYPE_PROLOGUE")){}
				else {
					// "-1" or "0" always replays the saved track, when there is one, outside the
					// four special modes.
					TempBGM = UserInfoManager.instance().getSaveIngameBGM(); Scene_Base.Instance.PlayBgm("BGM", TempBGM);
				}
			}
		}

		if(!data.se.Equals(string.Empty))
		{
			// Sound effects go through the same PlayBgm call on the "SFX" channel, without the
			// ".mp3" extension.
			Scene_Base.Instance.PlayBgm("SFX", data.se.Replace(".mp3", string.Empty));
		}

		if(!data.name.Equals(string.Empty))
		{
			// The name fade only replays when the speaker changes, so consecutive lines by one
			// speaker do not flicker.
			if(!TempName.Equals(data.name))
			{
				TempName = data.name;
				TalkBox_NameAnim ();
			}

			// "##@@@" must be replaced before "@@@" and "##", because it contains both shorter
			// tokens. "##@@@" becomes the full name, not first name plus second name.
			if(!data.name.Equals(string.Empty))
				Label_Name.text = data.name.Replace("##@@@", 
				                                    UserInfoManager.instance().getSaveUserFullName()).Replace("@@@", 
				                                                                                              UserInfoManager.instance().getSaveNameSecund()).Replace("##", UserInfoManager.instance().getSaveNameFirst());
		}
		else {
			Label_Name.text = string.Empty;
		}

		// An illust_type of "0" shows the row's illustration. An empty type with no bubble fields
		// calls IllPosAnim with the row's own values, which hides every illustration when position
		// and file are also empty. Bubble rows get their illustration from TalkPosAnim instead.
		if(!data.illust_type.Equals("-1"))
		{
			if(!data.illust_type.Equals(string.Empty))
			{
				if(data.illust_type.Equals("0"))
					IllPosAnim(data.illust_type, data.illust_pos, data.illust_file);	
			}
			else {
				if(data.anim_talk.Equals(string.Empty) && data.talk_type.Equals(string.Empty) && data.talk_pos.Equals(string.Empty))
				{
					IllPosAnim(data.illust_type, data.illust_pos, data.illust_file);
				}
			}
		}

		// An empty or "-1" slot removes the character at that pivot; otherwise CreateCh fills or
		// updates it, with 0, 1 and 2 meaning left, center and right.
		if(data.ch_L.Equals(string.Empty) || data.ch_L.Equals("-1"))
		{
			if (Ch_Pivot_L.transform.childCount != 0)
			{ 
				Destroy(Ch_Pivot_L.transform.GetChild(0).gameObject); 
			}
		}else {
			CreateCh(0, data.ch_L, data.ch_face_L);
		}

		if(data.ch_C.Equals(string.Empty) || data.ch_C.Equals("-1"))
		{
			if (Ch_Pivot_C.transform.childCount != 0)
			{ 
				Destroy(Ch_Pivot_C.transform.GetChild(0).gameObject); 
			}
		}else {
			CreateCh(1, data.ch_C, data.ch_face_C);
		}

		if(data.ch_R.Equals(string.Empty) || data.ch_R.Equals("-1"))
		{
			if (Ch_Pivot_R.transform.childCount != 0)
			{ 
				Destroy(Ch_Pivot_R.transform.GetChild(0).gameObject); 
			}
		}else {
			CreateCh(2, data.ch_R, data.ch_face_R);
		}

		if(!data.message.Equals("-1") && !data.message.Equals(string.Empty))
		{
			// With a bubble animation the text goes only into the speech bubble, and the talk box
			// label is emptied.
			if(!data.anim_talk.Equals(string.Empty))
			{
				Label_Message.text = string.Empty;

				mStrMessage = data.message.Replace("##@@@", UserInfoManager.instance().getSaveUserFullName()).Replace("@@@", 
				                       UserInfoManager.instance().getSaveNameSecund()).Replace("##", UserInfoManager.instance().getSaveNameFirst());

				TalkPosAnim(data.anim_talk, data.talk_type, data.talk_pos, mStrMessage);			
			}	
			else 
			{
				// When all three bubble fields are empty, TalkPosAnim hides any open bubbles (its
				// msg argument is not read in that branch) and the talk box label fades in with
				// the new text.
				if(data.anim_talk.Equals(string.Empty) && data.talk_type.Equals(string.Empty) && data.talk_pos.Equals(string.Empty))
				{
					TalkPosAnim(data.anim_talk, data.talk_type, data.talk_pos, mStrMessage);
					
					TalkBox_MessageAnim ();
					Label_Message.text = string.Empty;
					
					mStrMessage = data.message.Replace("##@@@", UserInfoManager.instance().getSaveUserFullName()).Replace("@@@", 
					                                   UserInfoManager.instance().getSaveNameSecund()).Replace("##", UserInfoManager.instance().getSaveNameFirst());
					Label_Message.text = mStrMessage;
				}
				else {
					// When a bubble type or position is given without an animation, only the talk
					// box label shows the text.
					TalkBox_MessageAnim ();
					Label_Message.text = string.Empty;
					
					mStrMessage = data.message.Replace("##@@@", UserInfoManager.instance().getSaveUserFullName()).Replace("@@@", 
					                                   UserInfoManager.instance().getSaveNameSecund()).Replace("##", UserInfoManager.instance().getSaveNameFirst());
					Label_Message.text = mStrMessage;
				}
			}
		}
	}

	/// <summary>
	/// Plays one numbered scene effect. "1" shakes the camera, "2" and "3" show and hide the
	/// remember overlay, "4" and "5" show and hide the boy illustration, and "6" starts the
	/// prologue hero zoom. Any code blocks input for 0.5 s through isActionAnimation, including
	/// codes with no effect.
	/// </summary>
	public void IngameAnimation(string animation)
	{
		isActionAnimation = true;

		if(animation.Equals("1")) { CameraShake(); }

		if(animation.Equals("2"))
		{ 
			Object_Remember.SetActive(true);
			Animation remember = Object_Remember.GetComponent<Animation>();
			remember.Play("RememberInAnim");
		}

		if(animation.Equals("3"))
		{ 
			Animation remember = Object_Remember.GetComponent<Animation>();
			remember.Play("RememberOutAnim");
		}

		if(animation.Equals("4"))
		{
			if(mData_Type.Contains("INGAME_TYPE_REPLAY"))
			{
				Debug.LogError(string.Format("Images/Illust/item_illust_boy{0}", mCh_Index_Replay));
				// Illustration files are numbered from 1, so replay index 1, or saved sum boy 1,
				// loads "item_illust_boy2".
				Sprite_Illust.sprite2D = Resources.Load<Sprite>(string.Format("Images/Illust/item_illust_boy{0}", mCh_Index_Replay + 1));
			} 
			else {
				Sprite_Illust.sprite2D = Resources.Load<Sprite>(string.Format("Images/Illust/item_illust_boy{0}", UserInfoManager.instance().getSaveSum_Boy()+1));
			}

			Object_Illust.SetActive(true);
			Animation remember = Object_Illust.GetComponent<Animation>();
			remember.Play("Illust_Anim");
		}

		if(animation.Equals("5")) 
		{ 
			Animation remember = Object_Illust.GetComponent<Animation>();
			remember.Play("Illust_Anim_Off");
		}

		
		if(animation.Equals("6")) 
		{ 
			// The next button and the talk box are hidden because HeroCameraZoomAnim advances the
			// row by itself when the zoom ends.
			CH_Prologue.SetActive(true);
			Btn_Next.SetActive(false);
			TalkBox_Disable();
			StartCoroutine(HeroCameraZoomAnim());
		}
		
		// Invoke does not cancel earlier pending calls, so the earliest scheduled
		// isActionAnimation_ clears the flag. TalkPosAnim's 0.5 s followed by IllPosAnim's 0.2 s
		// unblocks input after 0.2 s.
		Invoke ("isActionAnimation_", 0.5f);
	}
	
	/// <summary>
	/// Plays the zoom on this object's own Animation, waits 4 s, then moves to the next row and
	/// brings back the talk box and the next button.
	/// </summary>
	IEnumerator HeroCameraZoomAnim()
	{
		Animation anim = gameObject.GetComponent<Animation>();
		anim.Play("Prol_Ch_Anim");
		yield return new WaitForSeconds (4);
		onNextCallback();
		TalkBox_Enable();
		Btn_Next.SetActive(true);
	}

	/// <summary>
	/// Shows or hides the speech bubble at one of nine positions named "1" to "9" under
	/// Object_Talk_Pos. With all three fields empty it fades out every visible bubble; otherwise it
	/// fills, styles and animates one bubble and retires the previous one.
	/// </summary>
	public void TalkPosAnim(string anim_talk, string talk_type, string talk_pos, string msg)
	{
		if(anim_talk.Equals(string.Empty) && talk_type.Equals(string.Empty) && talk_pos.Equals(string.Empty))
		{
			// isActionTalkPosAnim makes a run of consecutive empty rows play the disable animation
			// only once; showing a bubble clears the flag again.
			if(!isActionTalkPosAnim)
			{
				TempTalkAnim = string.Empty;
				TempTalkPosObj = string.Empty;
				isActionTalkPosAnim = true;

				GameObject[] bubbles = new GameObject[]{
						Object_Talk_Pos.transform.Find("1").gameObject,
						Object_Talk_Pos.transform.Find("2").gameObject,
						Object_Talk_Pos.transform.Find("3").gameObject,
						Object_Talk_Pos.transform.Find("4").gameObject,
						Object_Talk_Pos.transform.Find("5").gameObject,
						Object_Talk_Pos.transform.Find("6").gameObject,
						Object_Talk_Pos.transform.Find("7").gameObject,
						Object_Talk_Pos.transform.Find("8").gameObject,
						Object_Talk_Pos.transform.Find("9").gameObject,
				};

				for(int i = 0; i < 9; i++)
				{
					// Only bubbles whose image alpha is above 0 get the disable animation, so
					// hidden ones are left alone.
					float alpha = bubbles[i].transform.Find("img").GetComponent<AnimatedAlpha>().alpha;
					if(alpha > 0)
					{				
						Animation remember = bubbles[i].GetComponent<Animation>();
						remember.Play("Talk_Pos_Disable");	
					}
				}
			}
		}
		else {
			isActionTalkPosAnim = false;
			isActionAnimation = true;

			// 말풍선 위치가 없거나 없음일때 무조건 1번으로 배치
			if(talk_pos.Equals("없음(랜덤)") || talk_pos.Equals(string.Empty)) { talk_pos = "1"; }
			
			Animation bubble_anim = Object_Talk_Pos.transform.Find(talk_pos).GetComponent<Animation>();
			UILabel message = Object_Talk_Pos.transform.Find(talk_pos).Find("img").Find("Label").GetComponent<UILabel>();
			Animation label_anim = Object_Talk_Pos.transform.Find(talk_pos).Find("img").Find("Label").GetComponent<Animation>();
			UI2DSprite img = Object_Talk_Pos.transform.Find(talk_pos).Find("img").GetComponent<UI2DSprite>();
			img.MakePixelPerfect ();
			message.text = msg;
			label_anim.Play ("Text_AlphaAnim");
			
			if(!TempTalkAnim.Equals(anim_talk))
			{
				TempTalkAnim = anim_talk;
			}

			// The int overload returns 0 to 3, excluding the upper bound, which picks one of the
			// four entries in talk_anim.
			int rand_anim = Random.RandomRange(0,4);
			string[] talk_anim = new string[]{"Talk_Pos_Pop_Enable", "Talk_Pos_Shake_Enable", "Talk_Pos_Scale_Enable", "Talk_Pos_FadeIn_Enable"};

			// The bubble sprite is chosen by talk_type, given either as its Korean label or as the
			// digit 0 to 3. An unmatched value keeps the previous sprite.
			if(talk_type.Equals("네모") || talk_type.Equals("0"))
			{ img.sprite2D = Resources.Load<Sprite> (string.Format("Images/07_IngameStory/TalkBox/image_bubble1"));}

			if(talk_type.Equals("타원") || talk_type.Equals("1"))
			{ img.sprite2D = Resources.Load<Sprite> (string.Format("Images/07_IngameStory/TalkBox/image_bubble2"));}

			if(talk_type.Equals("속마음") || talk_type.Equals("2"))
			{ img.sprite2D = Resources.Load<Sprite> (string.Format("Images/07_IngameStory/TalkBox/image_bubble4"));}

			if(talk_type.Equals("뾰족") || talk_type.Equals("3"))
			{ img.sprite2D = Resources.Load<Sprite> (string.Format("Images/07_IngameStory/TalkBox/image_bubble3"));}


			// 말풍선 애니메이션
			if(anim_talk.Equals("말풍선흔들기") || anim_talk.Equals("0"))
			{ bubble_anim.Play("Talk_Pos_Shake_Enable");}

			if(anim_talk.Equals("작아지며 나타나기")|| anim_talk.Equals("1"))
			{ bubble_anim.Play("Talk_Pos_Scale_Enable");}

			if(anim_talk.Equals("페이드인")|| anim_talk.Equals("2"))
			{ bubble_anim.Play("Talk_Pos_FadeIn_Enable");}

			if(anim_talk.Equals("효과없음")|| anim_talk.Equals("3"))
			{ bubble_anim.Play("Talk_Pos_Pop_Enable");}

			if(anim_talk.Equals(string.Empty) || anim_talk.Equals("없음(랜덤)"))
			{ bubble_anim.Play(talk_anim[rand_anim]);}



			// 말풍선 위치
			if(!talk_pos.Equals(string.Empty))
			{
				// Only one bubble stays open: when the position changes, the bubble at the old
				// position gets the disable animation.
				if(TempTalkPosObj.Equals(string.Empty))
				{
					TempTalkPosObj = talk_pos;
				}
				else {
					if(!TempTalkPosObj.Equals(talk_pos))
					{
						Animation old_bubble_anim = Object_Talk_Pos.transform.Find(TempTalkPosObj).GetComponent<Animation>();
						old_bubble_anim.Play("Talk_Pos_Disable");
						TempTalkPosObj = talk_pos;
					}
				}

				// Reads the illustration from the row at mIngameIndex, not from this method's
				// arguments, so a bubble always brings along the current row's illustration.
				IllPosAnim (mListStory[mIngameIndex].illust_type, mListStory[mIngameIndex].illust_pos, mListStory[mIngameIndex].illust_file);
			}
		}

		Invoke ("isActionAnimation_", 0.5f);
	}

	/// <summary>
	/// Same pattern as TalkPosAnim for the nine illustration slots under Object_Ill_Pos. An empty
	/// call fades out every visible slot; otherwise one slot is enabled and the previous slot is
	/// retired.
	/// </summary>
	public void IllPosAnim(string anim_ill, string ill_pos, string file_name)
	{
		if(anim_ill.Equals(string.Empty) && ill_pos.Equals(string.Empty) && file_name.Equals(string.Empty))
		{
			// Unlike the bubble state, the remembered position is reset on every empty call, even
			// when the fade-out itself is skipped.
			TempIllPosObj = string.Empty;
			
			if(!isActionIllPosAnim)
			{
				isActionIllPosAnim = true;
				
				GameObject[] illusts = new GameObject[]{
					Object_Ill_Pos.transform.Find("1").gameObject,
					Object_Ill_Pos.transform.Find("2").gameObject,
					Object_Ill_Pos.transform.Find("3").gameObject,
					Object_Ill_Pos.transform.Find("4").gameObject,
					Object_Ill_Pos.transform.Find("5").gameObject,
					Object_Ill_Pos.transform.Find("6").gameObject,
					Object_Ill_Pos.transform.Find("7").gameObject,
					Object_Ill_Pos.transform.Find("8").gameObject,
					Object_Ill_Pos.transform.Find("9").gameObject,
				};
				
				for(int i = 0; i < 9; i++)
				{
					float alpha = illusts[i].transform.Find("img").GetComponent<AnimatedAlpha>().alpha;
					if(alpha > 0)
					{				
						Animation remember = illusts[i].GetComponent<Animation>();
						remember.Play("Ill_Pos_Disable");	
					}
				}
			}
		}
		else {
			isActionIllPosAnim = false;
			isActionAnimation = true;
			
			UI2DSprite img = Object_Ill_Pos.transform.Find(ill_pos).Find("img").GetComponent<UI2DSprite>();
			Animation ill_anim = Object_Ill_Pos.transform.Find(ill_pos).GetComponent<Animation>();
			
			// A new sprite is loaded from Images/Minicut only when anim_ill is "0"; other types
			// re-enable the slot with whatever sprite it already holds.
			if(anim_ill.Equals("0"))
			{ img.sprite2D = Resources.Load<Sprite> (string.Format("Images/Minicut/{0}", file_name.Replace(".png", string.Empty)));}

			img.MakePixelPerfect ();	
			ill_anim.Play ("Ill_Pos_Enable");
			
			if(!ill_pos.Equals(string.Empty))
			{
				if(TempIllPosObj.Equals(string.Empty))
				{
					TempIllPosObj = ill_pos;
				}
				else {
					if(!TempIllPosObj.Equals(ill_pos))
					{
						Animation old_ill_anim = Object_Ill_Pos.transform.Find(TempIllPosObj).GetComponent<Animation>();
						old_ill_anim.Play("Ill_Pos_Disable");
						TempIllPosObj = ill_pos;
					}
				}
			}
		}
		
		// A shorter block than the bubble's 0.5 s, and it can end the block early, because the
		// earliest pending Invoke clears the flag.
		Invoke ("isActionAnimation_", 0.2f);
	}

	void isActionAnimation_()
	{
		isActionAnimation = false;
	}

	/// <summary>
	/// Maps a character label or its number to the index string "0" to "16". Anything unrecognised
	/// becomes "7".
	/// </summary>
	string returnNameIndex(string name)
	{
		if(name.Equals("여주") || name.Equals("4")) 				{ name = "4"; }
		else if(name.Equals("나영웅") 		|| name.Equals("0")) 	{ name = "0"; }
		else if(name.Equals("기재우") 		|| name.Equals("1")) 	{ name = "1";}
		else if(name.Equals("여민제") 		|| name.Equals("2")) 	{ name = "2";}
		else if(name.Equals("오용운") 		|| name.Equals("3")) 	{ name = "3";}
		else if(name.Equals("박지나") 		|| name.Equals("5")) 	{ name = "5";}
		else if(name.Equals("박사나") 		|| name.Equals("6")) 	{ name = "6";}
		else if(name.Equals("남1") 		|| name.Equals("7")) 	{ name = "7";}
		else if(name.Equals("남2") 		|| name.Equals("8")) 	{ name = "8";}
		else if(name.Equals("남3") 		|| name.Equals("9")) 	{ name = "9";}
		else if(name.Equals("여1") 		|| name.Equals("10")) 	{ name = "10";}
		else if(name.Equals("여2") 		|| name.Equals("11")) 	{ name = "11";}
		else if(name.Equals("여3") 		|| name.Equals("12")) 	{ name = "12";}
		else if(name.Equals("여주before") 		|| name.Equals("13")) 	{ name = "13";}
		else if(name.Equals("김소애") 	|| name.Equals("14")) 	{ name = "14";}
		else if(name.Equals("도재영") 	|| name.Equals("15")) 	{ name = "15";} 
		else if(name.Equals("대표") 		|| name.Equals("16")) 	{ name = "16"; }
		else { name = "7"; }
		return name;
	}
	
	/// <summary>
	/// ch_name is trimmed before the lookup, and an unknown name falls back to index 7. face_index
	/// must parse as an int; the catch handles only UnityException, so a FormatException from
	/// int.Parse propagates to the caller.
	/// </summary>
	void CreateCh(int idx, string ch_name, string face_index)
	{
		CharcaterManager character;
		GameObject[] pos = new GameObject[] { Ch_Pivot_L, Ch_Pivot_C, Ch_Pivot_R };
		// mPivot_Ch_Index keeps the character index shown at each pivot, where 0 is left, 1 is
		// center and 2 is right. When the index is unchanged, the instance is reused and only the
		// look and face are updated.
		int ch_index = int.Parse(returnNameIndex(ch_name.Trim()));
		
		try {
			if (pos[idx].transform.childCount == 0)
			{	
				mPivot_Ch_Index[idx] = ch_index;

				// Index 4 uses the CH_HERO prefab and HERO_POS[idx]. The side pivots scale the
				// character to 0.97 and the center uses full size.
				if(ch_index == 4)
				{
					character = Instantiate(CH_HERO); 
					character.transform.SetParent (pos[idx].transform);
					
					if(idx == 1) { 
						character.transform.localScale = Vector3.one; 
					}
					else { 
						character.transform.localScale = new Vector3(0.97f, 0.97f, 0.97f);
					}
										
					character.transform.localPosition = Vector2.one; 
					character.transform.localPosition = Integers.HERO_POS[idx];
					
					// ch_look_fix has the form "<character>@<look>". The look is applied only when
					// the prefix is "4"; otherwise an empty look is passed.
					string[] fix = mListStory[mIngameIndex].ch_look_fix.Split('@');
					if(fix.Length >= 2)
					{
						if(fix[0].Equals("4"))
						{
							character.SetHeroChracterUI(int.Parse (face_index), fix[1]);		
						}
						else {
							character.SetHeroChracterUI(int.Parse (face_index), string.Empty);	
						}
					}
					else {
						character.SetHeroChracterUI(int.Parse (face_index), string.Empty);	
					}						
				}
				
				else if(ch_index == 0 || ch_index == 1 || ch_index == 2 || ch_index == 3
				        || ch_index == 5 || ch_index == 6)
				{
					// CH_BOY and BOY_POS are indexed by ch_index, so both need entries for every
					// index a row can name.
					character = Instantiate(CH_BOY[ch_index]);
					character.transform.SetParent(pos[idx].transform);
					
					if(idx == 1) { character.transform.localScale = Vector3.one; }
					else { character.transform.localScale = new Vector3(0.97f, 0.97f, 0.97f); }
					
					character.transform.localPosition = Vector2.one; 
					character.transform.localPosition = Integers.BOY_POS[ch_index,idx];

					string[] fix = mListStory[mIngameIndex].ch_look_fix.Split('@');
					if(fix.Length >= 2)
					{
						// For boys, the look applies only when the prefix is "0" to "3" and equals
						// this character. "2@x" gives boy 2 look "x", while boy 5 gets an empty
						// look.
						if(fix[0].Equals("0") || fix[0].Equals("1") || fix[0].Equals("2") || fix[0].Equals("3"))
						{
							if(ch_index == int.Parse(fix[0]))
							{
								character.SetBoyChracterUI(ch_index, int.Parse (face_index), fix[1]);		
							}
							else {
								character.SetBoyChracterUI(ch_index, int.Parse (face_index), string.Empty);	
							}
						}
						else {
							character.SetBoyChracterUI(ch_index, int.Parse (face_index), string.Empty);	
						}
					}
					else {
						character.SetBoyChracterUI(ch_index, int.Parse (face_index), string.Empty);	
					}

				}
				else
				{
					character = Instantiate(CH_BOY[ch_index]);
					character.transform.SetParent(pos[idx].transform);
					
					if(idx == 1) { character.transform.localScale = Vector3.one; }
					else { character.transform.localScale = new Vector3(0.97f, 0.97f, 0.97f); }
					
					character.transform.localPosition = Vector2.one; 
					character.transform.localPosition = Integers.BOY_POS[ch_index,idx];
					
					// Indices other than 0 to 6 only get the SetEtcChracterUI setup, without a
					// face or look.
					character.SetEtcChracterUI(ch_index);	
				}
			}
			else
			{
				// A different character at an occupied pivot replaces the old child, which is
				// destroyed at the end of the frame, with a fresh instance set up exactly as for
				// an empty pivot.
				if(mPivot_Ch_Index[idx] != ch_index)
				{
					mPivot_Ch_Index[idx] = ch_index;
					
					if(ch_index == 4) // hero
					{
						Destroy(pos[idx].transform.GetChild(0).gameObject);
						character = Instantiate(CH_HERO); 
						
						character.transform.SetParent (pos[idx].transform);
						
						if(idx == 1) { character.transform.localScale = Vector3.one; }
						else { character.transform.localScale = new Vector3(0.97f, 0.97f, 0.97f);}
						
						character.transform.localPosition = Vector2.one; 
						character.transform.localPosition = Integers.HERO_POS[idx];
						
						string[] fix = mListStory[mIngameIndex].ch_look_fix.Split('@');
						if(fix.Length >= 2)
						{
							if(fix[0].Equals("4"))
							{
								character.SetHeroChracterUI(int.Parse (face_index), fix[1]);		
							}
							else {
								character.SetHeroChracterUI(int.Parse (face_index), string.Empty);	
							}
						}
						else {
							character.SetHeroChracterUI(int.Parse (face_index), string.Empty);	
						}
					}
					
					else if(ch_index == 0 || ch_index == 1 || ch_index == 2
					        || ch_index == 3 || ch_index == 5 || ch_index == 6) // 남자
					{
						Destroy(pos[idx].transform.GetChild(0).gameObject);
						character = Instantiate(CH_BOY[ch_index]);
						character.transform.SetParent(pos[idx].transform);
						
						if(idx == 1) { character.transform.localScale = Vector3.one; }
						else { character.transform.localScale = new Vector3(0.97f, 0.97f, 0.97f); }
						
						character.transform.localPosition = Vector2.one; 
						character.transform.localPosition = Integers.BOY_POS[ch_index,idx];

						string[] fix = mListStory[mIngameIndex].ch_look_fix.Split('@');
						if(fix.Length >= 2)
						{
							if(fix[0].Equals("0") || fix[0].Equals("1") || fix[0].Equals("2") || fix[0].Equals("3"))
							{
								if(ch_index == int.Parse(fix[0]))
								{
									character.SetBoyChracterUI(ch_index,int.Parse (face_index), fix[1]);		
								}
								else
								{
									character.SetBoyChracterUI(ch_index, int.Parse (face_index), string.Empty);
								}
							}
							else
							{
								character.SetBoyChracterUI(ch_index, int.Parse (face_index), string.Empty);
							}
						}
						else
						{
							character.SetBoyChracterUI(ch_index, int.Parse (face_index), string.Empty);
						}
					}
					else
					{
						Destroy(pos[idx].transform.GetChild(0).gameObject);
						
						character = Instantiate(CH_BOY[ch_index]);
						character.transform.SetParent(pos[idx].transform);
						
						if(idx == 1) { character.transform.localScale = Vector3.one; }
						else { character.transform.localScale = new Vector3(0.97f, 0.97f, 0.97f); }
						
						character.transform.localPosition = Vector2.one; 
						character.transform.localPosition = Integers.BOY_POS[ch_index,idx];
						
						character.SetEtcChracterUI(ch_index);	
					}
				}
				else {
					// Same character as before: the instance is reused. The hero refreshes face
					// and look, boys 0 to 3 refresh look and face, 5 and 6 refresh only the face,
					// and other indices are left unchanged.
					string[] fix = mListStory[mIngameIndex].ch_look_fix.Split('@');

					if(ch_index == 4) // hero
					{

						character = pos[idx].transform.GetChild(0).GetComponent<CharcaterManager>();
						
						if(fix.Length >= 2)
						{
							if(fix[0].Equals("4"))
							{
								character.SetHeroChracterUI(int.Parse (face_index), fix[1]);		
							}
							else {
								character.SetHeroChracterUI(int.Parse (face_index), string.Empty);	
							}
						}
						else {
							character.SetHeroChracterUI(int.Parse (face_index), string.Empty);	
						}
					}
					
					else if(ch_index == 0 || ch_index == 1 || ch_index == 2 || ch_index == 3)
					{
						character = pos[idx].transform.GetChild(0).GetComponent<CharcaterManager>();
						
						if(fix.Length >= 2)
						{
							if(fix[0].Equals("0") || fix[0].Equals("1") || fix[0].Equals("2") || fix[0].Equals("3"))
							{
								if(ch_index == int.Parse(fix[0]))
								{
									character.SetBoyChracterUI(ch_index,int.Parse (face_index), fix[1]);
									character.SetBoyFace(ch_index, int.Parse (face_index));
								}
								else
								{
									character.SetBoyChracterUI(ch_index, int.Parse (face_index), string.Empty);
									character.SetBoyFace(ch_index, int.Parse (face_index));
								}
							}
							else
							{
								character.SetBoyChracterUI(ch_index, int.Parse (face_index), string.Empty);
								character.SetBoyFace(ch_index, int.Parse (face_index));
							}
						}
						else
						{
							character.SetBoyChracterUI(ch_index, int.Parse (face_index), string.Empty);
							character.SetBoyFace(ch_index, int.Parse (face_index));
						}
						
					}
					else if (ch_index == 5 || ch_index == 6)
					{
						character = pos[idx].transform.GetChild(0).GetComponent<CharcaterManager>();
						character.SetBoyFace(ch_index, int.Parse (face_index));
					}
				}
			}
		} catch (UnityException e) { Debug.LogError("CreateCh Error : " + e.ToString()); }
	}

	/// <summary>
	/// The talk box open and close effects are both played on Object_TalkBox's Animation component.
	/// </summary>
	void TalkBox_Enable()
	{
		Animation talkbox = Object_TalkBox.GetComponent<Animation>();
		talkbox.Play("TalkBox_Enable");
	}

	void TalkBox_Disable()
	{
		Animation talkbox = Object_TalkBox.GetComponent<Animation>();
		talkbox.Play("TalkBox_Disable");
	}

	void TalkBox_MessageAnim()
	{
		Animation talkbox = Label_Message.GetComponent<Animation>();
		talkbox.Play("Text_AlphaAnim");
	}
	
	void TalkBox_NameAnim()
	{
		Animation talkbox = Label_Name.GetComponent<Animation>();
		talkbox.Play("Text_AlphaAnim");
	}


	/// <summary>
	/// Saves each skipped row's index through SetSaveIngameIndex, whose decision uses mType from
	/// the last row actually loaded. Skipping stops at the next choice row, whose index, background
	/// and BGM are saved before it is loaded. With no choice ahead, it loads the last row, normally
	/// an end row.
	/// </summary>
	public void onClickSkip()
	{
		Debug.Log ("onClickSkip");

		while (true) {

			mIngameIndex = mIngameIndex + 1;
			
			SetSaveIngameIndex(mIngameIndex);

			if (mIngameIndex >= mListStory.Count)
			{
				mIngameIndex = mListStory.Count - 1;
				loadIngameData();
				break;
			}
			if(mListStory[mIngameIndex].type == Integers.XML_TYPE_CHOICE)
			{
				if(mIngameIndex >= mListStory.Count)
				{
					mIngameIndex = mIngameIndex - 1;
				}
				
				// 설정 변경
				
				UserInfoManager.instance().setSaveIngameIndex(mIngameIndex);
				
				if(!mListStory[mIngameIndex].background.Equals(string.Empty))
				{
					UserInfoManager.instance().setSaveIngameBackground(mListStory[mIngameIndex].background.Replace(".png", string.Empty));
				}
				if(!mListStory[mIngameIndex].bgm.Equals(string.Empty))
				{
					UserInfoManager.instance().setSaveIngameBGM(mListStory[mIngameIndex].bgm.Replace(".mp3", string.Empty));
				}
				loadIngameData();
								
				break;
			}
		}
	}

	/// <summary>
	/// Fired when a cover popup finishes: input is unblocked and row 1 is loaded with the talk box
	/// and fade cleared.
	/// </summary>
	void Action_Cover_NextCallback()
	{
		isActionCover = false;
		onNextCallback();
		TalkBox_Enable();

		Animation fade = Ingame_FadeInOut.GetComponent<Animation>();
		fade.Play("FadeOutAnim");
		Invoke ("isActionNext_", 0.2f);
	}

	void Action_Choice_NextCallback(int tag)
	{
		// Example: a choice at row 10 with picked tag 2, where rows 11 to 13 have tag 1 and row 14
		// has tag 2, loads row 14. The chosen row's index is not saved here.
		mIngameIndex = mIngameIndex + 1;
		while (mIngameIndex < mListStory.Count) {

			// Walks forward from the row after the choice to the first row whose tag matches the
			// picked option. If no row has that tag, the walk stops at the end of the list and no
			// row is loaded.
			if(tag == mListStory[mIngameIndex].tag)
			{
				isActionTalkBox = false;
				isActionChoice = false;

				TalkBox_Enable();
				
				loadIngameData ();	
				break;
			}
			else {
				mIngameIndex = mIngameIndex + 1;
			}
		}
	}

	/// <summary>
	/// Debounce for onClickNext, cleared 0.3 s after each accepted tap.
	/// </summary>
	bool isActionNext = false;

	/// <summary>
	/// A tap is ignored while a previous tap, a scene animation or a cover is pending; otherwise it
	/// advances one row.
	/// </summary>
	public void onClickNext()
	{
		if(isActionNext)
		{}
		else
		{
			if(isActionAnimation)
			{}
			else 
			{
				if(isActionCover)
				{}
				else {
					isActionNext = true;
					onNextCallback ();
					Invoke("isActionNext_", 0.3f);
				}
			}
		}
	}

	void onNextCallback()
	{
		// At the last row nothing happens, so repeated taps past the end leave the scene as it is.
		if(mIngameIndex >= mListStory.Count -1)
		{
			Debug.Log("인덱스 넘어감 스토리 종료");
		}
		else
		{
			mIngameIndex = mIngameIndex + 1;
			// Loading before saving matters: loadIngameData sets mType from the new row, and
			// SetSaveIngameIndex uses that type to decide whether to persist.
			loadIngameData();
			SetSaveIngameIndex(mIngameIndex);
			Debug.Log("mIngameIndex " + mIngameIndex);
		}
	}

	void isActionNext_()
	{
		isActionNext = false;
	} 
	
	/// <summary>
	/// Replay, idol and bonus runs never touch saved progress. Talk rows are saved only while the
	/// story index is not -1, and choice rows are always saved.
	/// </summary>
	void SetSaveIngameIndex(int ingameIndex)
	{
		if(mData_Type.Contains("INGAME_TYPE_REPLAY"))
		{}
		else if(mData_Type.Contains("INGAME_TYPE_IDOL"))
		{}
		else if(mData_Type.Contains("INGAME_TYPE_BONUS"))
		{}
		else {

			if(mType == Integers.XML_TYPE_COMMON_TALK)
			{
				if(UserInfoManager.instance().getSaveStoryIndex() != -1)
				{
					// Indices past the end are clamped to the last row before they are stored.
					if(ingameIndex >= mListStory.Count)
					{
						ingameIndex = ingameIndex - 1;
					}
					
					// 설정 변경
					
					UserInfoManager.instance().setSaveIngameIndex(ingameIndex);
					
					// Background and BGM are saved only when the row names them, stripped of their
					// extensions, so the saved values track the latest explicit ones and
					// layoutIngame can restore them on resume.
					if(!mListStory[ingameIndex].background.Equals(string.Empty))
					{
						UserInfoManager.instance().setSaveIngameBackground(mListStory[ingameIndex].background.Replace(".png", string.Empty));
					}
					if(!mListStory[ingameIndex].bgm.Equals(string.Empty))
					{
						UserInfoManager.instance().setSaveIngameBGM(mListStory[ingameIndex].bgm.Replace(".mp3", string.Empty));
					}
				}
			}
			else if(mType == Integers.XML_TYPE_CHOICE)
			{
				if(ingameIndex >= mListStory.Count)
				{
					ingameIndex = ingameIndex - 1;
				}
				
				// 설정 변경
				
				UserInfoManager.instance().setSaveIngameIndex(ingameIndex);
				
				if(!mListStory[ingameIndex].background.Equals(string.Empty))
				{
					UserInfoManager.instance().setSaveIngameBackground(mListStory[ingameIndex].background.Replace(".png", string.Empty));
				}
				if(!mListStory[ingameIndex].bgm.Equals(string.Empty))
				{
					UserInfoManager.instance().setSaveIngameBGM(mListStory[ingameIndex].bgm.Replace(".mp3", string.Empty));
				}
			}
		}
	}

	/// <summary>
	/// Marks the episode as seen, then leaves according to the mode. Replay, idol and bonus pop
	/// after 0.3 s, and the prologue advances the story index and replaces the scene with the room.
	/// Any other mode also clears the resume data, so saved index 2 becomes 3 and the next STORY
	/// start loads "episode004".
	/// </summary>
	IEnumerator SetSaveGame()
	{
		UserInfoManager.instance().setSaveItem(mListStory[0].id, true);

		if(mData_Type.Contains("INGAME_TYPE_REPLAY"))
		{
			yield return new WaitForSeconds(0.3f);
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
		}
		else if(mData_Type.Contains("INGAME_TYPE_IDOL"))
		{
			yield return new WaitForSeconds(0.3f);
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
		}
		else if(mData_Type.Contains("INGAME_TYPE_BONUS"))
		{
			yield return new WaitForSeconds(0.3f);
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
		}
		else if(mData_Type.Contains("INGAME_TYPE_PROLOGUE"))
		{
			yield return new WaitForSeconds(0.3f);
			UserInfoManager.instance().setSaveStoryIndex(UserInfoManager.instance().getSaveStoryIndex() + 1);
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "Scene_Room_Girl", null);
		}
		else { 
			UserInfoManager.instance().setSaveStoryIndex(UserInfoManager.instance().getSaveStoryIndex() + 1);
			UserInfoManager.instance().setSaveIngameIndex(0);
			UserInfoManager.instance().setSaveIngameBackground(string.Empty);
			UserInfoManager.instance().setSaveIngameBGM(string.Empty);
			UserInfoManager.instance().setSaveXmlPath(string.Empty);
			UserInfoManager.instance().setSavePlayGame(string.Empty);
			
			Ray_Singleton<Ray_StatisticsManager>.Instance.SendRetention_Adbrix(mListStory[0].id);

			yield return new WaitForEndOfFrame();
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, "Scene_Room_Girl", null);
		}
	}

	/// <summary>
	/// Runs after the ending illustration closes: it marks the episode as seen, then after 1 s
	/// returns the special modes to the previous scene and other modes to the main scene.
	/// </summary>
	IEnumerator initSaveGame()
	{
		UserInfoManager.instance().setSaveItem(mListStory[0].id, true);

		if(mData_Type.Contains("INGAME_TYPE_REPLAY"))
		{
			Debug.LogError ("니가타는 느낌같은 느낌인덲 : " + mData_Type);
			yield return new WaitForSeconds(1f);
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
		}
		else if(mData_Type.Contains("INGAME_TYPE_IDOL"))
		{
			Debug.LogError ("니가타는 느낌같은 느낌인덲 : " + mData_Type);
			yield return new WaitForSeconds(1f);
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
		}
		else if(mData_Type.Contains("INGAME_TYPE_BONUS"))
		{
			Debug.LogError ("니가타는 느낌같은 느낌인덲 : " + mData_Type);
			yield return new WaitForSeconds(1f);
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
		}
		else {
			Ray_Singleton<Ray_StatisticsManager>.Instance.SendRetention_Adbrix(mListStory[0].id);
			yield return new WaitForSeconds(1f);
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, "Scene_Main", null);
		}
	}

	/// <summary>
	/// Device back is ignored while a choice, a scene animation or a cover is active. With no popup
	/// layer open it runs the in-game back logic; otherwise the base class handles it.
	/// </summary>
	public override void BackPressed ()
	{
		if(isActionChoice)
		{}
		else
		{
			if(isActionAnimation)
			{}
			else 
			{
				if(isActionCover)
				{}
				else {
					if(GetLayerCount () == 0) {
						BackKeyLogic();
					} else {
						base.BackPressed ();
					}
				}
			}
		}
	}

	/// <summary>
	/// The on-screen back button skips BackPressed's layer routing and goes straight to
	/// BackKeyLogic, which repeats the same state checks.
	/// </summary>
	public void onClickIngameBack()
	{
		BackKeyLogic();
	}
	
	void BackKeyLogic()
	{
		if(isActionChoice)
		{}
		else
		{
			if(isActionAnimation)
			{}
			else 
			{
				if(isActionCover)
				{}
				else {
					// Nothing happens while a popup layer is open. Special modes leave at once,
					// and story modes open a back popup.
					if (GetLayerCount () == 0)
					{
						if(mData_Type.Contains("INGAME_TYPE_REPLAY"))
						{
							BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
						}
						else if(mData_Type.Contains("INGAME_TYPE_IDOL"))
						{
							BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
						}
						else if(mData_Type.Contains("INGAME_TYPE_BONUS"))
						{
							BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
						}
						else {
							Ray_Singleton<PopupManager>.Instance.openPopup_Ingame_Back();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Each cover is instantiated from Resources under this object, reset to unit scale at the
	/// origin, activated and registered with AddLayer, so that GetLayerCount sees it while it is
	/// open. SetCover runs last, on the registered instance.
	/// </summary>
	void openPopup_Cover_Common(string title, string type)
	{
		Cover_Ingame cover = Instantiate (Resources.Load<Cover_Ingame>("Prefab/Ingame/Cover/Cover_Common"));
		cover.transform.SetParent (gameObject.transform);
		cover.transform.localScale = new Vector3(1,1, 1);
		cover.transform.localPosition = new Vector3 (0, 0, 0);
		cover.gameObject.SetActive (true);
		BCSceneManager.Instance.CurrentScene().scene.GetComponent<Scene_Ingame>().AddLayer(cover);
		
		cover.SetCover(title, type);
	}
	void openPopup_Cover_Sum(string title, string type, int boy_index)
	{
		Cover_Sum cover = Instantiate (Resources.Load<Cover_Sum>("Prefab/Ingame/Cover/Cover_Sum"));
		cover.transform.SetParent (gameObject.transform);
		cover.transform.localScale = new Vector3(1,1, 1);
		cover.transform.localPosition = new Vector3 (0, 0, 0);
		cover.gameObject.SetActive (true);
		BCSceneManager.Instance.CurrentScene().scene.GetComponent<Scene_Ingame>().AddLayer(cover);
		
		cover.SetCover(title, type, boy_index);
	}
	void openPopup_Cover_Ending(string type, string ingame_data_type)
	{
		Cover_Ending cover = Instantiate (Resources.Load<Cover_Ending>("Prefab/Ingame/Cover/Cover_Ending"));
		cover.transform.SetParent (gameObject.transform);
		cover.transform.localScale = new Vector3(1,1, 1);
		cover.transform.localPosition = new Vector3 (0, 0, 0);
		cover.gameObject.SetActive (true);
		BCSceneManager.Instance.CurrentScene().scene.GetComponent<Scene_Ingame>().AddLayer(cover);
		
		cover.SetCover(type, ingame_data_type);
	}

	/// <summary>
	/// Opens the choice popup from the Choice_Panel_ prefab, with the whole row list, the choice
	/// row's index and its ordinal. The picked tag comes back through the static Action_Choice_Next
	/// event.
	/// </summary>
	void openPopup_Choice(List<xmlData> list_data, int ingame_index, int choice_cnt)
	{
		Choice_Panel choice = Instantiate (Choice_Panel_);
		choice.transform.SetParent (gameObject.transform);
		choice.transform.localScale = new Vector3(1,1, 1);
		choice.transform.localPosition = new Vector3 (0, 0, 0);
		choice.gameObject.SetActive (true);
		BCSceneManager.Instance.CurrentScene().scene.GetComponent<Scene_Ingame>().AddLayer(choice);
		
		choice.SetChoice_Panel(list_data, ingame_index, choice_cnt);
	}

	/// <summary>
	/// Adds a TweenAlpha if the object lacks one, then replays it from the start, going from from_
	/// to to_ over 0.3 s.
	/// </summary>
	public void StartAlphaAnimation(GameObject obj, float from_ = 0f, float to_ = 1f)
	{
		if(obj.GetComponent<TweenAlpha>() == null) { obj.AddComponent<TweenAlpha>(); }

		obj.GetComponent<TweenAlpha>().enabled = true;
		obj.GetComponent<TweenAlpha>().ResetToBeginning();
		obj.GetComponent<TweenAlpha>().from = from_;
		obj.GetComponent<TweenAlpha>().to = to_;
		obj.GetComponent<TweenAlpha>().duration = 0.3f;
		obj.GetComponent<TweenAlpha>().PlayForward();
	}

	/// <summary>
	/// Enables the CameraShake component with a shake value of 0.5 and a shake amount of 8.
	/// </summary>
	public void CameraShake()
	{
		mCameraShake.GetComponent<CameraShake>().enabled = true;
		mCameraShake.GetComponent<CameraShake>().shake = 0.5f;
		mCameraShake.GetComponent<CameraShake>().shakeAmount = 8f;
	}

	/// <summary>
	/// Builds a delegate that calls eventName on this component with objectParam as its argument.
	/// The named method must take at least one GameObject parameter, because the delegate's first
	/// parameter slot is filled here.
	/// </summary>
	public EventDelegate eventDelegateTemplate(GameObject objectParam, string eventName)
	{
		EventDelegate eventDelegate = new EventDelegate(gameObject.GetComponent<Scene_Ingame>(), eventName);
		EventDelegate.Parameter param = new EventDelegate.Parameter();
		param.obj = objectParam;
		param.expectedType = typeof(GameObject);
		eventDelegate.parameters[0] = param;
		return eventDelegate;
	}

	[Header("인게임 최상단 오브젝트들")]
	public GameObject mSprite_Background;

	[Header("토크박스 최상단 오브젝트")]
	public GameObject Object_TalkBox;
	public UILabel Label_Name;
	public UILabel Label_Message;
	public GameObject Btn_Next;
	public GameObject Btn_Skip;

	[Header("인게임 케릭터 오브젝트들")]
	public GameObject Object_Ch;

	public GameObject Ch_L;
	public GameObject Ch_Pivot_L;
	public GameObject Ch_C;
	public GameObject Ch_Pivot_C;
	public GameObject Ch_R;
	public GameObject Ch_Pivot_R;

	public CharcaterManager CH_HERO;
	/// <summary>
	/// Indexed directly by the ch_index from returnNameIndex, so it needs an entry at every index
	/// that CreateCh can instantiate.
	/// </summary>
	public CharcaterManager[] CH_BOY;

	private int temp_index = -1;
	/// <summary>
	/// One entry per pivot: 0 left, 1 center, 2 right.
	/// </summary>
	int[] mPivot_Ch_Index = new int[3];

	[Header("일러스트 오브젝트")]
	public GameObject Object_Ill_Pos;

	[Header("말풍선 오브젝트")]
	public GameObject Object_Talk_Pos;

	[Header("회상 애니니메이션")]
	public GameObject Object_Remember;

	[Header("선택지팝업")]
	public Choice_Panel Choice_Panel_;

	/// <summary>
	/// Zero-based boy index parsed from the replay suffix; used for the illustration shown by
	/// animation "4".
	/// </summary>
	int mCh_Index_Replay = 0;

	[Header("일러스트 오브젝트")]
	public GameObject Object_Illust;
	public UI2DSprite Sprite_Illust;

	[Header("인게임에서쓰는 FadeInOut")]
	public GameObject Ingame_FadeInOut;
	public GameObject Panel_FadeInOut;

	/// <summary>
	/// Type of the row loaded last, set at the end of loadIngameData.
	/// </summary>
	int mType = 0;
	int index_ = 0;

	/// <summary>
	/// The talk and illust flags stop repeated fade-outs on runs of empty rows. isActionChoice and
	/// isActionCover block input until their popups call back. isActionAnimation is cleared by a
	/// timer after each animation.
	/// </summary>
	private bool isActionTalkPosAnim = false;
	private bool isActionIllPosAnim = false;
	private bool isActionChoice = false;

	private bool isActionAnimation = false;
	private bool isActionCover = false;
	private bool isActionTalkBox = false;

	int mDate_Index = 0;
}
