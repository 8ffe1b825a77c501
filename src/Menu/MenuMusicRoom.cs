/*
 * Builds the music room. Awake picks a table of tracks for the current language and spawns one
 * list item per row with wrap-around keyboard navigation. It wires each item's Task to swap the
 * background music and show that row's description. Cancel or Pause slides everything off screen
 * and defers a Task that reactivates the parent menu, refocuses its button and destroys this menu.
 * OnMainMenu is cleared while this menu is open and set again on close.
 */
using System;
using Shooting.Menu;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Menu
{
	public class MenuMusicRoom : BaseMenu
	{
		private void Awake()
		{
			// English and Japanese get their own tables; every other language falls through to the
			// first table.
			Language lang = GlobalDataPackage.SettingData.Lang;
			if (lang != Language.EN)
			{
				if (lang != Language.JP)
				{
					// Each row holds a sprite name, a BGM file name and a description text. All
					// three tables share the same sprite and file columns and differ only in the
					// description.
					this.musicRoomData = new string[,]
					{
						{
							"BGM_Name_3",
							"kanonF",
							"标题曲\n出自MMT STUDIO免费音乐素材"
						},
						{
							"BGM_Name_0",
							"snowsnow",
							"基础教学篇A部分配乐\n出自炼狱庭园音乐素材屋"
						},
						{
							"BGM_Name_1",
							"shape-a",
							"基础教学篇B部分配乐\n出自炼狱庭园音乐素材屋"
						},
						{
							"BGM_Name_2",
							"卡农",
							"基础教学篇B-9关卡配乐\n羽笔老师重制的卡农，致敬劲乐团。\n众所周知，STG是音乐游戏..."
						}
					};
				}
				else
				{
					this.musicRoomData = new string[,]
					{
						{
							"BGM_Name_3",
							"kanonF",
							"タイトル曲\nMMT STUDIOフリー音楽素材より"
						},
						{
							"BGM_Name_0",
							"snowsnow",
							"基礎編A部分bgm\n煉獄庭園音楽素材屋より"
						},
						{
							"BGM_Name_1",
							"shape-a",
							"基礎編B部分bgm\n煉獄庭園音楽素材屋より"
						},
						{
							"BGM_Name_2",
							"卡农",
							"基礎編B-9ステージbgm\n羽笔さんより、カノンのアレンジです、O2Jamに敬意を。\n周知の通り、STGは音ゲーです…"
						}
					};
				}
			}
			else
			{
				this.musicRoomData = new string[,]
				{
					{
						"BGM_Name_3",
						"kanonF",
						"Title theme.\nFrom the MMT STUDIO free music library."
					},
					{
						"BGM_Name_0",
						"snowsnow",
						"Background music for Basic Danmaku Tutorial Part A.\nFrom the Rengoku Teien free music library."
					},
					{
						"BGM_Name_1",
						"shape-a",
						"Background music for Basic Danmaku Tutorial Part B.\nFrom the Rengoku Teien free music library."
					},
					{
						"BGM_Name_2",
						"卡农",
						"Background music for Basic Danmaku Tutorial Stage B-9.\nPachelbel's Canon, arranged by Master Quill (羽笔老师) in homage to the rhythm game O2Jam.\nAs we all know, shmups are a subgenre of rhythm games..."
					}
				};
			}
			MenuMainBXMTutorial.OnMainMenu = false;
			base.SetParentInterface();
			int rowCount = musicRoomData.GetLength(0);
			for (int i = 0; i < rowCount; i++)
			{
				// fileName and sentence are copied into loop locals so that each item's closure
				// keeps its own row rather than the last one.
				GameObject item = Instantiate(this.MenuMusicRoomItem, this.Items.transform);
				string fileName = this.musicRoomData[i, 1];
				string sentence = this.musicRoomData[i, 2];
				item.GetComponent<MenuMusicRoomItem>().SetTexture(this.musicRoomData[i, 0]);
				item.GetComponent<MenuMusicRoomItem>().FileName = fileName;
				// Items stack 70 apart from y 205, so row 3 lands at -5.
				item.GetComponent<MoveToPoint>().DestPoint = new Vector2(-580f, 205 - i * 70);
				item.GetComponent<MenuMusicRoomItem>().Task = () =>
				{
					BGMPlayer.Instance.Stop();
					// The file name is looked up under the BGM folder, and the old track is
					// stopped before the new one starts.
					BGMPlayer.Instance.ChangeBGM("BGM\\" + fileName, 0, 0, 0, 0);
					this.SetTMPText(sentence);
				};
				base.MenuItemObjList.Add(item);
			}
			for (int j = 0; j < rowCount; j++)
			{
				Navigation navigation = default(Navigation);
				navigation.mode = Navigation.Mode.Explicit;
				// Neighbours wrap around: with four rows, row 0 goes up to row 3 and row 3 goes
				// down to row 0. Row 0 must exist, since it is selected right after.
				int upIndex = (j - 1 < 0) ? (j - 1 + rowCount) : (j - 1);
				int downIndex = (j + 1 >= rowCount) ? (j + 1 - rowCount) : (j + 1);
				navigation.selectOnUp = base.MenuItemObjList[upIndex].GetComponent<Button>();
				navigation.selectOnDown = base.MenuItemObjList[downIndex].GetComponent<Button>();
				base.MenuItemObjList[j].GetComponent<Button>().navigation = navigation;
			}
			base.MenuItemObjList[0].GetComponent<Button>().Select();
			// Moving the text box to the end of the sibling order draws it over the items. It
			// starts with the first row's description.
			this.TMP.transform.SetAsLastSibling();
			this.TMP.GetComponent<TextMeshProUGUI>().text = this.musicRoomData[0, 2];
			// The description starts 400 below its placed height.
			this.Description.transform.localPosition = new Vector3(this.Description.transform.localPosition.x, this.Description.transform.localPosition.y - 400f, 0f);
		}

		private void SetTMPText(string Text)
		{
			this.TMP.GetComponent<TextMeshProUGUI>().text = Text;
		}

		private void Update()
		{
			if (!Input.GetButtonDown("Pause") && !Input.GetButtonDown("Cancel"))
			{
				return;
			}
			// Closing sends every item to (-1250, 205), the title to y 7 and the description
			// another 400 down. It also fades the background and hides the visualizer before the
			// deferred Task runs.
			this.Title.GetComponent<MoveToPoint2>().DestPoint.y = 7f;
			this.Description.GetComponent<MoveToPoint2>().DestPoint.y = this.Description.transform.localPosition.y - 400f;
			SoundManager.Instance.SoundPlay("se_cancel00.wav");
			for (int i = 0; i < this.MenuItemObjList.Count; i++)
			{
				this.MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint.y = 205f;
				this.MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint.x = -1250f;
			}
			this.BG.GetComponent<ImageFade>().StartFadeOut();
			this.AudioVisualizer.DestAlpha=0;

			// The parent is reactivated before its button is selected and its items re-enabled.
			// This object is destroyed last.
			base.Task = () =>
			{
				MenuMainBXMTutorial.OnMainMenu = true;
				this.ParentMenu.SetActive(true);
				this.ParentButton.GetComponent<Button>().Select();
				this.ParentMenu.GetComponent<BaseMenu>().EnableMenuItems();
				Destroy(base.gameObject);
			};
			this.WaitToStart(18);
		}

		public GameObject BG;

		public GameObject Title;

		public GameObject Items;

		public GameObject MenuMusicRoomItem;

		private string[,] musicRoomData = new string[0, 0];

		public AudioVisualizer AudioVisualizer;
		public TextMeshProUGUI TMP;

		public GameObject Description;
	}
}
