/*
 * Base for the Frenio story boss. Init loads a 3×5 sprite grid and sets position and stats, and
 * TextureCtrl picks one frame from that grid per call. Row 2 plays while OnAction counts down. Row
 * 1 plays while the horizontal speed exceeds 0.05 in either direction, with Mirrored set by the
 * direction. Row 0 cycles otherwise.
 */
using UnityEngine;

namespace Shooting.Planes.BossStory
{
    public class BossFrenio : BaseBossTouhou
    {
        public GameObject SpellBackground1;
        public BossFrenio()
            : base()
        {

        }
        public override void Init()
        {
            base.Init();
            // Rows are animation sets and columns are frames 0–4. TextureCtrl indexes the grid as
            // [IndexY, (int)IndexX], so IndexY must stay 0–2 and IndexX 0–4.
            TxtureObjects = new Sprite[,] {
            {SpriteManager.Instance.GetSprite("BossFrenio-00"), SpriteManager.Instance.GetSprite("BossFrenio-01"), SpriteManager.Instance.GetSprite("BossFrenio-02"),
             SpriteManager.Instance.GetSprite("BossFrenio-03"), SpriteManager.Instance.GetSprite("BossFrenio-04")},
            {SpriteManager.Instance.GetSprite("BossFrenio-10"), SpriteManager.Instance.GetSprite("BossFrenio-11"), SpriteManager.Instance.GetSprite("BossFrenio-12"),
             SpriteManager.Instance.GetSprite("BossFrenio-13"), SpriteManager.Instance.GetSprite("BossFrenio-14")},
            {SpriteManager.Instance.GetSprite("BossFrenio-20"), SpriteManager.Instance.GetSprite("BossFrenio-21"), SpriteManager.Instance.GetSprite("BossFrenio-22"),
             SpriteManager.Instance.GetSprite("BossFrenio-23"), SpriteManager.Instance.GetSprite("BossFrenio-24")}
            };
            TxtureObject = TxtureObjects[0, 0];

            //位置
            GamePosition = new Vector2(0, BoundRect.yMin + 144);
            DestPoint = new Vector2(0, BoundRect.yMin + 144);
            //体力
            MaxHP = 10000;
            HealthPoint = MaxHP; 
            //当たり判定
            Region = 20;

            Velocity = 6;

            DirectionDegree = 90;

            SpellTime = 990;

            LifeTime = 100000;

            OnSpell = false;
        }

        protected override void TextureCtrl()
        {
            // Captures the previous row, signed by facing, so a change of row or direction can be
            // detected after the update. Row 0 is 0 either way, so flipping facing while idle does
            // not count as a change.
            int n = Mirrored ? IndexY : -IndexY;
            if (OnAction > 0)
            {
                IndexY = 2;
                // Advances one frame every 6 calls: 24 calls take IndexX from 0 to 4, and the
                // clamp below holds it there.
                IndexX += 1 / 6f;
                OnAction--;
            }
            else if (Vx < -0.05f)
            {
                Mirrored = false;
                IndexY = 1;
                // Fast leftward motion steps half a frame per call up to column 4. Slower motion
                // picks a fixed frame: 1 for speeds beyond 0.5, 0 otherwise. The rightward branch
                // mirrors this.
                if (Vx < -1f)
                {
                    if (IndexX < 4)
                    {
                        IndexX += 0.5f;
                    }
                }
                else if (Vx < -0.5f)
                    IndexX = 1;
                else
                    IndexX = 0;
            }
            else if (Vx > 0.05f)
            {
                Mirrored = true;
                IndexY = 1;
                if (Vx > 1f)
                {
                    if (IndexX < 4)
                    {
                        IndexX += 0.5f;
                    }
                }
                else if (Vx > 0.5f)
                    IndexX = 1;
                else
                    IndexX = 0;
            }
            else
            {
                IndexY = 0;
                // Idle frames cycle over 40 ticks, 8 per frame. For example, TimeMain 27 gives 27
                // % 40 = 27, and 27 / 8 selects column 3.
                IndexX = TimeMain % 40 / 8;
            }
            // Restarts the strip at frame 0 whenever the row or facing changed, e.g. row 1 facing
            // left (-1) to row 1 facing right (+1).
            if (n != (Mirrored? IndexY:-IndexY))
            {
                IndexX = 0;
            }
            if (IndexX > 4)
                IndexX = 4;
            TxtureObject = TxtureObjects[IndexY, (int)IndexX];
        }
    }
}
