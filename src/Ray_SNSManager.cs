/*
 * Sends images to Twitter and Instagram through the plugin managers and turns each result into a
 * toast or a reward callback. Other code hooks rewards through the static actions, without needing
 * a reference to the instance. The mIsPostingFlag field is shared: InstaSendImage sets it, and the
 * Instagram handlers and the Twitter login and compose handlers clear it. A Twitter post goes out
 * only when the account is already authenticated; otherwise only authentication starts.
 */
using System;
using UnityEngine;
using TwitterKit.Unity;
using SA.Common.Models;
using SA.Common.Pattern;

public class Ray_SNSManager : Ray_Singleton<Ray_SNSManager>
{
    /// <summary>
    /// Static, so a subscriber stays attached after the instance is replaced, and it must detach
    /// itself.
    /// </summary>
    public static Action ActionSNS_Twitter_Reward;
    public static Action<InstagramPostResult> ActionSNS_Insta_Reward;
    public static Action<InstagramPostResult> ActionSNS_Insta_Fail;
    public Action OnTwitterPostSuccess;

    private bool IsTwitterAuntifivated;

    //트위터 아이디
    public string TWITTER_KEY = "기획자가 발급해준 트위터 키";
    public string TWITTER_SCREET_KEY = "기획자가 발급해준 시크릿키";

    //로그인 성공시 받아오는 session객체
    private TwitterSession mSession;
    //트윗에 첨부할 텍스트
    private string mMessage = string.Empty;
    //트윗에 첨부할 이미지
    private Sprite mIllustTex;

    //트위터 인증에 성공했는지 기억
    private bool mIsTwitterAuntifivated;
    //현재 트위터 글자를 보내고있나?
    private bool mIsPosting;


