/*
 * Lists 25 replay slots, Replay\bXm_01.rpy to Replay\bXm_25.rpy, each as a button that shows a
 * fixed-width header line or a dashed placeholder. Clicking a slot whose header still reads loads
 * that replay into GlobalDataPackage.Rep, builds a fresh StageDataPackage marked as a replay, and
 * loads the start stage scene. It also records the slot in ReplayModeData, so the menu reselects
 * that slot on return. Update enables the buttons 40 frames after start and handles cancel, which
 * slides the list away, fades out and hands control back to the parent menu through Task.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using Shooting.Data;
using Shooting.Planes.MyPlane;
using TMPro;

namespace Shooting.Menu
{
    public class MenuReplayLoad : BaseMenu
    {
        public GameObject BaseButton;
        public GameObject BG;
        public GameObject Title;
        public GameObject MenuContainer;
        int time = 0;
        /// <summary>
        /// Must stay equal to what GetDescription returns on failure, since picking a slot compares
        /// against it.
        /// </summary>
        private readonly string NullDescription = "-------- -------- ----- ------ ---------- --- -----";
        void Start()
        {
            MenuMainBXMTutorial.OnMainMenu = false;
            SetParentInterface();
            // Slot i aims for y = 70 - 80i: slot 1 at 70, slot 2 at -10 and slot 25 at -1850. All
            // of them start at 700 and slide down.
            int itemAmount = 25;
            float intervalY = 80;
            float itemYPosHalfTop = 70;
            for (int i = 0; i < itemAmount; ++i)
            {
                GameObject button = Instantiate(BaseButton);
                // The header is read once here for the label and read again when the slot is
                // chosen.
                button.GetComponent<BaseMenuItemTMP>().SetText((i + 1).ToString("00") + " " + GetDescription("Replay\\bXm_" + (i + 1).ToString("00") + ".rpy"));
                button.GetComponent<MoveToPoint>().DestPoint = new Vector2(0, itemYPosHalfTop - i * intervalY);
                // Click sounds cycle through the first 8 entries of SoundNames.
                button.GetComponent<MenuSoundPlay>().SoundName = SoundNames[i % 8];
                button.transform.SetParent(MenuContainer.transform);
                button.transform.localPosition = new Vector3(0, 700, 0);
                button.transform.localScale = new Vector3(2f, 2f, 1);

                string buttonName = "Replay\\bXm_" + (i + 1).ToString("00") + ".rpy";
                // The button's name holds its file path, which the Task reads back.
                button.name = buttonName;
                button.GetComponent<BaseMenuItemTMP>().Task = () =>
                {
                    string checkDescription = GetDescription(button.name);
                    // A slot starts only if, at click time, its header still reads as something
                    // other than the placeholder.
                    if (checkDescription != NullDescription)
                    {
                        BGMPlayer.Instance.Stop();
                        SoundManager.Instance.SoundPlay("se_ok00.wav");

                        string fileName = button.name;
                        // The path keeps its backslash for Replay; only the existence check uses
                        // the platform separator.
                        if (File.Exists(fileName.Replace('\\', Path.DirectorySeparatorChar)))
                        {
                            ReplayInfo temp = Replay.ReadTitle(fileName);
                            if (GlobalDataPackage.Rep == null)
                            {
                                GlobalDataPackage.Rep = new Replay();
                            }
                            //一度閉じる
                            GlobalDataPackage.Rep.CloseRpy();
                            GlobalDataPackage.Rep.LoadRpy(fileName);
                            //自機初期化
                            StageDataPackage stag = new StageDataPackage();
                            GlobalDataPackage.PresentStageData = stag;
                            stag.Init();
                            stag.OnReplay = true;
                            //tempの情報を取得
                            stag.Difficulty = temp.Rank;
                            stag.RepInfo = temp;

                            int MyPlaneIndex = 0;
                            // Reading starts at the offset stored with the first plane entry.
                            GlobalDataPackage.Rep.DataPosition = temp.MyPlaneData[MyPlaneIndex].DataPosition;

                            //前回のデータを自機に設定
                            stag.RepInfo = temp;
                            stag.StageLang = temp.Lang;

                            // The scene is looked up by the replay's start stage; the static
                            // selection data is set after the load call.
                            SceneManager.LoadScene(GlobalDataPackage.StageNameDic[temp.StartStage]);
                            StageSelectData.StageName = temp.StartStage;
                            ReplayModeData.OnReplay = true;
                            // Slot index from the name: "Replay\bXm_07.rpy" leaves "07", which
                            // gives index 6.
                            ReplayModeData.MenuIndex = int.Parse(button.name.Replace("Replay\\bXm_", string.Empty).Replace(".rpy", string.Empty)) - 1;
                        }
                    }
                };

                MenuItemObjList.Add(button);
            }

            //自動セレクト設定
            for (int i = 0; i < itemAmount; ++i)
            {
                Navigation navi;
                navi = new Navigation();
                navi.mode = Navigation.Mode.Explicit;
                // Navigation wraps, so slot 1 goes up to slot 25 and slot 25 goes down to slot 1.
                int UpIndex = i - 1 < 0 ? i - 1 + itemAmount : i - 1;
                int DownIndex = i + 1 >= itemAmount ? i + 1 - itemAmount : i + 1;
                navi.selectOnUp = MenuItemObjList[UpIndex].GetComponent<Button>();
                navi.selectOnDown = MenuItemObjList[DownIndex].GetComponent<Button>();
                MenuItemObjList[i].GetComponent<Button>().navigation = navi;
            }

            //ボタンを一時無効化
            DisableMenuItems();
            //最初のボタンを選定
            MenuItemObjList[0].GetComponent<Button>().Select();
        }

        void Update()
        {
            time++;

            const int endTime = 40;
            // Items stay disabled for 40 frames while the slots slide in, and for good once the
            // menu is leaving (Task set).
            if(time==endTime && Task == null)
            { 
                EnableMenuItems();

                // If a replay was started from this menu, its slot is reselected when the index is
                // in range; otherwise slot 1 is selected.
                if (ReplayModeData.OnReplay)
                {
                    if (ReplayModeData.MenuIndex >= 0 && ReplayModeData.MenuIndex < MenuItemObjList.Count)
                    {
                        MenuItemObjList[ReplayModeData.MenuIndex].GetComponent<Button>().Select();
                    }
                }
                else
                {
                    MenuItemObjList[0].GetComponent<Button>().Select();
                }
            }

            //キャンセルで戻る
            if ((Input.GetButtonDown("Pause") || Input.GetButtonDown("Cancel")) && Task == null)
            {
                // Cancel clears the remembered slot and the stage name, so the next open starts
                // from slot 1.
                ReplayModeData.OnReplay = false;
                ReplayModeData.MenuIndex = 0;
                StageSelectData.StageName = "";
                Title.GetComponent<MoveToPoint2>().DestPoint.y = 7;
                SoundManager.Instance.SoundPlay("se_cancel00.wav");
                DisableMenuItems();
                for (int i = 0; i < MenuItemObjList.Count; ++i)
                {
                    // Slots slide back up to 700, and the container's own mover is switched off so
                    // the container stays put.
                    MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint.y = 700;
                }

                MenuContainer.GetComponent<MoveToPoint>().enabled = false;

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

        public string GetDescription(string fileName)
        {
            if (File.Exists(fileName.Replace('\\', Path.DirectorySeparatorChar)))
            {
                try
                {
                    ReplayInfo temp = Replay.ReadTitle(fileName);
    
                    // Starting from null is fine, since appending to null gives the text alone; a
                    // header that reads as nothing leaves it null and the slot counts as empty.
                    string text = null;
                    if (temp != null)
                    {
                        // Columns are name 8 plus a space, date 9, time 6, plane 7, score
                        // right-aligned 10 plus a space, last stage 4, and slow rate right-aligned
                        // 5. A null field becomes spaces of the same width, and the padding calls
                        // never cut a longer value.
                        text += temp.PlayerName == null ? "         " : temp.PlayerName.PadRight(8) + " ";
                        text += temp.Date == null ? "         " : temp.Date.PadRight(9);
                        text += temp.Time == null ? "      " : temp.Time.PadRight(6);
                        text += temp.MyPlaneName == null ? "       " : temp.MyPlaneName.PadRight(7);
                        // The score shown comes from the last plane entry.
                        text += temp.MyPlaneData == null ? "           " : temp.MyPlaneData[temp.MyPlaneData.Count - 1].Score.ToString().PadLeft(10) + " ";
                        text += temp.LastStage == null ? "    " : temp.LastStage.PadRight(4);
                        text += temp.SlowRate == null ? "     " : temp.SlowRate.PadLeft(5);
                    }
                    return text ?? NullDescription;
                }
                catch
                {
                    // Any exception while reading or formatting the header gives the placeholder.
                    return NullDescription;
                }
            }
            else
            {
                // A missing file gives the placeholder.
                return NullDescription;
            }
        }
    }
}
