using System.Linq;

namespace AWHelper
{
	/// <summary>
	/// 单位
	/// </summary>
	public static class Unit
	{
		private static readonly string k;
		public static readonly string Metre;
		public static readonly string SquareMetre;
		public static readonly string CubicMetre;
		public static readonly string MetreToFourth;
		public static readonly string Millimetre;
		public static readonly string SquareMillimetre;
		public static readonly string Gram;
		public static readonly string Kilogram;
		public static readonly string KilogramPerCubicMetre;
		public static readonly string Newton;
		public static readonly string Kilonewton;
		public static readonly string KilonewtonPerMetre;
		public static readonly string KilonewtonPerSquareMetre;
		public static readonly string KilonewtonPerCubicMetre;
		public static readonly string KilonewtonMetre;
		public static readonly string KilonewtonMetrePerMetre;
		public static readonly string NewtonPerSquareMillimetre;
		public static readonly string Kilopascal;
		public static readonly string Second;
		public static readonly string Degree;

		/// <summary>
		/// 初始化静态成员
		/// </summary>
		static Unit()
		{
			// Assignment order matters: later units are built from earlier fields, so k, Metre,
			// Gram and Newton must be set before the units that use them.
			k = "k";
			Metre = "m";
			// Exponents are appended as superscript markup, e.g. "m" + Sup(2) gives "mSup(,2)".
			SquareMetre = Metre + Form.Sup(2);
			CubicMetre = Metre + Form.Sup(3);
			MetreToFourth = Metre + Form.Sup(4);
			Millimetre = "mm";
			SquareMillimetre = Millimetre + Form.Sup(2);
			Gram = "g";
			Kilogram = k + Gram;
			// The separator is the division slash "∕", not the ASCII "/"; this yields
			// "kg∕mSup(,3)".
			KilogramPerCubicMetre = Join(Kilogram, "∕", CubicMetre);
			Newton = "N";
			Kilonewton = k + Newton;
			KilonewtonPerMetre = Join(Kilonewton, "∕", Metre);
			KilonewtonPerSquareMetre = Join(Kilonewton, "∕", SquareMetre);
			KilonewtonPerCubicMetre = Join(Kilonewton, "∕", CubicMetre);
			// A hyphen marks a product, giving "kN-m".
			KilonewtonMetre = Join(Kilonewton, "-", Metre);
			KilonewtonMetrePerMetre = Join(KilonewtonMetre, "∕", Metre);
			NewtonPerSquareMillimetre = Join(Newton, "∕", SquareMillimetre);
			Kilopascal = k + "Pa";
			Second = "s";
			Degree = "°";
		}

		/// <summary>
		/// Concatenates with no separator; null values become empty.
		/// </summary>
		private static string Join(params object[] values)
		{
			return string.Join(string.Empty, values);
		}
	}

	/// <summary>
	/// AW2013特制的公式类
	/// </summary>
	public class Equation
	{
		private string _content;

		#region 构造函数

		/// <summary>
		/// 初始化Equation类的新实例
		/// </summary>
		/// <param name="content"></param>
		public Equation(string content)
		{
			_content = content;
		}

		/// <summary>
		/// 初始化Equation类的新实例
		/// </summary>
		public Equation() : this(string.Empty)
		{
		}

		#endregion

		#region 覆写方法

		/// <summary>
		/// 返回表示公式的字符串
		/// </summary>
		/// <returns>公式文本</returns>
		public override string ToString()
		{
			return _content;
		}

		#endregion

		#region 静态方法

		/// <summary>
		/// 生成分数
		/// </summary>
		/// <param name="numerator">分子</param>
		/// <param name="denominator">分母</param>
		/// <returns>公式</returns>
		public static string Fraction(object numerator, object denominator)
		{
			// The verbatim string keeps the backslash, so Fraction(1, 2) gives "\F(1,2)".
			return string.Format(@"\F({0},{1})", numerator, denominator);
		}

		/// <summary>
		/// 生成带大括号的内容
		/// </summary>
		/// <param name="content">内容</param>
		/// <returns>公式</returns>
		public static string Bracket(object content)
		{
			return string.Format(@"\B({0})", content);
		}

		/// <summary>
		/// 生成根式
		/// </summary>
		/// <param name="a">表达式</param>
		/// <returns>公式</returns>
		public static string Root(object a)
		{
			return string.Format(@"\R({0})", a);
		}

		/// <summary>
		/// 生成根式
		/// </summary>
		/// <param name="n">次数</param>
		/// <param name="a">表达式</param>
		/// <returns>公式</returns>
		public static string Root(object n, object a)
		{
			return string.Format(@"\R({0},{1})", n, a);
		}

        /// <summary>
        /// 组合值(运算符)
        /// </summary>
        /// <param name="values">值集合</param>
        /// <returns>运算符</returns>
        /// <remarks>字符间要加空格</remarks>
		public static string JoinOp(params object[] values)
		{
			// Operands and operators are separated by single spaces: JoinOp("a", "+", "b") gives
			// "a + b".
			return string.Join(" ", values);
		}

		/// <summary>
		/// 组合值（符号）
		/// </summary>
		/// <param name="values">值集合</param>
		/// <returns>符号</returns>
		/// <remarks>一个个都是符号，不涉及计算，不加空格</remarks>
		public static string JoinSym(params object[] values)
		{
			// Parts are concatenated without spaces: JoinSym("f", "c") gives "fc".
			return string.Join(string.Empty, values);
		}

		#endregion
	}

	/// <summary>
	/// AW2013特制的外观类
	/// </summary>
	public static class Form
	{
		/// <summary>
		/// 生成符号
		/// </summary>
		/// <param name="sym">本体</param>
		/// <returns>公式</returns>
		/// <remarks>（自注：Sym=Symbol）</remarks>
		public static string Sym(object sym)
		{
			return string.Format(@"Sub1({0})", sym);
		}

		/// <summary>
		/// 生成符号（带下标）
		/// </summary>
		/// <param name="main">本体</param>
		/// <param name="sub">下标</param>
		/// <returns>公式</returns>
		/// <remarks>（自注：Sym=Symbol）</remarks>
		public static string Sym(object main, object sub)
		{
			return string.Format(@"Sub1({0},{1})", main, sub);
		}

		/// <summary>
		/// 生成下标
		/// </summary>
		/// <param name="sub">下标</param>
		/// <returns>公式</returns>
		/// <remarks>（自注：Sub=Subscript）</remarks>
		public static string Sub(object sub)
		{
			// The first argument is left empty so only the subscript is written; Sub("d") gives
			// "Sub(,d)".
			return string.Format(@"Sub(,{0})", sub);
		}

		/// <summary>
		/// 生成上标
		/// </summary>
		/// <param name="sup">上标</param>
		/// <returns>公式</returns>
		/// <remarks>（自注：Sup=Superscript）</remarks>
		public static string Sup(object sup)
		{
			return string.Format(@"Sup(,{0})", sup);
		}	
	}
}
