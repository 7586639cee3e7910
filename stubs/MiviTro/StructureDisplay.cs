// Stands in for the MiviTro CAD engine: the members VDHelper (053) calls to put a structure display into a
// document that the other stand-in files do not hold: a text style added as a primary, a text's extrusion. Each
// holds what it is given; nothing is drawn.
using System.Collections.Generic;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdObjects;

namespace MiviTro.Professional.ActionFilters { internal static class NamespaceMarker { } }

namespace MiviTro.Professional.vdCollections
{
    public partial class vdTextstyles
    {
        /// <summary>Adds a text style handed in as a primary.</summary>
        public bool AddItem(vdPrimary item)
        {
            return base.AddItem((MiviTro.Professional.vdPrimaries.vdTextstyle)item);
        }
    }
}

namespace MiviTro.Professional.vdFigures
{
    public partial class vdText
    {
        public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
    }
}
