/*
 * Loads two XML tables on Start into static dictionaries that map ids to comments. These
 * dictionaries translate item and in-app ids before each analytics call. Every send method catches
 * any failure, such as an unknown id or a table not yet loaded, and logs it instead of throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ray_StatisticsManager : Ray_Singleton<Ray_StatisticsManager>
{
    List<xmlStatisticData> mListAdbrix_Item;
    public static Dictionary<string, string> mDicAdbrix_Item;
    List<xmlStatisticData> mList_InApp;
    public static Dictionary<string, string> mDicAdbrix_InApp;

    private void Start()
    {
        TableAdbrixDic();
        TableInapp();
    }

    /// <summary>
    /// Loads the table only while the list is null. A duplicate trimmed id makes Dictionary.Add
    /// throw; the error is caught, the list stays set and the dictionary stays partly filled, so a
    /// later call does not reload it.
    /// </summary>
    public void TableAdbrixDic()
    {
        try
        {
            if (mListAdbrix_Item == null)
            {
                mListAdbrix_Item = new List<xmlStatisticData>();
                mListAdbrix_Item = XmlParser.Read<xmlStatisticData>("Data/Xml/Statistic/adbrix_item", false, false);

                mDicAdbrix_Item = new Dictionary<string, string>();
                for (int i = 0; i < mListAdbrix_Item.Count; i++)
                    mDicAdbrix_Item.Add(mListAdbrix_Item[i].id.Trim(), mListAdbrix_Item[i].commnet.Trim());
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("Ray_ TableAdbrixDic Error : " + e.ToString());
        }
    }

    /// <summary>
    /// Follows the same load-once rule and has the same partial-fill behaviour on a duplicate id as
    /// TableAdbrixDic.
    /// </summary>
    public void TableInapp()
    {
        try
        {
            if (mList_InApp == null)
            {
                mList_InApp = new List<xmlStatisticData>();
                mList_InApp = XmlParser.Read<xmlStatisticData>("Data/Xml/Statistic/Inapp_data", false, false);

                mDicAdbrix_InApp = new Dictionary<string, string>();
                for (int i = 0; i < mList_InApp.Count; i++)
                    mDicAdbrix_InApp.Add(mList_InApp[i].id.Trim(), mList_InApp[i].commnet.Trim());
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("Ray_ TableInapp Error : " + e.ToString());
        }
    }

    #region 어드픽스 관련
    /// <summary>
    /// Sends the mapped comment through SendRetention. An unknown id, or a lookup made before
    /// TableAdbrixDic has run, throws inside the try block and is only logged.
    /// </summary>
    public void SendBuyItem_Adbrix(string id)
    {
        try
        {
            string item_comment = mDicAdbrix_Item[id];
            BecomeOfferwallAds.Instance.SendRetention(item_comment);
            Debug.Log("Ray_  SendBuyItem_Adbrix item_comment : " + item_comment);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Ray_ SendBuyItem_Adbrix error : " + e.ToString());
        }
    }

    /// <summary>
    /// Uses the same item table as SendBuyItem_Adbrix but sends through SendFirstTimeExperience.
    /// The error log also includes the failing id.
    /// </summary>
    public void SendRetention_Adbrix(string id)
    {
        try
        {
            string item_comment = mDicAdbrix_Item[id];
            BecomeOfferwallAds.Instance.SendFirstTimeExperience(item_comment);
            Debug.Log("Ray_  SendBuyItem_Adbrix item_comment : " + item_comment);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Ray_  SendBuyItem_Adbrix error : " + e.ToString() + " // error_id : " + id);
        }
    }

    /// <summary>
    /// The Adbrix product id is the mapped comment, not the raw store id. An unknown id is logged
    /// and nothing is sent.
    /// </summary>
    public void SendBuyInapp_Adbrix(string id, double cost, int _iQuantity)
    {
        try
        {
            string inappID = mDicAdbrix_InApp[id];

            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.purchase("", "", inappID, cost, _iQuantity, "", "");
        }
        catch (System.Exception e)
        {
            Debug.LogError("Ray_ SendBuyInapp_Adbrix error : " + e.ToString());
        }
    }
    #endregion

    #region SendBuyItem_Adjust
    public void SendBuyItem_Adjust(string id)
    {
    }

    public void SendRetention_Adjust(string id)
    {
    }

    public void AdjustSetRevenue(string key, int cost)
    {
    }

    #endregion
}
