// Stands in for the MiviTro CAD engine: the table, layout and collection members the DXF reader and writer (019)
// call. Tables hold their records and find them by name; layouts hold their entities and view settings as given.
using System;
using System.Collections.Generic;
using System.Linq;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.Constants
{
    [Flags]
    public enum VdMultilineFlags
    {
        None = 0,
        DisplayJoints = 1,
        PolylineMiter = 2,
        StartSquareCap = 16,
        StartInnerArcs = 32,
        StartRoundCap = 64,
        EndSquareCap = 256,
        EndInnerArcs = 512,
        EndRoundCap = 1024
    }

    public enum VdConstMultilineJustification
    {
        vdJ_Top = 0,
        vdJ_Baseline = 1,
        vdJ_Bottom = 2
    }

    [Flags]
    public enum VdConstMultilineFlags
    {
        None = 0,
        vdMlineHasSegments = 1,
        vdMlineClosePath = 2,
        vdMlineHasMiterVertices = 4
    }
}

namespace MiviTro.Render
{
    public partial class vdRender
    {
        public enum ViewportLTScaleFlag
        {
            Automatic = 0,
            AsPaperSpace = 1,
            PaperspaceLTScale = 1
        }

        public System.Drawing.Color BkColor { get; set; } = System.Drawing.Color.Black;
    }

    public partial class LineTypeSegment
    {
        public string ShapeStyleName
        {
            get { return ShapeStyle == null ? "" : ShapeStyle.Name; }
        }
    }

    public partial class grTextStyle
    {
        public string Name { get; set; } = "";
    }
}

namespace MiviTro.Professional.Serialize
{
    public partial class vdfReader
    {
        /// <summary>Turns the "\U+XXXX" escapes of a file string into the characters they stand for.</summary>
        public static string ConvertString(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf("\\U+", StringComparison.OrdinalIgnoreCase) < 0) return text;
            return System.Text.RegularExpressions.Regex.Replace(text, @"\\[Uu]\+([0-9A-Fa-f]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
        }
    }
}

namespace MiviTro.Professional.vdObjects
{
    public partial class MARGINS
    {
        public MARGINS(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public static implicit operator System.Drawing.Printing.Margins(MARGINS margins)
        {
            return new System.Drawing.Printing.Margins(margins.Left, margins.Right, margins.Top, margins.Bottom);
        }
    }

    public partial class PrinterScale : vdPrint.PrintScaleValue
    {
        public PrinterScale(double numerator, double denumerator)
        {
            Numerator = numerator;
            Denumerator = denumerator;
        }
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdLayout
    {
        public vdLayout()
        {
            Entities.Owner = this;
        }

        public vdRender.ViewportLTScaleFlag ViewportLTScale { get; set; }
        public vdRender Render { get; } = new vdRender();

        /// <summary>Takes the view and plot settings of <paramref name="other"/>; the entities stay.</summary>
        public void MatchPropertiesWithoutEntities(vdLayout other, vdDocument document)
        {
            if (!other.Limits.IsEmpty)
            {
                Limits.AddPoint(other.Limits.Min);
                Limits.AddPoint(other.Limits.Max);
            }
            FocalLength = other.FocalLength;
            LensAngle = other.LensAngle;
            PerspectiveMod = other.PerspectiveMod;
            RenderMode = other.RenderMode;
            ViewCenter = new gPoint(other.ViewCenter);
            ViewSize = other.ViewSize;
            ViewportLTScale = other.ViewportLTScale;
            World2ViewMatrix = new Matrix(other.World2ViewMatrix);
        }
    }

    public partial class vdLayer
    {
        /// <summary>The properties of a new layer: white, continuous, default line weight.</summary>
        public void InitializeProperties()
        {
            PenColor = new vdColor { OldColorIndex = 7 };
            LineWeight = VdConstLineWeight.LineWeightDefault;
        }
    }

    public partial class vdLineType
    {
        public bool IsByLayer()
        {
            return string.Equals(Name, "ByLayer", StringComparison.OrdinalIgnoreCase);
        }
    }

