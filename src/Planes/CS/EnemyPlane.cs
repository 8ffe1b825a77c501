using System;
using UnityEngine;

namespace Shooting.Planes.CS
{
    /// <summary>
    /// An enemy of a barrage script. It flies straight, kills the player on contact, and when its
    /// HP is gone it bursts and drops its items. Its kind gives its sprite, and its HP and hit
    /// radius unless the script gives them.
    /// </summary>
    public class EnemyPlane : BaseObject
    {
        public EnemyType Type;
        /// <summary>Drops, written ItemType*count,ItemType*count.</summary>
        public string Items;

        private static readonly float[] TypeHP = { 20, 300, 60, 120, 40 };
        private static readonly float[] TypeRegion = { 12, 24, 16, 20, 14 };

        public override void Init()
        {
            if (HealthPoint <= 0)
            {
                HealthPoint = TypeHP[(int)Type];
            }
            if (Region <= 0)
            {
                Region = TypeRegion[(int)Type];
            }
            if (TxtureObject == null)
            {
                TxtureObject = SpriteManager.Instance.GetSprite("Enemy" + Type);
            }
        }

        public override void Ctrl()
        {
            base.Ctrl();
            if (HealthPoint <= 0)
            {
                GiveEndEffect();
                LifeTime = 0;
            }
        }

        public override void HitCheckAll()
        {
            if (MyPlane.HitEnabled && HitCheck(MyPlane))
            {
                MyPlane.PreMiss();
            }
        }

        public override void GiveEndEffect()
        {
            BaseEffect burst = ObjectManager.Instance.Generate_BaseEffect(GamePosition, null, 0, 0, true);
            burst.TxtureObject = TxtureObject;
            burst.ScaleVelocity = 0.1f;
            burst.TransparentVelocity = -25f;
            burst.MyStart();
            SoundManager.Instance.SoundPlay("se_nep00.wav");
            if (string.IsNullOrEmpty(Items))
            {
                return;
            }
            foreach (string drop in Items.Split(','))
            {
                string[] part = drop.Split('*');
                ItemType type = (ItemType)Enum.Parse(typeof(ItemType), part[0], true);
                int count = part.Length > 1 ? int.Parse(part[1]) : 1;
                for (int i = 0; i < count; i++)
                {
                    ObjectManager.Instance.Generate_Item(GamePosition + new Vector2(Ran.Next(-16f, 16f), Ran.Next(-16f, 16f)), type);
                }
            }
        }
    }
}
