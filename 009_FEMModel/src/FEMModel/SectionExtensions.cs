/*
 * Assigns one shared Material instance to every given section, so later edits to it affect them
 * all.
 */
using System.Collections.Generic;
using System.Linq;
using CommonT;

namespace FEMModel {
    public static class SectionLineExtensions {
        #region 赋值
        public static void SetMaterial(this IEnumerable<SectionLine> sections, Material material){
            sections.ForAll(section => section.Material = material);
        }
        #endregion
    }
}
