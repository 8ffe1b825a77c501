using System;
using StoryData;
using TMPro;
using UnityEngine;

namespace Shooting.Planes.Story
{
    /// <summary>
    /// Tells a story (SData) on the stage: Shoot shows the next line once a line has been up for
    /// LineTicks ticks, Skip held runs through them. While it runs it is StageData.Story; when it is
    /// done it closes, runs CloseCall and goes. Lines are shown on its TMP text. It waits while the
    /// game is paused.
    /// </summary>
    public class BaseStory : MonoBehaviour
    {
        public StoryDataPackage SData;
        /// <summary>Run once when the story closes.</summary>
        public Action CloseCall;
        public const int LineTicks = 20;
        private int Index;
        private int Shown;

        public void MyStart()
        {
            GlobalDataPackage.PresentStageData.Story = this;
            Index = 0;
            Show();
        }

        private void FixedUpdate()
        {
            if (GlobalDataPackage.OnPause || GlobalDataPackage.PresentStageData.Story != this)
            {
                return;
            }
            KeyData k = GlobalDataPackage.KClass;
            if (!(++Shown >= LineTicks && k.Key_Z) && !k.Key_Ctrl)
            {
                return;
            }
            Shown = 0;
            Index++;
            if (Index < SData.Lines.Count)
            {
                Show();
                return;
            }
            GlobalDataPackage.PresentStageData.Story = null;
            if (CloseCall != null)
            {
                CloseCall();
            }
            Destroy(gameObject);
        }

        private void Show()
        {
            TMP_Text text = GetComponentInChildren<TMP_Text>();
            if (text != null && Index < SData.Lines.Count)
            {
                text.text = SData.Lines[Index];
            }
        }
    }
}
