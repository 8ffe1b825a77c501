/*
 * Shared base for the Chinchilla boss variants. Init places the boss at (BoundRect.xMin + 30,
 * BoundRect.yMin - 50) and sets its stats. TextureCtrl pushes the boss colour into the
 * ColorManagerAnima2d component, using Transparent as the alpha. GiveEndEffect plays the defeat
 * effect, whose callback unpauses, records the clear outside replays and opens the game-set menu.
 * Subclasses call base.Init first, then override the position and phase logic, and use
 * PointConvert2Vector2 to give positions relative to the centre and top of BoundRect.
 */
using System;
using UnityEngine;

namespace Shooting
{
    class BossChinchilla : BaseBossTouhou
    {
        // スペルカード背景
        public GameObject SpellBackground1;

        public ColorManagerAnima2d ColorCtrl;

        // コンストラクタ
        public BossChinchilla() : base()
        {

        }

        // 初期化
        public override void Init()
        {
            // base.Init runs first, so the values below replace whatever the base sets. ColorCtrl
            // and BackFire are looked up here, so TextureCtrl and any code that touches BackFire
            // need Init to have run.
            base.Init();
            // 位置
            GamePosition = new UnityEngine.Vector2(BoundRect.xMin + 30, (BoundRect.yMin) - 50);
            DestPoint = new UnityEngine.Vector2(0, BoundRect.yMin + 150);
            // 体力
            MaxHP = 10000;
            HealthPoint = MaxHP;

            Life = 1;

            Region = 20;

            Velocity = 6;

            DirectionDegree = 90;

            SpellTime = 1770;
            LifeTime = 100000;

            OnSpell = false;

            HiRes = false;

            ColorCtrl = GetComponent<ColorManagerAnima2d>();

            // The object must have a child named HiResScaleAdjust. Otherwise Find returns null and
            // reading .gameObject throws.
            BackFire = transform.Find("HiResScaleAdjust").gameObject;
        }

        protected override void TextureCtrl()
        {
            UnityEngine.Color color = UnityColor;
            // Transparent is treated as a 0–255 value and mapped to Unity's 0–1 alpha, e.g. 128
            // becomes about 0.502. The RGB channels come from UnityColor unchanged.
            color.a = Transparent / 255f;
            ColorCtrl.SetColor(color);
        }

        // やられ演出
        public override void GiveEndEffect()
        {
            base.GiveEndEffect();
            // The callback handed to Generate_EndBoss unpauses the game. Outside replays it
            // updates the history before incrementing ClearTimes. It then instantiates the
            // game-set menu.
            ObjectManager.Instance.Generate_EndBoss(new MyColor(255, 255, 0).ToUnityColor(), new MyColor(255, 0, 0).ToUnityColor(), new Shooting.Planes.Effect.EndBoss.EndActionCallBack(() =>
            {
                #region
                StageData.GamePause(false);
                if (!StageData.OnReplay)
                {
                    StageData.ST_History.UpdateHistory(StageData);
                    StageData.ST_History.ClearTimes++;
                }
                UnityEngine.Object.Instantiate(ObjectManager.Instance.GameSetMenu);
                #endregion
            }
            ));
        }

        public override void GiveItems()
        {
        }
        // 座標変換
        protected UnityEngine.Vector2 PointConvert2Vector2(float x, float y)
        {
            // x is an offset in which width / 2 maps to world x = 0, and y is measured from yMin.
            // For example, (width / 2, 130) gives (0, yMin + 130), and (130, -50) gives (130 -
            // width / 2, yMin - 50).
            return new UnityEngine.Vector2(x - BoundRect.width / 2, (BoundRect.yMin) + y);
        }
    }
}
