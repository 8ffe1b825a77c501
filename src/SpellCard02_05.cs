/*
 * Emits a repeating boss attack on a 700-step cycle. At phase 30 it shows an energy charge. Fifty
 * steps later it fires three stacked BulletYukaLaser beams from beside the boss, alternating sides
 * each cycle, with a dark background glow, a sound and vibration. The emitter copies
 * Boss.GamePosition on every Shoot call, and the glow watches Boss.Life so it can fade early.
 */
using Shooting.Planes.Bullet;
using UnityEngine;

namespace Shooting
{
    internal class SpellCard02_05 : BaseBulletEmitter
    {
        public override void Shoot()
        {
            GamePosition = Boss.GamePosition;
            if (Time % 700 == 30)
            {
                ObjectManager.Instance.Generate_EnergyCharge(new Color(1, 1, 0, 1), GamePosition);
                SoundManager.Instance.SoundPlay("se_ch02.wav");
            }

            if (Time % 700 == 80)
            {
                Vector2 setPoint;
                float angle;
                if (!Mirrored)
                {
                    setPoint = new Vector2(GamePosition.x + 20, GamePosition.y - 40);
                    // This is 125 degrees in radians. The mirrored side uses PI minus it, 55
                    // degrees, which reflects the beam across the vertical.
                    angle = 125f / 180 * Mathf.PI;
                }
                else
                {
                    setPoint = new Vector2(GamePosition.x - 20, GamePosition.y - 40);
                    angle = Mathf.PI - 125f / 180 * Mathf.PI;
                }

                // Mirrored is flipped after the side is chosen, so if it starts false the first
                // shot uses the unmirrored side.
                Mirrored = !Mirrored;
                var laser = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<BulletYukaLaser>();
                laser.TxtureObject = SpriteManager.Instance.GetSprite("Master Spark");
                laser.GamePosition = setPoint;
                laser.Direction = angle;
                // The three beams share position, angle and length 3.0 and differ only in width:
                // 1.6, 2.2 and 2.6.
                laser.DesScaleWidth = 1.6f;
                laser.DesScaleLength = 3.0f;
                laser.MyStart();
                laser = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<BulletYukaLaser>();
                laser.TxtureObject = SpriteManager.Instance.GetSprite("Master Spark");
                laser.GamePosition = setPoint;
                laser.Direction = angle;
                laser.DesScaleWidth = 2.2f;
                laser.DesScaleLength = 3.0f;
                laser.MyStart();
                laser = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<BulletYukaLaser>();
                laser.TxtureObject = SpriteManager.Instance.GetSprite("Master Spark");
                laser.GamePosition = setPoint;
                laser.Direction = angle;
                laser.DesScaleWidth = 2.6f;
                laser.DesScaleLength = 3.0f;
                laser.MyStart();
                BaseEffect effect = ObjectManager.Instance.Generate_BaseEffect(GamePosition, "bullet50_7", 0, 0, false);
                effect.AsBackground = true;
                // LifeTime 800 is longer than the 700-step cycle, so each glow is still alive when
                // the next cycle fires.
                effect.LifeTime = 800;
                effect.Scale = 0;
                effect.ScaleVelocity = 0.5f;
                effect.Transparent = 0;
                effect.TransparentVelocity = 20;
                effect.MaxTransparent = 150;
                effect.ColorValue = new MyColor(0, 0, 30);
                effect.CtrlCall = () => {
                    // The fade starts 30 steps before LifeTime, or as soon as the boss has no
                    // lives left. The lambda reads the captured effect on each call.
                    if ((effect.Time == effect.LifeTime - 30)||Boss.Life<=0)
                    {
                        effect.TransparentVelocity = -10;
                    }
                };
                effect.MyStart();
                SoundManager.Instance.SoundPlay("se_nep00.wav");
                StageData.VibrateStart(450);
            }
        }
    }
}
