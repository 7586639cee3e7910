// Stands in for the MiviTro CAD engine: what the VDF reader and writer (OpenVDF) call. The binary file streams
// (vdfReader/vdfWriter: little-endian numbers, strings as a length and UTF-16 characters, fixed-size ANSI fields),
// the document's settings, tables and layouts, the figures' common properties and the remaining figure kinds.
// Each holds what it is given; table names given before their table is read are resolved by EnsureDefaults.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.Serialize
{
    public partial class vdfReader : BinaryReader
    {
        private Encoding _ansi = Encoding.UTF8;

        public vdfReader(Stream stream) : base(stream) { }

        public vdDocument Document { get; set; }

        /// <summary>Size of a C struct of <paramref name="size"/> bytes aligned to 8; <paramref name="add"/> gets the padding.</summary>
        public static int GetStructAddMemSize(int size, ref int add)
        {
            add = (8 - size % 8) % 8;
            return size + add;
        }

        public void SetEncoding(short codepage)
        {
            _ansi = vdfWriter.AnsiEncoding(codepage);
        }

        public string ReadVDFString()
        {
            int length = ReadInt32();
            return Encoding.Unicode.GetString(ReadBytes(length * 2));
        }

        public ByteArray ReadByteArray()
        {
            return new ByteArray(ReadBytes(ReadInt32()));
        }

        public string ReadASCIIChars(int length)
        {
            string text = _ansi.GetString(ReadBytes(length));
            int end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }

        public gPoint ReadPoint()
        {
            return new gPoint(ReadDouble(), ReadDouble(), ReadDouble());
        }

        public Vector ReadVector()
        {
            return new Vector(ReadDouble(), ReadDouble(), ReadDouble());
        }

        public Vertex ReadVertex()
        {
            return new Vertex(ReadDouble(), ReadDouble(), ReadDouble(), ReadDouble());
        }

        public Vertexes ReadVertexesSHORT()
        {
            Vertexes ret = new Vertexes();
            int count = ReadInt16();
            for (int i = 0; i < count; i++)
            {
                ret.Add(ReadVertex());
            }
            return ret;
        }

        public DoubleArray ReadDoubleArray(int count)
        {
            DoubleArray ret = new DoubleArray();
            for (int i = 0; i < count; i++)
            {
                ret.Add(ReadDouble());
            }
            return ret;
        }

        public gPoints ReadPointsInt32()
        {
            gPoints ret = new gPoints();
            int count = ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ret.Add(ReadPoint());
            }
            return ret;
        }

        public Int32Array ReadInt32Array()
        {
            Int32Array ret = new Int32Array();
            int count = ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ret.Add(ReadInt32());
            }
            return ret;
        }
    }

    public partial class vdfWriter : BinaryWriter
    {
        private Encoding _ansi = Encoding.UTF8;

        public vdfWriter(Stream stream) : base(stream) { }

        public vdDocument Document { get; set; }

        public bool ExplodeDimensions { get; set; }

        internal static Encoding AnsiEncoding(short codepage)
        {
            try
            {
                return codepage > 0 ? Encoding.GetEncoding(codepage) : Encoding.UTF8;
            }
            catch
            {
                return Encoding.UTF8;
            }
        }

        public void SetEncoding(short codepage)
        {
            _ansi = AnsiEncoding(codepage);
        }

        public ByteArray StringToANSIByteArray(string text)
        {
            return new ByteArray(_ansi.GetBytes(text ?? ""));
        }

        public void WriteUNICODEString(string text)
        {
            text = text ?? "";
            Write(text.Length);
            Write(Encoding.Unicode.GetBytes(text));
        }

        /// <summary>A VDF string, as <see cref="WriteUNICODEString"/>.</summary>
        public override void Write(string text)
        {
            WriteUNICODEString(text);
        }

        /// <summary>A fixed field of <paramref name="length"/> bytes, cut or filled with zeros.</summary>
        public void WriteAnsiString(string text, int length)
        {
            byte[] bytes = _ansi.GetBytes(text ?? "");
            byte[] field = new byte[length];
            Array.Copy(bytes, field, Math.Min(bytes.Length, length));
            Write(field);
        }

        public void WriteZeroBytes(int count)
        {
            Write(new byte[count]);
        }

        public void Write(ByteArray bytes)
        {
            Write(bytes.Count);
            Write(bytes.ToArray());
        }

        public void Write(ByteArray bytes, int count)
        {
            Write(bytes.ToArray(), 0, count);
        }

        public void Write(gPoint point)
        {
            Write(point.x);
            Write(point.y);
            Write(point.z);
        }

        public void Write(DoubleArray values, int count)
        {
            for (int i = 0; i < count; i++)
            {
                Write(values[i]);
            }
        }

        public void Write(gPoints points)
        {
            Write(points.Count);
            foreach (gPoint point in points)
            {
                Write(point);
            }
        }

        public void Write(Vertexes vertexes)
        {
            Write((short)vertexes.Count);
            foreach (Vertex vertex in vertexes)
            {
                Write((gPoint)vertex);
                Write(vertex.Bulge);
            }
        }

        public void Write(Int32Array values)
        {
            Write(values.Count);
            foreach (int value in values)
            {
                Write(value);
            }
        }
    }
}

namespace MiviTro.Professional.vdDelegates { internal static class NamespaceMarker { } }

namespace MiviTro.Professional.Exceptions
{
    public partial class InvalidTableNameException : Exception
    {
        /// <summary>A table name is not empty and holds none of the characters that names may not hold.</summary>
        public static bool IsTableNameValid(string name)
        {
            return !string.IsNullOrEmpty(name) && name.IndexOfAny("<>/\\\":;?*|,=`".ToCharArray()) < 0;
        }
    }
}

namespace MiviTro.Professional.Utilities
{
    public static partial class vdGlobals
    {
        public static string GetFileName(string path)
        {
            return Path.GetFileName(path ?? "");
        }
    }
}

namespace MiviTro.Serialize
{
    public partial class BaseObject : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

namespace MiviTro.Geometry
{
    public partial class ByteArray
    {
        /// <summary>The unsigned 32-bit number at <paramref name="offset"/> (a bitmap's size sits at 2).</summary>
        public uint ReadInt32(int offset)
        {
            return BitConverter.ToUInt32(ToArray(), offset);
        }
    }

    public partial class gPoints : List<gPoint>
    {
    }

    public partial class Int32Array : List<int>
    {
    }

    public partial class DoubleArray
    {
        public DoubleArray() { }

        public DoubleArray(int count) : base(new double[count]) { }
    }

    public partial class Vector
    {
        public Vector(gPoint point) : base(point.x, point.y, point.z) { }

