// Stands in for the MiviTro CAD engine: the table records, figures and collections that 013 (the ActiveX object
// model) calls. Each holds the properties it is given; lengths and areas are the plain geometry of the points
// held; nothing is drawn, exploded or offset (those report that nothing was made).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdFigure
    {

        public bool HighLight { get; set; }
        public bool ShowGrips { get; set; }

        /// <summary>The box around the figure's sample points (a circle or an arc in 64 segments).</summary>
        public Box BoundingBox
        {
            get
            {
                Box box = new Box();
                foreach (gPoint p in GetSamplePoints(64, 0))
                    if (p != null)
                        box.AddPoint(p);
                return box;
            }
        }

        public bool IsVisible() { return visibility == VisibilityEnum.Visible && !Deleted && (Layer == null || !Layer.Frozen); }
        public bool Is3dSectionVisible(Matrix matrix) { return true; }
        public void Draw(vdRender render) { }
        public void DrawGrips(vdRender render) { }

        public gPoints GetGripPoints() { return new gPoints(DefiningPoints()); }

        public void MoveGripPointsAt(Int32Array indexes, double dx, double dy, double dz)
        {
            gPoint[] points = DefiningPoints();
            foreach (int i in indexes)
                points[i].CopyFrom(new gPoint(points[i].x + dx, points[i].y + dy, points[i].z + dz));
        }

        /// <summary>The stand-in computes no intersections: it reports none.</summary>
        public bool IntersectWith(vdFigure figure, object option, gPoints points) { return false; }

    }

    public partial class vdLayer
    {
    }

    public partial class vdLayout
    {
        public Matrix World2UserMatrix { get; set; } = new Matrix();
        public Matrix User2WorldMatrix { get { return World2UserMatrix.GetInvertion(); } }
        public Bitmap MemoryBitmap { get; set; }
        public Graphics MemoryGraphics { get; set; }

        public void ActionAdd(object action) { }
        public void Redraw(bool force) { }

        /// <summary>No view to pick from in the stand-in: nothing is found at a point.</summary>
        public vdFigure GetEntityFromPoint(Point point, int pickSize, bool checkLocked) { return null; }

        public vdFigure GetEntityFromPoint(Point point, int pickSize, bool checkLocked, vdDocument.LockLayerMethodEnum method) { return null; }

        public vdFigure GetInnerEntityFromPoint(out Matrix matrix, out vdFigure outer, Point point, int pickSize, bool checkLocked)
        {
            matrix = new Matrix();
            outer = null;
            return null;
        }

        /// <summary>No view to snap on in the stand-in: no snap point is found.</summary>
        public OsnapPoints GetOsnapPoints(Point point, int pickSize, gPoint reference, gPoint referenceView, OsnapMode mode, vdFigure figure, bool checkLocked) { return new OsnapPoints(); }

        public void RenderToGraphics(Graphics graphics, Box box, int x, int y, int width, int height, int splitSize) { }
    }

    public partial class vdBlock
    {
        public vdDocument ExternalReference { get; set; }

        public void XrefReLoad() { }

        /// <summary>A new document holding the block's entities in its model.</summary>
        public vdDocument ToDocument()
        {
            vdDocument document = new vdDocument();
            document.Model.Entities.AddRange(Entities);
            return document;
        }
    }

    public partial class vdTextstyle
    {
    }

    public partial class vdDimstyle
    {
    }

    public partial class vdLineType
    {
    }

    public partial class vdHatchPattern
    {
    }

    public partial class vdImageDef
    {
        public int NumColors { get; set; }

    }
}

namespace MiviTro.Professional.vdFigures
{
    public interface IvdFillet
    {
        bool Fillet(double radius, ref vdCurve other, gPoint point1, gPoint point2, out vdArc arc);
    }

    public enum LightType
    {
        DiLight = 0,
        PointLight = 1,
        SpotLight = 2
    }

    /// <summary>A figure made of a curve: lengths and areas from its sample points.</summary>
    public partial class vdCurve : vdFigure
    {

