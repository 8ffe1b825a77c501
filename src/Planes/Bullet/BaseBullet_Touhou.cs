using System.Collections.Generic;
using Barrage;
using Shooting.Planes.CS;

namespace Shooting.Planes.Bullet
{
    /// <summary>
    /// An enemy bullet: it kills the player on contact and is grazed, once, by a plane that
    /// passes within GrazeRange of its edge. Its events run every tick.
    /// </summary>
    public class BaseBullet_Touhou : BaseObject
    {
        public const float GrazeRange = 16f;
        public byte ColorType;
        public BarrageData.Layer Layer;
        public List<EventGroup> EventGroupList = new List<EventGroup>();
        /// <summary>Drawn size in pixels, for bullets whose sprite does not give it.</summary>
        public int SizeValue;
        /// <summary>The material (blending) it is drawn with; events may change it.</summary>
        public int Material;
        private bool Grazed;

        public BaseBullet_Touhou()
        {
            Region = 4f;
        }

        public override void Ctrl()
        {
            base.Ctrl();
            foreach (EventGroup group in EventGroupList)
            {
                foreach (EventCS e in group.EventList)
                {
                    e.Run(this);
                }
            }
        }

        public override void HitCheckAll()
        {
            if (!MyPlane.HitEnabled)
            {
                return;
            }
            if (HitCheck(MyPlane))
            {
                MyPlane.PreMiss();
            }
            else if (!Grazed && HitCheck(MyPlane, Region + GrazeRange))
            {
                Grazed = true;
                MyPlane.Graze++;
                MyPlane.GiveGrazeEffect();
            }
        }
    }
}
