/*
 * Rewrites the user-entered expression text held in primitives, in place, before decoding. Numeric
 * expressions are normalised so that they match the Python variable names the decoder writes:
 * parentheses become ASCII, everything is lowercased, and .x/.y become _x/_y. Text expressions are
 * turned into Python string-concatenation expressions, with $-markers becoming calls such as
 * str(...) or str0(...). The IPrimitive dispatcher routes each primitive to its type-specific
 * overload, and ComplexPrimitive recurses through its figures, so nested primitives are converted
 * depth-first. Content is overwritten each time: running the text conversion twice on abc gives
 * 'abc' and then ''abc''.
 */
using System;
using DAL;
using CommonT;
using UIData;

namespace Analysis
{
    public static class ParameterConvert
    {
        #region 参数转换
        /// <summary>
        /// (图元解码时) 参数转换(图元类)
        /// </summary>
        /// <param name="model"></param>
        public static void ParameterConvertAll(this ComplexPrimitive model)
        {
            // Converts the complex primitive's own expression and point lists. Figures hand each
            // contained primitive to the IPrimitive dispatcher, which is how nested primitives are
            // reached.
            foreach (ExpressionEntry<double> item in model.DoubleExpressions)
            {
                item.ParameterConvertSome();
            }

            foreach (ExpressionEntry<string> item in model.StringExpressions)
            {
                item.ParameterConvertSome();
            }

            foreach (PointEntry item in model.Points)
            {
                item.ParameterConvertSome();
            }

            foreach (Figure item in model.Figures)
            {
                item.Primitive.ParameterConvertSome();
            }

        }

        public static void ParameterConvertSome(this IPrimitive primitive)
        {
            // Type tests run in order and the first match wins, so a listed type that derives from
            // another listed type must be tested before it. ScriptPrimitive is accepted and left
            // unchanged, and any other implementation throws InvalidCastException.
            if (primitive is Line)
            {
                ((Line)primitive).ParameterConvertSome();
            }
            else if (primitive is Polyline)
            {
                ((Polyline)primitive).ParameterConvertSome();
            }
            else if (primitive is Arc)
            {
                ((Arc)primitive).ParameterConvertSome();
            }
            else if (primitive is Circle)
            {
                ((Circle)primitive).ParameterConvertSome();
            }
            else if (primitive is Ellipse)
            {
                ((Ellipse)primitive).ParameterConvertSome();
            }
            else if (primitive is Text)
            {
                ((Text)primitive).ParameterConvertSome();
            }
            else if (primitive is Dimension)
            {
                ((Dimension)primitive).ParameterConvertSome();
            }
            else if (primitive is ComplexPrimitive)
            {
                ((ComplexPrimitive)primitive).ParameterConvertSome();
            }
            else if (primitive is RectArray)
            {
                ((RectArray)primitive).ParameterConvertSome();
            }
            else if (primitive is PolarArray)
            {
                ((PolarArray)primitive).ParameterConvertSome();
            }
            else if (primitive is ScriptPrimitive)
            {

            }
            else
            {
                throw new InvalidCastException();
            }
        }

        /// <summary>
        /// (解码器执行时) 参数转换(字符串类型的常规转化)
        /// </summary>
        /// <param name="expression"></param>
        public static void ParameterConvertDouble(this Expression<string> expression)
        {
            // Although it takes a string expression, this applies the numeric normalisation, not
            // the $-template conversion. ParameterConvertSome(Parameter) uses it for Double-class
            // parameters.
            expression.Content = ParameterConvertSome(expression.Content);
        }

