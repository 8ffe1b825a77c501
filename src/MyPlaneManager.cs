using Shooting.Planes.MyPlane;
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// Makes the player's plane for a full plane name from the prefabs the scene gives it. AyaA,
    /// which has no plane of its own, flies the Beril plane.
    /// </summary>
    public class MyPlaneManager : MonoBehaviour
    {
        public static MyPlaneManager Instance = null;
        public GameObject MistyZ;
        public GameObject Beril;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public BaseMyPlane GenerateMyPlane(MyPlaneFullName name)
        {
            GameObject prefab = name == MyPlaneFullName.MistyZ ? MistyZ : Beril;
            return Instantiate(prefab).GetComponent<BaseMyPlane>();
        }
    }
}
