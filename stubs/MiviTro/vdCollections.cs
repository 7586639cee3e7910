// Stands in for the MiviTro CAD engine: the collections of a document (tables, entities), holding what is added.
using System.Collections.Generic;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;

namespace MiviTro.Professional.vdCollections
{
    public partial class vdCollection<T> : List<T>
    {
        public bool AddItem(T item)
        {
            Add(item);
            return true;
        }
    }

    /// <summary>Entities of a layout or block (the tree also adds a dimension style to them).</summary>
    public partial class vdEntities : vdCollection<vdObject>
    {
    }

    public partial class vdLayers : vdCollection<vdLayer>
    {
    }

    public partial class vdTextstyles : vdCollection<vdTextstyle>
    {
    }

    public partial class vdDimstyles : vdCollection<vdDimstyle>
    {
        public vdDimstyle FindName(string name)
        {
            return Find(item => string.Equals(item.Name, name, System.StringComparison.OrdinalIgnoreCase));
        }
    }

    public partial class vdLineTypes : vdCollection<vdLineType>
    {
    }

    public partial class vdBlocks : vdCollection<vdBlock>
    {
    }

    public partial class vdLinetypeSegments : vdCollection<MiviTro.Render.LineTypeSegment>
    {
    }

    public partial class grPatternLines : vdCollection<MiviTro.DrawElements.grPatternLine>
    {
    }
}
