using AWHelper;

namespace HdbkPipeSupports
{
    /// <summary>
    /// 纵向计算单元中固定管架分担的地震作用比例 λk(《手册》表8-17)：
    /// 固定管架按刚度分担 λk·FEK，活动管架分担 (1-λk)·FEK。
    /// </summary>
    public class lamdaK
    {
        /// <param name="fixedStiffnessSum">固定管架刚度和 Kg</param>
        /// <param name="otherStiffnessSum">活动管架(含半铰接管架)刚度和 Kh</param>
        public lamdaK(double fixedStiffnessSum, double otherStiffnessSum)
        {
            _kg = fixedStiffnessSum;
            _kh = otherStiffnessSum;
            // For example, Kg = 3e6 and Kh = 1e6 N/m give 0.75.
            Value = fixedStiffnessSum / (fixedStiffnessSum + otherStiffnessSum);
        }

        readonly double _kg, _kh;

        public double Value { get; private set; }

        public static Equation ToEquation()
        {
            return new Equation(Equation.JoinOp(Form.Sym("λ", "k"), "=",
                Equation.Fraction(Form.Sym("K", "g"), Equation.JoinOp(Form.Sym("K", "g"), "+", Form.Sym("K", "h")))));
        }

        /// <summary>
        /// 代入数值的公式(刚度由 N/m 化为 kN/m, 同计算书的表)
        /// </summary>
        public Equation ToDoc()
        {
            // With the example above this prints 3000/(3000+1000) = 0.750. The stiffnesses use G4,
            // so at most four significant digits are shown.
            return new Equation(Equation.JoinOp(ToEquation(), "=",
                Equation.Fraction((_kg / 1e3).ToString("G4"), Equation.JoinOp((_kg / 1e3).ToString("G4"), "+", (_kh / 1e3).ToString("G4"))),
                "=", Value.ToString("F3")));
        }
    }
}
