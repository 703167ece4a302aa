/*
 * Parses an event description from JSON: id, name, app id, and start and end times kept as raw
 * strings, plus a list of rewards shaped like the coupon rewards but filled through Parse instead
 * of a constructor.
 */
using System.Collections.Generic;
using BecomeSDK;

public class DataServerEvent
{
    public string evtId;
    public string evtName;
    public string evtStartTime;
    public string evtEndTime;
    public string appId;
    public Reward[] compList;

    public void Parse(JSONObject json)
    {
        evtId = json["evtId"].str;
        evtName = json["evtName"].str;
        evtStartTime = json["evtStartTime"].str;
        evtEndTime = json["evtEndTime"].str;
        appId = json["appId"].str;

        List<JSONObject> rewardObjects = json["compList"].list;
        // The array is sized from the compList entries, with one Reward per entry in the same
        // order.
        compList = new Reward[rewardObjects.Count];
        for( int i = 0 ; i < rewardObjects.Count ; i++ )
        {
            compList[i] = new Reward();
            compList[i].Parse(rewardObjects[i]);
        }
    }

    public class Reward
    {
        public int compIdx;
        public int compCnt;
        public string compDesc;

        public void Parse(JSONObject json)
        {
            compIdx = (int)json["compIdx"].n;
            compCnt = (int)json["compCnt"].n;
            compDesc = json["compDesc"].str;
        }
    }
}