    public partial class vdTextstyle
    {
        public grTextStyle GrTextStyle
        {
            get { return new grTextStyle { Name = Name, FontFile = FontFile, SHXBigFontFile = BigFontFile }; }
        }
    }

    public partial class vdBlock
    {
        public vdBlock()
        {
            Entities.Owner = this;
        }
    }

    public partial class vdGroup
    {
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public bool Selectable { get; set; } = true;
        public List<vdFigure> Items { get; } = new List<vdFigure>();

        public bool AddItem(vdFigure item)
        {
            Items.Add(item);
            return true;
        }
    }

    public partial class vdMultilineStyle
    {
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public VdMultilineFlags Flags { get; set; }
        public double StartAngle { get; set; } = Math.PI / 2;
        public double EndAngle { get; set; } = Math.PI / 2;
        public vdColor FillColor { get; set; } = new vdColor();
        public vdCollection<vdMultilineStyleElement> Elements { get; } = new vdCollection<vdMultilineStyleElement>();
    }

    public partial class vdMultilineStyleElement
    {
        public double Offset { get; set; }
        public vdColor ElementColor { get; set; } = new vdColor();
        public vdLineType ElementLineType { get; set; }
        public VdConstLineWeight ElementLineWeight { get; set; }
    }
}

namespace MiviTro.Professional.vdCollections
{
    public partial class vdCollection<T>
    {
        /// <summary>The items that are not marked deleted.</summary>
        public T[] GetNotDeletedItems()
        {
            return this.Where(item => !(item is vdPrimary primary && primary.Deleted)).ToArray();
        }

        /// <summary>Moves <paramref name="item"/> to the front (or the back).</summary>
        public void ChangeOrder(T item, bool toBack)
        {
            if (!Remove(item)) return;
            if (toBack) Add(item); else Insert(0, item);
        }

