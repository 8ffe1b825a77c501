/*
 * Carries a next state name, an init flag and stage data together.
 */
namespace Shooting
{
    public class StateSwitchDataPackage
    {
        public string NextState;
        public bool NeedInit;

        public StageDataPackage SDPswitch;

    }
}
