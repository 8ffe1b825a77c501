/*
 * Shows the player's records for Normal difficulty and the MistyZ plane: the start count and total
 * play time from the first matching clear history, plus stage histories split over two pages that
 * Submit toggles. On each page change the items are placed at the first item's height, then slide
 * to the positions they had in the scene. Cancel or Pause slides everything back and fades the
 * background. Through Task it then re-shows and re-enables the parent menu and destroys this one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Shooting.Data;

namespace Shooting.Menu
{
    public class MenuPlayerData : BaseMenu
    {
        public GameObject BG;
        public GameObject Title;
        public GameObject DescriptionGroup;

        public TextMeshPro StartTimesText;
        public TextMeshPro PlayTimeText;

        public GameObject[] ItemArr;
        private TextMeshProUGUI[] ItemTMP;

        private List<ClearHistory> Clist;
        private List<StageHistory> StHlist;
        private Page CurPage;
        
        private void Awake()
        {
            // Cleared on open; the cancel Task sets it again.
            MenuMainBXMTutorial.OnMainMenu = false;
            SetParentInterface();

            PlayerData_Touhou pd = PlayerData_Touhou.LoadORCreate();
            Clist = pd.C_History.FindAll(FindClear);
            StHlist = pd.St_History.FindAll(FindStage);
            CurPage = Page.A;

            ItemTMP = new TextMeshProUGUI[ItemArr.Length];
            for (int i=0;i< ItemArr.Length;++i)
            {
                var mp = ItemArr[i].GetComponent<MoveToPoint>();
                // Each item's scene position becomes its slide target; Show then stacks the items
                // at item 0's height.
                mp.DestPoint = ItemArr[i].transform.localPosition;
                ItemTMP[i] = ItemArr[i].GetComponent<TextMeshProUGUI>();
            }

            Show();

            if (Clist != null && Clist.Count > 0)
            {
                long PlayTime = Clist[0].PlayingTime;
                // The divisors treat 60 units as one second: 226860 gives 1 h, 3 min and 1 s,
                // shown as 01:03:01.
                int h = (int)(PlayTime / 216000);
                int m = (int)(PlayTime % 216000 / 3600);
                int s = (int)(PlayTime % 3600 / 60);
                string playTime = h.ToString("d2") + ":" + m.ToString("d2") + ":" + s.ToString("d2");

                StartTimesText.text = Clist[0].StartTimes.ToString();
                PlayTimeText.text = playTime;
            }

            DescriptionGroup.transform.localPosition = new Vector3(0, DescriptionGroup.transform.localPosition.y - 4, 0);
            ItemArr[0].GetComponent<Button>().Select();
        }

        private void Update()
        {
            if(Input.GetButtonDown("Submit"))
            {
                GetComponent<MenuSoundPlay>().SoundPlay();
                // Submit flips between the two pages.
                CurPage = (CurPage == Page.A) ? Page.B : Page.A;
                Show();
            }
            else if (Input.GetButtonDown("Pause") || Input.GetButtonDown("Cancel"))
            {
                SoundManager.Instance.SoundPlay("se_cancel00.wav");
                Title.GetComponent<MoveToPoint2>().DestPoint.y = 6;
                DescriptionGroup.GetComponent<MoveToPoint2>().DestPoint.y = DescriptionGroup.transform.localPosition.y - 4;
                for (int i = 0; i < ItemArr.Length; ++i)
                {
                    // Items collapse to the first item's height while the menu leaves.
                    ItemArr[i].GetComponent<MoveToPoint>().DestPoint.y = ItemArr[0].transform.localPosition.y;
                }

                //TargetMenuで動作指定して
                BG.GetComponent<ImageFade>().StartFadeOut();
                //メニュー終了処理も指定
                Task = () =>
                {
                    MenuMainBXMTutorial.OnMainMenu = true;
                    ParentMenu.SetActive(true);
                    ParentButton.GetComponent<Button>().Select();
                    ParentMenu.GetComponent<BaseMenu>().EnableMenuItems();
                    Destroy(this.gameObject);
                };
                //終了処理開始
                WaitToStart(18);
            }
        }

        void Show()
        {
            for (int i=0;i< ItemArr.Length; ++i)
            {
                ItemArr[i].SetActive(false);
            }

            int Index1 = 0;
            int Index2 = 0;
            // Page A shows stage entries 0 to 6 and page B entries 7 to 15, so StHlist needs at
            // least 16 entries and ItemArr at least 9.
            switch (CurPage)
            {
                case Page.A:
                    Index1 = 0;
                    Index2 = 7;
                    break;
                case Page.B:
                    Index1 = 7;
                    Index2 = 16;
                    break;
            }

            for (int i = Index1; i < Index2; ++i)
            {
                int j = i - Index1;
                // Numbering restarts at 1 on each page and is padded to 4 characters.
                ItemTMP[j].text = (j + 1).ToString().PadRight(4)+ StHlist[i].Data2DrawString();
                // Cleared stages are tinted pale yellow.
                ItemTMP[j].color = StHlist[i].ClearTimes > 0 ? new Color(1, 1, 0.57f) : Color.white;
                ItemArr[j].transform.localPosition = new Vector3(0, ItemArr[0].transform.localPosition.y, 0);
                ItemArr[j].SetActive(true);
            }
        }

        public bool FindClear(ClearHistory CH)
        {
            // Keeps only Normal-rank entries for MistyZ, matched by the plane's name string.
            return CH.Rank == DifficultLevel.Normal && CH.MyPlaneFullName == MyPlaneFullName.MistyZ.ToString();
        }

        public bool FindStage(StageHistory STH)
        {
            return STH.Rank == DifficultLevel.Normal && STH.MyPlaneFullName == MyPlaneFullName.MistyZ.ToString();
        }

        private enum Page
        {
            A, B
        }
    }
}
