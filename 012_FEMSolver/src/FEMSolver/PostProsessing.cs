/*
 * Reads the solver's text result files back into the model: ExportDisplacement fills each node's
 * per-case displacements, and ExportIntForce fills each element's per-case internal forces and
 * each support's reactions. Each decoder builds one regular expression from literal header tokens
 * and from numeric groups whose repeat counts come from the model's own node, element, support and
 * case counts. The file must therefore list exactly those entities, in model order. Every number
 * lands in the single named group "component", whose Captures are consumed in sequence with a
 * running index while the model collections are walked in the same order.
 */
namespace FEMSolver
{
    using CommonT;
    using FEMModel;
    using MatrixT;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Media.Media3D;

    internal static class PostProsessing
    {
        #region Methods (7) 

        // Public Methods (2) 

        public static bool ExportDisplacement(this Model model, string path)
        {
            // A missing file gives false without touching the model; otherwise the decoder's match
            // result is returned.
            if (File.Exists(path))
            {
                return model.DecodeNode(ReadFile(path));
            }
            return false;
        }

        public static bool ExportIntForce(this Model model, string path)
        {
            // Internal forces and support reactions come from the same file. Because of &&,
            // reactions are decoded only when the beam block matched, so element forces may
            // already be assigned even when false is returned.
            if (File.Exists(path))
            {
                string contents = ReadFile(path);
                return model.DecodeBeam(contents) && model.DecodeSupport(contents);
            }

            return false;
        }

        // Private Methods (5) 

        private static bool DecodeBeam(this Model model, string contents)
        {
            // Header tokens are regex fragments joined by whitespace, so the title and column
            // names must appear in this order with any whitespace between them.
            string header1 = JoinItem("2.", "梁单元内力");
            string header2 = JoinItem(
                "序号", "荷载", "截面", "轴力N1", "剪力Q2", "剪力Q3", "扭矩T1", "弯矩M2", "弯矩M3");
            // One section row: a section number followed by six numbers in the N1, Q2, Q3, T1, M2,
            // M3 column order.
            string items1 = JoinItem(
                "(?<section>" + Pattern.Integer + ")", _sixCompo);
            // One load case: a case number followed by exactly five section rows.
            string items2 = JoinItem(
                "(?<case>" + Pattern.Integer + ")", "(" + items1 + _separator + "){5}");
            // Repeated once per model load case; the count is written into the pattern as a
            // quantifier such as {3}.
            string items3 = string.Format(
                "({0}{1}){2}", items2, _separator, "{" + model.Cases.Count() + "}");
            // An element block starts with its number and a literal ']'.
            string items4 = JoinItem("(?<beamItem>" + Pattern.Integer + ")]", items3);
            var eles = model.Elements;
            // Each element block is preceded by a repeat of the column header row, and the whole
            // unit repeats once per model element. Example: 2 elements and 2 cases require 2 × 2 ×
            // 5 × 6 = 120 numbers.
            string items5 = string.Format(
                "({0}{1}){2}", JoinItem(header2, items4), _separator, "{" + eles.Count() + "}");
            Match match = Regex.Match(contents, JoinItem(header1, items5));
            bool success = match.Success;
            if (success)
            {
                // Captures of a group inside nested quantifiers are kept in match order: element
                // by element, case by case, section by section, six values each.
                var captures = match.Groups["component"].Captures;
                int index = 0;
                // The walk must follow the file's element and case order, because index is shared
                // by every iteration and advances by six for each stop read.
                eles.ForAll(element =>
                {
                    element.ForceInt = new Effect<ForceIntLine>
                    {
                        Cases = (from loadCase in model.Cases
                                 select new EffectOfCase<ForceIntLine>
                                 {
                                     Case = loadCase,
                                     Effect = new ForceIntLine(
                                         Enumerable.Range(0, ElementLine.CountStop)
                                         .Select(stop =>
                                         {
                                             // Invariant culture keeps '.' as the decimal
                                             // separator, so parsing does not depend on the user's
                                             // locale.
                                             double n1 = double.Parse(captures[index++].Value, CultureInfo.InvariantCulture);
                                             double q2 = double.Parse(captures[index++].Value, CultureInfo.InvariantCulture);
                                             double q3 = double.Parse(captures[index++].Value, CultureInfo.InvariantCulture);
                                             double t1 = double.Parse(captures[index++].Value, CultureInfo.InvariantCulture);
                                             double m2 = double.Parse(captures[index++].Value, CultureInfo.InvariantCulture);
                                             double m3 = double.Parse(captures[index++].Value, CultureInfo.InvariantCulture);
                                             return new SixDouble(
                                                 n1, q2, q3, t1, m2, m3);
                                         }))
                                 }).ToList()
                    };
                });
            }
            return success;
        }

