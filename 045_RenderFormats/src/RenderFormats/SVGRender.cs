/*
 * Writes a drawing as an SVG document by overriding the drawing callbacks of the base RenderFormat
 * and sending each primitive to an XmlWriter. Drawing runs in two passes. A scan pass, where
 * InitializeStream was given null so no writer exists, only records the SHX characters and images
 * that will be needed. A write pass then emits the root element, a defs block of SHX glyph fonts
 * built from the scan results, and one SVG element per line, polygon, text or image. Nesting must
 * balance: StartDraw opens the root and a top group that EndDraw closes, and the push/pop pairs
 * for figures and clipping open and close matching groups. StreamToFile can afterwards copy script
 * files next to the saved SVG.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using MiviTro.Render;
using MiviTro.Geometry;
using MiviTro.Serialize;
using MiviTro.Generics;
using System.Drawing;
using System.Drawing.Imaging;
using RenderFormats.Properties;
namespace RenderFormats
{
    /// <summary>
    /// Summary description for SvgRender.
    /// </summary>

    public class SvgRender : RenderFormat
    {
        /// <summary>
        /// Script file names. StartDraw emits one script element per name, and StreamToFile copies
        /// each file beside the output when the scripts are not embedded.
        /// </summary>
        string[] javaList = new string[] { "svgmain.js"};
        /// <summary>
        /// Folder prefix that is joined directly to each script name, so it must end with a
        /// separator.
        /// </summary>
        string JavaPath = @"C:\fenberel6\BusinessLogic\RenderFormats\svgJavaScript\";
        /// <summary>
        /// When set, each top-level figure is wrapped in a group with mouse handlers, type name,
        /// handle id and tooltip. Elements also carry an idvalue attribute, and the root gets an
        /// onload handler plus the script elements.
        /// </summary>
        bool useWriteExtraInfo = false;
        /// <summary>
        /// Switches output from pixel space to view coordinates. The view matrix becomes identity
        /// and the world matrix becomes CurrentMatrix. Stroke widths are multiplied by PixelSize,
        /// the top group flips y, and ClipPixelLineDraw writes nothing.
        /// </summary>
        bool useViewCoordsOutput = false;
        /// <summary>
        /// Makes BackGroundColor report BkColor instead of the base value.
        /// </summary>
        bool useExistingBackGroundColor = false;
        /// <summary>
        /// When set with extra info, script text is inlined as CDATA from the resources and the
        /// files are not copied beside the output.
        /// </summary>
        bool embedScripts = false;
        

        /// <summary>
        /// Tracks nesting depth through the wrapper methods only; the root svg element written
        /// directly on m_XmlWriter is not counted.
        /// </summary>
        int ellemid = 0;//for debugging only

        /// <summary>
        /// Copying runs only after the base save succeeds and only in the extra-info, non-embedded
        /// case. A missing source script or a missing output folder skips that file without error.
        /// </summary>
        public override bool StreamToFile(MemoryStream stream, string filename)
        {
            bool ret = base.StreamToFile(stream, filename );
            if (ret)
            {
                if (useWriteExtraInfo && javaList != null)
                {
                    if (!embedScripts)
                        foreach (string str in javaList)
                        {
                            string javap = JavaPath + str;
                            string dirpath;
                            string fileout;

                            if (File.Exists(javap))
                            {
                                dirpath = Path.GetDirectoryName(filename);
                                if (Directory.Exists(dirpath))
                                {
                                    // The target name is built with a backslash, so it assumes a
                                    // Windows-style folder path.
                                    fileout = dirpath + "\\" + str;
                                    // The read-only flag is cleared first so an existing copy can
                                    // be overwritten. It is cleared again afterwards so the new
                                    // copy stays writable.
                                    if (File.Exists(fileout))
                                        File.SetAttributes(fileout, FileAttributes.Normal);
                                    File.Copy(javap, fileout, true);
                                    File.SetAttributes(fileout, FileAttributes.Normal);
                                }
                            }
                        }
                }
            }
            return ret;
        }
        /// <summary>
        /// A null stream puts the renderer in scan mode and clears the collected glyphs so the scan
        /// starts fresh. A real stream keeps mShapes, so the glyphs gathered by the preceding scan
        /// are still there for writedefsAndFonts.
        /// </summary>
        public override void InitializeStream(Stream stream)
        {
            m_XmlWriter = null;
            if (stream == null)
            {
                mShapes.Clear();
                return;
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            // Character checking is off, so text characters that are invalid in XML are written
            // out rather than rejected by the writer.
            settings.CheckCharacters = false;
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            m_XmlWriter = XmlWriter.Create(stream, settings);

        }

        /// <summary>
        /// Handle id of the outermost figure being written. StartWriteElementInfo sets it,
        /// EndWriteElementInfo clears it, and WriteCurrentFigureHandleId emits it.
        /// </summary>
        private string mCurrentIdValue = "";

        XmlWriter m_XmlWriter = null;
        private string mFullPath=".\\\\";
        public override string PathFileName
        {
            get
            {
                return mFullPath   ;
            }
            // The setter also hands the path to ImageBinds.ImagePath so the image registry uses
            // the same location as this renderer.
            set
            {
                mFullPath = value ;
                ImageBinds.ImagePath = mFullPath;
            }
        }

        /// <summary>
        /// Maps an SHX text style to a slot array indexed by character code. A non-zero slot means
        /// that character was drawn during the scan pass and needs a glyph in the defs block.
        /// </summary>
        private Dictionary<grTextStyle, char[]> mShapes = new Dictionary<grTextStyle, char[]>();
        /// <summary>
        /// Every drawing override tests this, so all calls made before a stream is attached, or
        /// after a null one, only collect data.
        /// </summary>
        public override bool IsScanMode
        {
            get
            {
                return m_XmlWriter == null;
            }
        }
        /// <summary>
        /// Start and end go through these wrappers so that ellemid stays in step with the open
        /// elements.
        /// </summary>
        void WriteStartElement(string str)
        {
            ellemid++;
            m_XmlWriter.WriteStartElement(str);
        }

        void WriteAttributeString(string attribute, string value)
        {
            m_XmlWriter.WriteAttributeString(attribute, value);
        }

        void WriteEndElement()
        {
            ellemid--;
            m_XmlWriter.WriteEndElement();
        }
 
        /// <summary>
        /// Emits each point as x, a comma, y and a trailing space. For example, (1,2),(3,4) becomes
        /// "1,2 3,4 " when the format prints whole numbers. An empty list gives an empty string.
        /// </summary>
        string gPointsToString(gPoints pts, string format)
        {
            string ret = "";
            foreach (gPoint pt in pts)
            {
                ret += Serializer.DoubleToString(pt.x, format);
                ret += ",";
                double t = pt.y;
                ret += Serializer.DoubleToString(t, format);
                ret += " ";
            }
            return ret;
        }


        /// <summary>
        /// Alpha is dropped; for example, Color.Red gives "rgb(255,0,0)".
        /// </summary>
        string SystemColorToString(System.Drawing.Color color)
        {
            return "rgb(" + color.R.ToString() + "," + color.G.ToString() + "," + color.B.ToString() + ")";
        }

        void WriteCurrentFigureHandleId()
        {
            if (useWriteExtraInfo)
                WriteAttributeString("idvalue", mCurrentIdValue);
        }


        void WritePenStroke()
        {
            // The pen's pixel width is converted by ScaleMultiplier, which is 1 for pixel output
            // and PixelSize for view output. For example, a 2-pixel pen with pixel size 0.5 writes
            // a width of 1.
            double p = PenStyle.GetPixelWidth(this) * ScaleMultiplier;
            WriteAttributeString("stroke-width", Serializer.DoubleToString(p, DoublePrecisionFormat));
            WriteAttributeString("stroke", SystemColorToString(SystemPenColor));
        }


        /// <summary>
        /// Returns the six affine coefficients as an SVG matrix(a b c d e f) string. It returns
        /// null when As2dMatrix gives none, and callers then skip the element.
        /// </summary>
        string Matrix2dString(Matrix mat, string format)
        {
            double[] m = mat.As2dMatrix();
            if (m == null)
                return null;

            string ret = "matrix(" +
                Serializer.DoubleToString(m[0], format) + " " +
                Serializer.DoubleToString(m[1], format) + " " +
                Serializer.DoubleToString(m[2], format) + " " +
                Serializer.DoubleToString(m[3], format) + " " +
                Serializer.DoubleToString(m[4], format) + " " +
                Serializer.DoubleToString(m[5], format) + ")";
            return ret;
        }
        /// <summary>
        /// Writes one SVG font per collected SHX style, using the same name the text elements
        /// reference in font-family. Each glyph path is built from the style's polylines, and glyph
        /// coordinates and advances are scaled by 1000 and rounded to integers.
        /// </summary>
        void writedefsAndFonts()
        {
            WriteStartElement("defs");

            foreach (KeyValuePair<grTextStyle, char[]> pair in mShapes)
            {
                WriteStartElement("font");
                string fontname = getFontFileName(pair.Key);

                WriteAttributeString("id", fontname);

                WriteStartElement("font-face");
                {
                    WriteAttributeString("font-family", fontname);
                }
                WriteEndElement();

                double width, height, py;
                width = 0;
                height = 0;
                py = 0;
                foreach (char ch in pair.Value)
                {
                    // A zero slot was never marked by Addshape, so that character needs no glyph.
                    if (ch == char.MinValue)
                        continue;
                    // Characters for which the style returns no shape description are left out of
                    // the font.
                    var pschars = pair.Key.ShxShapeDesc(ch, out width, out height, out py);

                    if (pschars != null)
                    {
                        WriteStartElement("glyph");
                        {
                            string chstr = new string(new char[] { ch });
                            WriteAttributeString("unicode", chstr);
                            string p = "";
                            foreach (MiviTro.Geometry.gPoints pss in pschars)
                            {
                                // Each polyline starts a new subpath with M; the coordinates that
                                // follow M without a command are read by SVG as line-to points.
                                p += "M";
                                // For example, a shape point (0.25, -0.5) is written as "250,-500
                                // ".
                                foreach (gPoint ps in pss)
                                    p += Serializer.DoubleToString(ps.x * 1000, "0") + "," + Serializer.DoubleToString(ps.y * 1000, "0") + " ";
                            }
                            WriteAttributeString("d", p);
                            // The advances use the width and height returned by the ShxShapeDesc
                            // call for this same character.
                            WriteAttributeString("horiz-adv-x", Serializer.DoubleToString(width * 1000, "0"));
                            WriteAttributeString("vert-adv-y", Serializer.DoubleToString(height * 1000, "0"));
                        }
                        WriteEndElement();
                    }
                }

                WriteEndElement();
            }
            WriteEndElement();

        }

        /// <summary>
        /// Returns the key whose slot array should receive characters. An equal style is returned
        /// as is. Otherwise a style whose font name matches case-insensitively is reused, so two
        /// styles on the same SHX file share one glyph set. Only when neither exists is a new
        /// 65535-entry array added.
        /// </summary>
        private grTextStyle GetShape(grTextStyle style)
        {
            if (mShapes.ContainsKey(style))
                return style;
            foreach (KeyValuePair<grTextStyle, char[]> pair in mShapes)
            {
                if (string.Compare(getFontFileName(pair.Key), getFontFileName(style), true) == 0)
                {
                    return pair.Key;
                }
            }
            char[] ch = new char[char.MaxValue];
            mShapes.Add(style, ch);
            return style;
        }
        private string getFontFileName(grTextStyle style)
        {
            string s = style.FontFile;
            // Non-SHX styles use the family name. SHX styles use the font file name without
            // extension, so "fonts\simplex.shx" gives "simplex"; a null or empty file name is
            // returned unchanged.
            if (!style.IsSHX)
                s = style.FontFamily.Name;
            else if (s != null && s != "")
                s = System.IO.Path.GetFileNameWithoutExtension (s);
            return s;
        }
        /// <summary>
        /// Only SHX text needs embedded glyphs. Each character is stored in its own slot, making
        /// the slot non-zero, except for character code 0, which stays unmarked.
        /// </summary>
        private void Addshape(grTextStyle style, string str)
        {
            if (!style.IsSHX)
                return;
            grTextStyle key = GetShape(style);
            char[] ch = mShapes[key];
            var strchar = str.ToCharArray();
            foreach (var v in strchar)
            {
                ch[v] = v;
            }
        }

        public override System.Drawing.Color BackGroundColor
        {
            get
            {
                if (useExistingBackGroundColor)
                    return BkColor;
                return base.BackGroundColor;
            }
        }
        protected override string DoublePrecisionFormat
        {
            get
            {
                // View-coordinate output keeps the base precision format; pixel output uses
                // DoublePrecisionFormat2.
                if (useViewCoordsOutput)
                    return base.DoublePrecisionFormat;
                return DoublePrecisionFormat2;
            }
        }
        public override int CurveResolution
        {
            get
            {
                // A fixed value, independent of any base setting.
                return 2000;
            }
        }
        /// <summary>
        /// this function should be surround IsScanMode test
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="sp"></param>
        /// <param name="ep"></param>
        public override void DrawLine(object sender, MiviTro.Geometry.gPoint sp, MiviTro.Geometry.gPoint ep)
        {
            // Scan mode needs nothing from plain lines.
            if (IsScanMode )
                return;
            // A non-solid line type with the Hide highlight filter is handed to the line type,
            // which calls back into this renderer for each piece, using the 3D variant in view
            // output. Any other case becomes a two-point polyline through DrawPLine.
            if (!PenStyle.LineType.IsDrawSolid(this) && ActiveHighLightFilter == vdRender.HighLightFilter.Hide)
            {
                if (!useViewCoordsOutput)
                    PenStyle.LineType.DrawLine(sender, this, sp, ep, 0d, true);
                else
                    PenStyle.LineType.DrawLine3d(sender, this, sp, ep, 0d, true);
            }
            else
            {
                gPoints pts = new gPoints();
                pts.Add(sp);
                pts.Add(ep);
                DrawPLine(sender, pts);
            }
        }

        /// <summary>
        /// Opens the figure group when extra info is on, then an anchor when the object has a
        /// non-empty URL. EndWriteElementInfo closes them in reverse order. The vd_url attribute is
        /// written while the group is still the open element, before the anchor starts.
        /// </summary>
        private void StartWriteElementInfo(object obj)
        {
            if (useWriteExtraInfo)
            {
                WriteStartElement("g");

                WriteAttributeString("onmouseover", "element_mouseover(evt)");
                WriteAttributeString("onmouseout", "element_onmouseout(evt)");
                WriteAttributeString("onmousemove", "element_onmousemove(evt)");
                WriteAttributeString("pointer-events", "visiblePainted");
                WriteAttributeString("typename", obj.GetType().Name);

                IVDHandle vdhandle = obj as IVDHandle;
                if (vdhandle != null)
                {
                    mCurrentIdValue = vdhandle.HandleId.ToString ();
                    WriteAttributeString("id", vdhandle.HandleId.ToString());
                }

                IToolTip tooltip = obj as IToolTip;
                if (tooltip != null)
                    if (tooltip.ToolTip != "")
                        WriteAttributeString("vd_tooltip", tooltip.ToolTip);
            }
            IUrl url = obj as IUrl;
            if (url != null)
            {
                if (url.URL != "")
                {
                    if (useWriteExtraInfo)
                        WriteAttributeString("vd_url", url.URL);
                    WriteStartElement("a");
                    // Uses the xlink prefix declared on the root element in StartDraw.
                    m_XmlWriter.WriteAttributeString("xlink", "href", null, url.URL);

                }
            }



        }

        /// <summary>
        /// Closes the anchor before the group, mirroring StartWriteElementInfo. The object's URL
        /// must not change between the two calls, or the element counts will no longer match.
        /// </summary>
        private void EndWriteElementInfo(object obj)
        {
            IUrl url = obj as IUrl;
            if (url != null)
            {
                if (url.URL != "")
                {
                    WriteEndElement();
                }
            }


            if (useWriteExtraInfo)
            {
                // The handle id is cleared so elements drawn outside any figure carry an empty
                // idvalue.
                mCurrentIdValue = "";
                WriteEndElement();
            }
        }

        public override vdRender.DrawStatus PushDrawFigureList(object obj)
        {
            // The check runs before the base push, so only an outermost object (empty list) opens
            // wrapper elements and nested figures add none.
            if (!IsScanMode )
                if (obj != null)
                    if (DrawFigureList.Count == 0)
            {
                StartWriteElementInfo(obj);
            }
            return base.PushDrawFigureList(obj);
        }
        public override vdRender.DrawStatus PopDrawFigureList(ref bool FreezeDrawEvents)
        {
            object obj = null;
            // The object is read before the base pop removes it; a count of zero after the pop
            // means the outermost figure has just closed.
            if (DrawFigureList.Count > 0)
                obj = DrawFigureList.Peek();
            var st = base.PopDrawFigureList(ref FreezeDrawEvents);
            if (!IsScanMode )
                if (obj != null)
                    if (DrawFigureList.Count == 0)
            {
                EndWriteElementInfo(obj);
            }
            return st;
        }

        /// <summary>
        /// Identity in view output, so coordinates stay in view space instead of being mapped to
        /// pixels.
        /// </summary>
        Matrix get_View2PixelMatrix
        {
            get
            {
                if (!useViewCoordsOutput)
                    return View2PixelMatrix;
                return Matrix.Identity;
            }

        }
        Matrix get_World2Pixelmatrix
        {
            get
            {
                // In view output, CurrentMatrix replaces the world-to-pixel mapping so points end
                // up in view space.
                if (!useViewCoordsOutput)
                    return World2Pixelmatrix;
                return CurrentMatrix;
            }
        }


        double ScaleMultiplier
        {
            get
            {
                // 1 in pixel output, where pen widths are already pixels, and PixelSize in view
                // output.
                if (!useViewCoordsOutput)
                    return 1;
                return PixelSize;
            }

        }
        public override float DpiY
        {
            get
            {
                // Vertical DPI always equals the fixed resolution of 96.
                return Resolution;
            }
        }

        public override int Resolution
        {
            get
            {
                return 96;
            }
            // The setter still forwards to the base, but the getter ignores the stored value and
            // always returns 96.
            set
            {
                base.Resolution = value;
            }
        }

        /// <summary>
        /// this function should be surround IsScanMode test
        /// </summary>
        /// <param name="updateproperties"></param>
        public override void StartDraw(bool updateproperties)
        {
            // Header writing is skipped in scan mode, but the base StartDraw runs in both passes.
            if (updateproperties)
                base.UpdateProperties();

            if (!IsScanMode)
            {
                // The root declares the SVG namespace and the xlink and ev prefixes that later
                // attributes and handlers use.
                m_XmlWriter.WriteStartDocument();
                m_XmlWriter.WriteStartElement("svg", "http://www.w3.org/2000/svg");
                m_XmlWriter.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
                m_XmlWriter.WriteAttributeString("xmlns", "ev", null, "http://www.w3.org/2001/xml-events");
                WriteAttributeString("version", "1.1");
                WriteAttributeString("baseProfile", "full");

                // The viewBox is the clip bounds mapped through the view matrix. For example, a
                // box from (0,0) that is 800 wide and 600 high gives "0 0 800 600".
                var box = ClipBounds.ToBox();
                box.TransformBy(get_View2PixelMatrix);

                WriteAttributeString("viewBox", Serializer.DoubleToString(box.Min.x, DoublePrecisionFormat) + " " +
                Serializer.DoubleToString(box.Min.y, DoublePrecisionFormat) + " " +
                Serializer.DoubleToString(box.Width, DoublePrecisionFormat) + " " +
                Serializer.DoubleToString(box.Height, DoublePrecisionFormat));

                // With preserveAspectRatio set to none, the viewBox is stretched to exactly these
                // pixel dimensions.
                WriteAttributeString("width", Width.ToString ()  );
                WriteAttributeString("height", Height.ToString());

                WriteAttributeString("preserveAspectRatio", "none");
                WriteAttributeString("stroke-linecap", "round");
                WriteAttributeString("stroke-linejoin", "round");
                // Even-odd filling makes inner contours of multi-contour shapes, such as clip
                // paths, render as holes.
                WriteAttributeString("fill-rule", "evenodd");

                if (useWriteExtraInfo)
                {
                    WriteAttributeString("onload", "Init(evt)");
                    if (javaList != null)
                        foreach (string str in javaList)
                        {
                            WriteStartElement("script");
                            WriteAttributeString("type", "text/ecmascript");
                            string content = null;
                            // The resource is looked up by the script name without extension, so
                            // "svgmain.js" looks up "svgmain". A missing resource, or no
                            // embedding, falls back to an xlink reference to the file StreamToFile
                            // copies.
                            if (embedScripts)
                                content = Resources.ResourceManager.GetString(Path.GetFileNameWithoutExtension (str));
                            if (content != null)
                            {
                                m_XmlWriter.WriteCData(content);
                            }
                            else
                                m_XmlWriter.WriteAttributeString("xlink", "href", null, str);
                            WriteEndElement();
                        }
                }
                // Fonts are written before any graphics, from what the scan pass collected;
                // without a prior scan the defs block holds no glyphs.
                writedefsAndFonts();

                // This top group stays open for the whole drawing and is closed first in EndDraw.
                WriteStartElement("g");
                if (useWriteExtraInfo)
                    WriteAttributeString("id", "vd_top_graphics");
                // View output flips y about the box centre. For a box with min y 10 and height 20,
                // the translate is -40, so y maps to 40 - y: 10 becomes 30 and 30 becomes 10.
                if (useViewCoordsOutput)
                    WriteAttributeString("transform", "scale(1,-1)  translate(0," + Serializer.DoubleToString(-2.0 * (box.Min.y + box.Height / 2.0), this.DoublePrecisionFormat) + ")");
                else
                    WriteAttributeString("transform", "translate(0,0)");
            }

            // The base start runs after the header so anything it draws lands inside the top
            // group.
            base.StartDraw(updateproperties);

        }

        /// <summary>
        /// this function should be surround IsScanMode test
        /// </summary>
        public override void EndDraw()
        {
            // The base end runs first, in both passes. The writer is then closed after the top
            // group and root are ended. With default writer settings this flushes the XML but
            // leaves the underlying stream open.
            base.EndDraw();
            if (IsScanMode)
                return;
            WriteEndElement();//g

            WriteEndElement();
            m_XmlWriter.WriteEndDocument();
            m_XmlWriter.Close();



        }

        /// <summary>
        /// this function should be surround IsScanMode test
        /// </summary>
        /// <param name="ispop"></param>
        public override void OnUpdateClipping(bool ispop)
        {
            // A push writes a clipPath definition and opens a group that uses it; the matching pop
            // closes that group. Pushes and pops must therefore pair up for the document to nest
            // correctly.
            if (IsScanMode || !Started)
                return;
            vdArray<gPoints> polys = ClippingRegion.GetPolygons();
            if (polys == null)
                return;

            if (ispop)
            {
                WriteEndElement();
            }
            else
            {
                WriteStartElement("clipPath");

                // Ids run clipId1, clipId2 and so on. The counter is never reset, so each clip
                // path on this renderer gets a new id.
                string strp = "clipId" + pathid.ToString();
                pathid++;

                WriteAttributeString("id", strp);
                
                foreach (gPoints pts in polys)
                {
                    // Clip polygons are mapped through the view matrix only, the same space as the
                    // viewBox.
                    gPoints npts = get_View2PixelMatrix.Transform(pts, false);
                    WriteStartElement("path");
                    // Each polygon becomes a closed subpath such as "M0,0 10,0 10,10  z".
                    WriteAttributeString("d", "M" + this.gPointsToString(npts, this.DoublePrecisionFormat) + " z");
                    
                    WriteEndElement();

                }
                WriteEndElement();

                WriteStartElement("g");
                WriteAttributeString("clip-path", "url(#" + strp + ")");
                    // The group's fill is set to none.
                    WriteAttributeString("fill", "none");

            }
        }

        private int pathid = 1;
        /// <summary>
        /// this function should be surround IsScanMode test, and use ReadStep
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public override void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2)
        {
            // The points already arrive in pixel coordinates and are written untransformed, which
            // is why view-coordinate output skips them.
            if (IsScanMode)
                return;
            if (useViewCoordsOutput)
                return;
            gPoints pts = new gPoints();
            pts.Add(p1);
            pts.Add(p2);

            WriteStartElement("polyline");
            WriteCurrentFigureHandleId();

            // The line takes the current pen's stroke width and colour.
            WritePenStroke();
            WriteAttributeString("fill", "none");
            WriteAttributeString("points", gPointsToString(pts, DoublePrecisionFormat));
            WriteEndElement();
        }

        /// <summary>
        /// this function should be surround IsScanMode test and ClipPixelLineDraw, and use ReadStep
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="points"></param>
        public override void DrawPLine(object sender, gPoints points)
        {
            // This runs as the final step for lines, including the solid pieces produced by
            // DrawLine.
            if (IsScanMode)
                return;

            // Same line-type delegation as DrawLine, with the polyline variants.
            if (!PenStyle.LineType.IsDrawSolid(this) && ActiveHighLightFilter == vdRender.HighLightFilter.Hide)
            {
                if (!useViewCoordsOutput)
                    PenStyle.LineType.DrawPLine(sender, this, points, 0d);
                else
                    PenStyle.LineType.DrawPLine3d(sender, this, points, 0d);
            }
            else
            {
                // The points are copied first because Transform changes the list in place, and the
                // caller's points must stay untouched.
                gPoints ps = new gPoints();
                ps.AddRange(points);
                get_World2Pixelmatrix.Transform(ps);

                WriteStartElement("polyline");
                WriteCurrentFigureHandleId();

                WritePenStroke();
                WriteAttributeString("fill", "none");
                WriteAttributeString("points", gPointsToString(ps, DoublePrecisionFormat));
                WriteEndElement();
            }
        }

        /// <summary>
        /// this function should be surround IsScanMode test and ClipPixelLineDraw, and use ReadStep
        /// </summary>
        /// <param name="color"></param>
        /// <param name="applyGradient"></param>
        public override void Clear(System.Drawing.Color color, bool applyGradient)
        {
            
            // The base clear runs even in scan mode. Drawing then writes a polygon covering the
            // clip bounds in the given colour.
            base.Clear(color, applyGradient);

            if (IsScanMode)
                return;

            WriteStartElement("polygon");

            gPoints ps = new gPoints();
            ps.AddRange(ClipBounds.ToBox());
            get_View2PixelMatrix.Transform(ps);
            WriteAttributeString("points", gPointsToString(ps, DoublePrecisionFormat));
            WriteAttributeString("fill", SystemColorToString(color));
            WriteAttributeString("stroke", "none");
            WriteEndElement();
        }

        /// <summary>
        /// this function should be surround IsScanMode test and ClipPixelLineDraw, and use ReadStep
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="inpoints"></param>
        /// <param name="ptype"></param>
        public override void DrawSolidPolygon(object sender, gPoints inpoints, vdRender.PolygonType ptype)
        {
            //draw all with image pattern
            if (DrawImagePattern(sender, inpoints, ptype))
                return;

            // This is reached only when DrawImagePattern found no valid material. That method also
            // handles scan mode for patterned fills.
            if (IsScanMode)
                return;
            gPoints pts = get_World2Pixelmatrix.Transform(inpoints, ptype == vdRender.PolygonType.Linear);

            WriteStartElement("polygon");

            // Solid fills take the pen colour and are not outlined.
            WriteAttributeString("fill", SystemColorToString(SystemPenColor));
            WriteAttributeString("stroke", "none");
            WriteCurrentFigureHandleId();
            WriteAttributeString("points", gPointsToString(pts, DoublePrecisionFormat));
            WriteEndElement();
        }
        /// <summary>
        /// this function should be surround IsScanMode test and ClipPixelLineDraw, and use ReadStep
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="style"></param>
        /// <param name="extra"></param>
        /// <param name="str"></param>
        /// <param name="textBox"></param>
        public override void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox)
        {
            // In scan mode the text only registers its characters for the SHX glyph fonts.
            if (IsScanMode)
            {
                Addshape(style, str);
                return;
            }
            grTextStyleExtra drawExtra = extra;
            if (drawExtra == null)
                drawExtra = style.Extra;
            // Decoration lines are placed in text-local units and drawn through DrawLine. With
            // Ascent 1 and TopLeftOffsetY 0, the underline sits at y -1.2, the overline at y 0.2,
            // and the strike-out at the box's mid height.
            Box nbox = new Box(textBox != null ? textBox : style.GetBaseTextBox(str, drawExtra));
            if (drawExtra.IsUnderLine )
                DrawLine(this, new gPoint(nbox.Left, -style.Ascent * 0.2 - style.Ascent -style.TopLeftOffsetY), new gPoint(nbox.Right, -style.Ascent * 0.2 - style.Ascent-style.TopLeftOffsetY));
            if (drawExtra.IsStrikeOut)
                DrawLine(this, new gPoint(nbox.Left, (nbox.Top + nbox.Bottom) / 2), new gPoint(nbox.Right, (nbox.Top + nbox.Bottom) / 2));
            if (drawExtra.IsOverLine)
                DrawLine(this, new gPoint(nbox.Left, style.Ascent * 1.2 - style.Ascent-style.TopLeftOffsetY), new gPoint(nbox.Right, style.Ascent * 1.2 - style.Ascent-style.TopLeftOffsetY));

            gPoints pts = new gPoints();
            pts.AddRange(nbox);
            get_World2Pixelmatrix.Transform(pts);

            // An invisible polygon covering the text box is written before the text, which itself
            // has pointer-events set to none.
            WriteStartElement("polygon");

            WriteCurrentFigureHandleId();
            
            WriteAttributeString("fill", SystemColorToString(SystemPenColor));
            WriteAttributeString("stroke", "none");
            WriteAttributeString("points", gPointsToString(pts, DoublePrecisionFormat));
            WriteAttributeString("pointer-events", "painted");
            WriteAttributeString("visibility", "hidden");
            
            WriteEndElement();

            string s = null;
            // The text matrix scales unit font-size text to EmHeight and shifts it down by
            // EmHeight plus the ascent and top-left offsets. It then applies the current and view
            // matrices, so the element's transform carries all placement and size.
            Matrix mat = new Matrix();

            mat.ScaleMatrix(style.EmHeight, style.EmHeight, 1);
            mat.TranslateMatrix(0, -style.EmHeight, 0);
            mat.TranslateMatrix(style.TopLeftOffsetX, -(style.TopLeftOffsetY + style.Ascent), 0);
            mat.Multiply(CurrentMatrix);
            mat.Multiply(get_View2PixelMatrix);
            s = Matrix2dString(mat, DoublePrecisionFormat8);
            // If the matrix has no 2D form the text element is skipped, but the decorations and
            // hidden polygon have already been written.
            if (s == null)
                return;
            WriteStartElement("text");
            WriteAttributeString("pointer-events", "none");

            WriteCurrentFigureHandleId();


            WriteAttributeString("transform", s);
            if (style.IsSHX)
            {

                string fname = getFontFileName(style);
                WriteAttributeString("font-family", fname);
                WriteAttributeString("fill", "none");
                WriteAttributeString("stroke", SystemColorToString(SystemPenColor));
                // SHX glyphs are drawn as strokes inside the scaled transform, so the pen width is
                // divided by the transformed unit y length. For example, a y scale of 20 turns a
                // 2-pixel pen into 0.1.
                var vec = new Vector (0, 1, 0);
                mat.TransformVector(vec, false);
                double scale = 1.0 / vec.Length;
                double sw = PenStyle.GetPixelWidth(this) * ScaleMultiplier * scale;
                WriteAttributeString("stroke-width", Serializer.DoubleToString(sw, DoublePrecisionFormat));
            }
            else
            {
                WriteAttributeString("font-family", style.FontFamily.Name);
                WriteAttributeString("fill", SystemColorToString(SystemPenColor));
                WriteAttributeString("stroke", "none");
            }
            // The size is fixed at 1 because the transform already applies the font scale.
            WriteAttributeString("font-size", "1.0");
            // WriteString escapes XML special characters in the text.
            m_XmlWriter.WriteString(str);
            WriteEndElement();
        }

        protected override ImageFormat imageFormat
        {
            get
            {
                return ImageFormat.Png;
            }
        }
        /// <summary>
        /// Returns false when the pen has no valid material, leaving the caller to draw a plain
        /// polygon. In scan mode it registers the image and returns true, so nothing else is drawn.
        /// Otherwise it tiles the image over the polygon inside a clip.
        /// </summary>
        private bool DrawImagePattern(object sender, gPoints inpoints, vdRender.PolygonType ptype)
        {
            if (base.PenStyle.MaterialBind == null || !base.PenStyle.MaterialBind.IsValid())
                return false;

            if (IsScanMode)
            {
                ImageBinds.AddImage(sender, PenStyle.MaterialBind);
                return true;
            }

            Matrix materialMat = new Matrix();
            // This combines texture pixels to unit scale with the inverse material transform. The
            // scales, rotation and offset are then read back from the result.
            materialMat.ScaleMatrix(1.0 / base.PenStyle.MaterialBind.Width, 1.0 / base.PenStyle.MaterialBind.Height, 1.0);
            materialMat.Multiply(base.PenStyle.MaterialMatrix.GetInvertion());

            // Tile size in drawing units; see DrawImagePolygon for how image size and scale feed
            // in.
            double cWidth = materialMat.Properties.Scales.x * PenStyle.MaterialBind.Width;
            double cHeight = materialMat.Properties.Scales.y * PenStyle.MaterialBind.Height;
            double angle = materialMat.Properties.Zangle;
            gPoint offset = materialMat.Properties.Offset;

            Matrix invmaterialMat = new Matrix();
            invmaterialMat.TranslateMatrix(offset * -1.0);
            invmaterialMat.RotateZMatrix(-angle);

            // The polygon is mapped into unrotated tile space, where tiles are axis-aligned.
            gPoints pts = invmaterialMat.Transform(inpoints, ptype == vdRender.PolygonType.Linear);

            Box box = pts.GetBox();
            gPoint startPos = new gPoint(box.Min);

            // The start is moved back to a tile boundary at or before the box minimum; C#
            // remainders keep the sign of the dividend. For example, min x 25 with width 10 gives
            // start 10, and min x -25 gives -5 + 10 = 5, so start -30.
            startPos -= new gPoint(startPos.x % cWidth + cWidth, startPos.y % cHeight + cHeight);
            // The inverse matrix maps tiles placed in tile space back to the drawing. The clip
            // limits them to the polygon, and both are popped in reverse order afterwards.
            base.PushMatrix(invmaterialMat.GetInvertion());
            this.PushClipPerigram(CurrentMatrix, pts, GpcWrapper.ClippingOperation.GPC_INT);

            Matrix mat = new Matrix();

            // Each iteration places one tile at (i, j) by pushing a translation for the duration
            // of DrawImage.
            for (double i = startPos.x; i < box.Max.x; i += cWidth)
            {
                for (double j = startPos.y; j < box.Max.y; j += cHeight)
                {
                    mat.IdentityMatrix();
                    mat.TranslateMatrix(new gPoint(i, j));
                    base.PushMatrix(mat);
                    DrawImage(sender, PenStyle.MaterialBind, cWidth, cHeight);
                    base.PopMatrix();
                }
            }
            PopClipPerigram();
            PopMatrix();
            return true;
        }
        public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight)
        {
            // Scan mode only registers the image with ImageBinds.
            if (IsScanMode)
            {
                ImageBinds.AddImage(sender, cImage);
                return;
            }
            // An image the registry has no name for writes nothing.
            string imageName = ImageBinds.getImageName( sender , cImage );
            if (imageName == null)
                return;

            // The matrix maps the 1 by 1 image element to a cWidth by cHeight rectangle. It is
            // then combined with the current and view matrices into a single transform.
            Matrix mat = new Matrix();

            mat.TranslateMatrix(0, -0.5, 0);
            mat.ScaleMatrix(cWidth, cHeight, 1);
            mat.TranslateMatrix(0, cHeight * 0.5, 0);
            mat.Multiply(CurrentMatrix);
            string s = Matrix2dString(mat * get_View2PixelMatrix, DoublePrecisionFormat8);
            if (s == null)
                return;
            WriteStartElement("image");

            WriteAttributeString("transform", s);
            WriteAttributeString("pointer-events", "all");
            WriteCurrentFigureHandleId();

            WriteAttributeString("width", "1");
            WriteAttributeString("height", "1");
            WriteAttributeString("x", "0");
            WriteAttributeString("y", "0");
            // The href is relative to the output folder: "./" plus the registered name plus
            // ImageExtension.
            m_XmlWriter.WriteAttributeString("xlink", "href", null, "./"+imageName + ImageExtension);
            WriteAttributeString("preserveAspectRatio", "none");
            WriteEndElement();

        }

        /// <summary>
        /// Fills a polygon with a tiled image through the material path. The material is set to the
        /// image, and its matrix is the inverse of the image size times scale, rotated by angle.
        /// For example, a 100 by 50 image at scale 0.1 gives 10 by 5 unit tiles.
        /// </summary>
        public override void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints inpoints)
        {
            vdGdiPenStyle penst = new vdGdiPenStyle();
            penst.CopyFrom(PenStyle);
            penst.MaterialBind = cImage;
            Matrix mat = new Matrix();
            mat.ScaleMatrix(cImage.Width  * scale, cImage.Height  * scale, 1);
            mat.RotateZMatrix(angle);
            penst.MaterialMatrix = mat.GetInvertion();
            penst.color = Color.White;
            // The temporary pen is pushed around the fill and popped afterwards, so the caller's
            // pen style is restored.
            PushPenstyle(penst);
            this.DrawSolidPolygon(sender, inpoints, default(vdRender.PolygonType));
            PopPenstyle();
        }
    }
}
