using System;
using System.Collections.Generic;
using Shooting.Planes.MyPlane;
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// Everything that moves on the field. Field coordinates: x to the right and y downwards, with
    /// (0, 0) at the centre of BoundRect; angles in radians (π/2 points down); alpha 0 to 255; times
    /// in ticks. MyStart hands the object to the stage tick (StageDataPackage.UpdateData), which
    /// runs Ctrl, HitCheckAll, SetUnityProperty and ClearFlags once a tick and removes the object
    /// once OutBoundary says so.
    /// </summary>
    public class BaseObject : MonoBehaviour
    {
        //------------------------------Shared context------------------------------
        public static readonly Rect FieldRect = new Rect(-192, -224, 384, 448);
        public Rect BoundRect { get { return FieldRect; } }
        public StageDataPackage StageData { get { return GlobalDataPackage.PresentStageData; } }
        public BaseMyPlane MyPlane { get { return StageData.MyPlane; } }
        public BaseBoss Boss
        {
            get { return StageData.Boss; }
            set { StageData.Boss = value; }
        }
        public DifficultLevel Difficulty { get { return StageData.Difficulty; } }
        public List<BaseObject> EnemyPlaneList { get { return ObjectManager.Instance.EnemyPlaneList; } }
        public List<BaseObject> SpellList { get { return ObjectManager.Instance.SpellList; } }
        /// <summary>The story being told, or null.</summary>
        public Shooting.Planes.Story.BaseStory Story { get { return StageData.Story; } }
        /// <summary>The stage clock.</summary>
        public int TimeMain
        {
            get { return StageData.TimeMain; }
            set { StageData.TimeMain = value; }
        }

        //------------------------------State------------------------------
        public int Time;
        public int LifeTime = int.MaxValue;
        protected Vector2 gamePosition;
        public Vector2 GamePosition
        {
            get { return gamePosition; }
            set { gamePosition = value; }
        }
        public float Velocity;
        public float MaxVelocity;
        public float Direction;
        public float DirectionDegree
        {
            get { return Direction * 180 / Mathf.PI; }
            set { Direction = value * Mathf.PI / 180; }
        }
        /// <summary>While set, Ctrl moves the object towards DestPoint instead of along Direction.</summary>
        public bool OnMovePoint;
        public Vector2 DestPoint;
        /// <summary>How far x moved on the last tick.</summary>
        public float Vx { get; protected set; }
        public float Angle;
        public float AngleDegree
        {
            get { return Angle * 180 / Mathf.PI; }
            set { Angle = value * Mathf.PI / 180; }
        }
        public float AngularVelocityDegree;
        /// <summary>The sprite and the hit ellipse turn with Direction, Angle being added to it.</summary>
        public bool AngleWithDirection;
        public float Scale = 1;
        public float ScaleVelocity;
        public float ScaleLength = 1;
        public float ScaleWidth = 1;
        public float Transparent = 255;
        public float TransparentVelocity;
        public float MaxTransparent = 255;
        public MyColor ColorValue = new MyColor(255, 255, 255);
        public Sprite TxtureObject;
        public bool Mirrored;
        /// <summary>The sprite is drawn at half size.</summary>
        public bool HiRes;
        /// <summary>Drawn with additive blending (a glow).</summary>
        public bool Active;
        /// <summary>How many frames a change of sprite blends over.</summary>
        public int ImageTransition;
        /// <summary>Drawn with a flash when it appears.</summary>
        public bool BeginningEffect;
        /// <summary>Hit radius; 0 never hits.</summary>
        public float Region;
        /// <summary>How far outside the field the object may go before it is removed.</summary>
        public float OutsideRegion = 64;
        /// <summary>Not removed by bullet clears nor by leaving the field.</summary>
        public bool UnRemoveable;
        public bool HitEnabled = true;
        public float HealthPoint;
        /// <summary>Armour: damage taken is multiplied by 1 - Armon.</summary>
        public float Armon;
        /// <summary>Run on every tick after the object has moved.</summary>
        public Action CtrlCall;
        /// <summary>Set during a tick when the object is hit; SetUnityProperty shows it as a flash.</summary>
        public bool Hitted;

        public BaseObject BindingObj { get; private set; }
        private Vector2 BindingLastPosition;

        public Color UnityColor
        {
            get
            {
                Color c = ColorValue.ToUnityColor();
                c.a = Transparent / 255f;
                return c;
            }
        }

        //------------------------------Life cycle------------------------------
        public virtual void Init()
        {
        }

        /// <summary>
        /// Starts the object: Init, then the stage tick runs it. Fields set before the call stay.
        /// </summary>
        public void MyStart()
        {
            Init();
            ObjectManager.Instance.Add(this);
        }

        /// <summary>
        /// One tick: the clock, the move (along Direction, or towards DestPoint), the following of
        /// a bound object, spin, scale and alpha, then CtrlCall.
        /// </summary>
        public virtual void Ctrl()
        {
            Time++;
            float lastX = gamePosition.x;
            if (OnMovePoint)
            {
                Vector2 d = DestPoint - gamePosition;
                float distance = d.magnitude;
                if (MaxVelocity > 0)
                {
                    Velocity = MaxVelocity;
                }
                // The speed eases off over the last stretch, so the object comes to rest on the point.
                float speed = Math.Min(Velocity, distance / 8f);
                if (MaxVelocity <= 0)
                {
                    Velocity = speed;
                }
                if (distance > 0)
                {
                    Direction = Mathf.Atan2(d.y, d.x);
                    gamePosition += d * (speed / distance);
                }
            }
            else
            {
                gamePosition += new Vector2(Mathf.Cos(Direction), Mathf.Sin(Direction)) * Velocity;
            }
            if (BindingObj != null)
            {
                gamePosition += BindingObj.GamePosition - BindingLastPosition;
                BindingLastPosition = BindingObj.GamePosition;
            }
            Vx = gamePosition.x - lastX;
            Angle += AngularVelocityDegree * Mathf.PI / 180;
            Scale += ScaleVelocity;
            Transparent = Mathf.Clamp(Transparent + TransparentVelocity, 0, MaxTransparent);
            if (CtrlCall != null)
            {
                CtrlCall();
            }
        }

        /// <summary>One tick run by hand, for objects the stage tick does not run.</summary>
        public void MyUpdate()
        {
            Ctrl();
            SetUnityProperty();
            ClearFlags();
        }

        /// <summary>The object's own hit tests, once a tick after every object has moved.</summary>
        public virtual void HitCheckAll()
        {
        }

        public virtual void Shoot()
        {
        }

        /// <summary>True once the object is done: its LifeTime is past, or it has left the field.</summary>
        public virtual bool OutBoundary()
        {
            if (Time > LifeTime)
            {
                return true;
            }
            if (UnRemoveable)
            {
                return false;
            }
            return gamePosition.x < BoundRect.xMin - OutsideRegion || gamePosition.x > BoundRect.xMax + OutsideRegion
                || gamePosition.y < BoundRect.yMin - OutsideRegion || gamePosition.y > BoundRect.yMax + OutsideRegion;
        }

        public virtual void GiveEndEffect()
        {
        }

        /// <summary>
        /// Copies the game state onto the Transform and SpriteRenderer: Unity's y grows upwards.
        /// </summary>
        public void SetUnityProperty()
        {
            float angle = AngleWithDirection ? Direction + Angle : Angle;
            float size = Scale * (HiRes ? 0.5f : 1f);
            transform.localPosition = new Vector3(gamePosition.x, -gamePosition.y, 0);
            transform.localEulerAngles = new Vector3(0, 0, -angle * 180 / Mathf.PI);
            transform.localScale = new Vector3((Mirrored ? -size : size) * ScaleLength, size * ScaleWidth, 1);
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                sr.sprite = TxtureObject;
                sr.color = Hitted ? new Color(1, 0.5f, 0.5f, UnityColor.a) : UnityColor;
            }
        }

        public void ClearFlags()
        {
            Hitted = false;
        }

        //------------------------------Helpers------------------------------
        /// <summary>
        /// Makes the object move along with target (null ends it). The flag is true at every call
        /// in the game.
        /// </summary>
        public void SetBinding(BaseObject target, bool follow)
        {
            BindingObj = target;
            if (target != null)
            {
                BindingLastPosition = target.GamePosition;
            }
        }

        /// <summary>The rule of BulletInfo.HitCheck, with this object's Region as the radius.</summary>
        public bool HitCheck(BaseObject target)
        {
            return new BulletInfo(this, true).HitCheck(new BulletInfo(target, false));
        }

        public bool HitCheck(BaseObject target, float radius)
        {
            return new BulletInfo(this, true).HitCheck(new BulletInfo(target, false), radius);
        }

        public float GetDistance(BaseObject target)
        {
            return (target.GamePosition - gamePosition).magnitude;
        }

        /// <summary>Damage reduced by Armon; true when it is the blow that takes HP to 0.</summary>
        public bool TakeDamage(float damage)
        {
            bool alive = HealthPoint > 0;
            HealthPoint -= damage * (1 - Armon);
            Hitted = true;
            return alive && HealthPoint <= 0;
        }
    }
}
