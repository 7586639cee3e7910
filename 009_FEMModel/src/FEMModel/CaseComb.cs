/*
 * A named load combination, identified by Id, whose Items pair cases with factors.
 */
using System;
using System.Collections.Generic;
using CommonT;

namespace FEMModel {
    /// <summary>
    /// 工况的组合
    /// </summary>
    public class CaseComb : ICase {
        public Guid Id;
        public string Name;
        public IEnumerable<CaseCombItem> Items;
    }
}