        public double Length()
        {
            gPoints points = GetSamplePoints(36, 0);
            double length = 0;
            for (int i = 1; i < points.Count; i++)
                length += gPoint.Distance3D(points[i - 1], points[i]);
            return length;
        }

        public double Area() { return GetSamplePoints(36, 0).Area(); }

        /// <summary>The stand-in makes no meshes.</summary>
        public vdPolyface ToMesh(int segments) { return null; }

        /// <summary>The stand-in makes no offset curves.</summary>
        public vdCurves getOffsetCurve(double distance) { return new vdCurves(); }

        public double TestOffsetSide(gPoint side) { return 1; }

        /// <summary>Points dividing the curve's sample polyline into equal parts.</summary>
        public gPoints Divide(int segments) { return geomMeasure(Length() / segments); }

        /// <summary>Points along the curve's sample polyline, <paramref name="length"/> apart.</summary>
        public gPoints geomMeasure(double length)
        {
            gPoints points = GetSamplePoints(36, 0), result = new gPoints();
            double next = length, run = 0;
            for (int i = 1; i < points.Count && length > 0; i++)
            {
                double d = gPoint.Distance3D(points[i - 1], points[i]);
                while (run + d >= next - 1e-12 && d > 0)
                {
                    double t = (next - run) / d;
                    result.Add(new gPoint(points[i - 1].x + t * (points[i].x - points[i - 1].x), points[i - 1].y + t * (points[i].y - points[i - 1].y), points[i - 1].z + t * (points[i].z - points[i - 1].z)));
                    next += length;
                }
                run += d;
            }
            return result;
        }

        /// <summary>The sample point nearest to <paramref name="point"/>.</summary>
        public gPoint getClosestPointTo(gPoint point)
        {
            gPoint best = null;
            foreach (gPoint p in GetSamplePoints(36, 0))
                if (best == null || gPoint.Distance3D(p, point) < gPoint.Distance3D(best, point))
                    best = p;
            return best;
        }

        /// <summary>The stand-in breaks no curves.</summary>
        public bool Break(gPoint p1, gPoint p2, out vdFigure second)
        {
            second = null;
            return false;
        }
    }

    public partial class vdLine
    {
    }

    public partial class vdCircle
    {
        public override gPoints GetSamplePoints(int resolution, double pixelSize)
        {
            gPoints points = Globals.GetArcSamplePoints(Math.Max(resolution, 4), Radius, 0, 0);
            foreach (gPoint p in points)
                p.CopyFrom(new gPoint(p.x + Center.x, p.y + Center.y, p.z + Center.z));
            return points;
        }
    }

    public partial class vdArc
    {
        public override gPoints GetSamplePoints(int resolution, double pixelSize)
        {
            gPoints points = Globals.GetArcSamplePoints(Math.Max(resolution, 4), Radius, StartAngle, EndAngle);
            foreach (gPoint p in points)
                p.CopyFrom(new gPoint(p.x + Center.x, p.y + Center.y, p.z + Center.z));
            return points;
        }
    }

    public partial class vdEllipse
    {
        public override gPoints GetSamplePoints(int resolution, double pixelSize)
        {
            gPoints points = new gPoints();
            int n = Math.Max(resolution, 4);
            double sweep = Globals.FixAngle(EndAngle - StartAngle);
            if (sweep == 0)
                sweep = Globals.VD_TWOPI;
            double c = Math.Cos(MajorAngle), s = Math.Sin(MajorAngle), a = MajorLength / 2, b = MinorLength / 2;
            for (int i = 0; i <= n; i++)
            {
                double t = StartAngle + sweep * i / n, x = a * Math.Cos(t), y = b * Math.Sin(t);
                points.Add(new gPoint(Center.x + x * c - y * s, Center.y + x * s + y * c, Center.z));
            }
            return points;
        }
    }

    public partial class vdPolyline
    {
        /// <summary>The stand-in joins nothing: every given entity remains.</summary>
        public vdEntities JoinEntities(vdSelection entities, double equality)
        {
            vdEntities remaining = new vdEntities();
            remaining.AddRange(entities);
            return remaining;
        }

    }

