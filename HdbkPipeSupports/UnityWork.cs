using AWHelper;

namespace HdbkPipeSupports
{
    /// <summary>
    /// 工作状态判断(《手册》P241 表8-17 第2项“判别式”)：活动管架上管道的摩擦力 μ·n·G 不小于活动管架
    /// 分担的地震作用 (1-λk)·α·G 时，管道与管架共同工作，为整体工作状态(判别式 ≥ 1)。
    /// </summary>
    public class UnityWork
    {
        /// <summary>
        /// 管道与管架间的摩擦系数
        /// </summary>
        const double _friction = 0.3;

        /// <param name="rackRatio">n = 活动管架数量 / 管架总数</param>
        /// <param name="lamdaK">固定管架分担比例 λk</param>
        /// <param name="alpha">水平地震影响系数 α</param>
        public UnityWork(double rackRatio, double lamdaK, double alpha)
        {
            _n = rackRatio;
            _lamdaK = lamdaK;
            _alpha = alpha;
            // For example, n = 0.8, λk = 0.5 and α = 0.16 give 0.24 / 0.08 = 3, so Value is true.
            Value = _friction * rackRatio / ((1 - lamdaK) * alpha) >= 1;
        }

        readonly double _n, _lamdaK, _alpha;

        /// <summary>
        /// 是否为整体工作状态
        /// </summary>
        public bool Value { get; private set; }

        /// <summary>
        /// Symbolic left side only, without numbers, so it can be shown independently of an
        /// instance.
        /// </summary>
        public static Equation ToEquation()
        {
            return new Equation(Equation.Fraction(Equation.JoinSym(Form.Sym("μ"), Form.Sym("n")),
                Equation.JoinSym(Equation.Bracket(Equation.JoinOp(1, "-", Form.Sym("λ", "k"))), Form.Sym("α"))));
        }

        /// <summary>
        /// 代入数值的判别式
        /// </summary>
        public Equation ToDoc()
        {
            // The ratio is recomputed here from the stored inputs rather than from Value. n and λk
            // are shown to 3 decimals, α to 4, and the result to 3.
            return new Equation(Equation.JoinOp(ToEquation(), "=",
                Equation.Fraction(Equation.JoinOp(_friction, "×", _n.ToString("F3")),
                    Equation.JoinOp(Equation.Bracket(Equation.JoinOp(1, "-", _lamdaK.ToString("F3"))), "×", _alpha.ToString("F4"))),
                "=", (_friction * _n / ((1 - _lamdaK) * _alpha)).ToString("F3")));
        }
    }
}
