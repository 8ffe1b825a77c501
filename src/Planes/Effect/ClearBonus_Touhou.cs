using TMPro;

namespace Shooting.Planes.Effect
{
    /// <summary>
    /// The clear bonus of a practice day: added to the score when it starts and shown for 180 ticks.
    /// </summary>
    public class ClearBonus_Touhou : BaseObject
    {
        public long Bonus;

        public override void Init()
        {
            base.Init();
            LifeTime = 180;
            UnRemoveable = true;
            MyPlane.AddScore(Bonus);
            TMP_Text text = GetComponentInChildren<TMP_Text>();
            if (text != null)
                text.text = "Clear Bonus " + Bonus;
        }
    }
}
