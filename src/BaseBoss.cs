using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// A boss: an enemy fought phase by phase (Life counts the phases left, 0 or below is
    /// defeated). Each phase has HP and a time limit; damage is reduced by Armon. Starting it makes
    /// it the stage's boss.
    /// </summary>
    public class BaseBoss : BaseObject
    {
        public int Life;
        public float MaxHP;
        /// <summary>The HP at which the spell card starts, and the spell card's HP.</summary>
        public float SpellcardHP = 3000;
        /// <summary>Ticks the current part (non-spell or spell card) may last.</summary>
        public int SpellTime;
        public bool OnSpell;
        /// <summary>Ticks since the boss started, over all its phases.</summary>
        public int TimeTotal;
        /// <summary>The aura the boss switches on and off.</summary>
        public GameObject BackFire;
        public GameObject MagicCircle;
        /// <summary>Prefab of the background shown during its spell cards.</summary>
        public GameObject SpellBackground;

        /// <summary>The fight is on: the boss is not yet defeated.</summary>
        public bool Enabled
        {
            get { return Life > 0; }
        }

        public override void Init()
        {
            base.Init();
            Boss = this;
        }

        /// <summary>Drops when a phase is beaten by damage.</summary>
        public virtual void GiveItems()
        {
        }
    }
}
