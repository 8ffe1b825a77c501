using UnityEngine;

namespace Shooting.Planes.Effect
{
    /// <summary>
    /// The circle turning under a boss. It can be made small, and it shrinks away when the boss falls.
    /// </summary>
    public class MagicCircle : MonoBehaviour
    {
        private float Size = 1f;
        private float FullSize = 1f;
        private bool Ending;

        /// <summary>true: the small circle of a timed spell card.</summary>
        public void SetSizeMode(bool small)
        {
            FullSize = small ? 0.5f : 1f;
        }

        public void GiveEndEffect()
        {
            Ending = true;
        }

        private void Update()
        {
            Size = Ending ? Size - 0.05f : Size + (FullSize - Size) / 10f;
            if (Size <= 0)
            {
                gameObject.SetActive(false);
                return;
            }
            transform.Rotate(new Vector3(0, 0, 2));
            transform.localScale = new Vector3(Size, Size, 1);
        }
    }
}
