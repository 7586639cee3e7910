// The structural model of a parametric drawing (see StructureEntries.cs): what the culvert adapter reads.
using GUIT;

namespace UIData
{
    public partial class ComplexPrimitive
    {
        /// <summary>
        /// These structural collections are neither written by GetObjectData nor read by the
        /// serialization constructor. After deserialization, each one starts as the empty
        /// collection created by its initializer.
        /// </summary>
        public BusinessCollection<JointEntry> Joins2 { get; set; } = new BusinessCollection<JointEntry>();

        public BusinessCollection<SectionEntry<string>> SectionExpressions { get; set; } = new BusinessCollection<SectionEntry<string>>();

        public BusinessCollection<Support> SupportExpressions { get; set; } = new BusinessCollection<Support>();

        public BusinessCollection<Bar> Bars2 { get; set; } = new BusinessCollection<Bar>();

        public BusinessCollection<GBModelLoad.LoadCase> LoadCases { get; set; } = new BusinessCollection<GBModelLoad.LoadCase>();

        public BusinessCollection<GBModelLoad.CaseComb> CaseCombs2 { get; set; } = new BusinessCollection<GBModelLoad.CaseComb>();

        public BusinessCollection<JointLoad> JoinLoadExpressions2 { get; set; } = new BusinessCollection<JointLoad>();

        public BusinessCollection<BarLoad> BarLoads2 { get; set; } = new BusinessCollection<BarLoad>();
    }
}
