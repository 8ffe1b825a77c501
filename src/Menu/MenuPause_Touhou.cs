/*
 * Drives the in-stage menu for three modes: pause, game over and stage clear. On wake it slides
 * the buttons in, greys out and drops from navigation any action the current stage state does not
 * allow, and links the remaining buttons with wrap-around up/down navigation. Update keeps input
 * off for 20 frames, then selects the first item and enables the items; holding R clicks the
 * restart button. Each public action disables the menu, stores its work in Task and calls
 * WaitToStart(18). That work saves player data, resumes, restarts or advances a stage, plays a
 * replay, or opens a child menu. StartStage and StartRep build a fresh StageDataPackage, make it
 * current in GlobalDataPackage, and load the stage scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Shooting.Planes.MyPlane;

namespace Shooting.Menu
{
    public class MenuPause_Touhou : BaseMenu
    {
        /// <summary>
        /// Awake runs during instantiation, so the button filtering there sees the value stored on
        /// the prefab; a value set after Instantiate only reaches Update and later reads.
        /// </summary>
        public MenuMode Mode = MenuMode.GamePause;
        public GameObject ReplayMenu;
        public GameObject LeaderBoardMenu;
        public GameObject GirlsPraying;
        /// <summary>
        /// May be null. It stays shown only while the tutorial replay button is greyed for a player
        /// who has not cleared the stage, and is hidden in every other case.
        /// </summary>
        public GameObject TutorialRepTip;

        /// <summary>
        /// Frames counted by Update; input opens when it reaches 20.
        /// </summary>
        private int time = 0;
        /// <summary>
        /// Holds the scene load started by StartStage.
        /// </summary>
        private AsyncOperation async;
        private void Awake()
        {
            SetParentInterface();

            // Each item starts at y 300 and gets a slide target of 80 for the first and 50 lower
            // for each next one, so four items land at 80, 30, -20 and -70.
            var _MenuItemAmount = MenuItemObjList.Count;
            var itemYPosHalf = 80f;
            for (int i = 0; i < _MenuItemAmount; ++i)
            {
                RectTransform rect = MenuItemObjList[i].GetComponent<RectTransform>();
                rect.localPosition = new Vector3(rect.localPosition.x, 300, 0);
                MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint = new Vector2(rect.localPosition.x, itemYPosHalf);
                itemYPosHalf -= 50f;
            }

            //タイトル
            if (MenuTitle != null)
            {
                // The title's target is where it was placed; it is nudged 5 up so it moves back
                // down into place.
                var p = MenuTitle.transform.localPosition;
                MenuTitle.GetComponent<MoveToPoint2>().DestPoint = p;
                MenuTitle.transform.localPosition = p + new Vector3(0, 5, 0);

                // On a game over the title is hidden unless Life has gone negative.
                if (Mode == MenuMode.GameOver && GlobalDataPackage.PresentStageData.MyPlane.Life >= 0)
                {
                    MenuTitle.SetActive(false);
                }
            }

            //Replay再生中かコンティニュー後ならリプレイ保存ボタンは作らない
            if(GlobalDataPackage.PresentStageData.OnReplay || GlobalDataPackage.PresentStageData.ContinueTimes > 0)
            {
                // A button that cannot be used stays visible with a near-black disabled colour and
                // is removed from MenuItemObjList, so the navigation built below and every index
                // into the list skip it.
                for (int i=0; i<MenuItemObjList.Count ; ++i)
                {
                    if (MenuItemObjList[i].name == "Button_Replay")
                    {
                        ColorBlock cb = MenuItemObjList[i].GetComponent<Button>().colors;
                        cb.disabledColor = new Color(0.1f, 0.1f, 0.1f);
                        MenuItemObjList[i].GetComponent<Button>().colors = cb;
                        MenuItemObjList[i].GetComponent<Button>().interactable = false;

                        MenuItemObjList.RemoveAt(i);
                        break;
                    }
                }
            }

            // Where the stage forbids continuing (GamePause's canContinue), Continue is not made.
            if (!GlobalDataPackage.PresentStageData.CanContinue)
            {
                // Continue is only made non-interactive, keeping its normal disabled colour,
                // before it leaves the list.
                for (int i = 0; i < MenuItemObjList.Count; ++i)
                {
                    if (MenuItemObjList[i].name == "Button_Continue")
                    {
                        MenuItemObjList[i].GetComponent<Button>().interactable = false;
                        MenuItemObjList.RemoveAt(i);
                        break;
                    }
                }
            }

            //Replay再生中ならやり直しボタンは作らない
            if (Mode == MenuMode.GameOver || Mode == MenuMode.GameSet)
            {
                // Only after a game over or a clear: in replay or practice the try-again button is
                // dropped, while a plain pause keeps it.
                if (GlobalDataPackage.PresentStageData.OnReplay || GlobalDataPackage.PresentStageData.OnPractice)
                {
                    for (int i = 0; i < MenuItemObjList.Count; ++i)
                    {
                        if (MenuItemObjList[i].name == "Button_TryAgain")
                        {
                            ColorBlock cb = MenuItemObjList[i].GetComponent<Button>().colors;
                            cb.disabledColor = new Color(0.1f, 0.1f, 0.1f);
                            MenuItemObjList[i].GetComponent<Button>().colors = cb;
                            MenuItemObjList[i].GetComponent<Button>().interactable = false;
                            MenuItemObjList.RemoveAt(i);
                            break;
                        }
                    }
                }
            }


            //ステージクリア直後
            if (Mode == MenuMode.GameSet)
            {
                //最終日なら次ボタンは消す。
                if (GlobalDataPackage.PresentStageData.CurrentStageName != "A-7" && 
                    GlobalDataPackage.PresentStageData.CurrentStageName != "B-9")
                {
                    //履歴更新
                    GlobalDataPackage.PresentStageData.ST_History.UpdateHistory(GlobalDataPackage.PresentStageData);

                    // Next stage name is the number after '-' plus one, so "A-3" becomes "A-4";
                    // the name must be a prefix, '-' and an integer, or Split/Convert throws.
                    string StageName = GlobalDataPackage.PresentStageData.CurrentStageName;
                    string[] SA = StageName.Split('-');
                    SA[1] = (Convert.ToInt32(SA[1]) + 1).ToString();
                    StageName = SA[0] + "-" + SA[1];
                    // Next is dropped when that stage is not enabled for MistyZ at the current
                    // difficulty, or while watching a replay.
                    if (!GlobalDataPackage.PData.CheckStageEnable(StageName, MyPlaneFullName.MistyZ.ToString(), GlobalDataPackage.PresentStageData.Difficulty)
                        || GlobalDataPackage.PresentStageData.OnReplay)
                    {
                        for (int i = 0; i < MenuItemObjList.Count; ++i)
                        {
                            if (MenuItemObjList[i].name == "Button_GoToNext")
                            {
                                ColorBlock cb = MenuItemObjList[i].GetComponent<Button>().colors;
                                cb.disabledColor = new Color(0.1f, 0.1f, 0.1f);
                                MenuItemObjList[i].GetComponent<Button>().colors = cb;
                                MenuItemObjList[i].GetComponent<Image>().enabled = false;
                                MenuItemObjList[i].GetComponent<Button>().interactable = false;
                                MenuItemObjList.RemoveAt(i);
                            }
                        }
                    }
                }
                else
                {
                    // For A-7 and B-9 the next button is always dropped with its image hidden, and
                    // UpdateHistory is not called.
                    for (int i = 0; i < MenuItemObjList.Count; ++i)
                    {
                        if (MenuItemObjList[i].name == "Button_GoToNext")
                        {
                            ColorBlock cb = MenuItemObjList[i].GetComponent<Button>().colors;
                            cb.disabledColor = new Color(0.1f, 0.1f, 0.1f);
                            MenuItemObjList[i].GetComponent<Button>().colors = cb;
                            MenuItemObjList[i].GetComponent<Image>().enabled = false;
                            MenuItemObjList[i].GetComponent<Button>().interactable = false;
                            MenuItemObjList.RemoveAt(i);
                        }
                    }
                }
            }

            //チュートリアルStageのリプレイメニューを作る
            StageDataPackage stag = GlobalDataPackage.PresentStageData;
            // && binds before ||, so the tutorial replay button is dropped for 0 clears with at
            // most 5 starts (0 clears and 3 starts drops it, 0 clears and 6 starts keeps it), or
            // during any replay.
            if (stag.ST_History.ClearTimes <= 0 && stag.ST_History.StartTimes <= 5 || stag.OnReplay)
            {
                for (int i = 0; i < MenuItemObjList.Count; ++i)
                {
                    if (MenuItemObjList[i].name == "Button_TutorialRep")
                    {
                        ColorBlock cb = MenuItemObjList[i].GetComponent<Button>().colors;
                        cb.disabledColor = new Color(0.1f, 0.1f, 0.1f);
                        MenuItemObjList[i].GetComponent<Button>().colors = cb;
                        if (stag.OnReplay)
                        {
                            // During a replay the button's image is hidden as well, not just
                            // greyed.
                            MenuItemObjList[i].GetComponent<Image>().enabled = false;
                            if(TutorialRepTip!=null)
                            {
                                TutorialRepTip.SetActive(false);
                            }
                        }

                        MenuItemObjList[i].GetComponent<Button>().interactable = false;
                        MenuItemObjList.RemoveAt(i);
                    }
                }
            }
            else
            {
                // When the tutorial replay button is offered, the tip is hidden.
                if(TutorialRepTip != null)
                {
                    TutorialRepTip.SetActive(false);
                }
            }

            // Counted after all removals, so navigation links only usable buttons.
            var _ActiveMenuAmount = MenuItemObjList.Count;
            //自動セレクト設定
            for (int i = 0; i < _ActiveMenuAmount; ++i)
            {
                Navigation navi;
                navi = new Navigation();
                navi.mode = Navigation.Mode.Explicit;
                // Both ends wrap: with 4 items, item 0 goes up to 3 and item 3 goes down to 0.
                int UpIndex = i - 1 < 0 ? i - 1 + _ActiveMenuAmount : i - 1;
                int DownIndex = i + 1 >= _ActiveMenuAmount ? i + 1 - _ActiveMenuAmount : i + 1;
                navi.selectOnUp = MenuItemObjList[UpIndex].GetComponent<Button>();
                navi.selectOnDown = MenuItemObjList[DownIndex].GetComponent<Button>();
                MenuItemObjList[i].GetComponent<Button>().navigation = navi;
            }

            //メニュー項目を無効にする
            DisableMenuItems();
        }

        private void Update()
        {
            ++time;
            // Until frame 20 the items stay disabled while they slide in; at 20 the first item is
            // selected and the items are enabled.
            if (time == 20)
            {
                if (MenuItemObjList.Count > 0)
                {
                    MenuItemObjList[0].GetComponent<Button>().Select();
                }

                // After a practice clear with negative Life, the third remaining item is selected
                // instead of the first.
                if (Mode == MenuMode.GameSet && GlobalDataPackage.PresentStageData.OnPractice && GlobalDataPackage.PresentStageData.MyPlane.Life < 0)
                {
                    MenuItemObjList[2].GetComponent<Button>().Select();
                }

                EnableMenuItems();
            }

            // While a selection is being carried out, the R shortcut is ignored.
            if (OnMenuSelect)
            {
                return;
            }

            //やり直し
            if (Input.GetKey(KeyCode.R))
            {
                // Holding R clicks Button_Restart through the event system, storing it as
                // LastSelectObject first; if that button is not in the list, nothing happens.
                for (int i = 0; i < MenuItemObjList.Count; ++i)
                {
                    if (MenuItemObjList[i].name == "Button_Restart")
                    {
                        LastSelectObject = MenuItemObjList[i];
                        ExecuteEvents.Execute(MenuItemObjList[i], new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
                        break;
                    }
                }
            }
        }


        public void GoToNext()
        {
            // Items are disabled first, and the work waits in Task, handed to WaitToStart(18) like
            // every action in this class.
            this.DisableMenuItems();
            Task = () =>
            {
                // Progress is saved before the next stage name is worked out and loaded.
                GlobalDataPackage.PData.Save();

                string StageName = GlobalDataPackage.PresentStageData.CurrentStageName;
                string[] SA = StageName.Split('-');
                // Same step as in Awake: "A-3" loads "A-4".
                SA[1] = (Convert.ToInt32(SA[1]) + 1).ToString();
                StageName = SA[0] + "-" + SA[1];
                // StageSelectData is set to name the stage being loaded.
                StageSelectData.StageName = StageName;
                StartStage(StageName);
            };

            WaitToStart(18);
        }

        public void TryAgain()
        {
            this.DisableMenuItems();
            Task = () =>
            {
                GlobalDataPackage.PData.Save();
                // Counting a continue here makes Awake drop the replay-save button the next time
                // this menu opens, because the same PresentStageData stays current.
                GlobalDataPackage.PresentStageData.ContinueTimes++;
                GlobalDataPackage.PresentStageData.MyPlane.RetryClear();
                // The replay object, if any, is closed and CreatRpy is called on it again.
                if (GlobalDataPackage.Rep != null)
                {
                    GlobalDataPackage.Rep.CloseRpy();
                    GlobalDataPackage.Rep.CreatRpy();
                }
                // The stage resumes in place; no scene is loaded.
                GlobalDataPackage.PresentStageData.GameUnPause();
                Destroy(this.gameObject);
            };
            //メニューが消えてから動作開始（速度はメニュー側が調整）
            WaitToStart(18);
        }

        public void Continue()
        {
            this.DisableMenuItems();
            Task = () =>
            {
                // Only unpauses and removes the menu; the stage data is untouched.
                GlobalDataPackage.PresentStageData.GameUnPause();
                Destroy(this.gameObject);
            };
            //メニューが消えてから動作開始（速度はメニュー側が調整）
            WaitToStart(18);
        }

        public void Retry()
        {
            this.DisableMenuItems();
            Task = () =>
            {
                GlobalDataPackage.PData.Save();
                // Restarts from the start stage recorded in RepInfo, going through StartStage,
                // which also rebuilds the stage data.
                StartStage(GlobalDataPackage.PresentStageData.RepInfo.StartStage);
            };
            //メニューが消えてから動作開始（速度はメニュー側が調整）
            WaitToStart(18);
        }

        public void ReturnToMainMenu()
        {
            this.DisableMenuItems();
            // Unlike the other actions, this one saves at once rather than inside Task.
            GlobalDataPackage.PData.Save();
            Task = () =>
            {
                SceneManager.LoadScene("MenuMainBXMTutorial");        //タイトル画面へシーン遷移、タイトル画面へ戻る
            };
            //メニューが消えてから動作開始（速度はメニュー側が調整）
            WaitToStart(18);
        }

        public void SaveReplay()
        {
            DisableMenuItems();

            Task = () =>
            {
                // The save menu gets this menu and the second remaining item to return to; this
                // menu is hidden, not destroyed, so it can be shown again.
                GameObject go = GameObject.Instantiate(ReplayMenu);
                go.GetComponent<MenuReplaySave>().ParentMenu = this.gameObject;
                go.GetComponent<MenuReplaySave>().ParentButton = MenuItemObjList[1];
                this.gameObject.SetActive(false);
            };
            WaitToStart(18);
        }

        public void ViewLeaderboard()
        {
            DisableMenuItems();

            Task = () =>
            {
                // Same as SaveReplay, but the last remaining item is the return button.
                GameObject go = GameObject.Instantiate(LeaderBoardMenu);
                go.GetComponent<BaseMenu>().ParentMenu = this.gameObject;
                go.GetComponent<BaseMenu>().ParentButton = MenuItemObjList[MenuItemObjList.Count - 1];
                this.gameObject.SetActive(false);
            };
            WaitToStart(18);
        }

        public void WatchTutorialReplay()
        {
            //現ステージ名取得
            string StageName = GlobalDataPackage.PresentStageData.CurrentStageName;
            // Only the existence check converts the backslash to the platform separator; the raw
            // name is what StartRep and Replay receive. A missing file returns before anything is
            // disabled, leaving the menu usable.
            string fileName = @"TutorialRep\" + StageName + ".rpy";
            if (!File.Exists(fileName.Replace('\\', Path.DirectorySeparatorChar)))
            {
                return;
            }

            this.DisableMenuItems();
            Task = () =>
            {
                StartRep(fileName);
            };
            //メニューが消えてから動作開始（速度はメニュー側が調整）
            WaitToStart(18);
        }

        //指定した名前のliplayデータからステージを再生する
        private void StartRep(string fileName)
        {
            // Checked again when the stored Task runs; a missing file at that point leaves the
            // menu disabled.
            if (!File.Exists(fileName.Replace('\\', Path.DirectorySeparatorChar)))
            {
                return;
            }
            BGMPlayer.Instance.Stop();
            // The header is read before the replay is loaded; it supplies rank, start stage,
            // language and the plane state.
            ReplayInfo temp = Replay.ReadTitle(fileName);
            if (GlobalDataPackage.Rep == null)
            {
                GlobalDataPackage.Rep = new Replay();
            }
            // Any open replay is closed before loading, whether the Replay object is new or
            // reused.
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
            Vector2 pos = new Vector2(temp.MyPlaneData[MyPlaneIndex].PosX, temp.MyPlaneData[MyPlaneIndex].PosY);

            // The plane is always generated as AyaA; only its values come from the first
            // MyPlaneData entry.
            BaseMyPlane bm = MyPlaneManager.Instance.GenerateMyPlane(MyPlaneFullName.AyaA);
            bm.Life = temp.MyPlaneData[MyPlaneIndex].Life;
            bm.Spell = temp.MyPlaneData[MyPlaneIndex].Spell;
            bm.Power = temp.MyPlaneData[MyPlaneIndex].Power;
            bm.Score = temp.MyPlaneData[MyPlaneIndex].Score;
            bm.GamePosition = new Vector2(temp.MyPlaneData[MyPlaneIndex].PosX, temp.MyPlaneData[MyPlaneIndex].PosY);
            bm.Graze = temp.MyPlaneData[MyPlaneIndex].Graze;

            bm.NextBluePoint = temp.MyPlaneData[MyPlaneIndex].NextBluePoint;
            bm.NextGreenPoint = temp.MyPlaneData[MyPlaneIndex].NextGreenPoint;

            bm.BluePoint = temp.MyPlaneData[MyPlaneIndex].BluePoint;
            bm.GreenPoint = temp.MyPlaneData[MyPlaneIndex].GreenPoint;
            // Called only after Score and the point fields have been copied in.
            bm.SetLifeUpCountByScore();

            bm.RepAITime = temp.MyPlaneData[MyPlaneIndex].RepAITime;
            // Called after RepAITime is set.
            bm.SetGBLevel();

            // Reading resumes at the offset stored with that plane entry.
            GlobalDataPackage.Rep.DataPosition = temp.MyPlaneData[MyPlaneIndex].DataPosition;

            //前回のデータを自機に設定
            stag.MyPlane = bm;
			stag.RepInfo = temp;
            stag.StageLang = temp.Lang;

            // The scene is looked up in StageNameDic by the replay's start stage and loaded at
            // once; StageSelectData and the section are set after the call.
            SceneManager.LoadScene(GlobalDataPackage.StageNameDic[temp.StartStage]);
            StageSelectData.StageName = temp.StartStage;
            SectionSelect.CurrentSection = Section.SectionB;
        }

        private void StartStage(string NextStage)
        {
            // These three are read from the old package before it is replaced.
            bool OnReplay = GlobalDataPackage.PresentStageData.OnReplay;
            bool OnPractice = GlobalDataPackage.PresentStageData.OnPractice;
            ReplayInfo temp = GlobalDataPackage.PresentStageData.RepInfo;
            //引き継ぎ用データ作成
            StageDataPackage stag = new StageDataPackage();
            stag.Init();
            stag.OnReplay = OnReplay;
            // Difficulty comes from the replay info, not from the current package.
            stag.Difficulty = temp.Rank;
            stag.OnPractice = OnPractice;
            stag.StageLang = GlobalDataPackage.PresentStageData.StageLang;
            // Starts as the current name; only a run that is not a replay switches it to
            // NextStage.
            stag.CurrentStageName = GlobalDataPackage.PresentStageData.CurrentStageName;

            //前回の自機情報作成
            int MyPlaneIndex = 0; //前回の自機IDは１個だけとは限らない
            Vector2 pos = new Vector2(0, 190);
            if (MyPlaneIndex >= 0)
            {
                pos = new Vector2(temp.MyPlaneData[MyPlaneIndex].PosX, temp.MyPlaneData[MyPlaneIndex].PosY);
            }

            //現在のデータに前回の情報
            GlobalDataPackage.PresentStageData = stag;
            GlobalDataPackage.Rep.DataPosition = temp.MyPlaneData[MyPlaneIndex].DataPosition;
			// A normal run disposes the recording and calls CreatRpy for the next stage; a replay
			// keeps the same file, resets the read position set above to 0, and carries the replay
			// info over.
			if (!OnReplay)
            {
                GlobalDataPackage.Rep.Dispose();
                GlobalDataPackage.Rep.CreatRpy();
                stag.CurrentStageName = NextStage;
            }
            else
            {
                GlobalDataPackage.Rep.DataPosition = 0;
				stag.RepInfo = temp;
            }

            BGMPlayer.Instance.Stop();
            // Loaded asynchronously, with the operation kept in async.
            async = SceneManager.LoadSceneAsync(GlobalDataPackage.StageNameDic[NextStage]);
        }

        /// <summary>
        /// GamePause is the default; GameOver and GameSet, the state right after a stage clear,
        /// change which buttons Awake keeps.
        /// </summary>
        public enum MenuMode
        {
            GameOver,
            GamePause,
            GameSet,
        }
    }
}