        /// <summary>The vector from <paramref name="from"/> to <paramref name="to"/>.</summary>
        public Vector(gPoint from, gPoint to) : base(to.x - from.x, to.y - from.y, to.z - from.z) { }

        public void Normalize()
        {
            double length = Math.Sqrt(x * x + y * y + z * z);
            if (length > 0)
            {
                x /= length;
                y /= length;
                z /= length;
            }
        }
    }

    /// <summary>An axis-aligned box; empty until a point is added.</summary>
    public partial class Box
    {
        public gPoint Min { get; private set; } = new gPoint();
        public gPoint Max { get; private set; } = new gPoint();
        public bool IsEmpty { get; private set; } = true;

        public void Empty()
        {
            Min = new gPoint();
            Max = new gPoint();
            IsEmpty = true;
        }

        public void AddPoint(gPoint point)
        {
            if (IsEmpty)
            {
                Min = new gPoint(point.x, point.y, point.z);
                Max = new gPoint(point.x, point.y, point.z);
                IsEmpty = false;
                return;
            }
            Min = new gPoint(Math.Min(Min.x, point.x), Math.Min(Min.y, point.y), Math.Min(Min.z, point.z));
            Max = new gPoint(Math.Max(Max.x, point.x), Math.Max(Max.y, point.y), Math.Max(Max.z, point.z));
        }
    }

    public static partial class Globals
    {
        public static double DegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }

    public partial class Matrix
    {
        public gPoint Offset
        {
            get { return new gPoint(A03, A13, A23); }
            set { A03 = value.x; A13 = value.y; A23 = value.z; }
        }

        private double[,] ToArray()
        {
            return new[,] { { A00, A01, A02, A03 }, { A10, A11, A12, A13 }, { A20, A21, A22, A23 }, { A30, A31, A32, A33 } };
        }

        private void FromArray(double[,] m)
        {
            A00 = m[0, 0]; A01 = m[0, 1]; A02 = m[0, 2]; A03 = m[0, 3];
            A10 = m[1, 0]; A11 = m[1, 1]; A12 = m[1, 2]; A13 = m[1, 3];
            A20 = m[2, 0]; A21 = m[2, 1]; A22 = m[2, 2]; A23 = m[2, 3];
            A30 = m[3, 0]; A31 = m[3, 1]; A32 = m[3, 2]; A33 = m[3, 3];
        }

        /// <summary>Applies <paramref name="m"/> after this matrix.</summary>
        private void Apply(double[,] m)
        {
            double[,] a = ToArray();
            double[,] r = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i, j] += m[i, k] * a[k, j];
            FromArray(r);
        }

        public void TranslateMatrix(double dx, double dy, double dz)
        {
            Apply(new double[,] { { 1, 0, 0, dx }, { 0, 1, 0, dy }, { 0, 0, 1, dz }, { 0, 0, 0, 1 } });
        }

        public void RotateXMatrix(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Apply(new double[,] { { 1, 0, 0, 0 }, { 0, c, -s, 0 }, { 0, s, c, 0 }, { 0, 0, 0, 1 } });
        }

        public void RotateYMatrix(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Apply(new double[,] { { c, 0, s, 0 }, { 0, 1, 0, 0 }, { -s, 0, c, 0 }, { 0, 0, 0, 1 } });
        }

        public void RotateZMatrix(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Apply(new double[,] { { c, -s, 0, 0 }, { s, c, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } });
        }

        public bool IsUnitMatrix()
        {
            double[,] a = ToArray();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    if (Math.Abs(a[i, j] - (i == j ? 1 : 0)) > 1e-12)
                        return false;
            return true;
        }

        /// <summary>The inverse matrix (Gauss-Jordan).</summary>
        public Matrix GetInvertion()
        {
            double[,] a = ToArray();
            double[,] r = new Matrix().ToArray();
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int i = c + 1; i < 4; i++)
                    if (Math.Abs(a[i, c]) > Math.Abs(a[p, c])) p = i;
                for (int j = 0; j < 4; j++)
                {
                    double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t;
                    t = r[c, j]; r[c, j] = r[p, j]; r[p, j] = t;
                }
                double d = a[c, c];
                for (int j = 0; j < 4; j++) { a[c, j] /= d; r[c, j] /= d; }
                for (int i = 0; i < 4; i++)
                {
                    if (i == c) continue;
                    double f = a[i, c];
                    for (int j = 0; j < 4; j++) { a[i, j] -= f * a[c, j]; r[i, j] -= f * r[c, j]; }
                }
            }
            Matrix ret = new Matrix();
            ret.FromArray(r);
            return ret;
        }

        /// <summary>Puts the transformed points in the list in place of the given ones (which stay as they are).</summary>
        public void Transform(gPoints points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                points[i] = Transform(points[i]);
            }
        }
    }

    public partial class MatrixProperties
    {
        /// <summary>The rotations about X, Y and Z (degrees) of a matrix made as Rx * Ry * Rz.</summary>
        public static void getRotations(Matrix matrix, out double ax, out double ay, out double az)
        {
            ay = Math.Asin(Math.Max(-1, Math.Min(1, matrix.A02))) * 180 / Math.PI;
            ax = Math.Atan2(-matrix.A12, matrix.A22) * 180 / Math.PI;
            az = Math.Atan2(-matrix.A01, matrix.A00) * 180 / Math.PI;
        }
    }

    public partial class GpcWrapper
    {
        public enum ClippingOperation
        {
            VdDifference = 0,
            GPC_DIFF = 0,
            VdIntersection = 1,
            GPC_INT = 1,
            INTERSECTION = 1,
            VdXor = 2,
            GPC_XOR = 2,
            VdUnion = 3,
            GPC_UNION = 3,
            Union = 3,
            VdRedif = 4,
            OpDiff = 0,
            OpXor = 2,
            OpUnion = 3,
            DIFFERENCE = 0,
            UNION = 3
        }
    }
}

namespace MiviTro.Professional.Constants
{
    public enum VdConstAngDir
    {
        VdCounterClockWise = 0,
        VdClockWise = 1
    }

    public enum VdConstViewportParams
    {
        None = 0,
        Perspective = 1
    }

    public enum VdConstSpaceMode
    {
        vdModel = 0,
        vdPaper = 1,
        ModelSpace = 0,
        PaperSpace = 1
    }

    public enum VdConstImg
    {
        ShowImage = 1,
        ShowNotAligned = 2,
        UseClipping = 4,
        Transparency = 8,
        ImgDefault = 0,
        ImgShow = 1,
        ImgClipped = 4,
        ImgTransparency = 8
    }

    public enum vdConstLight
    {
        vdDistantLight = 0,
        vdPointLight = 1,
        vdSpotLight = 2
    }

