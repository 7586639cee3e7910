/*
 * Writes a Parameter into the shared Python script builder and reads its results back after
 * execution. Double parameters are written as their raw value and all others as quoted strings. A
 * single-selection parameter runs the script built so far to learn which option was chosen, then
 * writes that option's Paras. The replacement-type parameters write their subparameter lists under
 * suffixed names. GetVariable later reads name and name_1, name_2, ... back; because the
 * single-selection path executes and clears the builder, lines appended earlier are run at that
 * moment.
 */
using System;
using System.Linq;
using System.Text;
using GUIT;
using PythonWrapper;
using DAL;
using UIData;
using CommonT;

namespace Analysis
{
    static class ParameterExtensions
    {
        #region SetVariable

        /// <summary>
        /// 设置变量
        /// </summary>
        /// <param name="module"></param>
        /// <param name="builder"></param>
        /// <param name="name"></param>
        /// <param name="item"></param>
        public static void SetVariable(this PyModule module, StringBuilder builder, string name, Parameter item)
        {
            ParameterType parameterType = item.Class();

            // Numeric parameters go in unquoted; a Value of 12.5 gives name=12.5.
            if (parameterType == ParameterType.Double)
            {
                #region 参数类型 (数字)
                builder.SetVariableByValue(name, item);
                #endregion
            }
            else
            {
                #region 参数类型 (！数字)
                // The string form is written first, so the single-selection path can execute it
                // and read the selected name back.
                builder.SetVariableStringByValue(name, item);
            
                if (parameterType == ParameterType.SingleSelection)
                {
                    #region 参数类型 (单项选择)
                    module.SetVariableSubparameterSingleSelection(builder, name, item);
                    #endregion
                }
                else
                {
                    // These five classes share one layout: name_i from Subparameters, plus the
                    // numbered groups written by the First, Second and Third helpers.
                    if (parameterType == ParameterType.ExtendedSelection
                        || parameterType == ParameterType.SectionSteel
                        || parameterType == ParameterType.RebarLayoutSpacing
                        || parameterType == ParameterType.RebarLayoutCount
                        || parameterType == ParameterType.ParaDatabase)
                    {
                        #region 参数类型 (参数置换)
                        builder.SetVariableSubparameter(name, item);
                        // Order matters here: where two groups write the same name, the assignment
                        // appended later wins when the script runs.
                        builder.FirstSetVariableSubparameter(name, item);
                        builder.SecondSetVariableSubparameter(name, item);
                        builder.ThirdSetVariableSubparameter(name, item);
                        
                        #endregion
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// 设置变量 (单项选择)
        /// </summary>
        /// <param name="module"></param>
        /// <param name="builder"></param>
        /// <param name="name"></param>
        /// <param name="item"></param>
        static void SetVariableSubparameterSingleSelection(this PyModule module, StringBuilder builder, string name, Parameter item)
        {
            // Runs everything accumulated so far, including this parameter's own assignment, then
            // empties the builder so that later lines start from a clean builder.
            module.Execute(builder.ToString());
            builder.Clear();

            string value = module.GetVariable<string>(name);

            // The chosen option is matched by exact Name. When nothing matches, no name_i
            // variables are written.
            Subparameter subparameter = item.Subparameters.FirstOrDefault(subpara => subpara.Name == value);

            if (subparameter != null)
            {
                // Each Para of the chosen option is written under name with the suffix index + 1.
                subparameter.Paras.ForAll((para, index) => builder.SetVariable(string.Format("{0}_{1}", name, index + 1), para));
            }
        }
        /// <summary>
        /// 设置变量 (参数置换)
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="name"></param>
        /// <param name="item"></param>
        static void SetVariableSubparameter(this StringBuilder builder, string name, Parameter item)
        {
            string subName = name;
            string subState = item.ResultState.ToString();
            double result = 0;
            item.Subparameters.ForAll((para,index)=> 
            {    
                #region 执行
                string expression = para.Value;

                // A Value that parses as a double is written raw, and anything else as an escaped
                // quoted literal. For suffix 1: 3 gives name_1=3, HRB400 gives name_1='HRB400',
                // and an empty Value gives name_1=''.
                builder.SetVariable(string.Format("{0}_{1}", name, index + 1), double.TryParse(expression, out result) ? expression : string.Format("'{0}'", ExpressionExtensions.EscapePythonString(expression)));

                #endregion
            });
        }
        static void FirstSetVariableSubparameter(this StringBuilder builder, string name, Parameter item)
        {
            string subName = name;
            string subState = item.ResultState.ToString();
            double result = 0;
            item.SubparametersOne.ForAll((para, index) =>
            {
                #region 执行
                string expression = para.Value;
                // SubparametersOne is written under name_16_i here, and again under name_22_i
                // below, with the same values.
                builder.SetVariable(string.Format("{0}_{1}_{2}", name, 16, index + 1), double.TryParse(expression, out result) ? expression : string.Format("'{0}'", ExpressionExtensions.EscapePythonString(expression)));

                #endregion
            });
            item.SubparametersOne.ForAll((para, index) =>
            {
                #region 执行
                string expression = para.Value;
                builder.SetVariable(string.Format("{0}_{1}_{2}", name, 22, index + 1), double.TryParse(expression, out result) ? expression : string.Format("'{0}'", ExpressionExtensions.EscapePythonString(expression)));

                #endregion
            });
        }

        static void SecondSetVariableSubparameter(this StringBuilder builder, string name, Parameter item)
        {
            string subName = name;
            string subState = item.ResultState.ToString();
            double result = 0;
            item.SubparametersTwo.ForAll((para, index) =>
            {
                #region 执行
                string expression = para.Value;

                // SubparametersTwo goes to name_14_i and SubparametersThree to name_16_i. When the
                // script runs, these overwrite any same-index name_16_i values from
                // SubparametersOne.
                builder.SetVariable(string.Format("{0}_{1}_{2}", name, 14, index + 1), double.TryParse(expression, out result) ? expression : string.Format("'{0}'", ExpressionExtensions.EscapePythonString(expression)));

                #endregion
            });
            item.SubparametersThree.ForAll((para, index) =>
            {
                #region 执行
                string expression = para.Value;

                builder.SetVariable(string.Format("{0}_{1}_{2}", name, 16, index + 1), double.TryParse(expression, out result) ? expression : string.Format("'{0}'", ExpressionExtensions.EscapePythonString(expression)));

                #endregion
            });
        }

        static void ThirdSetVariableSubparameter(this StringBuilder builder, string name, Parameter item)
        {
            string subName = name;
            string subState = item.ResultState.ToString();
            double result = 0;
            item.SubparametersFour.ForAll((para, index) =>
            {
                #region 执行
                string expression = para.Value;               

                // SubparametersFour, Five and Six go to name_14_i, name_16_i and name_18_i. As the
                // last group written, they fix the final values of those names for the indices
                // they cover.
                builder.SetVariable(string.Format("{0}_{1}_{2}", name, 14, index + 1), double.TryParse(expression, out result) ? expression : string.Format("'{0}'", ExpressionExtensions.EscapePythonString(expression)));

                #endregion
            });
            item.SubparametersFive.ForAll((para, index) =>
            {
                #region 执行
                string expression = para.Value;                

                builder.SetVariable(string.Format("{0}_{1}_{2}", name, 16, index + 1), double.TryParse(expression, out result) ? expression : string.Format("'{0}'", ExpressionExtensions.EscapePythonString(expression)));

                #endregion
            });
            item.SubparametersSix.ForAll((para, index) =>
            {
                #region 执行
                string expression = para.Value;                

                builder.SetVariable(string.Format("{0}_{1}_{2}", name, 18, index + 1), double.TryParse(expression, out result) ? expression : string.Format("'{0}'", ExpressionExtensions.EscapePythonString(expression)));

                #endregion
            });
        }
        #endregion

        #region GetVariable
        /// <summary>
        /// 获取变量
        /// </summary>
        /// <param name="module"></param>
        /// <param name="item"></param>
        public static void GetVariable(this PyModule module, Parameter item)
        {
            // 执行后获取计算结果
            string name = item.Name;

            #region 过程
            // Only Value and the Subparameters list are read back; the numbered groups written by
            // the First, Second and Third helpers are not.
            item.Value = module.GetVariableToString(name);

            // Subparameter i is read from name_i, the same suffix SetVariableSubparameter used.
            item.Subparameters.ForAll((para, index) => para.Value = module.GetVariableToString(string.Format("{0}_{1}", name, index + 1)));
            #endregion
        }
        #endregion
    }
}
