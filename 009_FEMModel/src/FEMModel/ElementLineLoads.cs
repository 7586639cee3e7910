/*
 * Pairs a line element with a distributed or concentrated load positioned relative to that
 * element.
 */
namespace FEMModel {
    public class ElementLineLoadDistr {
        #region 属性
        public ElementLine Element;
        public ForceDistrLine Load;
        #endregion
    }
    public class ElementLineLoadConc : IBeamElementLoadConc {
        #region 属性
        public ElementLine Element;
        public ForceConcLine Load;
        #endregion
    }
}
