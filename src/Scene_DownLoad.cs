/*
 * Shows boy profiles read from an XML file and swaps in the matching character prefab, while
 * downloading asset bundles for the game in the background. Start fills the labels with profile 0
 * and starts the download. StartDownload picks one of three paths from the saved download flag and
 * the saved bundle version, then hands its callbacks to the shared AssetBundleManager. A
 * successful download saves the flag and version and pops the scene. A failed download retries
 * after one second. A one-second repeating timer cycles the localized waiting text while any path
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
using TouchScript;
using TouchScript.Gestures;
using TextFx;

public class Scene_DownLoad : Scene_Base {
	
	private List<xmlItemData>	mListProfile;
	
	public UILabel Label_Title;
	public UILabel Label_Name;
	public UILabel Label_Tall;
	public UILabel Label_Hobby;
	public UILabel Label_Ablilty;
	
	public UILabel Label_Like;
	public UILabel Label_Hate;
	
	public GameObject Object_Character;
	public CharcaterManager[] BOY_; 
	
	[Header("케릭터맨트")]
	public TextFxNGUI Label_Ch_Ment;
	
	[Header("다운로드프로그래스")]
	public GameObject Object_Down_Progress;
	/// <summary>
	/// Only shown as the current count in the "{0} / 5" label, which reads "0 / 5" at start.
	/// </summary>
	private int mDownLoad_Cnt = 0;	
	public UILabel Label_Crr_Cnt;
	public GameObject Btn_Start;
	
	
	bool isActionBtn;
	
	private string str_downMent = string.Empty;
	
	Dictionary<string, object> data_ = new Dictionary<string, object>();
	
	
	void Start()
	{
		mListProfile = new List<xmlItemData>();
		mListProfile = XmlParser.Read<xmlItemData>(string.Format("Data/Xml/Profile/Profile_Boy"));

		
		
		
		Label_Title.text = string.Format("{0} Profile", Localization.Get(Strings.BOY_NAME_LOCAL[0]));
		Label_Crr_Cnt.text = string.Format("{0} / 5", mDownLoad_Cnt);
	
		
		Label_Name.text = mListProfile[0].profile_name;
		Label_Tall.text = mListProfile[0].profile_tall;
		Label_Hobby.text = mListProfile[0].profile_hobby;
		Label_Ablilty.text = mListProfile[0].profile_ablilty;
		Label_Like.text = mListProfile[0].profile_like;
		Label_Hate.text = mListProfile[0].profile_hate;
		
		Label_Ch_Ment.SetText(mListProfile[0].profile_ch_ment);
		Label_Ch_Ment.AnimationManager.PlayAnimation();
		
		int i;
		
		// Destroy takes effect at the end of the frame, so childCount stays the same during the
		// loop and every existing child is removed before the new character is added.
		if (Object_Character.transform.childCount != 0) {
			for (i = 0; i < Object_Character.transform.childCount; i++) {
				Destroy(Object_Character.transform.GetChild(i).gameObject);

			}
		}
		
		CharcaterManager boy = Instantiate(BOY_[0]);
		boy.transform.SetParent(Object_Character.transform);
		boy.transform.localScale = Vector3.one;
		boy.transform.localPosition = Vector2.one;
		boy.SetBoyChracterUI(0, 2, "");
		
		StartDownload();
		
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) {
		}
	}
	
	public void onClickProfile(GameObject button)
	{
		if(isActionBtn) return;
		isActionBtn = true;
		
		Invoke("isActionBtn_", 0.5f);
		

		// The parent object's name must be the profile number; a parent named "2" shows profile 2
		// and prefab BOY_[2]. Both mListProfile and BOY_ need an entry at that index.
		int boy_index = int.Parse(button.transform.parent.name);
		SetProfileSetting(boy_index);
	}
	
	void isActionBtn_()
	{
		isActionBtn = false;
	}

	void SetProfileSetting(int boy_index)
	{
		Label_Name.text = mListProfile[boy_index].profile_name;
		Label_Tall.text = mListProfile[boy_index].profile_tall;
		Label_Hobby.text = mListProfile[boy_index].profile_hobby;
		Label_Ablilty.text = mListProfile[boy_index].profile_ablilty;
		Label_Like.text = mListProfile[boy_index].profile_like;
		Label_Hate.text = mListProfile[boy_index].profile_hate;
		
		Label_Ch_Ment.SetText(mListProfile[boy_index].profile_ch_ment);
		Label_Ch_Ment.AnimationManager.PlayAnimation();
		
		int i;
		
		if (Object_Character.transform.childCount != 0) {
			for (i = 0; i < Object_Character.transform.childCount; i++) {
				Destroy(Object_Character.transform.GetChild(i).gameObject);
				
			}
		}
		
		CharcaterManager boy = Instantiate(BOY_[boy_index]);
		boy.transform.SetParent(Object_Character.transform);
		boy.transform.localScale = Vector3.one;
		boy.transform.localPosition = Vector2.one;
		boy.SetBoyChracterUI(boy_index, 2, "");
 
	}

	
	////////////////////////////////////////// 다운로드
	
	public void StartDownload()
	{
		// No saved download yet: register the progress, complete and failed callbacks and request
		// one URL for each FILE_LIST entry.
		if (!UserInfoManager.instance().getSaveDownload()) {
			InvokeRepeating("Label_DownText", 0.0f, 1.0f);
			
			Ray_Singleton<AssetBundleManager>.Instance.downloadProgress = onDownLoadProgress;
			Ray_Singleton<AssetBundleManager>.Instance.downloadComplete = onDownLoadComplete;
			Ray_Singleton<AssetBundleManager>.Instance.downloadFailed = onDownLoadFailed;
			string[] url_array = new string[Strings.FILE_LIST.Length];
			for (int i = 0; i < url_array.Length; ++i)
			{
				url_array[i] = string.Format("{0}{1}", "http://cdn.example/Game/Android/", Strings.FILE_LIST[i]);
			}
			
			StartCoroutine(Ray_Singleton<AssetBundleManager>.Instance.assetBundleRequestArray(url_array, Integers.ASSETBUNDLE_VERSION));
		} 
		else if(UserInfoManager.instance().getSaveAssetbundleVersion() == Integers.ASSETBUNDLE_VERSION) {
			if(!FIRST_DOWN_CHECK) 
			{
				InvokeRepeating("Label_DownText", 0.0f, 1.0f);
				Debug.Log("!!!! 다운 : " + UserInfoManager.instance().getSaveDownload() + " // 버전!!!! : " + UserInfoManager.instance().getSaveAssetbundleVersion());
				
				FIRST_DOWN_CHECK = true;
				
				Ray_Singleton<AssetBundleManager>.Instance.loadProgress = MainLoadProgressCount;
				Ray_Singleton<AssetBundleManager>.Instance.downloadComplete = MainDownloadComplete;
				Ray_Singleton<AssetBundleManager>.Instance.downloadFailed = null;
				
				Ray_Singleton<AssetBundleManager>.Instance.unloadPool();
				
				string[] url_array = new string[Strings.FILE_LIST.Length];
				for (int i = 0; i < url_array.Length; ++i)
				{
					url_array[i] = string.Format("{0}{1}", "http://cdn.example/Game/Android/", Strings.FILE_LIST[i]);
				}
				StartCoroutine(Ray_Singleton<AssetBundleManager>.Instance.assetBundleRequestArray(url_array, Integers.ASSETBUNDLE_VERSION));
				
			}
		}
		else
		{
			// The saved version differs, so the cache is cleared and every bundle is downloaded
			// again with the full set of callbacks.
			Caching.CleanCache();
			InvokeRepeating("Label_DownText", 0.0f, 1.0f);
			
			Ray_Singleton<AssetBundleManager>.Instance.downloadProgress = onDownLoadProgress;
			Ray_Singleton<AssetBundleManager>.Instance.downloadComplete = onDownLoadComplete;
			Ray_Singleton<AssetBundleManager>.Instance.downloadFailed = onDownLoadFailed;
			string[] url_array = new string[Strings.FILE_LIST.Length];
			for (int i = 0; i < url_array.Length; ++i)
			{
				url_array[i] = string.Format("{0}{1}", "http://cdn.example/Game/Android/", Strings.FILE_LIST[i]);
			}
			
			StartCoroutine(Ray_Singleton<AssetBundleManager>.Instance.assetBundleRequestArray(url_array, Integers.ASSETBUNDLE_VERSION));
		}
	}
	
	private int label_plus = 0;
	
	/// <summary>
	/// Each tick picks a localized key from label_plus + 1, giving suffixes 61, 62 and 63 on three
	/// ticks. The fourth tick only resets the counter and leaves the text unchanged.
	/// </summary>
	void Label_DownText()
	{
		if (label_plus >= 3) {
			label_plus = 0;
		} else {
			str_downMent = Localization.Get(string.Format("POPUP_LABEL_6{0}", label_plus + 1));
			label_plus++;
		}
	}

	void onDownLoadProgress (float f, int index, int totalSize )
	{
	}
	
	/// <summary>
	/// Saving the flag and the current version sends the next StartDownload into the second path
	/// instead of downloading again.
	/// </summary>
	void onDownLoadComplete()
	{
		FIRST_LOAD_CHECK = true;
		UserInfoManager.instance().setSaveDownload(true);
		UserInfoManager.instance().setSaveAssetbundleVersion(Integers.ASSETBUNDLE_VERSION);
		
		BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_POP, null, null);
	}
	
	void onDownLoadFailed()
	{
		// StartDownload starts its own repeating text timer, so the old one is cancelled first to
		// keep two timers from running at once.
		CancelInvoke("Label_DownText");
		Invoke("StartDownload", 1.0f);
	}

	void MainLoadProgressCount(float f, int index, int totalSize)
	{
		// Both factors scale by 0.1, so the ratio is index / totalSize: index 3 of 10 gives 0.3. A
		// totalSize of zero gives an infinite or NaN float rather than an exception.
		float temp_a = index * 0.1f;
		float temp_b = totalSize * 0.1f;
		
		float result = (temp_a / temp_b);
	}
	
	void MainDownloadComplete()
	{
		FIRST_LOAD_CHECK = true;
	}

	
	public void onClickStart(){
	
		

	}
	
	
	
}
