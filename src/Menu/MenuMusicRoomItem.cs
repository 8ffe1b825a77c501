/*
 * A music room list entry that shows a sprite chosen by name at its native size and runs its Task
 * after a frame delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Menu
{
	public class MenuMusicRoomItem : MonoBehaviour
	{
		public void SetTexture(string TextrueName)
		{
			this.ItemImg.sprite = SpriteManager.Instance.GetSprite(TextrueName);
			this.ItemImg.SetNativeSize();
		}

		private IEnumerator WaitFrame(int Delay)
		{
			// Each pass yields one frame. A Delay of zero or less runs Task at once.
			while (Delay > 0)
			{
				Delay--;
				yield return null;
			}
			this.Task();
			yield return null;
		}

		public void WaitToDoTask()
		{
			// WaitFrame runs Task after 18 frames.
			if (this.Task != null)
			{
				base.StartCoroutine(this.WaitFrame(18));
			}
		}

		public Image ItemImg;

		public string FileName;

		public DelayTask Task;

		public delegate void DelayTask();
	}
}
