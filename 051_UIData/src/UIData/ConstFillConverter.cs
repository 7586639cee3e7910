/*
 * Supplies the fixed list of fill-mode display names to the generic enum converter through
 * GetNames. The static Names property and GetNames return the same shared array, so writing into
 * it changes the names every caller sees.
 */
using GUIT;
using CommonT;

namespace UIData
{
    public class ConstFillConverter : EnumConverterBase<ConstFill>
    {
        private static readonly string[] _names =
                         {"ModeNone", "ModeSolid", "ModeHatchBDiagonal", "ModeHatchCross",
			    "ModeHatchDiagCross", "ModeHatchFDiagonal", "ModeHatchHorizontal",
			    "ModeHatchVertical", "ModeImage", "ModeSingleHatch",
			    "ModeDoubleHatch", "ModeHatchBlock","ModePattern"};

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
