/*
 * Looks up a characteristic period in a fixed table: the classification picks one of three rows
 * and the site grade one of five columns, so C2 with site II gives 0.40.
 */
namespace GBSeismicDB
{
    public class CharacteristicPeriod
    {
        private static readonly double[][] _table;
        static CharacteristicPeriod()
        {
            _table = new[]
            {
                new[] {0.20, 0.25, 0.35, 0.45, 0.65},
                new[] {0.25, 0.30, 0.40, 0.55, 0.75},
                new[] {0.30, 0.35, 0.45, 0.65, 0.90},
            };
        }

        public static double Solve(EarthquakeClassification cl, SiteGrade site)
        {
            return _table[(int)cl][(int)site];
        }
    }
}