    /// <summary>Kinds of extended-property values; the reader's and the writer's names share one value.</summary>
    public enum VdConstXPropType
    {
        XpNull = 0,
        XpString = 1,
        VdConstXString = 1,
        XpInt32 = 2,
        VdConstXInteger = 2,
        XpScalar = 3,
        VdConstXDouble = 3,
        XpHandle = 4,
        VdConstXHandle = 4,
        XpByteArray = 5,
        VdConstXByteArray = 5,
        XpP3d = 6,
        VdConstXPoint3d = 6,
        XpDisplacmentPoint = 7,
        VdConstXPoint2d = 7,
        XpScalePoint = 8,
        VdConstXVector3d = 8,
        XpDistancePoint = 9,
        VdConstXVector2d = 9,
        XpTSdist = 10,
        VdConstXKeySnapExtension = 10,
        XpTSangle = 11,
        VdConstkeySnapAlignment = 11,
        XpLtype = 12,
        VdConstXLayer = 12,
        nopropertyvalue = 0,
        PropString = 1,
        propint = 2,
        propdouble = 3,
        prophandle = 4,
        propByteArray = 5,
        proppoint = 6,
        proppoint1 = 7,
        proppoint3 = 8,
        proppoint2 = 9,
        proplong = 13,
        propdouble2 = 14,
        propdouble3 = 15
    }

    /// <summary>Text line flags under the writer's names.</summary>
    public static partial class VdConstTextLine
    {
        public const grTextStyleExtra.TextLineFlags VdUnderLine = grTextStyleExtra.TextLineFlags.UnderLine;
        public const grTextStyleExtra.TextLineFlags VdStrickOut = grTextStyleExtra.TextLineFlags.StrikeOut;
    }
}

namespace MiviTro.Render
{
    public partial class vdRender
    {
        /// <summary>Render modes; the reader's and the writer's names share one value.</summary>
        public enum Mode
        {
            Wire2d = 0,
            Wireframe2D = 0,
            kWire2d = 0,
            kWireFrame2d = 0,
            Wire3d = 1,
            Wireframe3D = 1,
            Hide = 2,
            Hidden = 2,
            Shade = 3,
            Flat = 3,
            ShadeOn = 4,
            Gouraud = 4,
            Render = 5,
            FlatWire = 5,
            Line = 0,
            wireFrame = 1,
            WIRE = 1,
            HIDDEN = 2,
            FlatShade = 3,
            FLAT = 3,
            GouraudShade = 4,
            GOURAUD = 4,
            FLAT_LINES = 5,
            GOURAUD_LINES = 6,
            PhongShade = 7,
            ShadowMap = 8,
            Wire2dGdiPlus = 9
        }

        public enum VdConstPerspectiveMod
        {
            PerspectON = 0,
            Add = 0,
            PerspectOFF = 1
        }

        public enum VdConstSnapStyle
        {
            Standard = 0,
            Isometric = 1
        }

        public enum VdConstSnapIso
        {
            Left = 0,
            Top = 1,
            Right = 2
        }

        public static bool IsColorEmpty(Color color)
        {
            return color.IsEmpty;
        }
    }

    public partial class grTextStyle
    {
        public enum VdConstCodePage
        {
            Default = 0,
            ANSI_936 = 936,
            ANSI_1252 = 1252,
            ccp_Undefined = -1,
            ccp_None = 0,
            txtStandardAnsi = 1252,
            txtUtf8 = 65001
        }
    }

    public partial class grTextStyleExtra
    {
        public const double DefaultObliquingAngle = 15.0;
    }

    public partial class LineTypeSegment
    {
        public string shapefontfilename { get; set; } = "";
    }

    /// <summary>A line type as the renderer takes it.</summary>
    public partial class grLineType
    {
        private readonly vdLineType _lineType;

        public grLineType(vdLineType lineType)
        {
            _lineType = lineType;
        }

