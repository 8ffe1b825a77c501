/*
 * Drives the title menu. Awake lays out and voices the buttons, loads or saves the shared player
 * data, and clears any leftover replay object. Start then either reopens the replay or
 * stage-select submenu, or focuses the first button. Each button handler disables the items and
 * stores in Task an action that spawns a submenu, handing it this menu and the button that opened
 * it. It then calls WaitToStart(18) so that action runs later. OnMainMenu is a static flag that
 * the music room clears and restores.
 */
using System;
using Shooting.Data;
using Shooting.Planes.MyPlane;
using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Menu
{
	public class MenuMainBXMTutorial : BaseMenu
	{
		public static bool OnMainMenu = true;

		private void Awake()
		{
			MenuMainBXMTutorial.OnMainMenu = true;
			// Each item starts 50 further left and 55 lower than the one before, then slides right
			// to x 0 at its own height. For example, item 2 starts at (-300, -110) and heads for
			// (0, -110).
			float startX = -200f;
			float itemY = 0f;
			for (int i = 0; i < this.MenuItemObjList.Count; i++)
			{
				this.MenuItemObjList[i].GetComponent<RectTransform>().localPosition = new Vector3(startX, itemY);
				this.MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint = new Vector2(0f, itemY);
				startX -= 50f;
				itemY -= 55f;
				// Sounds cycle through the first eight entries, so item 8 reuses entry 0.
				this.MenuItemObjList[i].GetComponent<MenuSoundPlay>().SoundName = this.SoundNames[i % 8];
			}
			// The first visit loads or creates the player data. Coming back to this scene instead
			// persists the data already in memory.
			if (GlobalDataPackage.PData == null)
			{
				GlobalDataPackage.PData = PlayerData_Touhou.LoadORCreate();
			}
			else
			{
				GlobalDataPackage.PData.Save();
			}
			// A replay object left over from a stage is disposed and cleared, so the next game
			// starts without it.
			if (GlobalDataPackage.Rep != null)
			{
				GlobalDataPackage.Rep.Dispose();
				GlobalDataPackage.Rep = null;
			}
			SteamStatsAndAchievements.Instance.SetAchievement(BXM_Achi.BXM_EnterTheGame);
		}

		private void Start()
		{
			// A replay flag or a non-empty stage name means the player is returning from that
			// flow. The matching submenu then reopens at once instead of focusing button 0.
			if (ReplayModeData.OnReplay)
			{
				this.Replay();
				return;
			}
			if (StageSelectData.StageName != string.Empty)
			{
				this.StageSelect();
				return;
			}
			if (this.MenuItemObjList.Count > 0)
			{
				this.MenuItemObjList[0].GetComponent<Button>().Select();
			}
		}

		private void Update()
		{
			if (!Input.GetButtonDown("Pause") && !Input.GetButtonDown("Cancel"))
			{
				return;
			}
			// Pause or Cancel moves focus to the last button, but only while that button is
			// interactable.
			Button lastItem = this.MenuItemObjList[this.MenuItemObjList.Count - 1].GetComponent<Button>();
			if (lastItem.interactable)
			{
				lastItem.Select();
			}
		}

		public void StageSelect()
		{
			this.DisableMenuItems();
			base.Task = () =>
			{
				BaseMenu menu = Instantiate(this.StageSelectMenu).GetComponent<BaseMenu>();
				menu.gameObject.SetActive(true);
				menu.ParentMenu = base.gameObject;
				// Each handler passes the item at its own fixed index as ParentButton. The child
				// menu selects that button again when it closes, so focus returns to where the
				// player left.
				menu.ParentButton = this.MenuItemObjList[0];
				base.gameObject.SetActive(false);
			};
			this.WaitToStart(18);
		}

		public void Replay()
		{
			this.DisableMenuItems();
			base.Task = () =>
			{
				GameObject menu = Instantiate(this.ReplayMenu);
				menu.GetComponent<MenuReplayLoad>().ParentMenu = base.gameObject;
				menu.GetComponent<MenuReplayLoad>().ParentButton = this.MenuItemObjList[1];
				base.gameObject.SetActive(false);
			};
			this.WaitToStart(18);
		}

		public void PlayerData()
		{
			this.DisableMenuItems();
			base.Task = () =>
			{
				BaseMenu menu = Instantiate(this.PlayerDataMenu).GetComponent<BaseMenu>();
				menu.ParentMenu = base.gameObject;
				menu.ParentButton = this.MenuItemObjList[2];
				base.gameObject.SetActive(false);
			};
			this.WaitToStart(18);
		}

		public void MusicRoom()
		{
			this.DisableMenuItems();
			base.Task = () =>
			{
				MenuMusicRoom menu = Instantiate(this.MusicRoomMenu);
				menu.ParentMenu = base.gameObject;
				menu.ParentButton = this.MenuItemObjList[3];
				base.gameObject.SetActive(false);
			};
			this.WaitToStart(18);
		}

		public void Option()
		{
			this.DisableMenuItems();
			base.Task = () =>
			{
				GameObject menu = Instantiate(this.OptionMenu);
				menu.GetComponent<MenuOptionBeril>().ParentMenu = base.gameObject;
				menu.GetComponent<MenuOptionBeril>().ParentButton = this.MenuItemObjList[4];
			};
			this.WaitToStart(18);
		}

		public void LeaderBoard()
		{
			this.DisableMenuItems();
			base.Task = () =>
			{
				BaseMenu menu = Instantiate(this.LeaderBoardMenu).GetComponent<BaseMenu>();
				menu.ParentMenu = base.gameObject;
				menu.ParentButton = this.MenuItemObjList[5];
				base.gameObject.SetActive(false);
			};
			this.WaitToStart(18);
		}

		public void Exit()
		{
			this.DisableMenuItems();
			base.Task = () =>
			{
				Application.Quit();
			};
			this.WaitToStart(18);
		}
		public GameObject ReplayMenu;

		public GameObject OptionMenu;

		public GameObject InterfaceFadeOut;

		public GameObject BGM_FadeOut;

		public MenuMusicRoom MusicRoomMenu;

		public GameObject PlayerDataMenu;

		public GameObject LeaderBoardMenu;

		public GameObject SCPracticeMenu;

		public GameObject StageSelectMenu;
	}
}