        private static bool DecodeNode(this Model model, string contents)
        {
            // The header is the section number, the title and eight column names, matched in this
            // order.
            string header1 = JoinItem("1.", "结构结点位移",
                                      "结点号", "工况", "X平动位移", "Y平动位移", "Z平动位移",
                                      "X旋转位移", "Y旋转位移", "Z旋转位移");
            string items1 = JoinItem(
                "(?<case>" + Pattern.Integer + ")", _sixCompo);
            // After the node number come one block per model case: a case number and then six
            // values, three translations and three rotations.
            string items2 = string.Format(
                "({0}{1}){2}", _separator, items1, "{" + model.Cases.Count(x => true) + "}");
            // The node number is followed by a literal ')'. Example: 3 nodes and 2 cases give 3 ×
            // 2 × 6 = 36 captures, and node 2, case 1 reads indices 12 to 17.
            string items3 = "(?<node>" + Pattern.Integer + @")\)" + items2;
            string items4 = string.Format(
                "({0}{1}){2}", _separator, items3, "{" + model.Nodes.Count() + "}");
            Match match = Regex.Match(contents, JoinItem(header1, items4));
            bool success = match.Success;
            if (success)
            {
                var captures = match.Groups["component"].Captures;
                int index = 0;
                model.Nodes.ForAll(node =>
                {
                    // ToList evaluates each node's cases at once, so index advances in file order;
                    // within a case the first three values become Axial and the next three Rotary.
                    node.Displacement = new Effect<SixDoubleEffect>
                    {
                        Cases = model.Cases.Select(loadCase => new EffectOfCase<SixDoubleEffect>
                        {
                            Case = loadCase,
                            Effect = new SixDoubleEffect
                            {
                                Axial = new Vector3D(
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture),
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture),
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture)),
                                Rotary = new Vector3D(
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture),
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture),
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture))
                            }
                        }).ToList()
                    };
                });
            }
            return success;
        }

        private static bool DecodeSupport(this Model model, string contents)
        {
            // The trailing "-+" token matches a run of hyphens, a divider line after the column
            // names.
            string header1 = JoinItem("4.", "支座的反力",
                                      "结点号", "工况", "力X", "力Y", "力Z",
                                      "矩x", "矩y", "矩z", "-+");
            string items1 = JoinItem("(?<case>" + Pattern.Integer + ")", _sixCompo);
            string items2 = string.Format(
                "({0}{1}){2}", _separator, items1, "{" + model.Cases.Count(x => true) + "}");
            // Unlike the node block, the support number is not followed by ')'.
            string items3 = "(?<support>" + Pattern.Integer + ")" + items2;
            var supports = model.Supports;
            string items4 = string.Format(
                "({0}{1}){2}", _separator, items3, "{" + supports.Count() + "}");
            // With 4 supports and 1 case the pattern needs 4 × 1 × 6 = 24 numbers; supports are
            // filled in model.Supports order, so the file must list them in that order too.
            Match match = Regex.Match(contents, JoinItem(header1, items4));
            bool success = match.Success;
            if (success)
            {
                var captures = match.Groups["component"].Captures;
                int index = 0;
                supports.ForAll(support =>
                {
                    support.Reaction = new Effect<SixDoubleEffect>
                    {
                        Cases = model.Cases.Select(loadCase => new EffectOfCase<SixDoubleEffect>
                        {
                            Case = loadCase,
                            Effect = new SixDoubleEffect
                            {
                                Axial = new Vector3D(
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture),
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture),
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture)),
                                Rotary = new Vector3D(
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture),
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture),
                                    double.Parse(captures[index++].Value, CultureInfo.InvariantCulture))
                            }
                        }).ToList()
                    };
                });
            }
            return success;
        }

        /// <summary>
        /// Joins regex fragments with \s+, so any run of whitespace, line breaks included,
        /// separates tokens.
        /// </summary>
        private static string JoinItem(params object[] items)
        {
            return string.Join(_separator, items);
        }

        private static string ReadFile(string path)
        {
            // Uses the solver's shared code page so the non-ASCII header text in the file compares
            // equal to the pattern.
            return File.ReadAllText(path, Solver.Encoding);
        }
        #endregion Methods 

        #region Fields (2) 

        private static readonly string _separator;

        /// <summary>
        /// Pattern for six captured numbers, built in the static constructor.
        /// </summary>
        private static readonly string _sixCompo;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// _separator must be assigned first, because _sixCompo embeds it.
        /// </summary>
        static PostProsessing()
        {
            _separator = @"\s+";

            // Each value is followed by its own \s+. Where a caller adds another \s+ right after
            // this block, at least two whitespace characters are needed there, such as a CRLF line
            // break.
            _sixCompo = string.Format("((?<component>{0}){1}){{6}}", Pattern.Scientific, _separator);
        }

        #endregion Constructors 
    }
}
