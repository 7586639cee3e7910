/*
 * Holds formatted symbol strings, each built once by Form.Sym from a base letter and an optional
 * subscript. The ToEquation methods of the load, stiffness and period classes join these into
 * display formulas. Entries are grouped by the formula that uses them.
 */
using AWHelper;

namespace FENVORIX
{
    public static class Symbol
    {
        /// <summary>
        /// These four make up the friction formula F_gk = k_j·G_k·μ_j.
        /// </summary>
        public static readonly string PermanentFrictionSymbol = Form.Sym("F", "gk");
        public static readonly string SupportFactorSymbol = Form.Sym("k", "j");
        public static readonly string PermanentLoadSymbol = Form.Sym("G", "k");
        public static readonly string FrictionCoefficientSymbol = Form.Sym("μ", "j");

        public static readonly string UltimateLoadSymbol = Form.Sym("F", "uk");
        public static readonly string ElasticModulusSymbol = Form.Sym("E");
        public static readonly string SecondMomentSymbol = Form.Sym("I");
        public static readonly string Delta = Form.Sym("Δ");
        public static readonly string HeightSymbol = Form.Sym("H");

        /// <summary>
        /// Used as the left-hand side of the WindLoad formula, whose product also takes
        /// ShapeFactorSymbol, ZoneFactorSymbol, BaseLoadSymbol and WidthSymbol from the next group.
        /// </summary>
        public static readonly string WindLoadSymbol = Form.Sym("w", "k");
        
        /// <summary>
        /// DynamicLoad joins μs, μz, w0, d and l_d into W_n.
        /// </summary>
        public static readonly string DynamicLoadSymbol = Form.Sym("W", "n");
        public static readonly string ShapeFactorSymbol = Form.Sym("μ", "s");
        public static readonly string ZoneFactorSymbol = Form.Sym("μ", "z");
        public static readonly string BaseLoadSymbol = Form.Sym("w", "0");
        public static readonly string WidthSymbol = Form.Sym("b");
        public static readonly string DiameterSymbol = Form.Sym("d");
        public static readonly string LengthSymbol = Form.Sym("l", "d");
        public static readonly string SpanOneSymbol = Form.Sym("L", 1);
        public static readonly string SpanTwoSymbol = Form.Sym("L", 2);

        /// <summary>
        /// Period concatenates GravitySymbol and StiffnessSymbol to show the product g·k in its
        /// denominator.
        /// </summary>
        public static readonly string PeriodSymbol = Form.Sym("T", "1");
        public static readonly string EquivalentWeightSymbol = Form.Sym("G", "eq");
        /// <summary>
        /// StiffnessSymbol is also the result symbol of the BeamStiffness formula.
        /// </summary>
        public static readonly string StiffnessSymbol = Form.Sym("k");
        public static readonly string CircleConstantSymbol = Form.Sym("π");
        public static readonly string GravitySymbol = Form.Sym("g");

        public static readonly string alpha1 = Form.Sym("α", 1);
        public static readonly string zeta = Form.Sym("ζ");
    }
}
