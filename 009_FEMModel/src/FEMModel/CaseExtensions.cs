/*
 * Finds a case by Id. Plain load cases are searched first, then combinations, and null is returned
 * when neither matches.
 */
using System;
using System.Linq;

namespace FEMModel {
    public static class CaseExtensions {
        public static ICase GetCase(this Model model, Guid idCase) {
            return model.Cases.FirstOrDefault(item => item.Id == idCase) as ICase
                ?? model.CaseCombs.FirstOrDefault(item => item.Id == idCase);
        }
    }
}
