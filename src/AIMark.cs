/*
 * Every frame, shows this object's sprite in plain white while the current stage's player plane
 * has lastC set, and makes it fully transparent otherwise.
 */
using Shooting.Planes;
using UnityEngine;

namespace Shooting
{
    public class AIMark : MonoBehaviour
    {
        private void Awake()
        {
            this.spriteRenderer = base.GetComponent<SpriteRenderer>();
        }

        private void Update()
        {
            Planes.MyPlane.BaseMyPlane myPlane = GlobalDataPackage.PresentStageData.MyPlane;
            if (myPlane.lastC)
            {
                this.spriteRenderer.color = Color.white;
            }
            else
            {
                // Zero alpha hides the sprite but leaves the object active, so Update keeps
                // running and can show it again.
                this.spriteRenderer.color = new Color(1f, 1f, 1f, 0f);
            }
        }

        private SpriteRenderer spriteRenderer;
    }
}