    public partial class vdText
    {

    }

    public partial class vdDimension
    {


        public gPoint GetMtextPosition() { return TextPosition; }

        /// <summary>The measurement held, with the decimal precision and the post string ("&lt;&gt;" stands for the value).</summary>
        public string GetFormattedText()
        {
            string value = (Measurement * LinearScaleFactor).ToString("F" + DecimalPrecision, System.Globalization.CultureInfo.InvariantCulture);
            return string.IsNullOrEmpty(PostString) ? value : PostString.Contains("<>") ? PostString.Replace("<>", value) : value + PostString;
        }
    }

    public partial class vdMText : vdFigure
    {
    }

    public partial class vdAttribDef
    {
    }

    public partial class vdAttrib
    {
    }

}

namespace MiviTro.Professional.vdCollections
{
    public partial class vdAttribs
    {
        public vdAttrib FindTagName(string tag)
        {
            return Find(a => string.Equals(a.TagString, tag, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace MiviTro.Professional.vdFigures
{

    public partial class vdInsert
    {

        /// <summary>One attribute per attribute definition of the block, with its default value.</summary>
        public void CreateDefaultAttributes()
        {
            Attributes.Clear();
            if (Block == null)
                return;
            foreach (vdAttribDef def in Block.Entities.OfType<vdAttribDef>())
                Attributes.Add(new vdAttrib { TagString = def.TagString, ValueString = def.ValueString });
        }

        public bool SetAttribValue(string tag, string value)
        {
            vdAttrib attrib = Attributes.FindTagName(tag);
            if (attrib == null)
                return false;
            attrib.ValueString = value;
            return true;
        }

    }

    public partial class vdRect
    {

        protected override gPoint[] DefiningPoints()
        {
            return new[] { InsertionPoint, new gPoint(0, 0).Polar(Rotation, Width), new gPoint(0, 0).Polar(Rotation + Math.PI / 2, Height) }
                .Select((p, i) => i == 0 ? p : new gPoint(InsertionPoint.x + p.x, InsertionPoint.y + p.y, InsertionPoint.z)).ToArray();
        }
    }

    public partial class vdImage
    {
    }

    public partial class vdViewport
    {
    }

    public partial class vdPolyhatch
    {

        /// <summary>The stand-in makes no meshes.</summary>
        public vdPolyface ToMesh(int segments) { return null; }
    }

    public partial class vdPolyface
    {

        /// <summary>Sum of the faces' areas (each face: four 1-based vertex indexes and a colour).</summary>
        public double Area()
        {
            double area = 0;
            for (int i = 0; i + 4 < FaceList.Count + 1; i += 5)
            {
                gPoints face = new gPoints();
                for (int k = 0; k < 4; k++)
                    if (FaceList[i + k] != 0)
                        face.Add(VertexList[Math.Abs(FaceList[i + k]) - 1]);
                area += Math.Abs(face.Area());
            }
            return area;
        }

        /// <summary>The stand-in sweeps no sections.</summary>
        public bool Generate3dPathSection(vdCurve path, vdCurve section, gPoint basePoint, int resolution, double scale) { return false; }

    }

    public partial class vd3DFace
    {

        public double Area() { return VertexList.Area(); }

    }

    public partial class vdPoint
    {

    }

    public partial class vdLight
    {
    }
}

namespace MiviTro.Professional.vdCollections
{
    /// <summary>A collection's document, set when the document makes its tables.</summary>
    public interface IvdDocumentCollection
    {
        vdDocument Document { get; set; }
    }

    /// <summary>A cursor over a collection: Start/Next/Previous/Last hand back the item there, or null past the ends.</summary>
    public class vdListPosition<T>
    {
        private readonly List<T> mList;
        private int mIndex = -1;

        public vdListPosition(List<T> list)
        {
            mList = list;
        }

        private object At(int index)
        {
            mIndex = index;
            return index >= 0 && index < mList.Count ? (object)mList[index] : null;
        }

        public object Start() { return At(0); }
        public object Last() { return At(mList.Count - 1); }
        public object Next() { return At(Math.Min(mIndex + 1, mList.Count)); }
        public object Previous() { return At(Math.Max(mIndex - 1, -1)); }

        public bool SetPosition(object item)
        {
            int index = item is T ? mList.IndexOf((T)item) : -1;
            if (index < 0)
                return false;
            mIndex = index;
            return true;
        }
    }

    public partial class vdCollection<T> : IvdDocumentCollection
    {
        private vdListPosition<T> mListPosition;

        public vdDocument Document { get; set; }
        public vdListPosition<T> ListPosition { get { return mListPosition ?? (mListPosition = new vdListPosition<T>(this)); } }

        public bool FindItem(T item) { return Contains(item); }

        /// <summary>Drops the empty boundaries of a hatch.</summary>
        public void MakeHatchValid() { RemoveAll(c => c == null || (c is System.Collections.ICollection && ((System.Collections.ICollection)c).Count == 0)); }
        public void InsertAt(int index, T item) { Insert(index, item); }


        /// <summary>Removes the deleted items (the stand-in keeps no references, so only those are unused).</summary>
        public int Purge()
        {
            return RemoveAll(item => item is vdObject && ((vdObject)(object)item).Deleted);
        }

        protected TItem FindNamed<TItem>(Func<TItem, string> name, string value) where TItem : T
        {
            foreach (T item in this)
                if (item is TItem && string.Equals(name((TItem)item), value, StringComparison.OrdinalIgnoreCase))
                    return (TItem)item;
            return default(TItem);
        }

        protected TItem AddNamed<TItem>(TItem item) where TItem : vdPrimary, T
        {
            item.SetUnRegisterDocument(Document);
            item.setDocumentDefaults();
            Add(item);
            return item;
        }
    }

    public partial class vdEntities
    {
        public new vdFigure this[int index] { get { return base[index] as vdFigure; } }

        public new IEnumerator<vdFigure> GetEnumerator() { return this.OfType<vdFigure>().GetEnumerator(); }

        /// <summary>Adds the item; a figure added to a document's entities gets the document and its defaults.</summary>
        public bool AddItem(object item)
        {
            vdPrimary primary = item as vdPrimary;
            if (primary != null && Document != null)
            {
                primary.SetUnRegisterDocument(Document);
                primary.setDocumentDefaults();
            }
            return base.AddItem((vdObject)item);
        }
        public bool RemoveItem(object item) { return Remove(item as vdObject); }
        public void InsertAt(int index, object item) { Insert(index, (vdObject)item); }
        public bool FindItem(vdFigure item) { return Contains(item); }

        public void ChangeOrder(vdFigure figure, bool toBack) { ChangeOrder((vdObject)figure, toBack); }

    }

    public partial class vdCurves : vdCollection<vdCurve>
    {
    }

    public partial class StringArray
    {
    }

    public partial class vdLayers
    {
    }

    public partial class vdTextstyles
    {
        public vdTextstyle Add(string name) { return AddNamed(new vdTextstyle { Name = name }); }
    }

    public partial class vdDimstyles
    {
        public vdDimstyle Add(string name) { return AddNamed(new vdDimstyle { Name = name }); }
    }

    public partial class vdLineTypes
    {
    }

    public partial class vdBlocks
    {

        /// <summary>The stand-in reads no drawing files: no block is made.</summary>
        public vdBlock AddFromFile(string fileName, bool redefine) { return null; }

        public vdBlock AddFromStream(string name, System.IO.Stream stream) { return null; }

        public vdBlock AddFromStream(string name, System.IO.Stream stream, bool redefine) { return null; }
    }

    public partial class vdHatchPatterns
    {
        public vdHatchPattern FindName(string name) { return FindNamed<vdHatchPattern>(l => l.Name, name); }
        public vdHatchPattern Add(string name) { return AddNamed(new vdHatchPattern { Name = name }); }
    }

    public partial class vdLayouts
    {
    }

    public partial class vdImages
    {
        public vdImageDef FindFullPathName(string fileName) { return FindNamed<vdImageDef>(l => l.FileName, fileName); }

    }

    public partial class vdSectionClips
    {
        public vdSectionClip FindName(string name) { return FindNamed<vdSectionClip>(l => l.Name, name); }
        public vdSectionClip Add(string name) { return AddNamed(new vdSectionClip { Name = name }); }
    }

    public partial class vdXProperties
    {

        /// <summary>The properties whose name starts with <paramref name="name"/>.</summary>
        public vdXProperties GetFilterData(string name)
        {
            vdXProperties result = new vdXProperties();
            result.AddRange(this.Where(p => p.Name != null && p.Name.StartsWith(name, StringComparison.OrdinalIgnoreCase)));
            return result;
        }
    }

    public partial class vdSelections
    {
        public vdSelection FindName(string name) { return FindNamed<vdSelection>(l => l.Name, name); }

        public vdSelection Add(string name)
        {
            vdSelection selection = new vdSelection { Name = name };
            selection.SetUnRegisterDocument(Document);
            Add(selection);
            return selection;
        }
    }

    public partial class vdSelection
    {

        private static int mLastId;
        private vdDocument mDocument;


        public int Id { get; private set; }
        public bool HighLight { get; set; }



        public void AddRange(vdSelection selection, AddItemCheck check)
        {
            foreach (vdFigure figure in selection.ToArray())
                AddItem(figure, false, check);
        }


        /// <summary>Selects from the document's active layout: ALL and LAST by the entities held; the window and fence modes by the figures whose defining points lie in the window.</summary>
        public void Select(RenderSelect.SelectingMode mode, gPoints points)
        {
            if (Document == null)
                return;
            List<vdFigure> figures = Document.ActiveLayOut.Entities.OfType<vdFigure>().Where(f => !f.Deleted).ToList();
            if (mode == RenderSelect.SelectingMode.LAST)
                figures = figures.Skip(Math.Max(0, figures.Count - 1)).ToList();
            else if (mode != RenderSelect.SelectingMode.ALL)
            {
                Box window = new Box();
                foreach (gPoint p in points ?? new gPoints())
                    window.AddPoint(p);
                figures = figures.Where(f => f.GetGripPoints().All(window.Contains)).ToList();
            }
            foreach (vdFigure figure in figures)
                AddItem(figure, false, AddItemCheck.DoNotCheckDuplicate);
        }

        /// <summary>Keeps the figures whose layer or type names are in the filter (empty lists accept all).</summary>
        public bool ApplyFilter(vdFilterObject filter)
        {
            RemoveAll(f => !Accepts(filter, f));
            return true;
        }

        public void FilterSelect(vdFilterObject filter)
        {
            if (Document == null)
                return;
            foreach (vdFigure figure in Document.ActiveLayOut.Entities.OfType<vdFigure>())
                if (!figure.Deleted && Accepts(filter, figure))
                    AddItem(figure, false, AddItemCheck.DoNotCheckDuplicate);
        }

        private static bool Accepts(vdFilterObject filter, vdFigure figure)
        {
            bool layer = filter.Layers.Count == 0 || (figure.Layer != null && filter.Layers.Contains(figure.Layer.Name, StringComparer.OrdinalIgnoreCase));
            bool type = filter.Types.Count == 0 || filter.Types.Contains(figure.GetType().Name, StringComparer.OrdinalIgnoreCase);
            return layer && type;
        }


        public void Invalidate() { }

        public void Transformby(Matrix matrix)
        {
            foreach (vdFigure figure in this)
                figure.Transformby(matrix);
        }

        /// <summary>The stand-in draws nothing: the image is blank, in the background colour.</summary>
        public Bitmap ToImage(Color background, vdRender render, Size size, Box box)
        {
            Bitmap bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(background);
            return bitmap;
        }
    }
}

namespace MiviTro.Professional.vdCollections
{
    public partial class vdLights
    {
        public vdLight FindName(string name) { return FindNamed<vdLight>(l => l.Name, name); }

        public vdLight Add(string name)
        {
            vdLight light = new vdLight { Name = name };
            light.SetUnRegisterDocument(Document);
            Add(light);
            return light;
        }
    }
}
