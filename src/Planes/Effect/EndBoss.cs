using UnityEngine;

namespace Shooting.Planes.Effect
{
    /// <summary>
    /// A boss exploding: bursts in two colours for 60 ticks; 120 ticks on, after the boss's own
    /// clear bonus (90 ticks after its defeat), the callback runs once. A mid-boss's smaller burst
    /// is over in half the time.
    /// </summary>
    public class EndBoss : BaseObject
    {
        public delegate void EndActionCallBack();

        public Color Color1;
        public Color Color2;
        public EndActionCallBack CallBack;
        /// <summary>Ticks until the callback, given by ObjectManager.</summary>
        public int CallBackTime;

        public override void Init()
        {
            base.Init();
            GamePosition = Boss != null ? Boss.GamePosition : GamePosition;
            LifeTime = CallBackTime;
            UnRemoveable = true;
            SoundManager.Instance.SoundPlay("se_tan00.wav");
        }

        public override void Ctrl()
        {
            base.Ctrl();
            if (Time <= CallBackTime / 2 && Time % 5 == 0)
            {
                Color c = Time % 10 == 0 ? Color1 : Color2;
                for (int i = 0; i < 8; i++)
                {
                    BaseEffect spark = ObjectManager.Instance.Generate_BaseEffect(GamePosition, "ParticleStar3_10", 3f + Ran.NextSingle() * 3f, Ran.NextSingle() * Mathf.PI * 2, true);
                    spark.ColorValue = new MyColor((int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255));
                    spark.TransparentVelocity = -8f;
                    spark.MyStart();
                }
            }
            if (Time == CallBackTime && CallBack != null)
            {
                CallBack();
            }
        }
    }
}