        /// <summary>
        /// (GUI设置时) 参数转换（字符串类型的转换）
        /// </summary>
        /// <param name="expression"></param>
        public static void ParameterConvertSome(this Expression<string> expression)
        {
            // Turns display text with $-markers into a Python expression that concatenates literal
            // parts with formatted values. Example: Len=$(L)mm becomes 'Len='+str(L)+'mm', and
            // $1(D) on its own becomes str1(d).
            string expressionContent = expression.Content;

            // Null or empty text becomes the empty Python literal ''.
            if (string.IsNullOrEmpty(expressionContent))
            {
                expressionContent = "'" + expressionContent + "'";
                expression.Content = expressionContent;
                return;
            }

            int count = 0;
            int i;
            for (i = 0; i < expressionContent.Length; i++)
            {
                if (expressionContent[i] == '$')
                {
                    count++;
                }
            }

            // Text without any $ is only wrapped in quotes, so abc becomes 'abc'.
            if (!expressionContent.Contains("$"))
            {
                expressionContent = "'" + expressionContent + "'";
                expression.Content = expressionContent;
                return;
            }
            else if(count == 0)
            {
                expressionContent = "'" + expressionContent + "'";
                expression.Content = expressionContent;
                return;
            }
            else
            {
                // Splitting on both parenthesis characters leaves each marker, with any text
                // before it, in one piece and its argument in the next. Piece j-1 therefore
                // decides how piece j is handled. Example: Len=$(L)mm splits into Len=$, L and mm.
                string[] arrayContent = expressionContent.Split(new char[] { '(', ')' });

                for (int j = 0; j < arrayContent.Length; j++)
                {
                    if (j - 1 >= 0)
                    {
                        // The marker stands alone in its piece. This happens at the start of the
                        // text or right after a closing parenthesis, as in a)$2(W), which splits
                        // into a, $2, W and an empty piece.
                        if (arrayContent[j - 1] == "$" || arrayContent[j - 1] == "$0" || arrayContent[j - 1] == "$1" || arrayContent[j - 1] == "$2" || arrayContent[j - 1] == "$3" || arrayContent[j - 1] == "$03")
                        {
                            string content = arrayContent[j];
                            // The argument is lowercased to match variable names. String.Replace
                            // changes every occurrence, so in $(L) Length the word Length also
                            // becomes length.
                            string result = content.ToLower();
                            if (content.Length > 0)
                                expressionContent = expressionContent.Replace(content, result);

                            // Each marker maps to the helper with the same suffix: $ to str, $0 to
                            // str0, and so on up to $03 to str03.
                            string methodType = "str";
                            if (arrayContent[j - 1] == "$0")
                                methodType = "str0";
                            else if (arrayContent[j - 1] == "$1")
                                methodType = "str1";
                            else if (arrayContent[j - 1] == "$2")
                                methodType = "str2";
                            else if (arrayContent[j - 1] == "$3")
                                methodType = "str3";
                            else if (arrayContent[j - 1] == "$03")
                                methodType = "str03";

                            string oldType = arrayContent[j - 1] + '(' + result + ')';                          
                            // The '+ ... +' wrapping closes the current literal, appends the call
                            // and reopens the literal. Once the whole text is quoted at the end,
                            // literal parts stay inside quotes and calls stay outside.
                            string replaceDollarContent = "'+" + methodType + '(' + result + ")+'";

                            expressionContent = expressionContent.Replace(oldType, replaceDollarContent);
                        }
                        else if(arrayContent[j - 1].Length >1)
                        {
                            string newTemp = "";
                            string oldTemp = arrayContent[j - 1] + '(' + arrayContent[j] + ')';
                            string replaceDollar = "";

                            // The bare $ suffix is tested first. Unlike the standalone case, the
                            // argument keeps its case here.
                            if (arrayContent[j - 1].LastIndexOf("$") == arrayContent[j - 1].Length - 1)
                            {
                                newTemp = arrayContent[j - 1].Remove(arrayContent[j - 1].Length - 1);
                                // For Len=$(L), newTemp is Len= and oldTemp is Len=$(L), so the
                                // replacement is '+'Len='+str(L)+'.
                                replaceDollar = "'+'" + newTemp + "'+";
                                replaceDollar = replaceDollar + "str(" + arrayContent[j] + ")+'";

                                expressionContent = expressionContent.Replace(oldTemp, replaceDollar);
                            }
                            else if (arrayContent[j - 1].Length > 2 && arrayContent[j - 1].LastIndexOf("$0") == arrayContent[j - 1].Length - 2)
                            {
                                newTemp = arrayContent[j - 1].Remove(arrayContent[j - 1].Length - 2);
                                replaceDollar = "'+'" + newTemp + "'+";
                                replaceDollar = replaceDollar + "str0(" + arrayContent[j] + ")+'";

                                expressionContent = expressionContent.Replace(oldTemp, replaceDollar);
                            }
                            else if (arrayContent[j - 1].Length > 2 && arrayContent[j - 1].LastIndexOf("$1") == arrayContent[j - 1].Length - 2)
                            {
                                newTemp = arrayContent[j - 1].Remove(arrayContent[j - 1].Length - 2);
                                replaceDollar = "'+'" + newTemp + "'+";
                                replaceDollar = replaceDollar + "str1(" + arrayContent[j] + ")+'";

                                expressionContent = expressionContent.Replace(oldTemp, replaceDollar);
                            }
                            else if (arrayContent[j - 1].Length > 2 && arrayContent[j - 1].LastIndexOf("$2") == arrayContent[j - 1].Length - 2)
                            {
                                newTemp = arrayContent[j - 1].Remove(arrayContent[j - 1].Length - 2);
                                replaceDollar = "'+'" + newTemp + "'+";
                                replaceDollar = replaceDollar + "str2(" + arrayContent[j] + ")+'";

                                expressionContent = expressionContent.Replace(oldTemp, replaceDollar);
                            }
                            else if (arrayContent[j - 1].Length > 2 && arrayContent[j - 1].LastIndexOf("$3") == arrayContent[j - 1].Length - 2)
                            {
                                newTemp = arrayContent[j - 1].Remove(arrayContent[j - 1].Length - 2);
                                replaceDollar = "'+'" + newTemp + "'+";
                                replaceDollar = replaceDollar + "str3(" + arrayContent[j] + ")+'";

                                expressionContent = expressionContent.Replace(oldTemp, replaceDollar);
                            }
                            else if (arrayContent[j - 1].Length > 3 && arrayContent[j - 1].LastIndexOf("$03") == arrayContent[j - 1].Length - 3)
                            {
                                newTemp = arrayContent[j - 1].Remove(arrayContent[j - 1].Length - 3);
                                replaceDollar = "'+'" + newTemp + "'+";
                                replaceDollar = replaceDollar + "str03(" + arrayContent[j] + ")+'";

                                expressionContent = expressionContent.Replace(oldTemp, replaceDollar);
                            }

                        }
                    }
                }
            }

            // Wrapping in quotes and then removing the empty joins ''+ and +'' drops the empty
            // literals left where a marker began or ended the text. Example: ''+str(l)+'' becomes
            // str(l).
            expressionContent = "'" + expressionContent + "'";
            expressionContent = expressionContent.Replace("''+", "");
            expressionContent = expressionContent.Replace("+''", "");
            expression.Content = expressionContent;

        }

