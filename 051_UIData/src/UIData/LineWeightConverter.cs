using GUIT;
using CommonT;

namespace UIData
{
    public class LineWeightConverter : EnumConverterBase<LineWeight>
    {
        /// <summary>
        /// ByBlock and ByLayer come before the width entries. The order must follow the LineWeight
        /// members.
        /// </summary>
        private static readonly string[] _names  =
                         {"ByBlock", "ByLayer", "W0", "W5", "W9", "W13", "W15", "W18",
                         "W20", "W25", "W30", "W35", "W40","W50","W53", "W60",
                         "W70", "W80", "W90", "W100", "W106", "W120", "W140", "W158",
                         "W200", "W211"};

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