        /// <summary>The item called <paramref name="name"/>, ignoring case.</summary>
        protected T FindByName(string name)
        {
            return Find(item => string.Equals(NameOf(item), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Keeps the value that <paramref name="item"/>'s property is given after the whole file is read.</summary>
        public void AddResolveProperty(object item, string propertyName, object value)
        {
            var property = item.GetType().GetProperty(propertyName);
            if (property != null && value != null && property.PropertyType.IsInstanceOfType(value)) property.SetValue(item, value, null);
        }
    }

    public partial class vdEntities
    {
        private Dictionary<vdObject, int> _index;

        public object Owner { get; set; }

        public void MakeIndexDictionary()
        {
            _index = new Dictionary<vdObject, int>();
            for (int i = 0; i < Count; i++) _index[this[i]] = i;
        }

        public void ClearIndexDictionary()
        {
            _index = null;
        }

        public int GetObjectRealPosition(vdObject item)
        {
            int index;
            if (item == null) return -1;
            if (_index != null) return _index.TryGetValue(item, out index) ? index : -1;
            return IndexOf(item);
        }

        /// <summary>Orders the entities by the sort keys given for them, one per entity.</summary>
        public void SortByKeys(StringArray keys)
        {
            if (keys.Count != Count) return;
            var sorted = this.Select((item, i) => new { item, key = keys[i], i }).OrderBy(x => x.key, StringComparer.Ordinal).ThenBy(x => x.i).Select(x => x.item).ToList();
            Clear();
            AddRange(sorted);
        }

        /// <summary>The box around the entities' boxes.</summary>
        public Box GetBoundingBox(bool useVisible, bool useFrozen)
        {
            var box = new Box();
            foreach (var item in this)
            {
                var figure = item as vdFigure;
                if (figure == null) continue;
                box.AddBox(figure.BoundingBox);
            }
            return box;
        }
    }

    public partial class vdLayers
    {
        public vdLayer FindName(string name)
        {
            return FindByName(name);
        }

        public vdLayer Add(string name)
        {
            var layer = FindName(name);
            if (layer != null) return layer;
            layer = new vdLayer { Name = name };
            layer.InitializeProperties();
            return AddNamed(layer);
        }
    }

    public partial class vdLineTypes
    {
        public vdLineType FindName(string name)
        {
            return FindByName(name);
        }
    }

    public partial class vdLineTypes
    {
        public vdLineType Add(string name)
        {
            var lineType = FindName(name);
            if (lineType != null) return lineType;
            lineType = new vdLineType { Name = name };
            Add(lineType);
            return lineType;
        }
    }

    public partial class vdTextstyles
    {
        public vdTextstyle FindName(string name)
        {
            return FindByName(name);
        }

        public vdTextstyle Standard
        {
            get
            {
                EnsureDefaults();
                return FindName("Standard");
            }
        }
    }

    public partial class vdDimstyles
    {
        public vdDimstyle Standard
        {
            get
            {
                EnsureDefaults();
                return FindName("Standard");
            }
        }
    }

    public partial class vdBlocks
    {
        public vdBlock FindName(string name)
        {
            return FindByName(name);
        }

        /// <summary>The default dimension arrow block (none: the default arrow is drawn without a block).</summary>
        public vdBlock VDDIM_DEFAULT
        {
            get { return null; }
        }
    }

    public partial class vdLayouts
    {
        public vdLayout FindName(string name)
        {
            return FindByName(name);
        }

        public vdLayout Add(string name)
        {
            var layout = FindName(name);
            if (layout != null) return layout;
            layout = new vdLayout { Name = name };
            Add(layout);
            return layout;
        }
    }

    public partial class vdImages
    {
        public vdImageDef FindName(string name)
        {
            return FindByName(name);
        }
    }

    public partial class vdGroups
    {
        public vdGroup Add(string name)
        {
            var group = new vdGroup { Name = name };
            Add(group);
            return group;
        }
    }

    public partial class vdMultilineStyles
    {
        public vdMultilineStyle FindName(string name)
        {
            return FindByName(name);
        }

        public vdMultilineStyle Add(string name)
        {
            var style = FindName(name);
            if (style != null) return style;
            style = new vdMultilineStyle { Name = name };
            Add(style);
            return style;
        }

        public bool Add(object style)
        {
            var item = style as vdMultilineStyle;
            if (item == null || Contains(item)) return false;
            Add(item);
            return true;
        }
    }

    public partial class vdXProperties
    {
        public vdXProperty FindName(string name)
        {
            return FindByName(name);
        }
    }

    public partial class vdLinetypeSegments
    {
        /// <summary>The overall length is worked out when it is read.</summary>
        public void UpdateLength()
        {
        }
    }

    public partial class vdPolyCurves
    {
        public bool IsComplexOperation()
        {
            return this.Any(curves => curves.Operation != MiviTro.Geometry.GpcWrapper.ClippingOperation.VdXor);
        }

        public bool IsHatchValid()
        {
            return Count > 0;
        }

        public void MakeHatchValid()
        {
            RemoveAll(curves => curves.Count == 0);
        }
    }

    public partial class StringArray
    {
        public StringArray() { }

        public StringArray(IEnumerable<string> items) : base(items) { }

        public void RemoveAll()
        {
            Clear();
        }

        public bool Contains(string item, bool ignoreCase)
        {
            return Exists(s => string.Equals(s, item, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        }
    }
}

namespace MiviTro.Generics
{
    public partial class vdArray<T>
    {
    }
}

namespace MiviTro.Serialize
{
    /// <summary>A figure the engine keeps for another program's object (a proxy).</summary>
    public interface IvdProxyFigure
    {
    }

    public static partial class Activator
    {
        /// <summary>Numbers in files are written and read with the invariant format.</summary>
        public static System.Globalization.NumberFormatInfo GetNumberFormat()
        {
            return System.Globalization.NumberFormatInfo.InvariantInfo;
        }
    }

    public static partial class Serializer
    {
    }
}
