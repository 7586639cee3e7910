// Stands in for the MiviTro CAD engine: the types that 013 (the ActiveX object model) names, with their bases;
// their members are in the other ActiveX*.cs files.
using System.Collections.Generic;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Geometry
{
    public partial class gPoints : List<gPoint> { }
    public partial class Int32Array : List<int> { }


    /// <summary>An axis-aligned box between two corners (empty until a point is added).</summary>
    public partial class Box
    {
    }

    public partial class gPoly : gPoints { }
}

namespace MiviTro.Professional.vdObjects
{
    public partial class vdSectionClip : vdPrimary { }
    public partial class vdFilterObject { }
    public partial class vdPrint : vdPrimary { }
    public partial class vdPalette : MiviTro.Professional.vdCollections.vdCollection<vdColor> { }
    public partial class vdFileProperties { }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdImageDef : vdPrimary { }
}

namespace MiviTro.Professional.vdFigures
{
    public partial class vdRect : vdCurve { }
    public partial class vdPolyhatch : vdFigure, IvdHatchFigure { }
    public partial class vdPolyface : vdFigure { }
    public partial class vdPoint : vdFigure { }
    public partial class vdInsert : vdFigure { }
    public partial class vdAttribDef : vdText { }
    public partial class vdAttrib : vdText { }
    public partial class vd3DFace : vdFigure { }
}

namespace MiviTro.Professional.vdCollections
{
    public partial class StringArray : List<string> { }
    public partial class vdXProperties : vdCollection<vdXProperty> { }
    public partial class vdSelection : vdCollection<vdFigure> { }
    public partial class vdSelections : vdCollection<vdSelection> { }
    public partial class vdLayouts : vdCollection<vdLayout> { }
    public partial class vdImages : vdCollection<vdImageDef> { }
    public partial class vdHatchPatterns : vdCollection<vdHatchPattern> { }
    public partial class vdSectionClips : vdCollection<vdSectionClip> { }
}
