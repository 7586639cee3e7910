/*
 * Carries the state shared while UIData objects are converted into a vdDocument. This covers the
 * target document, scale factors, and lookup tables for layers, text styles, dimension styles,
 * line types and transformations. It also holds the host primitive and its current view group. The
 * text and point conversions read its scale fields.
 */
using System.Collections.Generic;
using MiviTro.Professional.vdPrimaries;

namespace Renderer
{
    public class ToVDAssist
    {
        public MiviTro.Professional.vdObjects.vdDocument Doc { get; set; }
        /// <summary>
        /// The scale fields are doubles that start at zero. PointExtensions.Scale divides by
        /// scaleGenral, so scaleGenral needs a non-zero value before points are auto-scaled.
        /// </summary>
        public double scalePoint;
        public double scaleHeight;
        public double scalePenWidth;
        public UIData.ComplexPrimitive Host;
        public int Group;
        public Dictionary<string, vdLayer> LayerDict { get; set; }
        public Dictionary<string, vdTextstyle> TextStyleDict { get; set; }
        public Dictionary<string, vdDimstyle> DimStyleDict { get; set; }
        public Dictionary<string, vdLineType> LineTypeDict { get; set; }
        public Dictionary<UIData.ComplexPrimitive, Transformation> TransformationDict { get; set; }
        public double scaleGenral;
        public double sModel;
        public double sPaper;
        public ToVDAssist()
        {
            LayerDict = new Dictionary<string, vdLayer>();
            TextStyleDict = new Dictionary<string, vdTextstyle>();
            DimStyleDict = new Dictionary<string, vdDimstyle>();
            LineTypeDict = new Dictionary<string, vdLineType>();
            TransformationDict = new Dictionary<UIData.ComplexPrimitive, Transformation>();
        }
        /// <summary>
        /// Requires Host to be set and Group to be a valid index or key into Host.ViewGroups.
        /// </summary>
        public IEnumerable<int> ViewGroup()
        {
            return Host.ViewGroups[Group];
        }
    }
}
