// Stands in for the MiviTro CAD engine: the document members the DXF reader and writer (019) call. The document
// holds its tables, layouts and header values as given, and finds its objects by handle; nothing is computed
// for display (progress, undo and render settings are held and not acted on).
using System;
using System.Collections;
using System.Collections.Generic;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdObjects
{
    public partial class vdHandle
    {
        public void InternalSetValue(ulong value)
        {
            Value = value;
            if (value > _last) _last = value;
        }

        internal static ulong NextValue()
        {
            return ++_last;
        }

        internal static void SetCurrent(ulong value)
        {
            if (value > _last) _last = value;
        }
    }

    public partial class vdObject
    {
        internal void SetHandle(vdHandle handle)
        {
            Handle = handle;
        }
    }

    public partial class vdColor
    {
        /// <summary>Names of colour kinds compared with <see cref="ColorFlag"/>.</summary>
        public static class Token
        {
            public const ColorType Direct = ColorType.TRUECOLOR;
        }

        public vdColor(System.Drawing.Color color)
        {
            ColorFlag = ColorType.TRUECOLOR;
            Red = color.R;
            Green = color.G;
            Blue = color.B;
            AlphaBlending = color.A;
        }

        public vdColor(vdColor other)
        {
            ColorFlag = other.ColorFlag;
            ByColorIndex = other.ByColorIndex;
            ColorIndex = other.ColorIndex;
            AlphaBlending = other.AlphaBlending;
            Red = other.Red;
            Green = other.Green;
            Blue = other.Blue;
        }

        public vdPalette Palette { get; set; }

        public System.Drawing.Color SystemColor
        {
            get { return System.Drawing.Color.FromArgb(AlphaBlending, Red, Green, Blue); }
            set { FromSystemColor(value); }
        }
    }

    public partial class vdXProperty
    {
        public bool Deleted { get; set; }
    }

    public partial class vdFileProperties
    {
        public string Author { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Title { get; set; } = "";
        public int DoublePrecision { get; set; } = 15;
        public ImportDWGFlagsEnum ImportDWGFlags { get; set; }
    }

    public partial class LoadUnknownObjectsEventArgs
    {
        public LoadUnknownObjectsEventArgs(object records)
        {
            Records = records;
        }

        public object Records { get; private set; }
    }

    public partial class vdUnitsSetting
    {
        public short Precision { get; set; } = 4;
    }

    public partial class vdAUnits : vdUnitsSetting
    {
        public AUnits.AUnitType UType { get; set; }
    }

    public partial class vdLUnits : vdUnitsSetting
    {
        public LUnits.LUnitType UType { get; set; } = LUnits.LUnitType.Decimal;
    }

    public partial class vdProgressMeter
    {
        public void SetProgressBarPercent(double percent)
        {
        }
    }

    public partial class vdBoolStack
    {
        private readonly Stack<bool> _values = new Stack<bool>();

        public void Push(bool value)
        {
            _values.Push(value);
        }

        public void Pop()
        {
            if (_values.Count > 0) _values.Pop();
        }

        public void PushEnable(bool value)
        {
            Push(value);
        }

        public void PopEnable()
        {
            Pop();
        }
    }

    public partial class vdGlobalRenderProperties
    {
        public bool SectionClipCoverFaces { get; set; }
        public bool ShowHatches { get; set; } = true;
    }

    public partial class vdDocument
    {
        public enum BlockColorOperEnum
        {
            vdByBlock = 0,
            vdByBlockLayer = 1,
            Normal = 0,
            FromInsert = 1
        }

        public enum InsUnitsEnum
        {
            Unitless = 0,
            Inches = 1,
            Feet = 2,
            Miles = 3,
            Millimeters = 4,
            Centimeters = 5,
            Meters = 6
        }

        public vdGroups Groups { get; } = new vdGroups();
        public vdMultilineStyles MultilineStyles { get; } = new vdMultilineStyles();
        public vdGlobalRenderProperties GlobalRenderProperties { get; } = new vdGlobalRenderProperties();
        public vdRender ActiveRender { get; } = new vdRender();

        public vdMultilineStyle ActiveMultiLineStyle { get; set; }
        public double ActivePenWidth { get; set; }
        public BlockColorOperEnum BlockColorOper { get; set; }
        public bool ExplodeCustomObjectsOnSave { get; set; }
        public InsUnitsEnum InsUnits { get; set; }
        public vdRender.Mode RenderMode { get; set; }
        public string Version { get; set; } = "";
        public gPoint ViewCenter { get; set; } = new gPoint();
        public double ViewSize { get; set; } = 1;

        public event EventHandler<LoadUnknownObjectsEventArgs> LoadUnknownObjects;
        public void RaiseLoadUnknownObjects(LoadUnknownObjectsEventArgs args)
        {
            LoadUnknownObjects?.Invoke(this, args);
        }

        public void ClearEraseItems()
        {
            Model.Entities.RemoveAll(item => item is vdPrimary primary && primary.Deleted);
        }

        public ulong CreateNewHandle()
        {
            return vdHandle.NextValue();
        }

        public ulong GetNextValidHandle()
        {
            return vdHandle.NextValue();
        }

        public void SetCurrentHandle(ulong value)
        {
            vdHandle.SetCurrent(value);
        }

        /// <summary>Gives <paramref name="item"/> the handle read from a file and remembers it by that handle.</summary>
        public void RegisterObjectHandle(vdObject item, vdHandle handle)
        {
            if (item == null || handle == null || handle.Value == 0) return;
            item.SetHandle(handle);
            _handles[handle.Value] = item;
        }

        public vdObject FindFromHandle(vdHandle handle, Type type)
        {
            if (handle == null) return null;
            vdObject item;
            if (!_handles.TryGetValue(handle.Value, out item))
            {
                foreach (DictionaryEntry entry in GetSortedHandleTable())
                {
                    if ((ulong)entry.Key == handle.Value)
                    {
                        item = (vdObject)entry.Value;
                        break;
                    }
                }
            }
            return item != null && (type == null || type.IsInstanceOfType(item)) ? item : null;
        }

        /// <summary>Every object the document holds (tables, layouts, blocks and their entities) by handle value.</summary>
        public SortedList GetSortedHandleTable()
        {
            var table = new SortedList();
            Action<object> add = item =>
            {
                var obj = item as vdObject;
                if (obj != null && obj.Handle != null && !table.ContainsKey(obj.Handle.Value)) table.Add(obj.Handle.Value, obj);
            };
            foreach (var item in Layers) add(item);
            foreach (var item in LineTypes) add(item);
            foreach (var item in TextStyles) add(item);
            foreach (var item in DimStyles) add(item);
            foreach (var item in MultilineStyles) add(item);
            foreach (var item in Images) add(item);
            foreach (var item in Groups) add(item);
            add(Model);
            foreach (var item in Model.Entities) add(item);
            foreach (var layout in LayOuts)
            {
                add(layout);
                foreach (var item in layout.Entities) add(item);
            }
            foreach (var block in Blocks)
            {
                add(block);
                foreach (var item in block.Entities) add(item);
            }
            foreach (var item in _handles.Values) add(item);
            return table;
        }

        /// <summary>The names of the applications of the extended data the document's objects hold.</summary>
        public StringArray GetAllXpropertiesNames()
        {
            var names = new StringArray();
            foreach (DictionaryEntry entry in GetSortedHandleTable())
            {
                var primary = entry.Value as vdPrimary;
                if (primary == null) continue;
                foreach (var prop in primary.XProperties)
                {
                    if (!string.IsNullOrEmpty(prop.Name) && !names.Contains(prop.Name)) names.Add(prop.Name);
                }
            }
            return names;
        }

        /// <summary>The SHX font files the text styles name.</summary>
        public StringArray GetSHXFonts()
        {
            var fonts = new StringArray();
            foreach (var style in TextStyles)
            {
                if (style.FontFile != null && style.FontFile.EndsWith(".shx", StringComparison.OrdinalIgnoreCase)) fonts.Add(style.FontFile);
            }
            return fonts;
        }

        /// <summary>The TrueType fonts the text styles name.</summary>
        public StringArray GetTTFFonts()
        {
            var fonts = new StringArray();
            foreach (var style in TextStyles)
            {
                if (!string.IsNullOrEmpty(style.FontFile) && !style.FontFile.EndsWith(".shx", StringComparison.OrdinalIgnoreCase)) fonts.Add(style.FontFile);
            }
            return fonts;
        }

        /// <summary>The installed TrueType font files by font name: none are installed for the stand-in.</summary>
        public static Dictionary<string, string> GetTTFFileNames()
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public static string GetTTFFontName(string fontFile, Dictionary<string, string> fileNames)
        {
            foreach (var pair in fileNames)
            {
                if (string.Equals(pair.Value, fontFile, StringComparison.OrdinalIgnoreCase)) return pair.Key;
            }
            return "";
        }
    }
}

namespace MiviTro.Professional.vdObjects
{
    public partial class vdHatchProperties
    {
        private vdDocument _document;

        public vdHatchProperties(VdConstFill fillMode)
        {
            FillMode = fillMode;
        }

        public void SetUnRegisterDocument(vdDocument document)
        {
            _document = document;
        }

        public void CopyFrom(vdHatchProperties other)
        {
            FillMode = other.FillMode;
            FillColor = new vdColor(other.FillColor);
            FillBkColor = new vdColor(other.FillBkColor);
            DrawBoundary = other.DrawBoundary;
            HatchAngle = other.HatchAngle;
            HatchScale = other.HatchScale;
            HatchPattern = other.HatchPattern;
            HatchOrigin = new gPoint(other.HatchOrigin);
            HatchMode = other.HatchMode;
            Solid2dTransparency = other.Solid2dTransparency;
            gradientAngle = other.gradientAngle;
            gradientColor2 = new vdColor(other.gradientColor2);
            gradientTypeProp = other.gradientTypeProp;
        }

        /// <summary>The engine works out the filled regions of a complex hatch for display; the stand-in has none.</summary>
        public vdCurves GetFilledRegions(double precision, double offset)
        {
            return null;
        }
    }
}
