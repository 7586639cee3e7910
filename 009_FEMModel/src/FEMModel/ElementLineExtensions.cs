/*
 * Finds component-wise extremes of internal force for one case over many elements. It uses only
 * the first and last station force of each element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MatrixT;
using CommonT;

namespace FEMModel {
    public static class ElementLineExtensions {
        #region 物理量
        public static Tuple<SixDouble, SixDouble> IntForceExtremeComponent(this IEnumerable<ElementLine> items, ICase loadCase) {
            var forces = items.Select(item => item.ForceInt.GetEffect(loadCase)).ToArray();
            return forces.Select(force => force.First()).Concat(forces.Select(force => force.Last())).ExtremeComponent();
        }
        #endregion
    }
}
