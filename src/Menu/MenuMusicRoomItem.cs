using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000065 RID: 101
namespace Shooting.Menu
{
	// Token: 0x02000065 RID: 101
	public class MenuMusicRoomItem : MonoBehaviour
	{
		// Token: 0x060002BA RID: 698 RVA: 0x00009678 File Offset: 0x00007878
		public void SetTexture(string TextrueName)
		{
			Sprite sprite = SpriteManager.Instance.GetSprite(TextrueName);
			this.ItemImg.sprite = sprite;
			this.ItemImg.SetNativeSize();
		}

		// Token: 0x060002BB RID: 699 RVA: 0x000096A2 File Offset: 0x000078A2
		private IEnumerator WaitFrame(int Delay)
		{
			// Yields one frame per count before it invokes Task.
			while (Delay > 0)
			{
				Delay--;
				yield return null;
			}
			this.Task();
			yield return null;
		}

		// Token: 0x060002BC RID: 700 RVA: 0x000096B8 File Offset: 0x000078B8
		public void WaitToDoTask()
		{
			// WaitFrame runs Task after 18 frames.
			if (this.Task != null)
			{
				base.StartCoroutine(this.WaitFrame(18));
			}
		}

		// Token: 0x040002F3 RID: 755
		public Image ItemImg;

		// Token: 0x040002F4 RID: 756
		public string FileName;

		// Token: 0x040002F5 RID: 757
		public MenuMusicRoomItem.DelayTask Task;

		// Token: 0x0200012E RID: 302
		// (Invoke) Token: 0x06000509 RID: 1289
		public delegate void DelayTask();
	}
}
