/*
 * Fetches and submits a single Steam leaderboard, SPHoldOnFrame, through chained asynchronous
 * calls whose results arrive in three CallResult handlers. CurLBOperate picks the branch in each
 * handler. A download reads a rank range into RankInfo_SP rows. An upload reads the player's
 * stored value and uploads the new one only if it is higher. The board handle is found once and
 * cached, and the upload result code is Steam's success flag passed straight through.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;


/// <summary>
/// 记分牌数据处理类
/// </summary>
public class SteamLeaderBoard_SP : MonoBehaviour
{

    /// <summary>
    /// Receives one row per downloaded entry, or an empty list when the range is empty.
    /// </summary>
    public delegate void _ResponseRankData(List<RankInfo_SP> rankInfos);
    /// <summary>
    /// Receives m_bSuccess from the upload result, 1 meaning success.
    /// </summary>
    public delegate void _ResponseUploadFrameNums(int responseUploadCode);
    public ELeaderboardDataRequest EDR;
    /// <summary>
    /// Read from the player's own entry and compared with CurFrameNums.
    /// </summary>
    private int MaxFrameNums;//本地玩家通关分数记录
    private int CurFrameNums;//本次通关分数   
    /// <summary>
    /// 0 until a Find result arrives.
    /// </summary>
    private SteamLeaderboard_t SPHoldOnFrameLB;//通关分数LB句柄
    private LBOperate CurLBOperate;//记分牌操作类型
    private int StartNum;//请求记分牌数据排名起始值
    private int EndNum;//请求记分牌数据排名结束值
    private _ResponseRankData ResponseRankData;//请求记分牌数据响应委托
    private _ResponseUploadFrameNums ResponseUploadFrameNums;//提交通关数据响应委托
    private int ResponseUploadCode;//提交通关数据响应代码

    /// <summary>
    /// 记分牌显示玩家结构
    /// </summary>
    private Dictionary<CSteamID, RankInfo_SP> RankData = new Dictionary<CSteamID, RankInfo_SP>();

    //Callbacks
    private CallResult<LeaderboardFindResult_t> OnLeaderboardFindResultCallResult;//FindLB调用结果
    private CallResult<LeaderboardScoresDownloaded_t> OnLeaderboardDownloadedCallResult;//DownloadLBEntries调用结果
    private CallResult<LeaderboardScoreUploaded_t> OnLeaderboardUploadedCallResult;//UploadScore调用结果

    private void ResetData()
    {

    }

    public void OnEnable()
    {
        OnLeaderboardFindResultCallResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult);
        OnLeaderboardDownloadedCallResult = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardDownloaded);
        OnLeaderboardUploadedCallResult = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardUploaded);
    }

    // 接收FindLB回调数据
    private void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        // The handle is stored whether or not the board was found; if it is 0, the following
        // helpers do nothing and no response is sent.
        SPHoldOnFrameLB = pCallback.m_hSteamLeaderboard;
        if (CurLBOperate == LBOperate.Upload)
            GetPersonalMaxScore();
        else if (CurLBOperate == LBOperate.Download)
            DownloadLBSPHoldOnFrameLBEntries();


    }

    // 接收DownloadLB回调数据
    private void OnLeaderboardDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        int EntryCount = pCallback.m_cEntryCount;
        if (EntryCount > 0)
        {
            LeaderboardEntry_t leaderboardEntry = new LeaderboardEntry_t();

            {
                for (int i = 0; i < EntryCount; i++)
                {
                    // Only the entry is used; the details array is not read afterwards.
                    bool bSuccess = SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, i, out leaderboardEntry, new int[EntryCount], EntryCount);
                    if (bSuccess)
                    {
                        if (CurLBOperate == LBOperate.Upload)//获取本地玩家记分牌数据
                        {
                            // The upload path asked for the local user only, so a match sets the
                            // stored value.
                            if (leaderboardEntry.m_steamIDUser == SteamUser.GetSteamID())
                                MaxFrameNums = leaderboardEntry.m_nScore;
                        }
                        else if (CurLBOperate == LBOperate.Download)//获取需显示玩家记分牌数据
                        {
                            RankInfo_SP info = new RankInfo_SP();
                            // Add throws on a repeated id; GetLeaderBoardData clears RankData
                            // before each download.
                            RankData.Add(leaderboardEntry.m_steamIDUser, info);//选择0-19用户
                            info.Rank = leaderboardEntry.m_nGlobalRank;
                            info.Name = SteamFriends.GetFriendPersonaName(leaderboardEntry.m_steamIDUser);
                            info.FrameNums = leaderboardEntry.m_nScore;
                        }
                    }
                }
                if (CurLBOperate == LBOperate.Upload)
                {
                    // Strictly higher only: a stored 3000 and a new 3200 uploads; a new 3000
                    // uploads nothing and no delegate fires.
                    if (CurFrameNums > MaxFrameNums)//通关分数高于上次历史最高分
                    {
                        UploadLB();//上传通关分数LB
                    }

                }
                else if (CurLBOperate == LBOperate.Download)
                {
                    // A download answers with every row added above.
                    OnResponseRankData();
                }
            }
        }
        else //当前记分牌为空
        {
            // With no entry for the player, or an empty board, the value goes up directly; not
            // after a failed download, which says nothing of the stored value.
            if (CurLBOperate == LBOperate.Upload && !bIOFailure)
            {
                UploadLB();//首次可直接上传
            }
            else if (CurLBOperate == LBOperate.Download)//下载记分牌数据
            {
                if (ResponseRankData != null)
                    ResponseRankData(new List<RankInfo_SP>());//发送响应数据
            }


        }
    }

    //接收UploadLB回调数据
    private void OnLeaderboardUploaded(LeaderboardScoreUploaded_t pCallback, bool bIOFailure)
    {
        // The success flag becomes the code directly: 1 is success, and any other value is logged
        // as a failure with that value.
        ResponseUploadCode = pCallback.m_bSuccess;
        OnResponseUploadFrameNums();
    }

    /// <summary>
    /// Starts a download of the given rank range; the rows arrive through the delegate.
    /// </summary>
    public void GetLeaderBoardData(int _startNum, int _endNum, ELeaderboardDataRequest _EDR, _ResponseRankData _ResponseRankData)
    {
        StartNum = _startNum;
        EndNum = _endNum;
        EDR = _EDR;

        CurLBOperate = LBOperate.Download;
        ResponseRankData = _ResponseRankData;
        // Cleared so that Add does not meet ids from a previous download.
        RankData.Clear();

        if (SPHoldOnFrameLB.m_SteamLeaderboard == 0)
        {
            SteamAPICall_t hSteamAPICall = SteamUserStats.FindLeaderboard("SPHoldOnFrame");
            OnLeaderboardFindResultCallResult.Set(hSteamAPICall);
        }
        else
        {
            DownloadLBSPHoldOnFrameLBEntries();
        }
    }

    private void DownloadLBSPHoldOnFrameLBEntries()
    {
        if (SPHoldOnFrameLB.m_SteamLeaderboard != 0)
        {
            SteamAPICall_t hSteamAPICall = SteamUserStats.DownloadLeaderboardEntries(SPHoldOnFrameLB, EDR, StartNum, EndNum);

            OnLeaderboardDownloadedCallResult.Set(hSteamAPICall);
        }
    }

    private void UploadLB()
    {
        if (SPHoldOnFrameLB.m_SteamLeaderboard != 0)
        {
            // ForceUpdate stores CurFrameNums even over a larger stored value; the higher-only
            // rule is kept by the callers.
            SteamAPICall_t hSteamAPICall = SteamUserStats.UploadLeaderboardScore(SPHoldOnFrameLB, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate, CurFrameNums, null, 0);
            OnLeaderboardUploadedCallResult.Set(hSteamAPICall);
        }
    }

    /// <summary>
    /// Starts the upload check; the delegate fires only after an upload returns.
    /// </summary>
    public void CheckAndUploadFrameNums(int frameNums, _ResponseUploadFrameNums _ResponseUploadFrameNums = null)
    {
        ResponseUploadFrameNums = _ResponseUploadFrameNums;
        ResponseUploadCode = 0;
        CurFrameNums = frameNums;
        CurLBOperate = LBOperate.Upload;
        if (SPHoldOnFrameLB.m_SteamLeaderboard == 0)
        {
            SteamAPICall_t hSteamAPICall = SteamUserStats.FindLeaderboard("SPHoldOnFrame");

            OnLeaderboardFindResultCallResult.Set(hSteamAPICall);
        }
        else
        {
            GetPersonalMaxScore();
        }
    }

    private void GetPersonalMaxScore()
    {
        if (SPHoldOnFrameLB.m_SteamLeaderboard != 0)
        {
            // Requests only the local user's entry.
            CSteamID[] CSinfo = new CSteamID[] { SteamUser.GetSteamID() };
            SteamAPICall_t hSteamAPICall = SteamUserStats.DownloadLeaderboardEntriesForUsers(SPHoldOnFrameLB, CSinfo, CSinfo.Length);

            OnLeaderboardDownloadedCallResult.Set(hSteamAPICall);
        }
    }

    private void OnResponseRankData()
    {
        if (RankData != null)
        {
            // A new list, so the receiver does not share the dictionary.
            List<RankInfo_SP> ShowInfo = new List<RankInfo_SP>(RankData.Values);

            if (ResponseRankData != null)
            {
                ResponseRankData(ShowInfo);
            }
        }
    }

    private void OnResponseUploadFrameNums()
    {
        if (ResponseUploadFrameNums != null)
        {
            ResponseUploadFrameNums(ResponseUploadCode);
        }
        ShowUploadResult();
    }

    private void ShowUploadResult()
    {
        // Logged through LogError in both cases, with the code shown on failure.
        if (ResponseUploadCode == 1)
        {
            Debug.LogError("upload SPHoldOnFrame success");
        }
        else
        {
            Debug.LogError("upload SPHoldOnFrame fail,error code: " + ResponseUploadCode);
        }
    }
}

/// <summary>
/// (通关时间，最高分数，steamid)组织类
/// </summary>
public class RankInfo_SP
{
    public int Rank;
    public string Name;
    public int FrameNums;
}
