/*
 * Supplies display names for RackType in value order, Independent then LongitudeBeam; the aliases
 * share those values.
 */
using GUIT;

namespace FENVORIX
{
    public class RackTypeConverter : EnumConverterBase<RackType>
    {
        private static readonly string[] _names = { "独立式", "纵梁式" };

        public static string[] Names
        {
            get { return RackTypeConverter._names; }
        }

        public override string[] GetNames()
        {
            return RackTypeConverter._names;
        }
    }
}