    /// <summary>
    /// Blocks a second Instagram share while one is in progress. Any of the result callbacks resets
    /// it.
    /// </summary>
    private bool mIsPostingFlag = false;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }


    /// <summary>
    /// Handlers are added on every enable and removed again in OnDisable, so a post result is
    /// handled once.
    /// </summary>
    void OnEnable()
    {
        AndroidTwitterManager.Instance.OnPostingCompleteAction += OnTwitterPost;
        AndroidTwitterManager.Instance.OnAuthCompleteAction += OnTwitterAuth;

        SPInstagram.OnPostingCompleteAction += OnInstagramPost;
    }

    void OnDisable()
    {
        AndroidTwitterManager.Instance.OnPostingCompleteAction -= OnTwitterPost;
        AndroidTwitterManager.Instance.OnAuthCompleteAction -= OnTwitterAuth;

        SPInstagram.OnPostingCompleteAction -= OnInstagramPost;
    }

    #region 트위터 관련

    /// <summary>
    /// Scene_Base.initTwitter makes the init calls run at most once across the app's scenes.
    /// </summary>
    public void TwitterInit()
    {
        if (!Scene_Base.Instance.initTwitter)
        {
            Scene_Base.Instance.initTwitter = true;

            AndroidTwitterManager.Instance.Init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
            SPTwitter.Instance.Init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
        }
    }

    /// <summary>
    /// On failure, any stored authentication is logged out before the failure toast is shown, so a
    /// half-completed login does not remain.
    /// </summary>
    private void OnTwitterAuth(TWResult res)
    {
        Debug.Log("Ray_ OnTwitterAuth : " + res.IsSucceeded);
        if (res.IsSucceeded)
        {
            Scene_Base.Instance.showToast(Localization.Get("TOAST_LABEL_4"));
        }
        else
        {
            if (AndroidTwitterManager.Instance.IsAuthed)
            {
                AndroidTwitterManager.Instance.LogOut();
            }
            Scene_Base.Instance.showToast(Localization.Get("TOAST_LABEL_5"));
        }
    }


    /// <summary>
    /// On success, only the static reward action runs and no toast is shown. On failure, the stored
    /// login is cleared first.
    /// </summary>
    private void OnTwitterPost(TWResult res)
    {
        Debug.Log("Ray_ OnTwitterPost : " + res.IsSucceeded);
        if (res.IsSucceeded)
        {
            if (ActionSNS_Twitter_Reward != null)
            {
                ActionSNS_Twitter_Reward();
            }

            Debug.Log("Ray_ OnTwitterPost : 성공성공성공");
        }
        else
        {
            if (AndroidTwitterManager.Instance.IsAuthed)
            {
                AndroidTwitterManager.Instance.LogOut();
            }
            Debug.Log("OnTwitterPost : 실패실패시");
            Scene_Base.Instance.showToast(Localization.Get("TOAST_LABEL_5"));
        }
    }


    /// <summary>
    /// Unlike the other overload, a failure here shows a toast through PopupManager and keeps the
    /// login.
    /// </summary>
    private void OnTwitterPost(SA.Common.Models.Result res)
    {
        Debug.Log("OnTwitterPost : " + res.IsSucceeded);
        if (res.IsSucceeded)
        {
            if (ActionSNS_Twitter_Reward != null)
            {
                ActionSNS_Twitter_Reward();
            }
            Debug.Log("Ray_OnTwitterPost ///트위터 포스팅 성공 ");
        }
        else
        {
            Ray_Singleton<PopupManager>.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_6"));
        }
    }
    

    /// <summary>
    /// Stores the session and marks the account authenticated. If mIsPosting is set, it clears the
    /// flag and sends the stored mMessage and mIllustTex.
    /// </summary>
    private void OnLoginSuccess(TwitterSession _session)
    {
        mSession = _session;
        mIsPostingFlag = false;
        Debug.Log(mSession.id);
        mIsTwitterAuntifivated = true;
        if (mIsPosting)
        {
            mIsPosting = false;
            TwitterSendImage(mMessage, mIllustTex);
        }
    }

    private void OnLoginFail(ApiError _error)
    {
        mIsPostingFlag = false;
        Debug.Log("Twitter Login Fail : " + _error);
        Scene_Base.Instance.showToast(Localization.Get("TOAST_LABEL_5"));
    }

    private void OnComposeSuccess(string _detail)
    {
        mIsPostingFlag = false;
        Debug.Log(_detail);
        if (OnTwitterPostSuccess != null)
        {
            OnTwitterPostSuccess();
        }
    }

    private void OnComposeFail(ApiError _error)
    {
        Debug.Log("에러코드 : " + _error.code + " 트위터 공유 에러 : " + _error.message);
        mIsPostingFlag = false;
        Scene_Base.Instance.showToast(Localization.Get("TOAST_LABEL_6"));
    }

    private void OnComposeCancle()
    {
        Debug.Log("공유 취소");
        mIsPostingFlag = false;
    }

    /// <summary>
    /// When the account is not authenticated, nothing is posted in this call. Only AuthenticateUser
    /// starts, so the caller has to send again after the auth result. This method does not check
    /// mIsPostingFlag.
    /// </summary>
    public void TwitterSendImage(string message, Sprite Image)
    {
        // Apply the changes to the texture and upload it to the GPU
        Texture2D readableText = Image.texture;

        readableText.Apply();

        if (AndroidTwitterManager.Instance.IsAuthed)
        {
            AndroidTwitterManager.Instance.Post( message, readableText);
        }
        else
        {
            AndroidTwitterManager.Instance.AuthenticateUser();
        }
    }

    #endregion

    #region 인스타관련
    /// <summary>
    /// Takes the image first and the message second, the reverse order of TwitterSendImage. A call
    /// made while mIsPostingFlag is set returns without sharing.
    /// </summary>
    public void InstaSendImage(Sprite Image, string message)
    {
        Debug.LogError("Ray_Insta 인스타 공유 시작");
        if (mIsPostingFlag)
            return;

        mIsPostingFlag = true;

        Texture2D readableText = Image.texture;
        readableText.Apply();

        SPInstagram.Instance.Share(readableText, message);

    }

    /// <summary>
    /// The parameterless result always reports INSTA_STORY_SUCCESS to the reward listeners.
    /// </summary>
    private void OnInstagramPost()
    {
        if (ActionSNS_Insta_Reward != null)
        {
            ActionSNS_Insta_Reward(InstagramPostResult.INSTA_STORY_SUCCESS);
        }

        mIsPostingFlag = false;
    }

    private void OnInstagramPost(InstagramPostResult _result)
    {
        Debug.Log("Ray_Insta ##### : " + _result);
        if (ActionSNS_Insta_Reward != null)
        {
            ActionSNS_Insta_Reward(_result);
        }

        mIsPostingFlag = false;
    }

    private void OnInstagramFail(InstagramPostResult _result)
    {
        mIsPostingFlag = false;
    }

    #endregion
}
