/*
 * A Steam leaderboard screen with three modes cycled by Submit: the global board, a view around
 * the player, and friends. Awake builds ten pairs of text rows and requests the first global page.
 * Each request raises RequestID and each reply ResponseID. Update ignores paging and Submit until
 * the two match, so at most one reply is outstanding and it belongs to the current mode.
 * ResponseLBData files each reply under its mode and ShowDataUI lays out the rows; switching to
 * friends or global reuses a cached list when one exists. Cancel moves everything away and returns
 * to ParentMenu.
 */
using Barrage;
using Newtonsoft.Json.Linq;
using Steamworks;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuLeaderBoard : Shooting.Menu.BaseMenu
{
    public GameObject Item1;
    public GameObject Item2;
    public GameObject Loading;
    public GameObject BG;
    public GameObject Description;

    private Vector3 MenuTitleOriPos;
    private SpriteRenderer MenuTitleSR;
    private Vector3 DescriptionOriPos;
    public Sprite Sprite_Global;
    public Sprite Sprite_Friends;
    public Sprite Sprite_My;

    /// <summary>
    /// Ten instances each, one per rank on a page: Item1Arr rows hold rank, date and score, and
    /// Item2Arr rows hold the name.
    /// </summary>
    GameObject[] Item1Arr;
    GameObject[] Item2Arr;

    /// <summary>
    /// Last reply kept per mode; a list stays null until its mode has loaded, which Submit uses to
    /// choose between requesting and redrawing.
    /// </summary>
    List<RankInfo> GlobalData;
    List<RankInfo> FriendsData;
    List<RankInfo> AroundData;
    /// <summary>
    /// The mode on screen; each reply is also filed under this mode.
    /// </summary>
    ELeaderboardDataRequest CurReqState = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal;
    /// <summary>
    /// Rank window for the next request, normally CurEnd = CurStart + OnePageCount; the
    /// around-player home window is the exception at -10 to 10 relative to the player.
    /// </summary>
    private int CurStart = 1;
    private int CurEnd;
    readonly int OnePageCount = 10;
    /// <summary>
    /// Friends paging counts pages here instead of reading the first rank back from the data.
    /// </summary>
    int CurPage_friends = 1;
    /// <summary>
    /// True until the first around-player reply arrives; that reply is the window centred on the
    /// player, and later pages in this mode are fetched as global rank ranges.
    /// </summary>
    bool IsHomePage_my = true;
    int RequestID;
    int ResponseID;
    float lastAxisX;
    private void Awake()
    {
        Shooting.Menu.MenuMainBXMTutorial.OnMainMenu = false;

        MenuTitleOriPos = MenuTitle.transform.localPosition;
        MenuTitleSR = MenuTitle.GetComponent<SpriteRenderer>();

        Item1Arr = new GameObject[OnePageCount];
        Item2Arr = new GameObject[OnePageCount];
        for (int i = 0; i < OnePageCount; i++)
        {
            // Rows are parented under MenuCanvas. HideAllItem and ShowDataUI both rely on exactly
            // OnePageCount of each.
            Item1Arr[i] = Instantiate(Item1, MenuCanvas.transform);
            Item2Arr[i] = Instantiate(Item2, MenuCanvas.transform);
        }

        Description.GetComponent<Button>().Select();
        DescriptionOriPos = Description.transform.localPosition;
        // Description stays hidden until the first draw, which shows it 4 units below its original
        // height.
        Description.SetActive(false);
        CurReqState = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal;
        CurStart = 1;
        CurEnd = CurStart + OnePageCount;
        RequestLeaderBoard();
    }

    void HideAllItem()
    {
        if(Item1Arr.Length!= OnePageCount || Item2Arr.Length != OnePageCount)
        {
            return;
        }
        for(int i= 0;i< OnePageCount; i++)
        {
            Item1Arr[i].SetActive(false);
            Item2Arr[i].SetActive(false);
        }
    }

    private void Update()
    {
        if (Input.GetButtonDown("Pause") || Input.GetButtonDown("Cancel"))
        {
            Shooting.SoundManager.Instance.SoundPlay("se_cancel00.wav");
            // The title's target becomes y 7, the description's 4 below its original height, and
            // every row's y 700.
            MenuTitle.GetComponent<Shooting.Menu.MoveToPoint2>().DestPoint.y = 7;  
            Description.GetComponent<Shooting.Menu.MoveToPoint2>().DestPoint.y = DescriptionOriPos.y - 4;
            for (int i = 0; i < Item1Arr.Length; i++)
            {
                Item1Arr[i].GetComponent<Shooting.Menu.MoveToPoint>().DestPoint.y = 700;
                Item2Arr[i].GetComponent<Shooting.Menu.MoveToPoint>().DestPoint.y = 700;
            }
            BG.GetComponent<ImageFade>().StartFadeOut();
            Task = new DelayTask(() =>
            {
                Shooting.Menu.MenuMainBXMTutorial.OnMainMenu = true;
                ParentMenu.SetActive(true);
                ParentButton.GetComponent<Button>().Select();
                ParentMenu.GetComponent<Shooting.Menu.BaseMenu>().EnableMenuItems();
                Destroy(gameObject);
            });
            WaitToStart(18);
        }
        // Until the outstanding reply is in, neither paging nor Submit is handled, so the mode
        // cannot change under a pending request.
        if (RequestID != ResponseID)
        {
            return;
        }
        float AxisX = Input.GetAxisRaw("Horizontal");
        if (AxisX < 0 && (lastAxisX != AxisX))
        {
            Shooting.SoundManager.Instance.SoundPlay("se_ok00");
            // Friends mode moves back one page unless it is already on the first.
            if (CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends)
            {
                if(CurPage_friends > 1)
                {
                    CurStart -= OnePageCount;
                    CurEnd = CurStart + OnePageCount;
                    CurPage_friends--;
                    RequestLeaderBoard();
                }
            }
            else 
            {
                // For global and around-player modes, the start is recomputed from the first rank
                // shown. A page starting at 11 or above moves back ten, e.g. 31 gives CurStart 21
                // and CurEnd 31; a page starting lower, or an empty list (0), stays.
                List<RankInfo> rankInfos = new List<RankInfo>();
                if(CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal)
                {
                    rankInfos = GlobalData;       
                }
                else if (CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
                {
                    rankInfos = AroundData;
                }
                if(rankInfos!= null)
                {
                    CurStart = rankInfos.Count > 0 ? rankInfos[0].Rank : 0;
                    if (CurStart >= OnePageCount+1)
                    {
                        CurStart -= OnePageCount;
                        CurEnd = CurStart + OnePageCount;
                        RequestLeaderBoard();
                    }
                }      
            }
        }
        else if (AxisX > 0 && (lastAxisX != AxisX))
        {
            Shooting.SoundManager.Instance.SoundPlay("se_ok00");
            List<RankInfo> rankInfos = new List<RankInfo>();
            if (CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal)
            {
                rankInfos = GlobalData;
            }
            else if (CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
            {
                rankInfos = AroundData;
            }
            else if (CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends)
            {
                rankInfos = FriendsData;
            }
            // More than ten entries means another page. In around-player mode CurStart may still
            // hold the -10 home window, so it is first reset to the first shown rank: a home page
            // starting at 31 continues with ranks 41 to 51.
            if (rankInfos != null && rankInfos.Count > OnePageCount)
            {
                if (CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends)
                {
                    CurPage_friends++;
                }
                if (CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
                {
                    CurStart = rankInfos[0].Rank;
                }
                CurStart += OnePageCount;
                CurEnd = CurStart + OnePageCount;
                RequestLeaderBoard();           
            }
        }
        else if (Input.GetButtonDown("Submit"))
        {
            Shooting.SoundManager.Instance.SoundPlay("se_ok00");
            if (CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal)
            {
                // Entering around-player mode always refetches the home window of ten ranks on
                // either side of the player.
                IsHomePage_my = true;
                CurReqState = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser;
                CurStart = -OnePageCount;
                CurEnd = OnePageCount;
                RequestLeaderBoard();
                MenuTitle.transform.localPosition = MenuTitleOriPos;
                MenuTitleSR.sprite = (Sprite_My);
            }         
            else if (CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
            {      
                MenuTitle.transform.localPosition = MenuTitleOriPos;
                MenuTitleSR.sprite = (Sprite_Friends);
                CurReqState = ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends;
                // Friends are requested only the first time; after that the cached page is redrawn
                // without a request.
                if (FriendsData == null)
                {
                    CurStart = 1;
                    CurEnd = CurStart + OnePageCount;
                    CurPage_friends = 1;
                    RequestLeaderBoard();
                }
                else
                {
                    ShowDataUI(FriendsData);
                    // Restores paging from the cached friends page.
                    CurStart = 1 + (CurPage_friends - 1) * OnePageCount;
                    CurEnd = CurStart + OnePageCount;
                }
            }
            else if(CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends)
            {
                MenuTitle.transform.localPosition = MenuTitleOriPos;
                MenuTitleSR.sprite = (Sprite_Global);
                CurReqState = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal;
                // Global data is likewise redrawn from the cache once it has loaded.
                if(GlobalData == null)
                {
                    CurStart = 1;
                    CurEnd = CurStart + OnePageCount;
                    RequestLeaderBoard();
                }
                else
                {
                    ShowDataUI(GlobalData);
                    // Restores paging from the cached global page, or from rank 1 when it is empty.
                    CurStart = GlobalData.Count > 0 ? GlobalData[0].Rank : 1;
                    CurEnd = CurStart + OnePageCount;
                }
            }          
        }
        lastAxisX = AxisX;
    }

    void RequestLeaderBoard()
    {
        HideAllItem();
        Loading.SetActive(true);      
        if (SteamManager.Initialized)
        {
            RequestID++;
            // Past the home page, around-player pages are plain global rank ranges, while
            // CurReqState stays in that mode so the reply is filed under AroundData.
            if(CurReqState == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser && IsHomePage_my == false)
            {
                SteamManager.Instance.SteamLeaderBoard.GetLeaderBoardData(CurStart, CurEnd, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, ResponseLBData);
            }
            else
            {
                SteamManager.Instance.SteamLeaderBoard.GetLeaderBoardData(CurStart, CurEnd, CurReqState, ResponseLBData);
            }          
        }
    }

    void ResponseLBData(List<RankInfo> rankInfos)
    {
        // Unity's overloaded == is true for a destroyed object, so a reply that arrives after this
        // menu was closed is dropped.
        if (this == null)
        {
            return;
        }
        ResponseID++;
        // The loading indicator is hidden only when no other request is outstanding.
        if (RequestID == ResponseID)
        {
            Loading.SetActive(false);
        }       
        switch (CurReqState)
        {
            case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal:
                GlobalData = rankInfos;
                break;
            case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser:
                // The home reply is trimmed to start just after the last rank ending in 0 that
                // comes before the player, so its pages line up with global pages. Example: ranks
                // 27 to 47 with the player at 37; rank 30 at index 3 sets cut to 4, the scan stops
                // at 37, and AroundData holds ranks 31 to 47, of which 31 to 40 are shown. If the
                // player's entry is absent, the scan runs to the end.
                if (IsHomePage_my)
                {
                    IsHomePage_my = false;
                    CSteamID steamID = SteamUser.GetSteamID();
                    int cut = 0;
                    for(int i = 0;i< rankInfos.Count; i++)
                    {
                        if(rankInfos[i].steamID == steamID)
                        {
                            break;
                        }
                        if(rankInfos[i].Rank %OnePageCount == 0)
                        {
                            cut = i + 1;
                        }
                    }
                    AroundData = rankInfos.GetRange(cut, rankInfos.Count - cut);
                    rankInfos = AroundData;
                }
                else
                {
                    AroundData = rankInfos;
                }
            
                break;
            case ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends:
                FriendsData = rankInfos;
                break;
        }
        // In the home case the trimmed list is drawn, not the raw reply.
        ShowDataUI(rankInfos);
    }

    void ShowDataUI(List<RankInfo> rankInfos)
    {
        int count = rankInfos.Count;
        // Every row starts at y 250 and is sent to 250 - 60i, so row 0 stays at 250 and row 9 goes
        // to -290.
        float initialY = 250;
        float intervalY = 60;
        for (int i = 0; i < OnePageCount; i++)
        {
            GameObject item1 = Item1Arr[i];
            GameObject item2 = Item2Arr[i];
            TextMeshProUGUI textMeshProUGUI1 = item1.GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI textMeshProUGUI2 = item2.GetComponent<TextMeshProUGUI>();

            item1.SetActive(true);
            item2.SetActive(true);
            if (i < count)
            {
                RankInfo rankInfo = rankInfos[i];
                // Rank is left-aligned in six characters and score right-aligned in ten, matching
                // the columns of the dashed placeholder row.
                textMeshProUGUI1.SetText(rankInfo.Rank.ToString().PadRight(6) + "                          " + GetClearTime(rankInfo.Time).ToString("yyyy/MM/dd") + "     " + rankInfo.Score.ToString().PadLeft(10));
                RectTransform rectTransform1 = item1.GetComponent<RectTransform>();
                rectTransform1.localPosition = new Vector3(0, initialY, 0);
                Shooting.Menu.MoveToPoint moveToPoint = Item1Arr[i].GetComponent<Shooting.Menu.MoveToPoint>();
                moveToPoint.DestPoint = new Vector2(0, initialY - intervalY * i);

                textMeshProUGUI2.SetText("                " + GetName(rankInfo.Name));
                RectTransform rectTransform2 = item2.GetComponent<RectTransform>();
                rectTransform2.localPosition = new Vector3(0, initialY, 0);
                Shooting.Menu.MoveToPoint moveToPoint2 = item2.GetComponent<Shooting.Menu.MoveToPoint>();
                moveToPoint2.DestPoint = new Vector2(0, initialY - intervalY * i);
            }
            else
            {
                // Rows past the end of the reply show dashes in the same layout, so a short page
                // still fills all ten rows.
                textMeshProUGUI1.SetText("------                          ----/--/--     ----------");
                RectTransform rectTransform1 = item1.GetComponent<RectTransform>();
                rectTransform1.localPosition = new Vector3(0, initialY, 0);
                Shooting.Menu.MoveToPoint moveToPoint = Item1Arr[i].GetComponent<Shooting.Menu.MoveToPoint>();
                moveToPoint.DestPoint = new Vector2(0, initialY - intervalY * i);

                textMeshProUGUI2.SetText("                ----------");
                RectTransform rectTransform2 = item2.GetComponent<RectTransform>();
                rectTransform2.localPosition = new Vector3(0, initialY, 0);
                Shooting.Menu.MoveToPoint moveToPoint2 = item2.GetComponent<Shooting.Menu.MoveToPoint>();
                moveToPoint2.DestPoint = new Vector2(0, initialY - intervalY * i);
            }
        }
        // Only the first draw moves the description into place.
        if(Description.activeSelf == false)
        {
            Description.SetActive(true);
            Description.transform.localPosition = new Vector3(0, DescriptionOriPos.y - 4, 0);
        }
    }

    /// <summary>
    /// Treats the stored value as minutes since 1970-01-01 00:00 and adds them without any
    /// time-zone conversion; 1440 gives 1970/01/02.
    /// </summary>
    DateTime GetClearTime(int totalMinutes)
    {
        TimeSpan timeSpan = TimeSpan.FromMinutes(totalMinutes);
        DateTime targetDate = new DateTime(1970, 1, 1, 0, 0, 0, 0).Add(timeSpan);
        return targetDate;
    }
    /// <summary>
    /// Shortens a name to a display width of 20, counting characters in the listed CJK and
    /// full-width ranges as 2 and all others as 1. The character that would push the width past 20,
    /// and everything after it, is dropped and '..' is appended. So 21 ASCII letters keep 20,
    /// eleven CJK characters keep 10, and a name of exactly width 20 is returned whole.
    /// </summary>
    string GetName(string name)
    {
        char[] nameChar = name.ToCharArray();
        int count = 0;
        int cut = nameChar.Length;
        for (int i = 0; i < nameChar.Length; i++)
        {
            char c = nameChar[i];
            if ((c >= 0x4E00 && c <= 0x9FBB) || // CJK统一汉字
                (c >= 0xFF00 && c <= 0xFFEF) || // 半角及全角形式
                (c >= 0x2E80 && c <= 0x2EFF) || // CJK统一汉字补充
                (c >= 0x3000 && c <= 0x303F) || // CJK标点和符号
                (c >= 0x31C0 && c <= 0x31EF))   // CJK笔画
            {
                count += 2;
            }
            else
            {
                count ++;
            }
            if (count > 20)
            {
                cut = i;
                break;
            }
        }
        name = name.Substring(0, cut);
        if (cut != nameChar.Length)
        {
            name = name + "..";
        }
        return name;
    }
}
