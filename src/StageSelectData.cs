/*
 * Holds a stage name in one static field, empty until assigned.
 */
namespace Shooting
{
    public class StageSelectData
    {
        public static string StageName = string.Empty;

    }
}
