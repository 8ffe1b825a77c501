/*
 * Picks the player plane's sprite frame on each Update from its horizontal speed and frame
 * counter. The sprite name is built from Name, a row and a column: row 0 is idle, row 1 moves left
 * and row 2 moves right.
 */
using UnityEngine;

namespace Shooting.Planes.MyPlane
{
    /// <summary>
    /// Class. MyPlaneTexCtrl
    /// @par 负责友机贴图 
    /// </summary>
    public class MyPlaneTexCtrl : MonoBehaviour
    {
        public MyPlaneTexCtrl()
        {
        }

        //------------------------------Variables------------------------------
        /// <summary>
        /// The Name (Name) of the texture
        /// </summary>
        public string Name;
        /// <summary>
        /// Stored as a float so it can advance half a column per Update; it is truncated to an int
        /// when the name is built.
        /// </summary>
        protected float IndexX;
        protected int IndexY;

        public BaseMyPlane MyPlane;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            TextureCtrl();
        }
        public virtual void TextureCtrl()
        {
            int temp = IndexY;
            if (MyPlane.Vx > 0.5f)
            {
                IndexY = 2;
                // While turning, the column climbs 0.5 per Update up to 4. After that it loops
                // through columns 4 to 7, changing every 6 ticks; for example, Time 13 gives
                // column 6.
                if (IndexX < 4)
                    IndexX += 0.5f;
                else
                    IndexX = 4 + MyPlane.Time % (6 * 4) / 6;
            }
            else if (MyPlane.Vx < -0.5f)
            {
                IndexY = 1;
                if (IndexX < 4)
                    IndexX += 0.5f;
                else
                    IndexX = 4 + MyPlane.Time % (6 * 4) / 6;
            }
            else
            {
                IndexY = 0;
                // The idle row cycles through columns 0 to 7, changing every 6 ticks.
                IndexX = MyPlane.Time % (6 * 8) / 6;
            }
            // When the row changes, the column restarts at 1 so the turn animation plays from its
            // start.
            if (temp != IndexY)
            {
                IndexX = 1;
            }
            // Clamps the column to 7, the highest one used.
            if (IndexX > 7)
            {
                IndexX = 7;
            }

            // For example, Name "Beril", row 2 and IndexX 4.5 give "Beril24".
            string spriteName = Name + IndexY.ToString() + (int)IndexX;
            MyPlane.TxtureObject = SpriteManager.Instance.GetSprite(spriteName);
        }
    }
}
