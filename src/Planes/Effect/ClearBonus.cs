using TMPro;

namespace Shooting.Planes.Effect
{
    /// <summary>
    /// A stage's clear bonus: added to the score when it starts and shown for 180 ticks.
    /// </summary>
    public class ClearBonus : BaseObject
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
            {
                text.text = "Clear Bonus " + Bonus;
            }
        }
    }
}
