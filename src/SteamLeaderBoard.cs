/*
 * Fetches and submits two Steam leaderboards, ClearScore and ClearTime, through chained
 * asynchronous Steam calls whose results arrive in three CallResult handlers. The fields
 * CurLBEntries and CurLBOperate record which board and which operation is in progress. Each
 * handler branches on them to pick the next call, so starting a second request before the first
 * chain ends changes the branches the first one takes. A download reads a rank range from
 * ClearScore, then fetches ClearTime for the same users and merges both into RankInfo records. An
 * upload reads the player's stored score, uploads the new score only if it is higher, then uploads
 * the time and reports a two-digit result code.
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
public class SteamLeaderBoard : MonoBehaviour
{

    /// <summary>
    /// Receives one RankInfo per user downloaded from ClearScore, in the dictionary's enumeration
    /// order, or an empty list when the requested range has no entries.
    /// </summary>
    public delegate void _ResponseRankData(List<RankInfo> rankInfos);
    /// <summary>
    /// Receives the two-digit upload code: tens for the ClearScore upload, ones for the ClearTime
    /// upload, 1 meaning success; 22 when the score upload fails, 13 when the score went up but
    /// ClearTime was not found.
    /// </summary>
    public delegate void _ResponseUploadScore(int responseUploadCode);

    public ELeaderboardDataRequest EDR;
    /// <summary>
    /// Filled from the player's own entry during an upload check and compared with CurClearScore to
    /// decide whether anything is uploaded.
    /// </summary>
    private int MaxClearScore;//本地玩家通关分数记录
    private int CurClearScore;//本次通关分数
    private int CurClearTime;//通关使用时间
    /// <summary>
    /// A handle of 0 means the board has not been found yet; once set, later requests skip
    /// FindLeaderboard.
    /// </summary>
    private SteamLeaderboard_t ClearScoreLB;//通关分数LB句柄
    private SteamLeaderboard_t ClearTimeLB;//通关时间LB句柄
    /// <summary>
    /// Together with CurLBEntries, selects the branch taken in every result handler; both are
    /// overwritten by each public request and by the step from ClearScore to ClearTime.
    /// </summary>
    private LBOperate CurLBOperate;//记分牌操作类型
    private LBEntries CurLBEntries;//记分牌类型
    /// <summary>
    /// Passed unchanged to DownloadLeaderboardEntries, together with EDR, as the rank range.
    /// </summary>
    private int StartNum;//请求记分牌数据排名起始值
    private int EndNum;//请求记分牌数据排名结束值
    private _ResponseRankData ResponseRankData;//请求记分牌数据响应委托
    private _ResponseUploadScore ResponseUploadScore;//提交通关数据响应委托
    private int ResponseUploadCode;//提交通关数据响应代码

    /// <summary>
    /// 记分牌显示玩家结构
    /// </summary>
    public Dictionary<CSteamID, RankInfo> RankData = new Dictionary<CSteamID, RankInfo>();
    /// <summary>
    /// Users from the last ClearScore download, in entry order; the ClearTime download asks for
    /// exactly these users.
    /// </summary>
    private CSteamID[] Users;//查找时间记分牌玩家数组

    //Callbacks
    private CallResult<LeaderboardFindResult_t> OnLeaderboardFindResultCallResult;//FindLB调用结果
    private CallResult<LeaderboardScoresDownloaded_t> OnLeaderboardDownloadedCallResult;//DownloadLBEntries调用结果
    private CallResult<LeaderboardScoreUploaded_t> OnLeaderboardUploadedCallResult;//UploadScore调用结果

    private void ResetData()
    {

    }

    /// <summary>
    /// Creates the three CallResult objects; they must exist before either public method runs,
    /// since every request path calls Set on one of them.
    /// </summary>
    public void OnEnable()
    {
        OnLeaderboardFindResultCallResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult);
        OnLeaderboardDownloadedCallResult = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardDownloaded);
        OnLeaderboardUploadedCallResult = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardUploaded);
    }

    // 接收FindLB回调数据
    private void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        // Find results for both boards arrive here; CurLBEntries tells which board was asked for.
        if (CurLBEntries == LBEntries.ClearTime)//处理ClearTime LB
        {
            if (pCallback.m_bLeaderboardFound == 0)//未找到ClearTime LB
            {
                if (CurLBOperate == LBOperate.Download)//下载记分牌操作，发送响应数据
                {
                    // A missing ClearTime board during a download still answers with the
                    // ClearScore rows, whose Time stays 0.
                    OnResponseRankData();
                }
                else if (CurLBOperate == LBOperate.Upload)//上传记分牌操作
                {
                    // Appends digit 3 after the tens digit set by the score upload, so 1 becomes
                    // 13.
                    ResponseUploadCode *= 10;//设置相关响应标识
                    ResponseUploadCode += 3;


                    OnResponseUploadScore();//发送响应数据
                }
            }
            else//找到ClearTime LB
            {
                ClearTimeLB = pCallback.m_hSteamLeaderboard;

                if (CurLBOperate == LBOperate.Download)//下载记分牌数据
                    DownloadLBClearTimeEntries();
                else if (CurLBOperate == LBOperate.Upload)//上传记分牌数据
                {
                    // ForceUpdate stores CurClearTime even if it is worse than the stored time;
                    // this upload only follows a successful score upload.
                    SteamAPICall_t hSteamAPICall = SteamUserStats.UploadLeaderboardScore(ClearTimeLB, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate, CurClearTime, null, 0);
                    OnLeaderboardUploadedCallResult.Set(hSteamAPICall);
                }
            }

        }
        else if (pCallback.m_bLeaderboardFound != 0)//ClearScore LB
        {
            if (CurLBEntries == LBEntries.ClearScore)//获取ClearScore LB
                ClearScoreLB = pCallback.m_hSteamLeaderboard;

            // An upload first reads the player's stored score; a download reads the requested rank
            // range.
            if (CurLBOperate == LBOperate.Upload)
                GetPersonalMaxScore();
            else if (CurLBOperate == LBOperate.Download)
                DownloadLBClearScoreEntries();
        }
    }

    // 接收DownloadLB回调数据
    private void OnLeaderboardDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        int EntryCount = pCallback.m_cEntryCount;
        if (EntryCount > 0)
        {
            LeaderboardEntry_t leaderboardEntry = new LeaderboardEntry_t();
            if (CurLBEntries == LBEntries.ClearScore)//处理通关分数LB
            {
                // Sized to the entry count; only the download branch fills it.
                Users = new CSteamID[EntryCount];
                for (int i = 0; i < EntryCount; i++)
                {
                    // The details array and its length are passed, but only the entry itself is
                    // read afterwards.
                    bool bSuccess = SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, i, out leaderboardEntry, new int[EntryCount], EntryCount);
                    if (bSuccess)
                    {
                        if (CurLBOperate == LBOperate.Upload)//获取本地玩家记分牌数据
                        {
                            // The upload path asked for the local user only, so a match sets the
                            // stored best.
                            if (leaderboardEntry.m_steamIDUser == SteamUser.GetSteamID())
                                MaxClearScore = leaderboardEntry.m_nScore;
                        }
                        else if (CurLBOperate == LBOperate.Download)//获取需显示玩家记分牌数据
                        {
                            RankInfo info = new RankInfo();
                            // Add throws on a repeated user id. The object is added before its
                            // fields are set; as a class instance, the dictionary sees the later
                            // assignments.
                            RankData.Add(leaderboardEntry.m_steamIDUser, info);//选择0-19用户
                            info.Rank = leaderboardEntry.m_nGlobalRank;
                            info.Name = SteamFriends.GetFriendPersonaName(leaderboardEntry.m_steamIDUser);
                            info.Score = leaderboardEntry.m_nScore;
                            Users[i] = leaderboardEntry.m_steamIDUser;
                        }
                    }
                }
                if (CurLBOperate == LBOperate.Upload)
                {
                    // Strictly higher only: with a stored best of 500, a new score of 500 uploads
                    // nothing and no upload delegate fires.
                    if (CurClearScore > MaxClearScore)//通关分数高于上次历史最高分
                    {
                        UploadLB();//上传通关分数LB
                    }
                }
                else if (CurLBOperate == LBOperate.Download)
                {
                    // Switches the chain to ClearTime; its download asks only for the users
                    // collected in Users.
                    DownloadClearTimeLB();//查找通关时间
                }
            }
            else if (CurLBEntries == LBEntries.ClearTime)//处理通关时间LB
            {
                if (CurLBOperate == LBOperate.Download)
                {
                    for (int i = 0; i < EntryCount; i++)
                    {
                        bool bSuccess = SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, i, out leaderboardEntry, new int[EntryCount], EntryCount);
                        // Only users already in RankData are updated; users without a time keep
                        // Time 0 and an unset steamID.
                        if (bSuccess && RankData.ContainsKey(leaderboardEntry.m_steamIDUser))
                        {
                            var rankInfo = RankData[leaderboardEntry.m_steamIDUser];
                            rankInfo.Time = leaderboardEntry.m_nScore;
                            rankInfo.steamID = leaderboardEntry.m_steamIDUser;
                        }
                    }
                    OnResponseRankData();//发送响应数据
                }
                else
                {
                    Debug.LogError("ClearTime ope failed");
                }
            }
        }
        else //当前记分牌为空
        {
            // An empty board counts as having no personal best, so the score is uploaded directly;
            // a failed download says nothing of the best, so nothing is uploaded over it.
            if (CurLBEntries == LBEntries.ClearScore)//查找通关分数LB
            {
                if (CurLBOperate == LBOperate.Upload && !bIOFailure)
                {
                    UploadLB();//首次可直接上传
                }
                else if (CurLBOperate == LBOperate.Download)//下载记分牌数据
                {
                    // An empty ClearScore range answers with an empty list without querying
                    // ClearTime.
                    if (ResponseRankData != null)
                        ResponseRankData(new List<RankInfo>());//发送响应数据
                }
            }
            else if (CurLBEntries == LBEntries.ClearTime)//查找通关时间LB
            {
                // ClearTime with no entries still answers with the ClearScore rows, Time left at
                // 0.
                if (CurLBOperate == LBOperate.Download)//下载记分牌数据
                {
                    OnResponseRankData();//发送响应数据
                }
            }
        }
    }

    //接收UploadLB回调数据
    private void OnLeaderboardUploaded(LeaderboardScoreUploaded_t pCallback, bool bIOFailure)
    {
        if (CurLBEntries == LBEntries.ClearScore)
        {
            // Only the value 1 counts as success; any other value takes the failure branch.
            if (pCallback.m_bSuccess == 1)
            {
                // Sets the tens digit; the ClearTime result is appended later as the ones digit.
                ResponseUploadCode = 1;//准备上传时间
                // Switching CurLBEntries here sends the next Find or upload result to the
                // ClearTime branches.
                CurLBEntries = LBEntries.ClearTime;//转成ClearTime
                if (ClearTimeLB.m_SteamLeaderboard == 0)//查找ClearTime记分牌句柄
                {
                    SteamAPICall_t hSteamAPICall = SteamUserStats.FindLeaderboard("ClearTime");
                    OnLeaderboardFindResultCallResult.Set(hSteamAPICall);
                }
                else
                {
                    SteamAPICall_t hSteamAPICall = SteamUserStats.UploadLeaderboardScore(ClearTimeLB, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate, CurClearTime, null, 0);
                    OnLeaderboardUploadedCallResult.Set(hSteamAPICall);
                }
            }
            else//ClearScore上传失败
            {
                // 22 marks a score failure with no time attempt; ShowUploadResult reads both its
                // digits as failures.
                ResponseUploadCode = 22;
                OnResponseUploadScore();
            }
        }
        else if (CurLBEntries == LBEntries.ClearTime)
        {
            // Example: a score success (1) followed by a time failure gives 1*10+2 = 12.
            int operationState = pCallback.m_bSuccess == 1 ? 1 : 2;
            ResponseUploadCode *= 10;
            ResponseUploadCode += operationState;

            OnResponseUploadScore();
        }
    }

    /// <summary>
    /// Starts the download chain: ClearScore rows for the given rank range, then ClearTime for the
    /// same users. The result arrives through the delegate, not as a return value.
    /// </summary>
    public void GetLeaderBoardData(int _startNum, int _endNum, ELeaderboardDataRequest _EDR, _ResponseRankData _ResponseRankData)
    {
        StartNum = _startNum;
        EndNum = _endNum;
        EDR = _EDR;
        CurLBEntries = LBEntries.ClearScore;
        CurLBOperate = LBOperate.Download;
        ResponseRankData = _ResponseRankData;
        // Emptied first because rows are added with Add and the response sends every stored value.
        RankData.Clear();

        if (ClearScoreLB.m_SteamLeaderboard == 0)
        {
            SteamAPICall_t hSteamAPICall = SteamUserStats.FindLeaderboard("ClearScore");
            OnLeaderboardFindResultCallResult.Set(hSteamAPICall);
        }
        else
        {
            DownloadLBClearScoreEntries();
        }
    }

    /// <summary>
    /// Does nothing while the handle is 0, and then no response is sent.
    /// </summary>
    private void DownloadLBClearScoreEntries()
    {
        if (ClearScoreLB.m_SteamLeaderboard != 0)
        {
            SteamAPICall_t hSteamAPICall = SteamUserStats.DownloadLeaderboardEntries(ClearScoreLB, EDR, StartNum, EndNum);

            OnLeaderboardDownloadedCallResult.Set(hSteamAPICall);
        }
    }

    /// <summary>
    /// Sets both state fields before the Find, so its result is routed to the ClearTime download
    /// branch.
    /// </summary>
    private void DownloadClearTimeLB()
    {
        CurLBEntries = LBEntries.ClearTime;
        CurLBOperate = LBOperate.Download;

        if (ClearTimeLB.m_SteamLeaderboard == 0)//查找ClearTime记分牌句柄
        {

            SteamAPICall_t hSteamAPICall = SteamUserStats.FindLeaderboard("ClearTime");
            OnLeaderboardFindResultCallResult.Set(hSteamAPICall);
        }
        else
        {
            DownloadLBClearTimeEntries();
        }
    }

    private void DownloadLBClearTimeEntries()
    {
        if (ClearTimeLB.m_SteamLeaderboard != 0)
        {
            // Users must come from the preceding ClearScore download; its length is the number of
            // ids asked for.
            SteamAPICall_t hSteamAPICall = SteamUserStats.DownloadLeaderboardEntriesForUsers(ClearTimeLB, Users, Users.Length);
            OnLeaderboardDownloadedCallResult.Set(hSteamAPICall);
        }
    }

    /// <summary>
    /// ForceUpdate replaces the stored score with CurClearScore; the callers have already checked
    /// that it is higher or that no entry exists.
    /// </summary>
    private void UploadLB()
    {
        if (ClearScoreLB.m_SteamLeaderboard != 0)
        {
            SteamAPICall_t hSteamAPICall = SteamUserStats.UploadLeaderboardScore(ClearScoreLB, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate, CurClearScore, null, 0);
            OnLeaderboardUploadedCallResult.Set(hSteamAPICall);
        }
    }

    /// <summary>
    /// Starts the upload chain and keeps the score and time in fields for the later steps. The
    /// delegate fires only once an upload has returned or ClearTime was not found.
    /// </summary>
    public void CheckAndUploadScore(int clearScore, int clearTime, _ResponseUploadScore _ResponseUploadScore = null)
    {
        ResponseUploadScore = _ResponseUploadScore;
        // Reset so that the digit arithmetic starts from nothing on each call.
        ResponseUploadCode = 0;
        CurClearScore = clearScore;
        CurClearTime = clearTime;
        CurLBEntries = LBEntries.ClearScore;
        CurLBOperate = LBOperate.Upload;
        if (ClearScoreLB.m_SteamLeaderboard == 0)
        {
            SteamAPICall_t hSteamAPICall = SteamUserStats.FindLeaderboard("ClearScore");

            OnLeaderboardFindResultCallResult.Set(hSteamAPICall);
        }
        else
        {
            GetPersonalMaxScore();
        }
    }

    /// <summary>
    /// Asks for the local user's entry only, so the result holds at most that one entry.
    /// </summary>
    private void GetPersonalMaxScore()
    {
        if (ClearScoreLB.m_SteamLeaderboard != 0)
        {
            CSteamID[] CSinfo = new CSteamID[] { SteamUser.GetSteamID() };
            SteamAPICall_t hSteamAPICall = SteamUserStats.DownloadLeaderboardEntriesForUsers(ClearScoreLB, CSinfo, CSinfo.Length);

            OnLeaderboardDownloadedCallResult.Set(hSteamAPICall);
        }
    }

    private void OnResponseRankData()
    {
        if (RankData != null)
        {
            // Copies the values into a new list, so the receiver does not share the dictionary.
            List<RankInfo> ShowInfo = new List<RankInfo>(RankData.Values);

            if (ResponseRankData != null)
            {
                ResponseRankData(ShowInfo);
            }
        }
    }

    private void OnResponseUploadScore()
    {
        if (ResponseUploadScore != null)
        {
            ResponseUploadScore(ResponseUploadCode);
        }
        // Logs the outcome after the caller's delegate runs; every outcome is logged through
        // LogError, success included.
        ShowUploadResult(ResponseUploadCode);
    }

    private void ShowUploadResult(int responseUploadCode)
    {
        // Tens hold the ClearScore result and ones the ClearTime result, as the code is built.
        int clearScoreUploadResult = responseUploadCode / 10;
        // Example: 13 gives tens 1, a score success, and ones 3, which is not 1 and so is logged
        // as a time failure.
        int clearTimeUploadResult = responseUploadCode % 10;
        if (clearScoreUploadResult == 1)
        {
            Debug.LogError("upload clearScore success");
        }
        else
        {
            Debug.LogError("upload clearScore fail");
        }
        if (clearTimeUploadResult == 1)
        {
            Debug.LogError("upload clearTime success");
        }
        else
        {
            Debug.LogError("upload clearTime fail");
        }
    }
}

/// <summary>
/// (通关时间，最高分数，steamid)组织类
/// </summary>
public class RankInfo
{
    /// <summary>
    /// Global rank from the ClearScore board.
    /// </summary>
    public int Rank;
    public string Name;
    public int Score;
    /// <summary>
    /// The same user's score on the ClearTime board; 0 when that board has no entry for them.
    /// </summary>
    public int Time;
    /// <summary>
    /// Set only when a ClearTime entry is merged.
    /// </summary>
    public CSteamID steamID;
}
