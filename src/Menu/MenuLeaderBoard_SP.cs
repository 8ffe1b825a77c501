/*
 * Shows a paged Steam ranking with frame-count times, fetched through SteamLeaderBoard_SP, plus a
 * separate row for the player's own entry. Start caches each row's components and position, then
 * requests ranks 1 to 11. The first non-empty page reply triggers one follow-up request for the
 * player's entry, and the screen is drawn once both replies have arrived. Left and right request
 * the neighbouring page, and RequestID and ResponseID lock input until the outstanding reply is
 * in. Cancel gathers the rows, fades the background and hands control back to ParentMenu.
 */
using Barrage;
using Newtonsoft.Json.Linq;
using Steamworks;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace Shooting.Menu
{
    public class MenuLeaderBoard_SP : BaseMenu
    {
        public GameObject Loading;
        public GameObject BG;
        public GameObject GO_Item_Me;
        public GameObject Tips;

        /// <summary>
        /// Parallel arrays indexed like MenuItemObjList, filled once in Start so Update and
        /// ShowDataUI need no repeated GetComponent calls.
        /// </summary>
        GameObject[] GO_items;
        MenuLeaderBoard_SP_Item[] Items;
        MenuLeaderBoard_SP_Item Item_Me;
        MoveToPoint[] MoveToPoints;
        RectTransform[] RectTransforms;

        List<RankInfo_SP> GlobalData;
        RankInfo_SP MySelfData;

        /// <summary>
        /// Rank window for the next page request; wherever CurStart changes, CurEnd is set to
        /// CurStart + OnePageCount.
        /// </summary>
        private int CurStart;
        private int CurEnd;
        readonly int OnePageCount = 10;
        /// <summary>
        /// RequestID grows as requests are sent and ResponseID as replies are handled; they are
        /// equal only when nothing is outstanding.
        /// </summary>
        int RequestID;
        int ResponseID;
        /// <summary>
        /// Set once the player's own entry has arrived; until then a page reply is handled as the
        /// first one.
        /// </summary>
        bool HadMyResponse;
        /// <summary>
        /// Previous raw horizontal value, so a held direction pages only once.
        /// </summary>
        float LastAxisX;
        private void Start()
        {
            SetParentInterface();
            Item_Me = GO_Item_Me.GetComponent<MenuLeaderBoard_SP_Item>();
            int maxCount = MenuItemObjList.Count;
            GO_items = new GameObject[maxCount];
            Items = new MenuLeaderBoard_SP_Item[maxCount];
            MoveToPoints = new MoveToPoint[maxCount];
            RectTransforms = new RectTransform[maxCount];
            for (int i = 0; i < maxCount; i++)
            {
                GameObject newGO = MenuItemObjList[i];
                GO_items[i] = newGO;
                Items[i] = newGO.GetComponent<MenuLeaderBoard_SP_Item>();
                MoveToPoints[i] = newGO.GetComponent<MoveToPoint>();
                RectTransforms[i] = newGO.GetComponent<RectTransform>();

                // Each row's target is pinned to the position it was placed at, so later restacks
                // in ShowDataUI send rows back to the same spots.
                MoveToPoints[i].DestPoint = new Vector2(RectTransforms[i].localPosition.x, RectTransforms[i].localPosition.y);
            }

            Tips.GetComponent<Button>().Select();
            CurStart = 1;
            CurEnd = CurStart + OnePageCount;
            RequestLeaderBoard();
        }

        private void Update()
        {
            if (Input.GetButtonDown("Pause") || Input.GetButtonDown("Cancel"))
            {
                SoundManager.Instance.SoundPlay("se_cancel00.wav");
                for (int i = 0; i < MenuItemObjList.Count; i++)
                {
                    // Every row's target takes the first row's height, gathering the rows together
                    // as the menu leaves.
                    MoveToPoints[i].DestPoint.y = MoveToPoints[0].DestPoint.y;
                }
                BG.GetComponent<ImageFade>().StartFadeOut();
                Task = new DelayTask(() =>
                {
                    ParentMenu.SetActive(true);
                    ParentButton.GetComponent<Button>().Select();
                    ParentMenu.GetComponent<BaseMenu>().EnableMenuItems();
                    Destroy(gameObject);
                });
                WaitToStart(18);
            }
            // Paging waits until every sent request is answered. When Steam is not initialized no
            // request is sent, so the IDs stay equal.
            if (RequestID != ResponseID)
            {
                return;
            }

            float AxisX = Input.GetAxisRaw("Horizontal");
            // Comparing with LastAxisX makes this fire on the frame the raw axis changes, not on
            // every frame it is held.
            if (AxisX < 0 && (LastAxisX != AxisX))
            {
                SoundManager.Instance.SoundPlay("se_ok00");
                if (GlobalData != null)
                {
                    // Going back recomputes the start from the first rank shown: a page beginning
                    // at rank 21 gives CurStart 11 and CurEnd 21. A page beginning at rank 10 or
                    // lower, or an empty one (0), stays put.
                    CurStart = GlobalData.Count > 0 ? GlobalData[0].Rank : 0;
                    if (CurStart >= OnePageCount + 1)
                    {
                        CurStart -= OnePageCount;
                        CurEnd = CurStart + OnePageCount;
                        RequestLeaderBoard();
                    }
                }
            }
            else if (AxisX > 0 && (LastAxisX != AxisX))
            {
                SoundManager.Instance.SoundPlay("se_ok00");
                // More than OnePageCount entries in the current reply is taken as the sign of a
                // further page; the next window starts ten ranks on from CurStart.
                if (GlobalData != null && GlobalData.Count > OnePageCount)
                {
                    CurStart += OnePageCount;
                    CurEnd = CurStart + OnePageCount;
                    RequestLeaderBoard();
                }
            }
            LastAxisX = AxisX;
        }

        void RequestLeaderBoard()
        {
            // The rows, own-entry row and Tips stay hidden, and the loading indicator stays on,
            // until ShowDataUI runs.
            HideAllItem();
            Loading.SetActive(true);
            if (SteamManager.Initialized)
            {
                // Page requests add 2 and the one own-entry request adds 1, so one unanswered
                // request more than the replies means the reply is for the player's entry.
                RequestID = RequestID + 2;
                SteamManager.Instance.SteamLeaderBoard_SP.GetLeaderBoardData(CurStart, CurEnd, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, ResponseLBData);
            }
        }

        void ResponseLBData(List<RankInfo_SP> rankInfos)
        {
            // Unity's overloaded == is true for a destroyed object, so a reply that arrives after
            // this menu was closed is dropped.
            if (this == null)
            {
                return;
            }
            // The requests still unanswered tell the replies apart: a page request leaves 2, the
            // own-entry request 1.
            bool isPageReply = (RequestID - ResponseID) % 2 == 0;
            if (isPageReply)
            {
                ResponseID = ResponseID + 2;
            }
            else
            {
                ResponseID++;
                HadMyResponse = true;
            }
            // On the first page reply, an empty board is drawn at once with a placeholder own
            // entry named after the Steam persona. Otherwise the page is kept and the own-entry
            // request is sent, and drawing waits for that reply.
            if (!HadMyResponse)
            {
                if(rankInfos == null || rankInfos.Count == 0)
                {
                    GlobalData = new List<RankInfo_SP>();
                    MySelfData = new RankInfo_SP();
                    MySelfData.Name = SteamFriends.GetPersonaName();
                    ShowDataUI();
                }
                else
                {
                    GlobalData = rankInfos;
                    RequestLeaderBoard_me();
                }
                return;
            }
            // Later replies replace either the own entry or the page; both arrive through this
            // same callback, so the parity test above is what routes them.
            if (!isPageReply)
            {
                if (rankInfos == null || rankInfos.Count == 0)
                {
                    MySelfData = new RankInfo_SP();
                    MySelfData.Name = SteamFriends.GetPersonaName();
                }
                else
                {
                    MySelfData = rankInfos[0];
                }
            }
            else
            {
                GlobalData = rankInfos;
            }
            // Drawing only when the counts meet avoids a half-updated screen. Because input is
            // locked while a request is outstanding, and the own-entry request is sent only after
            // its page reply is counted, at most one reply is ever pending.
            if (RequestID == ResponseID)
            {
                ShowDataUI();
            }   
        }

        void RequestLeaderBoard_me()
        {
            // The window 0..0 around the user asks for the player's entry alone, and its first
            // entry becomes MySelfData. Adding 1 instead of 2 is what marks its reply as the own
            // entry.
            if (SteamManager.Initialized)
            {
                RequestID++;
                SteamManager.Instance.SteamLeaderBoard_SP.GetLeaderBoardData(0, 0, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser, ResponseLBData);
            }
        }

        void HideAllItem()
        {
            for (int i = 0; i < MenuItemObjList.Count; i++)
            {
                GO_items[i].SetActive(false);
            }
            GO_Item_Me.SetActive(false);
            Tips.SetActive(false);
        }

        void ShowDataUI()
        {
            Loading.SetActive(false);
            // Rows beyond the reply get placeholder text, so a short last page still fills every
            // row.
            int count = GlobalData.Count;
            for (int i = 0; i < MenuItemObjList.Count; i++)
            {
                GO_items[i].SetActive(true);
                if (i < count)
                {
                    RankInfo_SP rankInfo = GlobalData[i];
                    Items[i].SetText1(rankInfo.Rank,rankInfo.FrameNums);
                    Items[i].SetText2(rankInfo.Name);
                }
                else
                {
                    Items[i].SetDefaultText();
                }
                // Every row restarts from the first row's position; the targets fixed in Start are
                // left unchanged.
                RectTransforms[i].localPosition = RectTransforms[0].localPosition;
            }
            GO_Item_Me.SetActive(true);
            Item_Me.SetText2(MySelfData.Name);
            
            // Rank 0 is taken as no entry, so only the name is written and the rank and time text
            // keep whatever they held.
            if(MySelfData.Rank != 0)
            {
                Item_Me.SetText1(MySelfData.Rank, MySelfData.FrameNums);
            }
            if(Tips.activeSelf == false)
            {
                Tips.SetActive(true);
            }
        }
    }
}
