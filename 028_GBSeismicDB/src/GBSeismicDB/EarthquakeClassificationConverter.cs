/*
 * Supplies display names for EarthquakeClassification, one per member in declaration order (C1,
 * C2, C3), built once in the static constructor and shared by Names and GetNames.
 */
using GUIT;

namespace GBSeismicDB
{
    public class EarthquakeClassificationConverter : EnumConverterBase<EarthquakeClassification>
    {
        private static readonly string[] _names;
        static EarthquakeClassificationConverter()
        {
            _names = new[] { "第一组", "第二组", "第三组"};
        }

        public static string[] Names
        {
            get { return _names; }
        }

        public override string[] GetNames()
        {
            return _names;
        }
    }
}