        /// <summary>A line type with no dashes draws solid.</summary>
        public bool IsSolid()
        {
            foreach (LineTypeSegment segment in _lineType.Segments)
            {
                if (segment.DashLen != 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public partial class ImageBind
    {
        private readonly byte[] _bytes;

        public ImageBind(byte[] bytes)
        {
            _bytes = bytes ?? new byte[0];
        }

        public bool IsValid()
        {
            return _bytes.Length > 0;
        }

        public byte[] GetImageBytes(bool compressed)
        {
            return _bytes;
        }
    }
}

namespace MiviTro.DrawElements
{
    public partial class grPatternLine
    {
        public grPatternLine() { }

        public grPatternLine(double angle, double x0, double y0, double dx, double dy, double[] dashes, bool degrees)
        {
            Angle = degrees ? MiviTro.Geometry.Globals.DegreesToRadians(angle) : angle;
            Origin = new gPoint(x0, y0);
            Offset = new gPoint(dx, dy);
            if (dashes != null)
            {
                Dashes.AddRange(dashes);
            }
        }
    }
}

namespace MiviTro.Professional.vdObjects
{
    public partial class vdBaseObject : MiviTro.Serialize.BaseObject
    {
        public vdDocument Document { get; private set; }

        /// <summary>Ties the object to a document without adding it to any of the document's collections.</summary>
        public void SetUnRegisterDocument(vdDocument document)
        {
            Document = document;
        }
    }

    public partial class vdHandle
    {
        public vdHandle(ulong value)
        {
            Value = value;
        }

        public vdHandle(string hex)
        {
            SetValueFromString(hex);
        }

        public static vdHandle ValueFrom8Bytes(byte[] bytes)
        {
            return new vdHandle(BitConverter.ToUInt64(bytes, 0));
        }

        public byte[] ToByteArray()
        {
            return BitConverter.GetBytes(Value);
        }

        public string ToStringValue()
        {
            return Value.ToString("X");
        }

        public void SetValueFromString(string hex)
        {
            ulong value;
            Value = ulong.TryParse((hex ?? "").Trim(), System.Globalization.NumberStyles.HexNumber, null, out value) ? value : 0;
        }

        public override string ToString()
        {
            return ToStringValue();
        }

        internal static ulong Last
        {
            get { return _last; }
            set { _last = value; }
        }
    }

    public partial class vdObject
    {
        public void ModifyHandle(vdHandle handle, vdDocument document)
        {
            Handle = handle;
        }
    }

    public partial class vdPrimary
    {
        public string Label { get; set; } = "";
        public vdXProperties XProperties { get; } = new vdXProperties();
    }

    public partial class vdXProperty : vdPrimary
    {
        public enum TransformationType
        {
            XTransfNone = 0,
            XTransfRotation = 1,
            XTransfUnits = 2,
            XTransfdisVector = 3,
            XTransfScale = 4,
            XTransfdisPoint = 5,
            transform_none = 0,
            vdNone = 0,
            transform_ucs_direction = 1,
            vdRotation = 1,
            transform_ecs_vector = 2,
            vdBreak = 2,
            transform_wcs_vector = 3,
            vdReflection = 3,
            transform_wcs_direction = 4,
            vdScaling = 4,
            transform_wcs_displacement = 5,
            vdTranslation = 5,
            Standart = 0,
            Rotation = 1,
            Relative = 3,
            Size = 4,
            Absolute = 5,
            Polar = 6,
        }

        public string Name { get; set; }
        public object PropValue { get; set; }
        public TransformationType TransformID { get; set; }
    }

    public partial class vdColor
    {
        private const int ByLayerValue = -1;
        private const int ByBlockValue = -2;
        private const int IndexFlag = 0x01000000;

        public bool ByLayer
        {
            get { return ColorFlag == ColorType.ByLayer; }
            set { ColorFlag = value ? ColorType.ByLayer : ColorType.vdcByEntity; }
        }

        public bool IsColorIndexOrTrueColor
        {
            get { return ColorFlag == ColorType.vdcByEntity || ColorFlag == ColorType.TRUECOLOR; }
        }

        /// <summary>The colour's red, green and blue packed as 0x00BBGGRR.</summary>
        public uint TrueColor
        {
            get { return (uint)(Red | (Green << 8) | (Blue << 16)); }
            set { Red = (byte)(value & 255); Green = (byte)(value >> 8 & 255); Blue = (byte)(value >> 16 & 255); }
        }

        public short OldColorIndex
        {
            get { return ColorIndex; }
            set
            {
                ColorFlag = ColorType.vdcByEntity;
                ByColorIndex = true;
                ColorIndex = value;
            }
        }

        public vdImageDef MaterialImage { get; set; }
        public Matrix MaterialMatrix { get; set; }

        public void SetMaterialScale(double scale)
        {
            MaterialMatrix = MaterialMatrix ?? new Matrix();
            MaterialMatrix.A00 = MaterialMatrix.A11 = MaterialMatrix.A22 = scale;
        }

        public double GetMaterialScale()
        {
            return MaterialMatrix == null ? 1.0 : MaterialMatrix.A00;
        }

        public void FromRGB(byte red, byte green, byte blue)
        {
            ColorFlag = ColorType.TRUECOLOR;
            ByColorIndex = false;
            Red = red;
            Green = green;
            Blue = blue;
        }

        public void FromSystemColor(Color color)
        {
            FromRGB(color.R, color.G, color.B);
        }

        public Color AsSystemColor()
        {
            return Color.FromArgb(Red, Green, Blue);
        }

        /// <summary>Reads back what <see cref="ToInt32"/> packs: by layer, by block, an index or red, green, blue.</summary>
        public void FromInt32(int value)
        {
            if (value == ByLayerValue)
            {
                ByLayer = true;
            }
            else if (value == ByBlockValue)
            {
                ByBlock = true;
            }
            else if ((value & IndexFlag) != 0)
            {
                OldColorIndex = (short)(value & 0xFFFF);
            }
            else
            {
                FromRGB((byte)value, (byte)(value >> 8), (byte)(value >> 16));
            }
        }
    }

    public partial class vdPalette : vdCollection<vdColor>
    {
        public Color Background { get; set; } = Color.Black;
    }

    public partial class vdFileProperties
    {
        public StringArray CustomProperties { get; } = new StringArray();
        public string ExternalFileVersion { get; set; } = "";
        public grTextStyle.VdConstCodePage DefaultDrawingCodePage { get; set; }
        public bool SaveImagePreview { get; set; }
        public DateTime UpdateTime { get; private set; }

        public void Reset()
        {
            CustomProperties.Clear();
            ExternalFileVersion = "";
        }

        /// <summary>The stand-in renders no preview: an empty bitmap.</summary>
        public ByteArray GetPreviewBitmapBytes()
        {
            return new ByteArray();
        }

        public void OnSaveUpdateTime()
        {
            UpdateTime = DateTime.Now;
        }
    }

    /// <summary>The document's progress meter: it keeps the current task and count.</summary>
    public partial class vdProgressMeter
    {
        public string Task { get; private set; }
        public long Total { get; private set; }
        public long Current { get; private set; }

        public void start(string task, long total)
        {
            Task = task;
            Total = total;
            Current = 0;
        }

        public void Progress()
        {
            Current++;
        }

        public void stop()
        {
            Task = null;
        }
    }

    public partial class vdUndoHistory
    {
        private readonly Stack<bool> _enable = new Stack<bool>();

        public bool Enable { get; private set; } = true;

        public void PushEnable(bool enable)
        {
            _enable.Push(Enable);
            Enable = enable;
        }

        public void PopEnable()
        {
            Enable = _enable.Count > 0 ? _enable.Pop() : true;
        }
    }

    public partial class vdDocument
    {
        public enum OpenFlagsEnum
        {
            None = 0,
            OpenNonGraphic = 1,
            OpentTranslateToWires = 2,
            DM_Recover = 4
        }

        private vdLayout _activeLayout;
        private readonly Dictionary<ulong, vdObject> _handles = new Dictionary<ulong, vdObject>();

        public OpenFlagsEnum Openflags { get; set; }
        public vdFileProperties FileProperties { get; } = new vdFileProperties();
        public Stack<bool> FreezeActionsStack { get; } = new Stack<bool>();
        public vdUndoHistory UndoHistory { get; } = new vdUndoHistory();
        public vdProgressMeter MeterProgress { get; } = new vdProgressMeter();
        public vdPalette Palette { get; } = vdPalette.Standard();
        public vdImages Images { get; } = new vdImages();
        public vdHatchPatterns HatchPatterns { get; } = new vdHatchPatterns();
        public vdLights Lights { get; } = new vdLights();
        public vdLayouts LayOuts { get; } = new vdLayouts();
        public VdConstLineWeight LineWeight { get; set; } = VdConstLineWeight.LineweightByLayer;
        public bool LineWeightDisplay { get; set; }
        public double AngBase { get; set; }
        public VdConstAngDir Angdir { get; set; }
        public AUnits aunits { get; } = new AUnits();
        public LUnits lunits { get; } = new LUnits();
        public int PointStyleMode { get; set; }
        public double PointStyleSize { get; set; } = 1;
        public gPoint BasePoint { get; set; } = new gPoint();
        public Box Limits { get; set; } = new Box();
        public bool OrthoMode { get; set; }
        public double LineTypeScale { get; set; } = 1;
        public vdColor ActivePenColor { get; } = new vdColor();
        public vdLineType ActiveLineType { get; set; }
        public vdLayer ActiveLayer { get; set; }
        public vdTextstyle ActiveTextStyle { get; set; }
        public vdDimstyle ActiveDimStyle { get; set; }

        public vdLayout ActiveLayOut
        {
            get { return _activeLayout ?? Model; }
            set { _activeLayout = value; }
        }

        public bool GridMode { get { return ActiveLayOut.GridMode; } set { ActiveLayOut.GridMode = value; } }
        public double GridSpaceX { get { return ActiveLayOut.GridSpaceX; } set { ActiveLayOut.GridSpaceX = value; } }
        public double GridSpaceY { get { return ActiveLayOut.GridSpaceY; } set { ActiveLayOut.GridSpaceY = value; } }
        public bool SnapMode { get { return ActiveLayOut.SnapMode; } set { ActiveLayOut.SnapMode = value; } }
        public double SnapSpaceX { get { return ActiveLayOut.SnapSpaceX; } set { ActiveLayOut.SnapSpaceX = value; } }
        public double SnapSpaceY { get { return ActiveLayOut.SnapSpaceY; } set { ActiveLayOut.SnapSpaceY = value; } }
        public double SnapAngle { get { return ActiveLayOut.SnapAngle; } set { ActiveLayOut.SnapAngle = value; } }
        public vdRender.VdConstSnapStyle SnapStyle { get { return ActiveLayOut.SnapStyle; } set { ActiveLayOut.SnapStyle = value; } }
        public vdRender.VdConstSnapIso SnapIso { get { return ActiveLayOut.SnapIso; } set { ActiveLayOut.SnapIso = value; } }
        public gPoint SnapBase { get { return ActiveLayOut.SnapBase; } set { ActiveLayOut.SnapBase = value; } }

        /// <summary>The last handle given out.</summary>
        public ulong HandleCurrent
        {
            get { return vdHandle.Last; }
        }

        public void SetCurrentHandle(vdHandle handle)
        {
            if (handle.Value > vdHandle.Last)
            {
                vdHandle.Last = handle.Value;
            }
        }

        public void AddObjectHandleToTable(vdObject obj)
        {
            _handles[obj.Handle.Value] = obj;
        }

        /// <summary>The figures of the model, the layouts and the blocks.</summary>
        public int PrimaryCount
        {
            get
            {
                int count = Model.Entities.Count;
                foreach (vdLayout layout in LayOuts)
                    count += layout.Entities.Count;
                foreach (vdBlock block in Blocks)
                    count += block.Entities.Count;
                return count;
            }
        }

        /// <summary>Empties the document: its tables, layouts and model entities.</summary>
        public void ClearAll()
        {
            Model.Entities.Clear();
            Layers.Clear();
            TextStyles.Clear();
            DimStyles.Clear();
            LineTypes.Clear();
            Blocks.Clear();
            Images.Clear();
            HatchPatterns.Clear();
            Lights.Clear();
            LayOuts.Clear();
            FileProperties.Reset();
            _activeLayout = null;
            ActiveLayer = null;
            ActiveTextStyle = null;
            ActiveDimStyle = null;
            ActiveLineType = null;
        }

        /// <summary>Adds the default table entries that are missing ("0", "Standard", BYLAYER, BYBLOCK,
        /// CONTINUOUS), resolves the table names given to objects, and sets the missing active entries.</summary>
        public void EnsureDefaults()
        {
            LineTypes.EnsureDefaults();
            Layers.EnsureDefaults();
            TextStyles.EnsureDefaults();
            DimStyles.EnsureDefaults();
            Blocks.EnsureDefaults();
            LineTypes.ResolveProperties();
            Layers.ResolveProperties();
            TextStyles.ResolveProperties();
            DimStyles.ResolveProperties();
            Blocks.ResolveProperties();
            ActiveLayer = ActiveLayer ?? Layers.FindName("0");
            ActiveTextStyle = ActiveTextStyle ?? TextStyles.FindName("Standard");
            ActiveDimStyle = ActiveDimStyle ?? DimStyles.FindName("Standard");
            ActiveDimStyle.TextStyle = ActiveDimStyle.TextStyle ?? TextStyles.FindName("Standard");
            ActiveLineType = ActiveLineType ?? LineTypes.ByLayer;
        }
    }

    /// <summary>The open flags under the names the VDF reader tests them by.</summary>
    public static partial class OpenFlags
    {
        public const vdDocument.OpenFlagsEnum DM_Recover = vdDocument.OpenFlagsEnum.DM_Recover;
    }

    public partial class vdPrint
    {
        public partial class PrintScaleValue
        {
            public double Numerator { get; set; } = 1;
            public double Denumerator { get; set; } = 1;
        }

        public int MaxBitmapSize { get; set; }
        public bool PrintAsAPIWhenPossible { get; set; }
        public string DocumentName { get; set; } = "";
        public string PrinterName { get; set; } = "";
        public bool LandScape { get; set; }
        public bool OutInBlackWhite { get; set; }
        public Margins margins { get; set; } = new Margins(0, 0, 0, 0);
        public Margins HardmarginsMM { get; set; } = new Margins(0, 0, 0, 0);
        public Rectangle paperSize { get; set; } = new Rectangle(0, 0, 827, 1169);
        public Rectangle PrintableAreaMM { get; set; }
        public DoubleArray Penwidth { get; } = new DoubleArray();
        public Box PrintWindow { get; set; } = new Box();
        public PrintScaleValue PrintScale { get; set; } = new PrintScaleValue();
    }

    public partial class vdSectionClip : vdPrimary
    {
        public string Name { get; set; } = "";
        public bool Enable { get; set; }
        public gPoint OriginPoint { get; set; } = new gPoint();
        public Vector Direction { get; set; } = new Vector();
    }

    public partial interface IvdHatchFigure
    {
        vdHatchProperties HatchProperties { get; set; }
    }

    public partial class vdHatchProperties
    {
        public vdHatchProperties()
        {
            HatchPattern = new vdHatchPattern();
        }

        public vdBlock HatchBlock { get; set; }
        public vdImageDef HatchImage { get; set; }
    }
}

namespace MiviTro.Professional.vdObjects
{
    public partial class vdPalette
    {
        /// <summary>A palette of 256 colours (index order; the stand-in keeps them black but for white at 7).</summary>
        internal static vdPalette Standard()
        {
            vdPalette palette = new vdPalette();
            for (int i = 0; i < 256; i++)
            {
                vdColor color = new vdColor();
                byte v = (byte)(i == 6 ? 255 : 0);
                color.FromRGB(v, v, v);
                palette.Add(color);
            }
            return palette;
        }
    }
}

namespace MiviTro.Professional.vdCollections
{
    public partial class vdCollection<T>
    {
        private readonly List<Tuple<object, string, string>> _resolve = new List<Tuple<object, string, string>>();

        private static string NameOf(T item)
        {
            PropertyInfo name = item == null ? null : item.GetType().GetProperty("Name");
            return name == null ? null : name.GetValue(item, null) as string;
        }

        public T FindName(string name)
        {
            return Find(item => string.Equals(NameOf(item), name, StringComparison.OrdinalIgnoreCase));
        }

        public void RemoveAll()
        {
            Clear();
        }

        public bool RemoveItem(T item)
        {
            return Remove(item);
        }

        /// <summary>A name that no item holds: <paramref name="prefix"/> and a number.</summary>
        public string getUniqueTableName(string prefix)
        {
            int i = 1;
            while (FindName(prefix + i) != null)
            {
                i++;
            }
            return prefix + i;
        }

        /// <summary>Sets <paramref name="property"/> of <paramref name="obj"/> to the item named <paramref name="name"/>
        /// once the table is complete (<see cref="ResolveProperties"/>).</summary>
        public void AddResolveProperty(object obj, string property, string name)
        {
            _resolve.Add(Tuple.Create(obj, property, name));
        }

        public void ResolveProperties()
        {
            foreach (var item in _resolve)
            {
                T value = FindName(item.Item3);
                PropertyInfo property = item.Item1 == null ? null : item.Item1.GetType().GetProperty(item.Item2);
                if (value != null && property != null)
                {
                    property.SetValue(item.Item1, value, null);
                }
            }
            _resolve.Clear();
        }

        public virtual void EnsureDefaults()
        {
        }
    }

    public partial class StringArray : List<string>
    {
        public void AddItem(string item)
        {
            Add(item);
        }
    }

    public partial class vdLayers
    {
        public override void EnsureDefaults()
        {
            if (FindName("0") == null)
            {
                Insert(0, new vdLayer { Name = "0" });
                this[0].InitializeProperties();
                this[0].SetUnRegisterDocument(Document);
            }
        }
    }

    public partial class vdTextstyles
    {
        public override void EnsureDefaults()
        {
            if (FindName("Standard") == null)
            {
                Insert(0, new vdTextstyle { Name = "Standard" });
            }
        }
    }

    public partial class vdDimstyles
    {
        public override void EnsureDefaults()
        {
            if (FindName("Standard") == null)
            {
                Insert(0, new vdDimstyle { Name = "Standard" });
            }
        }
    }

    public partial class vdLineTypes
    {
        private vdLineType _dash, _dot, _dashDot, _dashDotDot, _invisible;

        public vdLineType ByLayer { get { return Named("BYLAYER"); } }
        public vdLineType ByBlock { get { return Named("BYBLOCK"); } }
        public vdLineType Solid { get { return Named("CONTINUOUS"); } }
        public vdLineType DPIDash { get { return _dash = _dash ?? new vdLineType { Name = "DPIDASH" }; } }
        public vdLineType DPIDot { get { return _dot = _dot ?? new vdLineType { Name = "DPIDOT" }; } }
        public vdLineType DPIDashDot { get { return _dashDot = _dashDot ?? new vdLineType { Name = "DPIDASHDOT" }; } }
        public vdLineType DPIDashDotDot { get { return _dashDotDot = _dashDotDot ?? new vdLineType { Name = "DPIDASHDOTDOT" }; } }
        public vdLineType Invisible { get { return _invisible = _invisible ?? new vdLineType { Name = "INVISIBLE" }; } }

        private vdLineType Named(string name)
        {
            vdLineType ret = FindName(name);
            if (ret == null)
            {
                ret = new vdLineType { Name = name };
                Add(ret);
            }
            return ret;
        }

        public override void EnsureDefaults()
        {
            Named("BYLAYER");
            Named("BYBLOCK");
            Named("CONTINUOUS");
        }
    }

    public partial class vdLinetypeSegments
    {
        /// <summary>The length of one repeat of the pattern.</summary>
        public double OverAllLength
        {
            get
            {
                double length = 0;
                foreach (LineTypeSegment segment in this)
                    length += Math.Abs(segment.DashLen);
                return length;
            }
        }
    }

    public partial class vdBlocks
    {
        /// <summary>The block of that name, added empty if there is none.</summary>
        public vdBlock Add(string name)
        {
            vdBlock ret = FindName(name);
            if (ret == null)
            {
                ret = new vdBlock { Name = name };
                Add(ret);
            }
            return ret;
        }
    }

    public partial class vdImages : vdCollection<vdImageDef>
    {
        /// <summary>The image definition of that file, added if there is none; null for no file.</summary>
        public vdImageDef Add(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }
            vdImageDef ret = Find(item => string.Equals(item.FileName, filename, StringComparison.OrdinalIgnoreCase));
            if (ret == null)
            {
                ret = new vdImageDef { FileName = filename, Name = Path.GetFileName(filename) };
                Add(ret);
            }
            return ret;
        }
    }

    public partial class vdHatchPatterns : vdCollection<vdHatchPattern>
    {
        /// <summary>The stand-in has no pattern library: the document keeps the patterns it is given.</summary>
        public void AddStandards()
        {
        }
    }

    public partial class vdLights : vdCollection<vdLight>
    {
        public vdLight Default { get; } = new vdLight { Name = "Default" };
    }

    public partial class vdLayouts : vdCollection<vdLayout>
    {
    }

    public partial class vdXProperties : vdCollection<vdXProperty>
    {
        public vdXProperty Add(string name)
        {
            vdXProperty ret = new vdXProperty { Name = name };
            Add(ret);
            return ret;
        }
    }

    public partial class vdSectionClips : vdCollection<vdSectionClip>
    {
    }

    public partial class vdAttribs : vdCollection<vdAttrib>
    {
    }

    public partial class vdCurves : vdCollection<vdCurve>
    {
        public MiviTro.Geometry.GpcWrapper.ClippingOperation Operation { get; set; }
    }

    public partial class vdEntities
    {
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdFigure : ISupport_grLayer, IUrl, IToolTip, IVDHandle
    {
        IgrLayer ISupport_grLayer.Layer
        {
            get { return Layer; }
        }

        public ulong HandleId
        {
            get { return Handle.Value; }
        }

        public enum VisibilityEnum
        {
            Visible = 0,
            Invisible = 1,
            HighLighted = 2
        }

        public VisibilityEnum visibility { get; set; }
        public string URL { get; set; } = "";
        public string ToolTip { get; set; } = "";
        public double PenWidth { get; set; }
        public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
        public double Thickness { get; set; }

        /// <summary>The figure's coordinate system: the stand-in keeps figures in world coordinates.</summary>
        public Matrix ECSMatrix
        {
            get { return new Matrix(); }
        }

        /// <summary>The stand-in computes no exploded geometry: it makes none.</summary>
        public vdEntities Explode()
        {
            return new vdEntities();
        }

        public void MatchProperties(vdFigure other, vdDocument document)
        {
            Layer = other.Layer;
            PenColor = other.PenColor;
            LineType = other.LineType;
            LineTypeScale = other.LineTypeScale;
            LineWeight = other.LineWeight;
            PenWidth = other.PenWidth;
        }
    }

    public partial class vdLayer : IgrLayer
    {
        public bool VisibleOnForms { get; set; } = true;
    }

    public partial class vdLayout
    {
        public string Name { get; set; } = "Model";
        public gPoint ViewCenter { get; set; } = new gPoint();
        public double ViewSize { get; set; } = 1;
        public Matrix World2ViewMatrix { get; set; } = new Matrix();
        public vdRender.Mode RenderMode { get; set; }
        public bool ShowHidenEdges { get; set; }
        public vdRender.VdConstPerspectiveMod PerspectiveMod { get; set; }
        public double FocalLength { get; set; }
        public double LensAngle { get; set; }
        public Box Limits { get; set; } = new Box();
        public vdPrint Printer { get; } = new vdPrint();
        public vdSectionClips Sections { get; } = new vdSectionClips();
        public Color BkColorEx { get; set; } = Color.Empty;
        public VdConstSpaceMode SpaceMode { get; set; }
        public vdViewport ActiveViewPort { get; set; }
        public bool GridMode { get; set; }
        public double GridSpaceX { get; set; }
        public double GridSpaceY { get; set; }
        public bool SnapMode { get; set; }
        public double SnapSpaceX { get; set; }
        public double SnapSpaceY { get; set; }
        public double SnapAngle { get; set; }
        public vdRender.VdConstSnapStyle SnapStyle { get; set; }
        public vdRender.VdConstSnapIso SnapIso { get; set; }
        public gPoint SnapBase { get; set; } = new gPoint();
    }

    public partial class vdTextstyle
    {
        public grTextStyleExtra Extra { get; } = new grTextStyleExtra();
    }

    public partial class vdLineType
    {
        public grLineType GetgrLineType()
        {
            return new grLineType(this);
        }
    }

    public partial class vdBlock
    {
        public bool IsXref
        {
            get { return !string.IsNullOrEmpty(ExternalReferencePath); }
        }

        public bool Contains(Type type)
        {
            return Entities.Exists(entity => type.IsInstanceOfType(entity));
        }
    }

    public partial class vdHatchPattern
    {
        public void CopyFrom(vdHatchPattern other)
        {
            PatternLines.Clear();
            if (other != null)
            {
                Name = other.Name;
                PatternLines.AddRange(other.PatternLines);
            }
        }
    }

    public partial class vdImageDef
    {
        private ByteArray _bytes = new ByteArray();

        public string Name { get; set; }
        public string FileName { get; set; } = "";
        public Color Transparency { get; set; } = Color.Empty;
        public bool IsEmbeded { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public ByteArray Bytes
        {
            get { return _bytes; }
        }

        public ImageBind Image
        {
            get { return new ImageBind(_bytes.ToArray()); }
        }

        public void InternalSetBytes(ByteArray bytes)
        {
            _bytes = bytes ?? new ByteArray();
        }
    }
}

namespace MiviTro.Professional.vdFigures
{
    public partial class vdPolyline : IvdHatchFigure
    {
        public override gPoints GetSamplePoints(int segments, double width)
        {
            gPoints ret = new gPoints();
            foreach (Vertex vertex in VertexList)
                ret.Add(new gPoint(vertex.x, vertex.y, vertex.z));
            return ret;
        }
    }

    public partial class vdCircle : IvdHatchFigure
    {
    }

    public partial class vdEllipse : IvdHatchFigure
    {
        public vdHatchProperties HatchProperties { get; set; }
    }

    public partial class vdRect : vdCurve, IvdHatchFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Rotation { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public vdHatchProperties HatchProperties { get; set; }
    }

    public partial class vdText
    {
        public VdConstTextstyleFlag Flag { get; set; }
    }

    public partial class vdAttrib : vdText
    {
        public bool InVisibleMode { get; set; }
        public string TagString { get; set; } = "";
        public string ValueString { get; set; } = "";
    }

    public partial class vdAttribDef : vdText
    {
        public bool InVisibleMode { get; set; }
        public string TagString { get; set; } = "";
        public string PromptString { get; set; } = "";
        public string ValueString { get; set; } = "";
    }

    public partial class vd3DFace : vdFigure
    {
        public int EdgeVisibility { get; set; }
        public gPoints VertexList { get; set; } = new gPoints { new gPoint(), new gPoint(), new gPoint(), new gPoint() };
    }

    public partial class vdImage : IvdHatchFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Rotation { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public vdHatchProperties HatchProperties { get; set; }
        public VdConstImg Display { get; set; } = VdConstImg.ShowImage;
        public double ImageScale { get; set; } = 1;
        public gPoints ClipBoundary { get; set; } = new gPoints();
        public vdImageDef ImageDefinition { get; set; }
    }

    public partial class vdInsert : vdFigure
    {
        public vdBlock Block { get; set; }
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Rotation { get; set; }
        public double Xscale { get; set; } = 1;
        public double Yscale { get; set; } = 1;
        public double Zscale { get; set; } = 1;
        public short Rows { get; set; } = 1;
        public short Columns { get; set; } = 1;
        public double RowDist { get; set; }
        public double ColumnDist { get; set; }
        public vdAttribs Attributes { get; } = new vdAttribs();
    }

    public partial class vdPoint : vdFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();
    }

    public partial class vdPolyface : vdFigure
    {
        public gPoints VertexList { get; set; } = new gPoints();
        public Int32Array FaceList { get; set; } = new Int32Array();
    }

    public partial class vdPolyhatch : vdFigure, IvdHatchFigure
    {
        public vdPolyCurves PolyCurves { get; } = new vdPolyCurves();
        public vdHatchProperties HatchProperties { get; set; }
    }

    public partial class vdViewport : vdFigure
    {
        private vdHandle _clipHandle;

        public gPoint Center { get; set; } = new gPoint();
        public double Width { get; set; }
        public double Height { get; set; }
        public vdRender.Mode RenderMode { get; set; }
        public bool ShowHidenEdges { get; set; }
        public gPoint ViewCenter { get; set; } = new gPoint();
        public double ViewSize { get; set; } = 1;
        public Matrix World2ViewMatrix { get; set; } = new Matrix();
        public StringArray FrozenLayerList { get; set; } = new StringArray();
        public vdSectionClips Sections { get; } = new vdSectionClips();
        public Color BkColorEx { get; set; } = Color.Empty;
        public vdFigure ClipObj { get; set; }

        public void SetClipHandle(vdHandle handle)
        {
            _clipHandle = handle;
        }
    }

    public partial class vdLight : vdPrimary
    {
        /// <summary>Light intensities; each value is the intensity out of 255.</summary>
        public enum LightIntensity
        {
            VeryWeak = 25,
            Weak = 64,
            Medium = 128,
            High = 191,
            VeryHigh = 255
        }

        public string Name { get; set; } = "";
        public bool Enable { get; set; } = true;
        public vdConstLight TypeOfLight { get; set; }
        public LightIntensity Intensity { get; set; } = LightIntensity.Medium;
        public Color color { get; set; } = Color.White;
        public gPoint Position { get; set; } = new gPoint();
        public Vector Direction { get; set; } = new Vector(0, 0, -1);
        public double SpotAngle { get; set; }

        public double IntensityValue
        {
            get { return (double)Intensity; }
            set { Intensity = (LightIntensity)value; }
        }

        public void SetDirectionalLight(Vector direction, LightIntensity intensity, Color lightColor)
        {
            TypeOfLight = vdConstLight.vdDistantLight;
            Direction = direction;
            Intensity = intensity;
            color = lightColor;
        }

        public void SetPositionlLight(gPoint position, LightIntensity intensity, Color lightColor)
        {
            TypeOfLight = vdConstLight.vdPointLight;
            Position = position;
            Intensity = intensity;
            color = lightColor;
        }

        public void SetSpotLight(gPoint position, Vector direction, double angle, LightIntensity intensity, Color lightColor)
        {
            TypeOfLight = vdConstLight.vdSpotLight;
            Position = position;
            Direction = direction;
            SpotAngle = angle;
            Intensity = intensity;
            color = lightColor;
        }
    }

    public partial class vdDimension
    {
        [Flags]
        public enum DimOverWrite
        {
            DimScalfOverride = 1,
            DimArrowSizeOverride = 2,
            DimTextHeightOverride = 4,
            DimTextDistOverride = 8,
            DimTextVerJustOverride = 16,
            DimTextHorAngleOverride = 32,
            DimTextColorOverride = 64,
            DimExtLineColorOverride = 128,
            DimExtLineDist1Override = 256,
            DimExtLineDist2Override = 512,
            DimExtLineVisibleOverride = 1024,
            DimPrecisionOverride = 2048,
            DimLfacOverride = 4096,
            DimLineIsInvOverride = 8192,
            DimlunitOverride = 16384,
            DimAunitOverride = 32768,
            DimadecOverride = 65536,
            DimTolOverride = 131072,
            DimtpOverride = 262144,
            DimBlkOverride = 524288,
            DimzinOverride = 1048576,
            DimazinOverride = 2097152,
            DimTmOverride = 4194304,
            DimLineColorOverride = 8388608,
            DimDumstrOverride = 16777216,
            dimscalefactor = DimScalfOverride,
            dimarrowsize = DimArrowSizeOverride,
            dimtextheight = DimTextHeightOverride,
            dimtextdist = DimTextDistOverride,
            dimtextverjust = DimTextVerJustOverride,
            dimtextrotation = DimTextHorAngleOverride,
            dimtexthorjust = 33554432,
            dimtextcolor = DimTextColorOverride,
            dimextlinecolor = DimExtLineColorOverride,
            dimextlinedist1 = DimExtLineDist1Override,
            dimextlinedist2 = DimExtLineDist2Override,
            dimextlinevisible = DimExtLineVisibleOverride,
            dimadecprecision = DimPrecisionOverride,
            dimlinerfscale = DimLfacOverride,
            dimlineisnvisible = DimLineIsInvOverride,
            dimlunitformat = DimlunitOverride,
            dimaunit = DimAunitOverride,
            dimtoleArnce = DimTolOverride,
            dimToleranceUppervalue = DimtpOverride,
            dimtolerancelowervalue = DimTmOverride,
            dimzerosuppress = DimzinOverride,
            dimAzerosuppress = DimazinOverride,
            dimpostfix = DimDumstrOverride,
            dimlinecolor = DimLineColorOverride,
            dimblock = DimBlkOverride,
            Arrow = DimBlkOverride,
            ArrowSize = DimArrowSizeOverride,
            DimAdec = DimadecOverride,
            DimAunit = DimAunitOverride,
            DimaZin = DimazinOverride,
            DimLineColor = DimLineColorOverride,
            DimPrecision = DimPrecisionOverride,
            DimLinearScaleFactor = DimLfacOverride,
            DimLunit = DimlunitOverride,
            Post = DimDumstrOverride,
            DimTm = DimTmOverride,
            DimTol = DimTolOverride,
            DimTp = DimtpOverride,
            DimZin = DimzinOverride,
            ExtLineColor = DimExtLineColorOverride,
            ExtLineDist1 = DimExtLineDist1Override,
            ExtLineDist2 = DimExtLineDist2Override,
            ExtLineVisible = DimExtLineVisibleOverride,
            LineIsInvisible = DimLineIsInvOverride,
            ScaleFactor = DimScalfOverride,
            TextColor = DimTextColorOverride,
            TextDist = DimTextDistOverride,
            TextHeight = DimTextHeightOverride,
            TextHeightGridIndex = 33554432,
            TextHorRotation = DimTextHorAngleOverride,
            TextVerJust = DimTextVerJustOverride,
        }

        public VdConstDimTextVerJust TextVerJust { get; set; }
        public VdConstDimTextHorRot TextHorRotation { get; set; }
        public bool ExtLineVisible { get; set; } = true;
        public bool LineIsInvisible { get; set; }
        public LUnits.LUnitType DimLunit { get; set; }
        public AUnits.AUnitType DimAunit { get; set; }
        public short DimAdec { get; set; }
        public bool DimTol { get; set; }
        public double DimTp { get; set; }
        public double DimTm { get; set; }
        public AUnits.AZeroSuppression DimaZin { get; set; }
        public string PostString { get; set; } = "";
        public vdBlock ArrowBlock { get; set; }
        public int DimOverwriteValue { get; set; }
    }
}

namespace MiviTro.Geometry
{
    public partial class AUnits
    {
        public AUnitType UType { get; set; }
        public short Precision { get; set; }
    }

    public partial class LUnits
    {
        public LUnitType UType { get; set; } = LUnitType.Decimal;
        public short Precision { get; set; } = 4;
    }
}
