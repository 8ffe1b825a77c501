/*
 * Runs the in-stage pause, game-over and clear menu. In pause or game-over mode, Awake drops the
 * second button when the run is a replay or has been continued. On a replay game over it also
 * drops the first button, then wires wrap-around navigation over the buttons that remain. Each
 * handler disables the items, stores an action in Task and calls WaitToStart(18). The actions
 * unpause, continue, return to the title scene or open the replay save menu. Retry, also bound to
 * the R key, rebuilds the stage state from the replay info and reloads the stage scene.
 */
using System;
using Shooting.Planes.MyPlane;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Shooting.Menu
{
	public class MenuPause : BaseMenu
	{
		public GameObject ReplayMenu;

		/// <summary>
		/// GamePause is the default. Both GamePause and GameOver affect which buttons Awake
		/// removes.
		/// </summary>
		public MenuPause.MenuMode Mode = MenuPause.MenuMode.GamePause;

		private void Awake()
		{
			base.SetParentInterface();
			int count = base.MenuItemObjList.Count;
			RectTransform rect;
			// Items drop in from y 300 to targets 50 apart starting at y 80, keeping their x. For
			// example, item 2 settles at y -20.
			float itemY = 80f;
			for (int i = 0; i < count; i++)
			{
				rect = base.MenuItemObjList[i].GetComponent<RectTransform>();
				rect.localPosition = new Vector3(rect.localPosition.x, 300f, 0f);
				base.MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint = new Vector2(rect.localPosition.x, itemY);
				itemY -= 50f;
			}
			if (MenuTitle != null)
			{
				// The title's target is its placed spot, and it starts 5 above so it settles down
				// into place.
				Vector3 localPosition = base.MenuTitle.transform.localPosition;
				base.MenuTitle.GetComponent<MoveToPoint2>().DestPoint = localPosition;
				base.MenuTitle.transform.localPosition = localPosition + new Vector3(0f, 5f, 0f);
			}
			if (this.Mode == MenuPause.MenuMode.GamePause || this.Mode == MenuPause.MenuMode.GameOver)
			{
				// Index 1 is removed first. On a replay game over, index 0 then goes too, so what
				// was item 2 becomes index 0. Removed buttons are also made non-interactable.
				if (GlobalDataPackage.PresentStageData.OnReplay || GlobalDataPackage.PresentStageData.ContinueTimes > 0)
				{
					base.MenuItemObjList[1].GetComponent<Button>().interactable = false;
					base.MenuItemObjList.RemoveAt(1);
				}
			}
			if (this.Mode == MenuPause.MenuMode.GameOver && GlobalDataPackage.PresentStageData.OnReplay)
			{
				base.MenuItemObjList[0].GetComponent<Button>().interactable = false;
				base.MenuItemObjList.RemoveAt(0);
			}
			// Navigation is built from the trimmed list, so removed buttons are skipped and the
			// ends wrap.
			count = base.MenuItemObjList.Count;
			for (int j = 0; j < count; j++)
			{
				Navigation navigation = default(Navigation);
				navigation.mode = Navigation.Mode.Explicit;
				int upIndex = (j - 1 < 0) ? (j - 1 + count) : (j - 1);
				int downIndex = (j + 1 >= count) ? (j + 1 - count) : (j + 1);
				navigation.selectOnUp = base.MenuItemObjList[upIndex].GetComponent<Button>();
				navigation.selectOnDown = base.MenuItemObjList[downIndex].GetComponent<Button>();
				base.MenuItemObjList[j].GetComponent<Button>().navigation = navigation;
			}
			if (count > 0)
			{
				base.MenuItemObjList[0].GetComponent<Button>().Select();
			}
		}

		private void Update()
		{
			if (base.OnMenuSelect)
			{
				return;
			}
			// GetKey is true on every frame the key is held. Setting OnMenuSelect right after the
			// first hit stops Retry from running again.
			if (Input.GetKey(KeyCode.R))
			{
				SoundManager.Instance.SoundPlay("se_ok00");
				this.Retry();
				base.OnMenuSelect = true;
			}
		}

		public void TryAgain()
		{
			base.DisableMenuItems();
			base.Task = () =>
			{
				// Raising ContinueTimes is what makes a later Awake drop the second button. Any
				// replay recording is closed and a new one is created.
				GlobalDataPackage.PresentStageData.ContinueTimes++;
				GlobalDataPackage.PresentStageData.MyPlane.RetryClear();
				if (GlobalDataPackage.Rep != null)
				{
					GlobalDataPackage.Rep.CloseRpy();
					GlobalDataPackage.Rep.CreatRpy();
				}
				GlobalDataPackage.PresentStageData.GameUnPause();
				Destroy(base.gameObject);
			};
			this.WaitToStart(18);
		}
		public void Continue()
		{
			base.DisableMenuItems();
			base.Task = new BaseMenu.DelayTask(() =>
			{
				GlobalDataPackage.PresentStageData.GameUnPause();
				Destroy(base.gameObject);
				// The time sync runs after the game is unpaused.
				GlobalDataPackage.PresentStageData.TimeSycn();
			});
			this.WaitToStart(18);
		}

		public void Retry()
		{
			base.DisableMenuItems();
			base.Task = () =>
			{
				// The stage restarts from the one the replay info records as its start.
				this.StartStage(GlobalDataPackage.PresentStageData.RepInfo.StartStage);
			};
			this.WaitToStart(18);
		}

		public void ReturnToMainMenu()
		{
			base.DisableMenuItems();
			base.Task = () =>
			{
				SceneManager.LoadScene("MenuMainBXMTutorial");
			};
			this.WaitToStart(18);
		}

		public void SaveReplay()
		{
			base.DisableMenuItems();
			base.Task = () =>
			{
				GameObject menu = Instantiate(this.ReplayMenu);
				menu.GetComponent<MenuReplaySave>().ParentMenu = base.gameObject;
				menu.GetComponent<MenuReplaySave>().ParentButton = this.MenuItemObjList[1];
				base.gameObject.SetActive(false);
			};
			this.WaitToStart(18);
		}

		public override void EnableMenuItems()
		{
			base.EnableMenuItems();
			// Re-enabling the items would turn the second button back on, so during a replay it is
			// disabled again.
			if (GlobalDataPackage.PresentStageData.OnReplay)
			{
				base.MenuItemObjList[1].GetComponent<Button>().interactable = false;
			}
		}

		private void StartStage(string NextStage)
		{
			// The replay and practice flags and the replay info are read before PresentStageData
			// is replaced below.
			bool onReplay = GlobalDataPackage.PresentStageData.OnReplay;
			bool onPractice = GlobalDataPackage.PresentStageData.OnPractice;
			ReplayInfo repInfo = GlobalDataPackage.PresentStageData.RepInfo;
			StageDataPackage stageDataPackage = new StageDataPackage();
			stageDataPackage.Init();
			stageDataPackage.OnReplay = onReplay;
			stageDataPackage.Difficulty = repInfo.Rank;
			stageDataPackage.OnPractice = onPractice;
			int myPlaneIndex = 0;
			BaseMyPlane baseMyPlane;
			// Aya maps to AyaA, Beril to Beril, and any other name or weapon maps to MistyZ.
			switch (repInfo.MyPlaneName)
			{
			case "Misty":
				switch (repInfo.WeaponType)
				{
					case "Z":
						baseMyPlane = MyPlaneManager.Instance.GenerateMyPlane(MyPlaneFullName.MistyZ);
						break;
					default:
						baseMyPlane = MyPlaneManager.Instance.GenerateMyPlane(MyPlaneFullName.MistyZ);
						break;
				}
				break;
			case "Aya":
				baseMyPlane = MyPlaneManager.Instance.GenerateMyPlane(MyPlaneFullName.AyaA);
				break;
			case "Beril":
				baseMyPlane = MyPlaneManager.Instance.GenerateMyPlane(MyPlaneFullName.Beril);
				break;
			default:
				baseMyPlane = MyPlaneManager.Instance.GenerateMyPlane(MyPlaneFullName.MistyZ);
				break;
			}
			// Only the first MyPlaneData entry is used. AI time, lives, spells, power, score and
			// position are all restored from it.
			baseMyPlane.RepAITime = repInfo.MyPlaneData[myPlaneIndex].RepAITime;
			baseMyPlane.Life = repInfo.MyPlaneData[myPlaneIndex].Life;
			baseMyPlane.Spell = repInfo.MyPlaneData[myPlaneIndex].Spell;
			baseMyPlane.Power = repInfo.MyPlaneData[myPlaneIndex].Power;
			baseMyPlane.Score = repInfo.MyPlaneData[myPlaneIndex].Score;
			baseMyPlane.GamePosition = new Vector2(repInfo.MyPlaneData[myPlaneIndex].PosX, repInfo.MyPlaneData[myPlaneIndex].PosY);
			stageDataPackage.MyPlane = baseMyPlane;
			// The new plane is kept across the scene load. The old plane is disposed before the
			// stage data is swapped.
			DontDestroyOnLoad(baseMyPlane.gameObject);
			GlobalDataPackage.PresentStageData.MyPlane.Dispose(-1);
			GlobalDataPackage.PresentStageData = stageDataPackage;
			GlobalDataPackage.Rep.DataPosition = repInfo.MyPlaneData[myPlaneIndex].DataPosition;
			// Outside a replay, the old recording is discarded and a fresh one begins with
			// NextStage as its start. During a replay, the read position goes back to 0,
			// overriding the value set just above, and the same replay info is reused.
			if (!onReplay)
			{
				GlobalDataPackage.Rep.Dispose();
				GlobalDataPackage.Rep.CreatRpy();
				stageDataPackage.SetReplayInfo(NextStage);
			}
			else
			{
				GlobalDataPackage.Rep.DataPosition = 0L;
				stageDataPackage.RepInfo = repInfo;
			}
			BGMPlayer.Instance.Stop();
			// NextStage is turned into a scene name through StageNameDic.
			SceneManager.LoadScene(GlobalDataPackage.StageNameDic[NextStage]);
		}

		public enum MenuMode
		{
			GameOver,
			GamePause,
			GameSet
		}
	}
}
