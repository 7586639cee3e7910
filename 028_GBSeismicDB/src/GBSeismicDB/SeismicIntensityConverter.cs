/*
 * Maps SeismicIntensity values to their intensity degree and acceleration, and builds display
 * names from them once in the static constructor; Names and GetNames share that array.
 */
using GUIT;
using CommonT;

namespace GBSeismicDB
{
    public class SeismicIntensityConverter : EnumConverterBase<SeismicIntensity>
    {
        private static readonly string[] _names;
        static SeismicIntensityConverter()
        {
            var type = typeof(SeismicIntensity);
            var n = type.CountItem();
            _names = new string[n];
            // Positions come from type.Item(index) over CountItem() entries, so the names follow
            // that order.
            for (var index = 0; index < n; index++)
            {
                var value = (SeismicIntensity)type.Item(index);
                // For example, I7D15g becomes "7度(0.15g)"; F2 formatting uses the current culture
                // at the moment the class is first used.
                _names[index] = string.Format("{0}度({1:F2}g)", ToIntensity(value), ToAcceleration(value));
            }
        }

        public static string[] Names
        {
            get { return _names; }
        }

        public override string[] GetNames()
        {
            return _names;
        }

        public static int ToIntensity(SeismicIntensity intersity)
        {
            // Two accelerations share degree 7 and two share degree 8; values outside the listed
            // members give -1.
            switch (intersity)
            {
                case SeismicIntensity.I6D05g:
                    return 6;
                case SeismicIntensity.I7D10g:
                case SeismicIntensity.I7D15g:
                    return 7;
                case SeismicIntensity.I8D20g:
                case SeismicIntensity.I8D30g:
                    return 8;
                case SeismicIntensity.I9D40g:
                    return 9;
                default:
                    return -1;
            }
        }

        public static double ToAcceleration(SeismicIntensity intersity)
        {
            // Returns the acceleration in g for each member; values outside the listed members
            // give -1.0.
            switch (intersity)
            {
                case SeismicIntensity.I6D05g:
                    return 0.05;
                case SeismicIntensity.I7D10g:
                    return 0.1;
                case SeismicIntensity.I7D15g:
                    return 0.15;
                case SeismicIntensity.I8D20g:
                    return 0.2;
                case SeismicIntensity.I8D30g:
                    return 0.3;
                case SeismicIntensity.I9D40g:
                    return 0.4;
                default:
                    return -1.0;
            }
        }
    }
}
