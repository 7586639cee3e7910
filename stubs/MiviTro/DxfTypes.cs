// Stands in for the MiviTro CAD engine: the types the DXF reader and writer (019) use beyond the ones the other
// folders use. A plain stand-in: objects hold what they are given; nothing is computed for display.
using System.Collections.Generic;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Generics
{
    public partial class vdArray<T> : List<T>
    {
        public void RemoveAll()
        {
            Clear();
        }
    }
}

namespace MiviTro.Geometry
{
    public partial class Vector : gPoint
    {
    }

    public partial class gPoints : List<gPoint>
    {
    }

    public partial class Int32Array : List<int>
    {
    }

    public partial class ByteArray : List<byte>
    {
    }

    public static partial class GpcWrapper
    {
    }
}

namespace MiviTro.Serialize
{
    public static partial class Activator
    {
    }
}

namespace MiviTro.Professional.vdCollections
{
    public partial class StringArray : List<string>
    {
    }

    public partial class vdLayouts : vdCollection<vdLayout>
    {
    }

    public partial class vdImages : vdCollection<vdImageDef>
    {
    }

    public partial class vdXProperties : vdCollection<vdXProperty>
    {
    }

    public partial class vdAttribs : vdCollection<MiviTro.Professional.vdFigures.vdAttrib>
    {
    }

    public partial class vdCurves : vdCollection<MiviTro.Professional.vdFigures.vdCurve>
    {
    }

    public partial class vdPolyCurves : vdCollection<vdCurves>
    {
    }

    public partial class vdMultilineStyles : vdCollection<vdMultilineStyle>
    {
    }

    public partial class vdGroups : vdCollection<vdGroup>
    {
    }
}

namespace MiviTro.Professional.vdObjects
{
    public partial class vdXProperty
    {
    }

    public partial class vdFileProperties
    {
    }

    public partial class LoadUnknownObjectsEventArgs : System.EventArgs
    {
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdImageDef : vdPrimary
    {
    }

    public partial class vdGroup : vdPrimary
    {
    }

    public partial class vdMultilineStyle : vdPrimary
    {
    }

    public partial class vdMultilineStyleElement
    {
    }
}

namespace MiviTro.Professional.vdFigures
{
    public partial class vdCurve : vdFigure
    {
    }

    public partial class vdPolyhatch : vdFigure
    {
    }

    public partial class vdMultiline : vdFigure
    {
    }

    public partial class vdImage
    {
    }

    public partial class vdLeader : vdFigure
    {
    }

    public partial class vdInsert : vdFigure
    {
    }

    public partial class vdMText : vdFigure
    {
    }

    public partial class vdAttribDef : vdText
    {
    }

    public partial class vdAttrib : vdText
    {
    }

    public partial class vdPoint : vdFigure
    {
    }

    public partial class vd3DFace : vdFigure
    {
    }

    public partial class vdPolyface : vdFigure
    {
    }

    public partial class vdViewport : vdFigure
    {
    }

    public partial class vdRect : vdCurve
    {
    }

    public partial class vdInfinityLine : vdFigure
    {
    }

    public partial class MultiLineJoint
    {
    }

    public partial class MultiLineJoints : List<MultiLineJoint>
    {
    }
}
