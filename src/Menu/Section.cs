/*
 * Two menu section values, where SectionA is zero and therefore the default.
 */
namespace Shooting.Menu
{
    public enum Section
    {
        SectionA, SectionB
    }
}
