/*
 * Copies data from FEMModelUI objects into existing FEMModel objects, field by field, and creates
 * nested force objects only when the target lacks them. Converter calls these methods on freshly
 * built targets. The bar and combination overloads rely on nodes, sections and load cases that
 * were converted earlier. Section and load case names come from static counters shared by every
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GUITAdapter;

namespace FEMModelAdapter
{
    public static class Adapter
    {
        /// <summary>
        /// This counter is never reset here. The first section adapted is named Sect1 and the next
        /// Sect2, even when the same UI section is adapted twice.
        /// </summary>
        private static int indexSection = 0;
        private static int indexLoadCase = 0;

        public static void Adapt(this FEMModelUI.Section sectUI, FEMModel.SectionLine sect)
        {
            sect.Id = sectUI.Id;
            sect.Name = string.Format("Sect{0}", ++indexSection);
            sect.Area = sectUI.Area;
            // Axis names differ between the two models: UI Iy goes to Iyy, UI Ix goes to Izz, and
            // UI Asx goes to Asz.
            sect.Iyy = sectUI.Iy;
            sect.Izz = sectUI.Ix;
            sect.Jxx = sectUI.J;
            sect.Asy = sectUI.Asy;
            sect.Asz = sectUI.Asx;
            sect.VertexArray = sectUI.VertexList.ToPointArray();
        }

        public static void Adapt(this FEMModelUI.Joint jointUI, FEMModel.Node node)
        {
            node.Id = jointUI.Id;
            node.Name = jointUI.Name;
            GUITAdapter.Adapter.Adapt(jointUI.Position, ref node.Position);
        }

        public static void Adapt(this FEMModelUI.LoadCase loadCaseUI, FEMModel.LoadCase loadCase)
        {
            loadCase.Id = loadCaseUI.Id;
            loadCase.Name = (++indexLoadCase).ToString();
        }

        public static void Adapt(this FEMModelUI.ForceConcLine forceUI, FEMModel.ForceConcLine force)
        {
            force.Position = forceUI.Position;
            // An existing SixDouble is reused and overwritten, and a new one is created only when
            // the target has none.
            if (force.Force == null)
                force.Force = new MatrixT.SixDouble();
            GUITAdapter.Adapter.Adapt(forceUI.Force, force.Force);
        }

        public static void Adapt(this FEMModelUI.ForceConcLine forceUI, FEMModel.ForceConcLine force, double scalePosition)
        {
            forceUI.Adapt(force);
            // Scaling happens after the plain copy, so a position of 2 with scale 0.25 ends as
            // 0.5.
            force.Position *= scalePosition;
        }

        public static void Adapt(this FEMModelUI.ForceDistrLine forceUI, FEMModel.ForceDistrLine force)
        {
            if (force.Start == null)
                force.Start = new FEMModel.ForceConcLine();
            forceUI.Start.Adapt(force.Start);

            if (force.End == null)
                force.End = new FEMModel.ForceConcLine();
            forceUI.End.Adapt(force.End);
        }

        public static void Adapt(this FEMModelUI.ForceDistrLine forceUI, FEMModel.ForceDistrLine force, double scalePosition)
        {
            if (force.Start == null)
                force.Start = new FEMModel.ForceConcLine();
            forceUI.Start.Adapt(force.Start, scalePosition);

            if (force.End == null)
                force.End = new FEMModel.ForceConcLine();
            forceUI.End.Adapt(force.End, scalePosition);
        }

        public static void Adapt(this FEMModelUI.Bar barUI, FEMModel.Beam beam, Dictionary<Guid, FEMModel.Node> jointDict, Dictionary<Guid, FEMModel.SectionLine> sectDict)
        {
            beam.Id = barUI.Id;
            beam.Name = barUI.Name;
            beam.Number = barUI.Number;
            beam.Start = jointDict[barUI.Start.Id];
            beam.End = jointDict[barUI.End.Id];
            beam.Normal = barUI.Normal.ToVector3D();
            if (barUI.Type == FEMModelUI.BarType.Link)
                beam.SetLinkJoint();

            // The section is cleared first so a reused beam keeps no old section. A section Id
            // missing from sectDict leaves it null silently, while a missing joint above makes the
            // dictionary indexer throw.
            beam.Section = null;
            var sectionUI = barUI.Section;
            if (sectionUI != null)
            {
                var sectId = sectionUI.Id;
                if (sectDict.ContainsKey(sectId))
                    beam.Section = sectDict[sectId];
            }
        }

        public static void Adapt(this FEMModelUI.CaseComb combUI, FEMModel.CaseComb comb,
            IEnumerable<FEMModel.LoadCase> loadCases)
        {
            comb.Id = combUI.Id;
            comb.Name = combUI.Name;
            int index = 0;
            // Pairs the i-th load case with CoefList[i]. ToArray runs the projection immediately,
            // so index restarts at zero on each call. CoefList needs one coefficient per load
            // case, in the same order.
            comb.Items = loadCases.Select(loadCase =>
                new FEMModel.CaseCombItem
                {
                    Case = loadCase, 
                    Coef = combUI.CoefList[index++],
                }).ToArray();
        }
    }
}
