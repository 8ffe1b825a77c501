namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// A spell card of the cat boss: it declares itself with the cat's picture and its background,
    /// then runs its barrage script, UserBarrage\St0\SP\nF.brg for card n (the number its class
    /// name ends with), from the boss. It ends with the boss's phase.
    /// </summary>
    public class SpellCardNeko : BaseSpellCard
    {
        public override void Init()
        {
            base.Init();
            GamePosition = Boss.GamePosition;
            ObjectManager.Instance.Generate_FullPic("FaceNeko", true);
            if (Boss.SpellBackground != null)
            {
                Instantiate(Boss.SpellBackground);
            }
        }

        public override void Shoot()
        {
            if (Time == 40)
            {
                int card = int.Parse(GetType().Name.Substring("SpellCardNeko_".Length));
                CS_Data cs = StageData.LoadCS("UserBarrage\\St0\\SP\\" + card + "F.brg");
                ObjectManager.Instance.Generate_CSController(cs, Boss.GamePosition, true);
            }
        }
    }
}