        /// <summary>
        /// 参数转换（数据类型的通常转换）
        /// </summary>
        /// <param name="expression"></param>
        public static void ParameterConvertSome(this Expression<double> expression)
        {
            // Numeric expressions are only normalised, never quoted.
            expression.Content = ParameterConvertSome(expression.Content);
        }

        /// <summary>
        ///  参数转换(括号、大小写以及 ".x" ".y" 的转换)
        /// </summary>
        /// <param name="expression"></param>
        public static string ParameterConvertSome(this string expression)
        {
            //中文括号全部转化成英文括号
            expression = expression.Replace("（", "(");
            expression = expression.Replace("）", ")");

            //所有的字母设置为小写
            expression = expression.ToLower();

            //".x"和".y"转成"_x"和"_y"
            if (expression.Contains(".x") || expression.Contains(".y"))
            {
                // Lowercasing first means .X and .Y are caught too. The result is the
                // name_x/name_y form that SetVariablePoint writes: P1.X+（2） becomes p1_x+(2).
                // Every .x is replaced, not only a point suffix, so .xyz becomes _xyz.
                expression = expression.Replace(".x", "_x");
                expression = expression.Replace(".y", "_y");
            }

            return expression;
        }
        #endregion

        #region Convert
        #region Primitive

        /// <summary>
        /// 图元参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertPrimitive(this IPrimitive item)
        {
            // Every primitive's View expression is normalised.
            item.View.ParameterConvertSome();
        }

        /// <summary>
        /// 原语参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertBase(this PrimitiveBase item)
        {
            ((IPrimitive)item).ParameterConvertPrimitive();
            // Adds the line-type scale to the View conversion. Line needs nothing more, while the
            // other drawn primitives add their own fields after this call.
            item.LineTypeScale.ParameterConvertSome();
        }

