/*
 * Parses server replies about avatar frames and icons, each read from the "detail" object of the
 * reply's first element, into the static frame list or fields on UsersDataManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserHeadFrameDataHandler
{
    public static List<int> myHeadFrameList;

    public static void ParseAllHeadFrameInfo(string content)
    {
        // Frame 0 is always present, so after a parse the list is never empty and
        // IsHeadFrameExist(0) returns true.
        myHeadFrameList = new List<int>() { 0 };                               ///此数据由于需求不变的情况下不会改变 故备注0
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(content);
        LitJson.JsonData detail = CommonFunc.ParseJsonData(jd[0], "detail");
        LitJson.JsonData data = CommonFunc.ParseJsonData(detail, "frame_list");
        {
            int frame;
            for (int i = 0; i < data.Count; i++)
            {
                frame = CommonFunc.ParseIntFromString(data[i], "id");

                // Repeated ids from the server are added once; a reply with ids 3, 3, 7 gives the
                // list 0, 3, 7.
                if (!myHeadFrameList.Contains(frame))
                    myHeadFrameList.Add(frame);
            }
        }
    }

    public static void ParseUseHeadFrameInfo(string content)
    {
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(content);
        LitJson.JsonData detail = CommonFunc.ParseJsonData(jd[0], "detail");
        UsersDataManager.instance.headFrame = CommonFunc.ParseIntFromString(detail, "frame");
    }

    public static void ParseUseHeadIconInfo(string content)
    {
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(content);
        LitJson.JsonData detail = CommonFunc.ParseJsonData(jd[0], "detail");
        UsersDataManager.instance.headID = CommonFunc.ParseIntFromString(detail, "iconid");
    }

    public static bool IsHeadFrameExist(int frame)
    {
        // Calling this before ParseAllHeadFrameInfo has run throws instead of returning false.
        if (myHeadFrameList == null || myHeadFrameList.Count <= 0)
            throw new System.Exception ("The frame list is null !");

        return myHeadFrameList.Contains(frame);
    }
}
