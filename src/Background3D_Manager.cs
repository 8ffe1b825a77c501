using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// The stage's 3D background, its objects the children of this one: shown while Enabled3D.
    /// </summary>
    public class Background3D_Manager : MonoBehaviour
    {
        public static Background3D_Manager Instance = null;
        private bool enabled3D = true;

        public bool Enabled3D
        {
            get { return enabled3D; }
            set
            {
                enabled3D = value;
                foreach (Transform child in transform)
                {
                    child.gameObject.SetActive(value);
                }
            }
        }

        private void Awake()
        {
            Instance = this;
        }
    }
}
