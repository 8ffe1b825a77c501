using UnityEngine;
using UnityEngine.EventSystems;

namespace Shooting.Menu
{
    /// <summary>
    /// Plays SoundName when its item is selected, or when asked.
    /// </summary>
    public class MenuSoundPlay : MonoBehaviour, ISelectHandler
    {
        public string SoundName;

        public void OnSelect(BaseEventData eventData)
        {
            SoundPlay();
        }

        public void SoundPlay()
        {
            if (!string.IsNullOrEmpty(SoundName))
            {
                SoundManager.Instance.SoundPlay(SoundName);
            }
        }
    }
}
