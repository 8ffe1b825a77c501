/*
 * Drives one section's stage buttons. Start picks which button gets focus, and StartStage checks
 * the chosen stage, locks the menu, fades the interface and music, then loads the section's scene.
 * StartStage raises SectionSelect.IsStarting and Start lowers it again, so switching sections
 * stays frozen while a launch is pending.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;


namespace Shooting.Menu
{
	public class MenuSection : BaseMenu
	{
		public GameObject InterfaceFadeOut;
		public GameObject BGMFadeOut;

		private void Awake()
		{
		}

		public void Start()
		{
			if (this.MenuItemObjList.Count > 0)
			{
				if (StageSelectData.StageName != string.Empty)
				{
					string[] StageNameSplit = StageSelectData.StageName.Split('-');
					// A name such as "B-3" splits into "B" and "3", giving index 2; the clamp
					// pulls a stage number past the end of the list back onto the last button.
					int id = Convert.ToInt32(StageNameSplit[1]) - 1;
					id = Mathf.Clamp(id, 0, MenuItemObjList.Count - 1);
					this.MenuItemObjList[id].GetComponent<Button>().Select();
					SelectedItem = this.MenuItemObjList[id];
				}
				else
				{
					this.MenuItemObjList[0].GetComponent<Button>().Select();
					SelectedItem = this.MenuItemObjList[0];
				}
			}

			SectionSelect.IsStarting = false;
		}

		public void StartStage()
		{
			// A non-interactable first button is taken to mean the menu is locked, so a second
			// press during a launch does nothing.
			if (MenuItemObjList[0].GetComponent<Button>().interactable == false)
				return;

			var nextStage = LastSelectObject.name;
			var nextPlane = MyPlaneFullName.MistyZ.ToString();

			if (GlobalDataPackage.PData.CheckStageEnable(nextStage,
				nextPlane, DifficultLevel.Normal) == false)
			{
				SoundManager.Instance.SoundPlay("se_invalid.wav");
				return;
			}

			SectionSelect.IsStarting = true;
			DisableMenuItems();
			Task = new DelayTask(() =>
			{
				StageSelectData.StageName = nextStage;
				GlobalDataPackage.PresentStageData = new StageDataPackage();
				GlobalDataPackage.PresentStageData.Init();
				if (GlobalDataPackage.Rep != null)
				{
					GlobalDataPackage.Rep.Dispose();
				}
				GlobalDataPackage.Rep = new Replay();
				GlobalDataPackage.Rep.CreatRpy();

				switch (SectionSelect.CurrentSection)
				{
					case Section.SectionA:
						SceneManager.LoadSceneAsync("Section A");
						break;
					case Section.SectionB:
						SceneManager.LoadSceneAsync("Section B");
						break;
				}

				BGMPlayer.Instance.Stop();
			});
			// The delay of 91 is one more than the 90 given to both fades below, so the deferred
			// scene load and music stop run one step after the fades end.
			WaitToStart(90 + 1);

			var interfaceFadeOut = Instantiate(this.InterfaceFadeOut).GetComponent<InterfaceFadeOut>();
			interfaceFadeOut.FadeTime = 90;

			var bgmFadeOut = Instantiate(this.BGMFadeOut).GetComponent<BGM_FadeOut>();
			bgmFadeOut.FadeOutTime = 90;
		}
	}
}
