/*
 * Lets the player flip between section menus with the horizontal axis, showing one MenuSection and
 * its cursor at a time and sliding the others aside, and returns to the parent menu on Pause or
 * Cancel. The static CurrentSection outlives this object, so when a stage name is set Awake
 * reopens the same section, and MenuSection.StartStage reads it to choose the scene. While
 * MenuSection holds IsStarting raised during a launch, all input here is ignored.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Menu
{
    public class SectionSelect : BaseMenu
    {
        public static Section CurrentSection = Section.SectionA;
        public static bool IsStarting = false;
        /// <summary>
        /// Last frame's axis state: a step happens only on the frame the axis first turns, so
        /// holding the stick moves one section, not one per frame.
        /// </summary>
        public bool LastLeft = false;
        public bool LastRight = false;
        private List<Section> SectionList;
        public List<Sprite> SectionSpriteList;
        public SpriteRenderer SectionName;

        private int SelectedIndex = 0;
        /// <summary>
        /// RouteList, SectionMenuList, CursorList and SectionSpriteList are indexed in step with
        /// SectionList and need at least as many entries.
        /// </summary>
        public List<MoveToPoint2> RouteList;
        public List<MenuSection> SectionMenuList;
        public List<GameObject> CursorList;
        public GameObject Title;
        public GameObject BG;
        private void Awake()
        {
            MenuMainBXMTutorial.OnMainMenu = false;
            SectionList = new List<Section>()
            {
                Section.SectionA,
                Section.SectionB
            };
            if (StageSelectData.StageName != string.Empty)
            {
                switch (CurrentSection)
                {
                    case Section.SectionA:
                        SelectedIndex = 0;
                        break;
                    case Section.SectionB:
                        SelectedIndex = 1;
                        break;
                    default:
                        SelectedIndex = 0;
                        break;
                }
            }
            SetSection();
        }
        // Update is called once per frame
        void Update()
        {
            if (IsStarting == true)
                return;

            if (Input.GetButtonDown("Pause") || Input.GetButtonDown("Cancel"))
            {
                Quit();
                return;
            }

            var left = Input.GetAxis("Horizontal") < 0;
            var right = Input.GetAxis("Horizontal") > 0;
            if (left && LastLeft == false)
            {
                // Clearing the stage name makes the newly shown MenuSection focus its first button
                // instead of the last played stage.
                StageSelectData.StageName = string.Empty;
                SelectedIndex--;
                SetSection();
            }
            if (right && LastRight == false)
            {
                StageSelectData.StageName = string.Empty;
                SelectedIndex++;
                SetSection();
            }
            LastLeft = left;
            LastRight = right;
        }
        private void SetSection()
        {
            var ListCount = SectionList.Count;
            // Wrapping handles one step past either end: with two sections, index -1 becomes 1 and
            // index 2 becomes 0.
            if (SelectedIndex < 0) SelectedIndex += ListCount;
            else if (SelectedIndex >= ListCount) SelectedIndex -= ListCount;

            CurrentSection = SectionList[SelectedIndex];
            SectionName.sprite = SectionSpriteList[SelectedIndex];
            // Sections before the selected one go to x -12, the selected one to -6 and later ones
            // to 0, so the row slides as the index moves.
            float dist = -6;

            for (int i = 0; i < SelectedIndex; i++)
            {
                RouteList[i].DestPoint.x = dist - 6;
                SectionMenuList[i].gameObject.SetActive(false);
                CursorList[i].SetActive(false);
            }
            
            RouteList[SelectedIndex].DestPoint.x = dist;
            SectionMenuList[SelectedIndex].gameObject.SetActive(true);
            // Start is called by hand because Unity runs it only once per component, while focus
            // must be reset each time a section is shown.
            SectionMenuList[SelectedIndex].Start();
            CursorList[SelectedIndex].SetActive(true);
            
            for (int i = SelectedIndex + 1; i < ListCount; i++)
            {
                RouteList[i].DestPoint.x = dist + 6;
                SectionMenuList[i].gameObject.SetActive(false);
                CursorList[i].SetActive(false);
            }
        }
        public void Quit()
        {
            MenuMainBXMTutorial.OnMainMenu = true;
            StageSelectData.StageName = string.Empty;
            // The exit animations start at once; after a delay of 18 the deferred part hands focus
            // back to the parent menu and destroys this object.
            this.Title.GetComponent<MoveToPoint2>().DestPoint.y = 7f;
            this.BG.GetComponent<ImageFade>().StartFadeOut();
            SoundManager.Instance.SoundPlay("se_cancel00.wav");
            this.Task = new DelayTask(() =>
            {
                MenuMainBXMTutorial.OnMainMenu = true;
                this.ParentMenu.SetActive(true);
                this.ParentButton.GetComponent<Button>().Select();
                this.ParentMenu.GetComponent<BaseMenu>().EnableMenuItems();
                Destroy(this.gameObject);
            });
            WaitToStart(13 + 5);
        }
    }
}
