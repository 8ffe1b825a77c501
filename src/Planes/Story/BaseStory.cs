using System;
using StoryData;
using TMPro;
using UnityEngine;

namespace Shooting.Planes.Story
{
    /// <summary>
    /// Tells a story (SData) on the stage: a press of Shoot shows the next line, Skip held runs
    /// through them. While it runs it is StageData.Story; when it is done it closes, runs CloseCall
    /// and goes. Lines are shown on its TMP text.
    /// </summary>
    public class BaseStory : MonoBehaviour
    {
        public StoryDataPackage SData;
        /// <summary>Run once when the story closes.</summary>
        public Action CloseCall;
        private int Index;
        private bool LastShoot = true;

        public void MyStart()
        {
            GlobalDataPackage.PresentStageData.Story = this;
            Index = 0;
            Show();
        }

        private void FixedUpdate()
        {
            if (GlobalDataPackage.OnPause || GlobalDataPackage.PresentStageData.Story != this)
                return;
            KeyData k = GlobalDataPackage.KClass;
            bool next = (k.Key_Z && !LastShoot) || k.Key_Ctrl;
            LastShoot = k.Key_Z;
            if (!next)
                return;
            Index++;
            if (Index < SData.Lines.Count)
            {
                Show();
                return;
            }
            GlobalDataPackage.PresentStageData.Story = null;
            if (CloseCall != null)
                CloseCall();
            Destroy(gameObject);
        }

        private void Show()
        {
            TMP_Text text = GetComponentInChildren<TMP_Text>();
            if (text != null && Index < SData.Lines.Count)
                text.text = SData.Lines[Index];
        }
    }
}
