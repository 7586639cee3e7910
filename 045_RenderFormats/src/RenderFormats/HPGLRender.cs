/*
 * Turns the render calls into HP-GL plotter commands written as ASCII text to the stream given to
 * InitializeStream. Until that stream exists the renderer is in scan mode, and every drawing
 * method returns without writing. IntializePaper sets hpglMatrix, which maps view coordinates to
 * integer plotter units. StartDraw writes the header and pushes a matrix, and EndDraw pops it and
 * ejects the page. Lines, polylines, image frames, text outlines and the edges of solid polygons
 * all reach PointsToString, which turns them into pen-up, pen-down and absolute-move commands.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MiviTro.Render;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.DrawElements;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;
using Matrix = MiviTro.Geometry.Matrix;

namespace RenderFormats
{
    public class HPGLRender:RenderFormat
    { 
        public const string Description = "HP-GL";
        public const string Extension = "HPG";
        /// <summary>
        /// Writer for the HP-GL output, or null in scan mode. IsScanMode tests this field and not
        /// the base class stream, so only this class decides whether output is written.
        /// </summary>
        StreamWriter mStream;

        private string mFullPath = "";
        public override bool IsScanMode
        {
            get
            {
                // This replaces the base test on purpose: InitializeStream here does not call the
                // base method, so the base stream field stays null.
                return this.mStream == null;
            }
        }
        public override bool StreamToFile(MemoryStream stream, string filename)
        {
            return base.StreamToFile(stream, filename);
        }
        public override void InitializeStream(Stream stream)
        {
            // Clearing the writer first means that passing null puts the renderer back into scan
            // mode.
            mStream = null;
            if (stream != null)
            {
                this.mStream = new StreamWriter(stream,Encoding.ASCII, 4096);
                // AutoFlush sends each short command straight to the underlying stream, so no text
                // is left in the 4096-byte buffer when drawing ends.
                mStream.AutoFlush = true;
            }
        }
        public override string PathFileName
        {
            get
            {
                return this.mFullPath;
            }
            set
            {
                this.mFullPath = value;
            }
        }

        /// <summary>
        /// Maps view coordinates to plotter units. It is set by IntializePaper and applied last,
        /// inside PointToString, after any render matrix.
        /// </summary>
        Matrix hpglMatrix = new Matrix();
        public HPGLRender()
        {
        }
        public override void IntializePaper(gPoint upperleft, double width, double height)
        {
            
            // scy is 40·height/ViewSize. With ViewSize 200 and height 100, sc is 2 and scy is 20.
            // A view span of ViewSize then becomes 40·height units, which is height millimetres at
            // the HP-GL rate of 40 units per millimetre if height is given in millimetres.
            double sc = ViewSize / height;
            double scy = 40d / sc;
            // The offsets are multiplied by scy beforehand, so the translation is in plotter
            // units. It moves ViewCenter.x − width/2 and ViewCenter.y − ViewSize/2 toward the
            // plotter origin.
            double mSX = scy * (ViewCenter.x - width / 2d);
            double mSY = scy * (ViewCenter.y - ViewSize / 2d);

            hpglMatrix.IdentityMatrix();
            hpglMatrix.ScaleMatrix(scy, scy, 1);
            hpglMatrix.TranslateMatrix(-mSX, -mSY, 0);
        }
        string PointToString(gPoint pt)
        {
            // Only hpglMatrix is applied here, so callers must already have put pt in view
            // coordinates.
            gPoint pp = hpglMatrix.Transform(pt);
            return DoubleToString(pp.x) + "," + DoubleToString(pp.y);
        }
        string DoubleToString(double value)
        {
            // Adds 0.49999 and truncates toward zero. So 2.6 gives 3, 2.5 gives 2 (2.99999
            // truncated), and −0.6 gives 0 (−0.10001 truncated).
            return ((int)(value+0.49999)).ToString();
        }
        /// <summary>
        /// Writes "PU,x0,y0;PD;PA,x1,y1;…PU;". The pen moves up to the first point, goes down,
        /// draws absolute moves through the other points and is lifted again. Null input or fewer
        /// than two points writes nothing. matrixToView, if it is given, is applied to a new list
        /// before hpglMatrix.
        /// </summary>
        void PointsToString(gPoints points, Matrix matrixToView)
        {
            if (points == null) return;
            if (points.Count < 2) return;
            gPoints ps = new gPoints();
            ps.AddRange(points);
            if (matrixToView != null)
                matrixToView.Transform(ps);
            bool first = true;
            mStream.Write("PU,");
            foreach (gPoint pt in ps)
            {
                if (!first)
                    mStream.Write("PA,");
                mStream.Write(PointToString(pt));
                mStream.Write(";");
                if (first)
                    mStream.Write("PD;");
                first = false;
            }
            mStream.Write("PU;");
        }

        /// <summary>
        /// Always true, which makes PenStyleChanged measure pen widths at VportScale 1.
        /// </summary>
        public override bool IsWire2d
        {
            get
            {
                return true;
            }
        }

        public override int CurveResolution
        {
            get
            {
                return 2000;
            }
        }
        
        public override float DpiY
        {
            get
            {
                // 1016 is 40 plotter units per millimetre × 25.4, the number of plotter units per
                // inch.
                return 1016;
            }
        }

        /// <summary>
        /// Left empty because a plotter has no background to fill.
        /// </summary>
        public override void Clear(Color color, bool applyGradient)
        {
        }
        public override void StartDraw(bool updateproperties)
        {
            if (IsScanMode) return;
            // IN resets the plotter and IP and SC restore the default scaling. SP1 selects pen 1,
            // and the pen then moves up to 0,0 with a zero width, before any geometry is written.
            mStream.Write("IN;");
            mStream.Write("IP;");
            mStream.Write("SC;");
            mStream.Write("SP1;");
            mStream.Write("PU;");
            mStream.Write("PA,0,0;");
            mStream.Write("PW0;");
            base.StartDraw(updateproperties);
            // Gives drawing a base matrix of its own. EndDraw pops it before base.EndDraw runs.
            this.PushMatrix(new Matrix());
        }
        public override void EndDraw()
        {
            if (IsScanMode) return;
            mStream.Write("PU;");
            // PG ends the plot, which advances the page.
            mStream.Write("PG;");
            PopMatrix();
            base.EndDraw();
        }

        public override void PenStyleChanged(vdGdiPenStyle previousPen)
        {
            if (IsScanMode) return;
            base.PenStyleChanged(previousPen);
            // VportScale is changed only for the width queries below and is put back before
            // anything is written, so scaling elsewhere is unaffected.
            double d = this.VportScale;
            if (IsWire2d)
                VportScale = 1; 
            double mpixelWidth =this.PenStyle.GetPixelWidth(this);
            double pmpixelWidth=mpixelWidth;
            if (previousPen!=null)
                pmpixelWidth = previousPen.GetPixelWidth(this);
            VportScale = d;
            // A new PW is written only if the colour or the pixel width has changed. A colour
            // change alone writes the same width again and selects no other pen.
            if (previousPen != null)
            {
                if (previousPen.color.Equals(this.PenStyle.color))
                    if (mpixelWidth == pmpixelWidth)
                        return;
            }
            // Turns pixels into millimetres at 1016 dpi. 8 pixels × 25.4/1016 gives "PW0.2;". The
            // invariant culture keeps a dot as the decimal separator.
            double mWidth = mpixelWidth * (25.4f / DpiY);
            mStream.Write("PW" + mWidth.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture) + ";");
        }
        public override void OnUpdateClipping(bool ispop)
        {
            if (IsScanMode) return;
            if (ispop)
            {
                // A bare IW restores the default input window, which removes the clip.
                mStream.Write("IW;");
                return;
            }
            // The clip region is sent as one rectangle bounding all its polygons. If GetPolygons
            // returns null, no IW command is written.
            vdArray<gPoints> polys = this.ClippingRegion.GetPolygons();
            if (polys == null) return;
            Box bx = new Box();
            foreach (gPoints ps in polys)
                bx.AddBox(ps.GetBox());
            mStream.Write("IW "+PointToString(bx.Min)+","+PointToString(bx.Max)+";");
        }

        public override void DrawLine(object sender, gPoint sp, gPoint ep)
        {
            if (IsScanMode) return;
            // A non-solid line type under the Reverse highlight filter is handed to the line type,
            // which splits it into dashes. Every other case is drawn as a plain two-point
            // polyline.
            if (!this.PenStyle.LineType.IsDrawSolid(this) && ActiveHighLightFilter == HighLightFilter.Reverse)
            {
                PenStyle.LineType.DrawLine(sender, this, sp, ep, 0.0, true);
                return;
            }
            gPoints pss = new gPoints();
            pss.Add(sp);
            pss.Add(ep);
            DrawPLine(sender, pss);
        }

        public override void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2)
        {
            if (IsScanMode) return;
            gPoints pss = new gPoints();
            pss.Add(p1);
            pss.Add(p2);
            // The end points are in pixel space. Pixel2ViewMatrix brings them into view space, and
            // this path skips the line-type check.
            PointsToString(pss, this.Pixel2ViewMatrix);
        }

        public override void DrawPLine(object sender, gPoints points)
        {
            if (IsScanMode) return;
            if (points == null) return;
            if (points.Count < 2) return;
            if (!this.PenStyle.LineType.IsDrawSolid(this) && ActiveHighLightFilter == HighLightFilter.Reverse)
            {
                PenStyle.LineType.DrawPLine(sender, this, points, 0.0);
                return;
            }
            PointsToString(points, CurrentMatrix);
        }

        public override void DrawSolidPolygon(object sender, gPoints inpoints, PolygonType ptype)
        {
            if (IsScanMode) return;
            // The points are moved into view space here, and PushToViewMatrix is pushed, so that
            // the hatch's drawing calls are not transformed a second time.
            gPoints vg = CurrentMatrix.Transform(inpoints, ptype == PolygonType.CompetePolygon);
            this.PushToViewMatrix();
            grHatch hh = new grHatch();
            grPLine pl= new grPLine();
            pl.Points.AddRange(vg);
            pl.Points.makeClosed();
            hh.Childs.AddItem(pl);
            hh.operationFlag.AddItem(GpcWrapper.ClippingOperation.Union);
            // The hatch holds one closed polyline joined by union. Its solid drawing comes back
            // into this renderer's own methods, and PopMatrix must follow to undo the push.
            hh.DrawSolidChilds(this);
            PopMatrix();
        }

        public override void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox)
        {
            if (IsScanMode) return;
            grTextStyleExtra textExtra = extra; 
            if (textExtra == null)
                textExtra = style.Extra;
            Box bx = new Box((textBox != null ) ? textBox : style.GetBaseTextBox(str,textExtra));
            // The decoration lines are drawn before the SHX or TrueType attempts. They are
            // therefore written even when one of those attempts draws the text.
            if (textExtra.IsUnderLine)
                DrawLine(this, new gPoint(bx.Left, -(style.Ascent * .2) - (style.Ascent) - style.TopLeftOffsetY), new gPoint(bx.Right, -(style.Ascent * .2) - style.Ascent - style.TopLeftOffsetY));
            if (textExtra.IsStrikeOut)
                DrawLine(this, new gPoint(bx.Left, (bx.Top + bx.Bottom) / 2), new gPoint(bx.Right, (bx.Top + bx.Bottom) / 2));
            if (textExtra.IsOverLine)
                DrawLine(this, new gPoint(bx.Left, style.Ascent * 1.2 - style.Ascent - style.TopLeftOffsetY), new gPoint(bx.Right, style.Ascent * 1.2 - style.Ascent - style.TopLeftOffsetY));

            // The SHX drawing is tried first and then TrueType. The GraphicsPath outline below is
            // used only when both return false.
            if (style.DrawSHXString(sender, this, extra, str))
                return;
            if (style.DrawTTFString(sender, this, extra, str))
                return;
           
            GraphicsPath gp = new GraphicsPath();
            // Style value 1 is FontStyle.Bold and 0 is regular. The path is built at the origin in
            // font units, and CurrentMatrix places it later.
            gp.AddString(str, style.FontFamily, textExtra.Bold ? 1 : 0, style.EmHeight, new Point(0, 0), new StringFormat());
            // DpiY·0.025/25.4 equals 1, so flatness is 0.4·PixelSize divided by the Y scale of the
            // matrix, with a floor of 0.25. Smaller values give more line segments per curve.
            float flatness = (float)(0.4 * PixelSize / CurrentMatrix.Properties.Scales.y) * DpiY * 0.025f / 25.4f;
            flatness = Math.Max(0.25f, flatness);
            gp.Flatten(new System.Drawing.Drawing2D.Matrix(), flatness);
            if (gp.PointCount == 0)
            {
                gp.Dispose();
                return;
            }
            vdArray<gPoints> gps = new vdArray<gPoints>();
            gPoints ps = new gPoints();
            byte[] ptype = gp.PathTypes;
            PointF[] pts = gp.PathPoints;
            // After Flatten the figures hold only lines. Type 0 (start) closes and stores the
            // figure being built and opens a new one, and odd types (line) add a point. Y is
            // negated because GDI+ has Y pointing down.
            for (int i = 0; i < ptype.Length; i++)
            {
                byte pt = ptype[i];
                if (pt == 0)
                {
                    if (ps.Count > 0)
                    {
                        ps.makeClosed();
                        gps.AddItem(ps);
                    }
                    ps = new gPoints();
                    ps.Add(new gPoint(pts[i].X, -pts[i].Y));
                }
                else if ((pt & 1) == 1)
                    ps.Add(new gPoint(pts[i].X, -pts[i].Y));
                else if ((pt & 2) == 2)
                {
                    ps.makeClosed();
                    pt = 3;
                }
                else if ((pt & 3) == 3)
                    pt = 2;
                else
                    pt = 2;
            }
            if (ps.Count > 0)
            {
                ps.makeClosed();
                gps.AddItem(ps);
            }
            gp.Dispose();
            foreach (gPoints gg in gps)
                PointsToString(gg, CurrentMatrix);
        }

        public override void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints inpoints)
        {
            if (IsScanMode) return;
            gPoints ps = new gPoints();
            ps.AddRange(inpoints);
            ps.makeClosed();
            // Images are not rasterised. Only the outline of the image polygon is drawn, closed.
            DrawPLine(sender,ps);
        }
        public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight)
        {
            if (IsScanMode) return;
            gPoints ps = new gPoints();
            // Draws the frame of the image, a rectangle from 0,0 to cWidth,cHeight, in the current
            // matrix space.
            ps.Add(new gPoint(0, cHeight));
            ps.Add(new gPoint(cWidth, cHeight));
            ps.Add(new gPoint(cWidth, 0 ));
            ps.Add(new gPoint(0,0));
            ps.makeClosed();
            DrawPLine(sender,ps );
        }
    }
}