        public static void ParameterConvertSome(this Point item)
        {
            // A point is two numeric expressions, and both coordinates are converted.
            item.X.ParameterConvertSome();
            item.Y.ParameterConvertSome();
        }

        /// <summary>
        /// 直线参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this Line item)
        {
            item.ParameterConvertBase();
        }

        /// <summary>
        /// 多段线参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this Polyline item)
        {
            item.ParameterConvertBase();

            foreach (Vertex vertex in item.Vertexes)
            {
                vertex.Bulge.ParameterConvertSome();
            }

            item.PenWidth.ParameterConvertSome();
        }

        /// <summary>
        /// 圆弧参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this Arc item)
        {
            item.ParameterConvertBase();

            item.Radius.ParameterConvertSome();
            item.StartAngle.ParameterConvertSome();
            item.EndAngle.ParameterConvertSome();
        }

        /// <summary>
        /// 圆参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this Circle item)
        {
            item.ParameterConvertBase();

            item.Radius.ParameterConvertSome();
        }

        /// <summary>
        /// 椭圆参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this Ellipse item)
        {
            item.ParameterConvertBase();

            item.StartAngle.ParameterConvertSome();
            item.EndAngle.ParameterConvertSome();
            item.MajorAngle.ParameterConvertSome();
            item.MajorLength.ParameterConvertSome();
            item.MijorLength.ParameterConvertSome();
        }

        /// <summary>
        /// 文本参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this Text item)
        {
            item.ParameterConvertBase();

            item.Content.ParameterConvertSome();
            item.Height.ParameterConvertSome();
            item.WidthFactor.ParameterConvertSome();
            item.Rotation.ParameterConvertSome();
        }

        /// <summary>
        /// 标注参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this Dimension item)
        {
            item.ParameterConvertBase();

            item.Rotation.ParameterConvertSome();
            item.DimText.ParameterConvertSome();
        }

        /// <summary>
        /// 参数类参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this Parameter item)
        {
            // Double-class parameters get numeric normalisation, and every other class is treated
            // as $-template text. The cast in the else branch makes overload resolution pick the
            // Expression<string> overload instead of calling this method again.
            ParameterType parameterType = item.Class();

            if (parameterType == ParameterType.Double)
            {
                item.ParameterConvertDouble();
            }
            else
            {
                ((Expression<string>)item).ParameterConvertSome();
            }

        }

        /// <summary>
        /// 复合图元参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this ComplexPrimitive item)
        {
            // View, filtered view, insertion point, insert scale and parameters are converted
            // first. ParameterConvertAll then handles the expression lists and nested figures.
            item.ParameterConvertPrimitive();
            item.ViewFiltered.ParameterConvertSome();
            item.InsertingPoint.ParameterConvertSome();
            item.ScaleInsert.ParameterConvertSome();

            foreach (Parameter parameter in item.Parameters)
            {
                parameter.ParameterConvertSome();
            }

            // ParameterConvertAll recurses into figures, so nested complex primitives and arrays
            // are converted before this call returns.
            item.ParameterConvertAll();
        }

        /// <summary>
        /// 矩形阵列参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this RectArray item)
        {
            item.ParameterConvertPrimitive();
            item.ArrayAngle.ParameterConvertSome();
            item.Column.ParameterConvertSome();
            item.ColumnOffSet.ParameterConvertSome();
            item.Row.ParameterConvertSome();
            item.RowOffSet.ParameterConvertSome();
            item.View.ParameterConvertSome();
            item.RecrtInsertPoint.ParameterConvertSome();
            // The arrayed primitive goes through the IPrimitive dispatcher, so an unsupported type
            // throws InvalidCastException from here.
            item.Primitive.ParameterConvertSome();
        }

        /// <summary>
        /// 环形阵列参数转换
        /// </summary>
        /// <param name="item"></param>
        public static void ParameterConvertSome(this PolarArray item)
        {
            item.ParameterConvertPrimitive();
            item.FillAngle.ParameterConvertSome();
            item.ItemAngle.ParameterConvertSome();
            item.PolarInsertPoint.ParameterConvertSome();
            // As with RectArray, the repeated primitive is dispatched by type and converted along
            // with the array's own settings.
            item.Primitive.ParameterConvertSome();
            item.Total.ParameterConvertSome();
            item.View.ParameterConvertSome();

        }
        #endregion
        #endregion
    }
}
