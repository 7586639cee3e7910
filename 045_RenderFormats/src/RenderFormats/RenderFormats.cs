/*
 * Writes drawings as PDF 1.4 files using two passes of one renderer. With no output stream it only
 * scans, collecting layers, images and the glyphs of non-standard text. With a stream it writes
 * the document. StartDraw writes the catalog, the shared resources and the page tree. StartPage
 * writes a page object and sends drawing into a memory buffer, which EndPage writes out as that
 * page's content object. EndDraw adds the info dictionary, the cross-reference table built from
 * the recorded object offsets, and the trailer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Serialize;
using System.Drawing.Drawing2D;
using Matrix = MiviTro.Geometry.Matrix;

namespace RenderFormats
{
    /// <summary>
    /// Uses fixed object numbers. 1 is the catalog, 2 the outlines, 3 the page tree and 6 the
    /// shared resources. Page objects start at 7, followed by one content object per page. Images
    /// start at 2001, and custom fonts use 1400, 1500 or 1600 plus an index. The layer properties
    /// are 3000 and layers start at 3001. Glyph procedures start at 4001.
    /// </summary>
    public class PdfRender : RenderFormat
    {
        private string mFullPath = "";
        /// <summary>
        /// Current output target, where null means scan mode. During a page it points at the page's
        /// in-memory content buffer, and mRealStream holds the document writer until EndPage swaps
        /// them back.
        /// </summary>
        private StreamWriter mStream;
        /// <summary>
        /// True only between StartDraw and EndDraw of a writing pass. Drawing calls outside that
        /// window write nothing.
        /// </summary>
        private bool mcanwrite;
        private StreamWriter mTempStream;
        private StreamWriter mRealStream;
        /// <summary>
        /// Glyphs collected in the scan pass, one array per font name. Each array is indexed by the
        /// single code-page byte of a character, and each key becomes one Type3 font.
        /// </summary>
        private Dictionary<string, CharDesriptor[]> mShapes = new Dictionary<string, CharDesriptor[]>();
        /// <summary>
        /// Byte offset of every written object, keyed by object number. EndDraw builds the
        /// cross-reference table from it, and Add throws on a repeated number, so each object
        /// number can be written only once per document.
        /// </summary>
        private Dictionary<int, long> objdict = new Dictionary<int, long>();
        /// <summary>
        /// Opacity values written as the /GSA transparency states. Entry i is named GSA followed by
        /// i*16, which matches the rounding done in DrawSolidPolygon.
        /// </summary>
        private double[] transparentValues = new double[] { 0.0, 0.06274, 0.1255, 0.1882, 0.251, 0.3137, 0.3765, 0.4392, 0.502, 0.5647, 0.6274, 0.6902, 0.7529, 0.8157, 0.8784, 0.9412 };
        private static int base10 = 10;
        /// <summary>
        /// Digit letters for bases above ten. DecimalToBase maps a digit d of 10 or more to cHexa[d
        /// % 10].
        /// </summary>
        private static char[] cHexa = { 'A', 'B', 'C', 'D', 'E', 'F' };
        private static int[] iHexaNumeric = { 10, 11, 12, 13, 14, 15 };
        private static int[] iHexaIndices = { 0, 1, 2, 3, 4, 5 };
        private static int asciiDiff = 48;
        /// <summary>
        /// When false, PDFCompressStream returns null, so content and glyph streams are written raw
        /// and without a /Filter entry.
        /// </summary>
        private bool mCompressed = true;
        public override bool StreamToFile(MemoryStream stream, string filename)
        {
            return base.StreamToFile(stream, filename);
        }
        //-----------------------------------------------------------
        public override void InitializeStream(Stream stream)
        {
            mStream = null;
            // Passing null switches to scan mode and discards the collected glyphs, so a new scan
            // starts with no custom fonts.
            if (stream == null)
            {
                mShapes.Clear();
                return;
            }
            mStream = new StreamWriter(stream, Encoding.ASCII, 4096);
            // AutoFlush keeps BaseStream.Position equal to the bytes written so far. The offsets
            // stored in objdict depend on this, and so does the ordering of raw BaseStream writes
            // of image and stream data.
            mStream.AutoFlush = true;
        }
        //-----------------------------------------------------------
        public override string PathFileName
        {
            get
            {
                return mFullPath;
            }
            set
            {
                mFullPath = value;
            }
        }
        //-----------------------------------------------------------
        private void WriteSupportLayer()
        {
            // Catalog entries that open the document with the layer panel and point to the
            // optional content properties object 3000, which WriteLayers writes.
            mStream.WriteLine("/PageMode /UseOC ");
            mStream.WriteLine("/OCProperties " + 3000.ToString() + " 0 R");
        }
        //-----------------------------------------------------------
        public override vdRender.DrawStatus PushDrawFigureList(object obj)
        {
            // In scan mode the figure's layer is registered so it gets a layer object. When
            // writing, the figure's content is wrapped in a marked-content block tied to that
            // layer, which PopDrawFigureList closes with EMC.
            if (IsScanMode || !mcanwrite)
                AddobjectLayer(obj);
            else
                mStream.WriteLine("/OC /" + getObjectLayerId(obj) + " BDC");
            return base.PushDrawFigureList(obj);
        }
        //-----------------------------------------------------------
        public override vdRender.DrawStatus PopDrawFigureList(ref bool FreezeDrawEvents)
        {
            // Uses the same condition as PushDrawFigureList, so each BDC written there is matched
            // by one EMC here.
            if (!IsScanMode && mcanwrite)
                mStream.WriteLine("EMC");
            return base.PopDrawFigureList(ref FreezeDrawEvents);
        }
        //-----------------------------------------------------------
        private string getObjectLayerId(object obj)
        {
            // Returns the resource name L followed by the layer id, as listed under /Properties by
            // WriteLayersResource. Returns an empty string when the object has no layer or its
            // layer was not registered in the scan pass.
            ISupport_grLayer support = obj as ISupport_grLayer;
            if (support == null)
                return "";
            IgrLayer lay = support.Layer;
            if (lay == null)
                return "";
            if (!mLayers.ContainsKey(lay))
                return "";
            return "L" + mLayers[lay].id.ToString();
        }
        //-----------------------------------------------------------
        private void AddobjectLayer(object obj)
        {
            // Each layer is added once. Its descriptor takes the next id when constructed, so ids
            // follow the order in which layers are first seen.
            ISupport_grLayer support = obj as ISupport_grLayer;
            if (support == null)
                return;
            IgrLayer lay = support.Layer;
            if (lay == null)
                return;
            if (mLayers.ContainsKey(lay))
                return;
            mLayers.Add(lay, new LayerDescriptor(lay, this));
        }
        //-----------------------------------------------------------
        private class LayerDescriptor
        {
            internal const int BasicId = 3000;
            PdfRender OwnerPdf;
            IgrLayer mLayer;
            int mid;
            public IgrLayer Layer { get { return mLayer; } }
            public LayerDescriptor(IgrLayer lay, PdfRender ownerpdf)
            {
                OwnerPdf = ownerpdf;
                mLayer = lay;
                // The owner's counter starts at 3000 and is incremented before use. The first
                // layer therefore gets 3001, and 3000 stays free for the optional content
                // properties object.
                OwnerPdf.LayerPdfId++;
                mid = OwnerPdf.LayerPdfId;
            }
            public int id { get { return mid; } }


        }
        /// <summary>
        /// Layers registered in the scan pass. InitializeStream does not clear this, so the writing
        /// pass can emit and reference them.
        /// </summary>
        Dictionary<IgrLayer, LayerDescriptor> mLayers = new Dictionary<IgrLayer, LayerDescriptor>();
        int LayerPdfId = 3000;

        //-----------------------------------------------------------
        private void WriteLayers()
        {

            // Writes one optional content group per layer, named by the layer's Name placed
            // verbatim between parentheses.
            foreach (KeyValuePair<IgrLayer, LayerDescriptor> item in mLayers)
            {
                objdict.Add(item.Value.id, mStream.BaseStream.Position);
                mStream.WriteLine(item.Value.id.ToString() + " 0 obj");
                mStream.WriteLine("<< /Type /OCG /Name(" + item.Value.Layer.Name + ") >>");
                mStream.WriteLine("endobj");
            }
            // Optional content properties object: /OCGs lists every group, while /Order in the
            // default configuration lists only layers whose VisibleOnForms is set.
            objdict.Add(3000, mStream.BaseStream.Position);
            mStream.WriteLine(3000.ToString() + " 0 obj");
            mStream.WriteLine("<</OCGs ");
            mStream.Write("[");
            foreach (KeyValuePair<IgrLayer, LayerDescriptor> item in mLayers)
            {
                mStream.Write(item.Value.id.ToString() + " 0 R ");
            }
            mStream.Write("]");
            mStream.Write("/D <</Order ");
            mStream.Write("[");
            foreach (KeyValuePair<IgrLayer, LayerDescriptor> item in mLayers)
            {
                if (item.Value.Layer.VisibleOnForms)
                    mStream.Write(item.Value.id.ToString() + " 0 R ");
            }
            mStream.Write("]");
            mStream.WriteLine(">> ");
            mStream.WriteLine(">> ");

            mStream.WriteLine("endobj");
        }
        //-----------------------------------------------------------
        private void WriteLayersResource()
        {
            // Maps each resource name L<id> to its layer object. Page content uses these names in
            // its /OC ... BDC operators.
            mStream.WriteLine("/Properties ");
            mStream.WriteLine(" << ");
            foreach (KeyValuePair<IgrLayer, LayerDescriptor> item in mLayers)
            {
                mStream.WriteLine("/L" + item.Value.id.ToString() + " " + item.Value.id.ToString() + " 0 R ");
            }
            mStream.WriteLine(">> ");
        }
        //-----------------------------------------------------------
        public override bool IsScanMode
        {
            get
            {
                // Scan mode is defined only by the absence of an output stream, as set through
                // InitializeStream.
                return (mStream == null);
            }
        }
        //-----------------------------------------------------------
        private string SystemColorToString(System.Drawing.Color color, bool isfill)
        {
            // Converts 0–255 channels to fractions of 1. For example, R=255, G=128, B=0 gives 1,
            // about 0.502 and 0 before formatting, followed by rg for fill or RG for stroke.
            return Serializer.DoubleToString(((double)color.R) / 255, DoublePrecisionFormat2) + " " + Serializer.DoubleToString(((double)color.G) / 255, DoublePrecisionFormat2) + " " + Serializer.DoubleToString(((double)color.B) / 255, DoublePrecisionFormat2) + (isfill ? " rg" : " RG");
        }
        //-----------------------------------------------------------
        private string Matrix2dString(Matrix mat, bool reverse_vy, double multiplay, string format)
        {
            // Builds a PDF six-number matrix [a b c d e f] by mapping three unit points. vx runs
            // from the image of (0,1) to the image of (1,1), vy lies between the images of (0,0)
            // and (0,1), and the image of (0,1) becomes the origin. reverse_vy flips the sign of
            // vy.
            gPoint p1 = mat.Transform(new gPoint(0, 1));
            gPoint p2 = mat.Transform(new gPoint(0, 0));
            gPoint p3 = mat.Transform(new gPoint(1, 1));
            gPoint vx = p3 - p1;
            gPoint vy = reverse_vy ? (p1 - p2) : (p2 - p1);
            // A zero-length axis means the transform collapses the drawing. Returning null tells
            // callers to skip it.
            if (Globals.AreEqual(vx.x, 0, Globals.DefaultVectorEquality) && Globals.AreEqual(vx.y, 0, Globals.DefaultVectorEquality))
                return null;
            if (Globals.AreEqual(vy.x, 0, Globals.DefaultVectorEquality) && Globals.AreEqual(vy.y, 0, Globals.DefaultVectorEquality))
                return null;
            double[] elems = new double[] { vx.x, vx.y, vy.x, vy.y, p1.x, p1.y };
            if (elems == null)
                return null;
            // multiplay scales only the four linear terms, not the translation. DrawString passes
            // EmHeight here, so a Tf size of 1 becomes the text height.
            return Serializer.DoubleToString(multiplay * elems[0], format) + " " + Serializer.DoubleToString(multiplay * elems[1], format) + " " + Serializer.DoubleToString(multiplay * elems[2], format) + " " + Serializer.DoubleToString(multiplay * elems[3], format) + " " + Serializer.DoubleToString(elems[4], format) + " " + Serializer.DoubleToString(elems[5], format);
        }
        //-----------------------------------------------------------
        private void writeImageDefs()
        {
            // Image object numbers are '200' joined with a 1-based counter, so the first image is
            // 2001. writedefsAndFonts walks ImageBinds in the same order to build matching XObject
            // references.
            int count = 1;
            foreach (KeyValuePair<object, string> item in ImageBinds)
            {
                int format, str;
                // format and str receive the image width and height that are written as /Width and
                // /Height.
                MemoryStream binderdata = ImageBinds.GetImageBind(item.Key, out format, out str);
                Byte[] Image = binderdata.ToArray();
                int imglen = Image.Length;
                objdict.Add(int.Parse("200" + count.ToString()), mStream.BaseStream.Position);
                mStream.WriteLine("200" + count.ToString() + " 0 obj");
                mStream.WriteLine("<< /Type /XObject");
                mStream.WriteLine("/Subtype /Image");
                mStream.WriteLine("/Name /" + item.Value);
                mStream.WriteLine("/Width " + format.ToString());
                mStream.WriteLine("/Height " + str.ToString());
                mStream.WriteLine("/ColorSpace /DeviceRGB");
                mStream.WriteLine("/BitsPerComponent 8");
                mStream.WriteLine("/Length " + imglen.ToString());
                // The bytes are written unchanged and declared as DCTDecode, so the bind data has
                // to be JPEG-encoded for readers to decode it.
                mStream.WriteLine("/Filter  /DCTDecode");
                mStream.WriteLine(">>");
                mStream.WriteLine("stream");
                // Written straight to the base stream. AutoFlush has already pushed the preceding
                // header text, so the bytes land after it in order.
                mStream.BaseStream.Write(Image, 0, imglen);
                mStream.Write('\n');
                mStream.WriteLine("endstream");
                mStream.WriteLine("endobj");
                count++;
            }
        }

        //-----------------------------------------------------------
        private void writedefsAndFonts()
        {

            // Order of output: layer objects, images, resource dictionary 6, then each Type3 font
            // with its CharProcs and Encoding objects, and finally the glyph procedures.
            WriteLayers();
            writeImageDefs();

            int i = 0;
            // Object 6 is the single resource dictionary that every page's /Resources entry points
            // to.
            objdict.Add(6, mStream.BaseStream.Position);
            mStream.WriteLine("6 0 obj");
            mStream.WriteLine("<< /ProcSet [/PDF /ImageC ]");
            mStream.WriteLine("/XObject << ");


            i = 1;
            foreach (KeyValuePair<object, string> item in ImageBinds)
            {
                mStream.WriteLine("/" + item.Value + " 200" + i.ToString() + " 0 R ");
                i++;
            }
            mStream.WriteLine(">> ");
            mStream.WriteLine("/ExtGState << ");
            // mUseAlphaBlending is set by DrawSolidPolygon during the scan pass. Transparency
            // states are written only if some polygon needed them.
            if (mUseAlphaBlending)
            {
                // Writes one state per table entry. For example, i=12 gives /GSA192, with stroke
                // and fill alpha both taken from transparentValues[12].
                for (i = 0; i < transparentValues.Length; i++)
                    mStream.WriteLine("/GSA" + (i * 16).ToString() + " <</Type /ExtGState /CA " + Serializer.DoubleToString(transparentValues[i], DoublePrecisionFormat4) + " /ca " + Serializer.DoubleToString(transparentValues[i], DoublePrecisionFormat4) + " >>");
            }
            mStream.WriteLine(">>");


            mStream.WriteLine("/Font <<  ");
            // Six fixed resource names map to standard Type1 base fonts, so no font data is
            // embedded for them. GetFontName returns these names for standard text.
            mStream.WriteLine("/Arial <</Name /Arial    /BaseFont /Helvetica /Type /Font /Subtype /Type1 /Encoding /WinAnsiEncoding >> ");
            mStream.WriteLine("/Courier <</Name /Courier  /BaseFont /Courier   /Type /Font /Subtype /Type1 /Encoding /MacRomanEncoding >> ");
            mStream.WriteLine("/Times <</Name /Times    /BaseFont /Times-Roman     /Type /Font /Subtype /Type1 /Encoding /MacRomanEncoding >> ");
            mStream.WriteLine("/Arial_Bold <</Name /Arial_Bold    /BaseFont /Helvetica-Bold /Type /Font /Subtype /Type1 /Encoding /MacRomanEncoding >> ");
            mStream.WriteLine("/Courier_Bold <</Name /Courier_Bold  /BaseFont /Courier-Bold   /Type /Font /Subtype /Type1 /Encoding /MacRomanEncoding >> ");
            mStream.WriteLine("/Times_Bold <</Name /Times_Bold    /BaseFont /Times-Bold     /Type /Font /Subtype /Type1 /Encoding /MacRomanEncoding >> ");

            i = 0;
            foreach (KeyValuePair<string, CharDesriptor[]> item in mShapes)
            {
                // Custom fonts are named <key>_Custom and numbered '140' followed by the index.
                // The index follows the enumeration order the loops below also use.
                mStream.WriteLine("/" + item.Key + "_Custom 140" + i.ToString() + " 0 R");
                i++;
            }
            mStream.WriteLine(" >>");



            WriteLayersResource();

            mStream.WriteLine(">>");
            mStream.WriteLine("endobj");



            // Glyph coordinates were already scaled by ScaleItemsAndCalculate, so this factor
            // stays at 1 and FontMatrix becomes the identity.
            double fontscale = 1.0;




            {

                //Write Also the fonts ...

                i = 0;
                foreach (KeyValuePair<string, CharDesriptor[]> item in mShapes)
                {
                    // For index 0, the font, its CharProcs and its Encoding are objects 1400, 1500
                    // and 1600.
                    objdict.Add(int.Parse("140" + i.ToString()), mStream.BaseStream.Position);
                    mStream.WriteLine("140" + i.ToString() + " 0 obj");
                    mStream.WriteLine("<< /Type /Font");
                    mStream.WriteLine("/Subtype /Type3");
                    mStream.WriteLine("/CharProcs 150" + i.ToString() + " 0 R");
                    mStream.WriteLine("/Encoding 160" + i.ToString() + " 0 R");
                    int first = 0, last = 0, j;

                    // The first and last filled slots give FirstChar and LastChar. Slots are
                    // indexed by code value, so these are code values too.
                    foreach (CharDesriptor cc in item.Value)
                    {
                        if (cc != null)
                        {
                            first = cc.mchr;
                            break;
                        }
                    }


                    for (j = item.Value.Length - 1; j >= 0; j--)
                    {
                        if (item.Value[j] != null)
                        {
                            last = item.Value[j].mchr;
                            break;
                        }
                    }

                    Box TotalBox = new Box();

                    int l;
                    // The union of the bounding boxes of all non-empty glyphs in the range becomes
                    // /FontBBox.
                    for (l = first; l <= last; l++)
                    {
                        CharDesriptor var = item.Value[l];

                        if (var != null && var.mchr != (char)0 && !var.isEmpty)
                        {
                            TotalBox.AddBox(var.BBox);
                        }
                    }

                    string widths = "";
                    int ch;
                    // Writes one width per code from first to last, with 0 for codes that have no
                    // glyph. For example, glyphs at 65 and 67 give Widths [w65 0 w67 ].
                    for (ch = first; ch <= last; ch++)
                    {
                        CharDesriptor chard = item.Value[ch];
                        if (chard == null || chard.mchr == (char)0 || chard.isEmpty)
                        {
                            widths += "0";
                        }
                        else
                        {
                            widths += Serializer.DoubleToString(chard.characterwidth * fontscale, DoublePrecisionFormat4);
                        }
                        widths += " ";
                    }
                    mStream.WriteLine("/Widths [" + widths + "]");

                    double l1 = TotalBox.Left;
                    double b4 = TotalBox.Bottom;
                    double r5 = TotalBox.Right;
                    double t6 = TotalBox.Top;


                    mStream.WriteLine("/FontBBox [" + Serializer.DoubleToString((l1 * fontscale), DoublePrecisionFormat4) + " " + Serializer.DoubleToString((b4 * fontscale), DoublePrecisionFormat4) + " " + Serializer.DoubleToString((r5 * fontscale), DoublePrecisionFormat4) + " " + Serializer.DoubleToString((t6 * fontscale), DoublePrecisionFormat4) + "]");
                    mStream.WriteLine("/FontMatrix [" + Serializer.DoubleToString(1 / fontscale, DoublePrecisionFormat8) + " 0 0 " + Serializer.DoubleToString(1 / fontscale, DoublePrecisionFormat8) + " 0 0]");
                    mStream.WriteLine("/Name /" + item.Key + "_Custom");
                    mStream.WriteLine("/FirstChar " + first.ToString());
                    mStream.WriteLine("/LastChar " + last.ToString());
                    mStream.WriteLine(">>");
                    mStream.WriteLine("endobj");
                    i++;
                }

                //Write Map with fonts
                i = 0;
                // CharProcs dictionary: maps the glyph name /c<code> to the object id of that
                // glyph's procedure.
                foreach (KeyValuePair<string, CharDesriptor[]> outkeys in mShapes)
                {
                    objdict.Add(int.Parse("150" + i.ToString()), mStream.BaseStream.Position);
                    mStream.WriteLine("150" + i.ToString() + " 0 obj");
                    mStream.WriteLine("<<");


                    foreach (CharDesriptor var in outkeys.Value)
                    {
                        if (var != null && var.mchr != 0 && !var.isEmpty)
                        {
                            mStream.WriteLine(" /c" + ((int)(var.mchr)).ToString() + " " + var.id.ToString() + " 0 R");
                        }
                    }

                    mStream.WriteLine(">>");
                    mStream.WriteLine("endobj");

                    i++;
                }

                i = 0;
                // Encoding object: Differences gives each code its /c<code> glyph name, for
                // example '233 /c233'. This links the bytes in Tj strings to the CharProcs
                // entries.
                foreach (KeyValuePair<string, CharDesriptor[]> outkeys in mShapes)
                {
                    objdict.Add(int.Parse("160" + i.ToString()), mStream.BaseStream.Position);
                    mStream.WriteLine("160" + i.ToString() + " 0 obj");
                    mStream.WriteLine("<< /Type /Encoding");
                    string v_enc = "";
                    foreach (CharDesriptor var in outkeys.Value)
                    {
                        if (var != null && var.mchr != 0 && !var.isEmpty)
                        {
                            v_enc += ((int)(var.mchr)).ToString();
                            v_enc += " /";

                            v_enc += "c" + ((int)(var.mchr)).ToString();
                            v_enc += " ";
                        }
                    }
                    mStream.WriteLine("/Differences [" + v_enc + "]");
                    mStream.WriteLine(">>");
                    mStream.WriteLine("endobj");
                    i++;
                }

                //Write Character Definition Stuff ...
                foreach (KeyValuePair<string, CharDesriptor[]> outkeys in mShapes)
                {
                    if (outkeys.Value != null)
                        foreach (CharDesriptor var in outkeys.Value)
                        {
                            try
                            {
                                // Failures are wrapped with the same message used when writing
                                // page content.
                                WriteCharDesriptor(var, fontscale);
                            }
                            catch (Exception e)
                            {
                                throw new Exception("Error saving pdf", e);
                            }
                        }
                }

            }
        }
        /// <summary>
        /// Set once any solid polygon has alpha below 255. It controls whether transparency states
        /// are written into the resources.
        /// </summary>
        private bool mUseAlphaBlending = false;
        //-----------------------------------------------------------
        private void WriteCharDesriptor(CharDesriptor var, double fontscale)
        {
            // Skips empty slots and descriptors already written, because objdict rejects duplicate
            // object numbers.
            if (var == null || var.mchr == 0 || var.isEmpty)
                return;
            if (objdict.ContainsKey(var.id))
                return;

            // The procedure is built in a memory buffer so it can be compressed and its /Length
            // known before the object header is written.
            StreamWriter swrite = new StreamWriter(new MemoryStream(), Encoding.ASCII, 4096);
            swrite.AutoFlush = true;

            double xadv = var.characterwidth;
            double yadv = 0.0;

            double St_point_x = var.BBox.Left;
            double St_point_y = var.BBox.Bottom;
            double End_point_x = var.BBox.Right;
            double End_point_y = var.BBox.Top;

            // d1 declares the advance width and the glyph bounding box. Glyphs declared with d1
            // take their color from the text state, which here is the fill color set in
            // DrawString.
            swrite.WriteLine(Serializer.DoubleToString(xadv * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(yadv * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(St_point_x * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(St_point_y * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(End_point_x * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(End_point_y * fontscale, DoublePrecisionFormat4) + " d1");
            

            //write the sequence


            foreach (gPoints pts in var.descPts)
            {
                bool first = true;
                foreach (gPoint p in pts)
                {
                    string line = "";
                    line += Serializer.DoubleToString(p.x * fontscale, DoublePrecisionFormat4) + " ";
                    line += Serializer.DoubleToString(p.y * fontscale, DoublePrecisionFormat4);
                    if (first)
                    {
                        line += " m";
                    }
                    else
                    {
                        line += " l";
                    }
                    first = false;
                    swrite.WriteLine(line);
                }
            }
            // TrueType outlines are filled. SHX shapes are line drawings, so they are stroked.
            if (!var.Style.IsSHX)
                swrite.WriteLine("f");
            else
                swrite.WriteLine("S");

            bool compressed = true;
            Byte[] bytes;
            long stream_length;
            bytes = null;
            // When compression is off, falls back to the raw bytes, and the /Filter entry below is
            // then left out.
            bytes = PDFCompressStream((MemoryStream)swrite.BaseStream);
            if (bytes == null)
            {
                bytes = ((MemoryStream)swrite.BaseStream).ToArray();
                compressed = false;
            }
            //Close the Temp Stream.
            //Dispose it
            swrite.Close();
            swrite.Dispose();

            swrite = null;
            // /Length is the byte count of the data actually written, whether compressed or raw.
            stream_length = bytes.Length;
            objdict.Add(var.id, mStream.BaseStream.Position);
            mStream.WriteLine(var.id.ToString() + " 0 obj");
            mStream.WriteLine("<</Type /ObjStm ");
            mStream.WriteLine("/Length " + stream_length.ToString());
            if (compressed)
                mStream.WriteLine("/Filter /FlateDecode");
            mStream.WriteLine(">>");
            mStream.WriteLine("stream");
            mStream.BaseStream.Write(bytes, 0, bytes.Length);
            if (compressed)
                mStream.WriteLine("");
            mStream.WriteLine("endstream");
            mStream.WriteLine("endobj");
        }
        //-----------------------------------------------------------
        private Byte[] PDFCompressStream(MemoryStream instream)
        {
            // Returns null to mean "not compressed". Callers test the result for null rather than
            // reading the flag.
            if (!mCompressed)
                return null;

            Byte[] outbytes;

            outbytes = zipUtil.PDFCompressStream(instream);
            return outbytes;
        }
        //-----------------------------------------------------------
        private string GetFontName(grTextStyle style, grTextStyleExtra extra, CharDesriptor.StringFontType stype)
        {
            // Custom text keeps its collected font name with a _Custom suffix. Standard text
            // matches one of the three base names, ignoring case, and gets _Bold when bold. Any
            // other name returns null, and DrawString then uses Arial.
            String fontname = CharDesriptor.getFontFileName(style);
            if (stype == CharDesriptor.StringFontType.Custom)
            {
                return fontname + "_Custom";
            }
            else
            {
                foreach (String def_name in CharDesriptor.defaultFontNames)
                {
                    if (String.Compare(fontname, def_name, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        if (extra.Bold)
                            return def_name + "_Bold";
                        else
                            return def_name;
                    }
                }
            }
            return null;
        }
        //-----------------------------------------------------------
        private string GetShape(grTextStyle style)
        {
            // Looks up the glyph table by exact name, then ignoring case. A table of
            // UInt16.MaxValue slots is created only when neither lookup matches. Returns the key
            // actually stored.
            String str = CharDesriptor.getFontFileName(style);
            if (mShapes.ContainsKey(str))
                return str;
            String fl = str;
            foreach (KeyValuePair<string, CharDesriptor[]> outkeys in mShapes)
            {
                if (String.Compare(outkeys.Key, fl, true) == 0)
                {
                    return outkeys.Key;
                }
            }
            mShapes.Add(str, new CharDesriptor[UInt16.MaxValue]);
            return str;
        }
        //-----------------------------------------------------------
        private void Addshape(grTextStyle style, string str)
        {
            // Ensures a filled descriptor exists for every character of the string in the font's
            // table.
            String fontfile = GetShape(style);
            CharDesriptor[] desc = mShapes[fontfile];
            char[] chararr = style.StringToCharArray(str);
            foreach (char chr in chararr)
            {
                // Characters that have no single-byte code are stored in the '?' slot, 63.
                int index = CharDesriptor.getcharMap255(chr, style);
                if (index == -1)
                    index = '?';
                if (desc[index] == null)
                    desc[index] = new CharDesriptor(this);
                // FillProperties returns early when the slot already holds this code, so a
                // repeated character is measured only once.
                desc[index].FillProperties(style, chr, this);
            }
        }
        //-----------------------------------------------------------
        protected override string DoublePrecisionFormat
        {
            get
            {
                // The round-trip format can produce exponent notation, which PDF numbers do not
                // allow, so fixed-point with 17 decimals is used instead.
                string format = base.DoublePrecisionFormat;
                if (format == "R")
                    format = "F17";
                return format;
            }
        }
        //-----------------------------------------------------------
        public override int CurveResolution
        {
            get { return 2000; }
        }
        //-----------------------------------------------------------
        public PdfRender(bool Compressed)
        {
            // Decides whether page content and glyph procedures are Flate-compressed.
            mCompressed = Compressed;
        }
        //-----------------------------------------------------------
        public PdfRender()
            : this(true)
        {
        }
        //-----------------------------------------------------------
        private double DpiScale
        {
            // Converts pixels to PDF points of 1/72 inch. For example, DpiY 96 gives 0.75, so an
            // 800-pixel-wide page is 600 points wide.
            get { return 72.0 / DpiY; }
        }
        //-----------------------------------------------------------
        public override float DpiY
        {
            get
            {
                return Resolution;
            }
        }
        /// <summary>
        /// Glyph object ids start at 4001, because each new descriptor increments this counter
        /// before using it.
        /// </summary>
        private int CharDesriptorPdfId = 4000;
        /// <summary>
        /// Fills a 32-slot digit array from the right, turns each digit into a character and trims
        /// leading zeros. For example, 233 in base 8 gives remainders 1, 5 and 3, producing '351'.
        /// Zero or a negative input leaves the array empty and yields an empty string.
        /// </summary>
        private static string DecimalToBase(int iDec, int numbase)
        {
            string strBin = "";
            int[] result = new int[32];
            int MaxBits = 32;
            int index = MaxBits;
            while (iDec > 0)
            {
                int rem = iDec % numbase;
                index = index - 1;
                result[index] = rem;
                iDec /= numbase;
            }
            for (int i = 0; i < result.Length; i++)
            {
                if ((int)result.GetValue(i) >= base10)
                    strBin = strBin + cHexa[(int)result.GetValue(i) % base10];
                else
                    strBin = strBin + (result.GetValue(i)).ToString();
            }
            strBin = strBin.TrimStart('0');
            return strBin;//this is the functional return value
        }
        //-----------------------------------------------------------
        private static int BaseToDecimal(string sBase, int numbase)
        {
            //variable sBase has to be a string in any numeral base, 
            //variable numbase has to be int between 2 and 16

            int result = 0;
            int iChr = 0;
            int pow = 1;
            string sHexa = "";

            if (numbase > base10)
            {
                for (int i = 0; i < cHexa.Length; i++)
                {
                    sHexa += cHexa.GetValue(i).ToString();
                }
            }

            for (int i = sBase.Length - 1; i >= 0; i--)
            {
                string iTemp = sBase[i].ToString();
                if (iTemp.IndexOfAny(cHexa) >= 0)
                    iChr = iHexaNumeric[sHexa.IndexOf(sBase[i])];
                else
                    iChr = sBase[i] - asciiDiff;
                result += iChr * pow;
                pow = pow * numbase;
            }

            return result;//this is the functional return value
        }
        //-----------------------------------------------------------
        private vdArray<string> AsciiHEXBytesToStringArray(MemoryStream instream, int linelength)
        {
            vdArray<string> output = new vdArray<string>();
            instream.Seek(0, SeekOrigin.Begin);
            int i = 0;
            do
            {
                string tmmp = "";

                while ((i = instream.ReadByte()) != -1 && tmmp.Length < linelength)
                {
                    tmmp += string.Format("{0:x2} ", i);
                }
                if (i == -1)
                    tmmp += ">";
                output.AddItem(tmmp);
            } while (i != -1);
            return output;
        }
        //-----------------------------------------------------------
        private vdArray<string> Ascii85BytesToStringArray(MemoryStream instream, int linelength)
        {
            instream.Seek(0, SeekOrigin.Begin);
            MemoryStream output = new MemoryStream();
            ulong v1 = 0x1000000;
            ulong v2 = 0x10000;
            ulong v3 = 0x100;
            ulong val = 0;
            ulong base85 = 85;
            int readbytes = 0;
            byte[] Bytes = new byte[4];
            byte[] outbytes = new byte[5];
            int i;
            do
            {
                val = 0;
                readbytes = instream.Read(Bytes, 0, 4);
                if (readbytes == 0)
                    break;
                switch (readbytes)
                {

                    case 1:
                        val = (ulong)Bytes[0];
                        break;
                    case 2:
                        val = ((ulong)(Bytes[0])) * v3 + Bytes[1];
                        break;
                    case 3:
                        val = ((ulong)(Bytes[0])) * v2 + Bytes[1] * v3 + Bytes[2];
                        break;
                    case 4:
                        val = ((ulong)(Bytes[0])) * v1 + Bytes[1] * v2 + Bytes[2] * v3 + Bytes[3];
                        break;
                }

                if (val == 0)
                {
                    output.WriteByte((byte)'z');
                    continue;
                }

                outbytes[0] = outbytes[1] = outbytes[2] = outbytes[3] = outbytes[4] = 0;

                for (i = readbytes; i >= 0; i--)
                {
                    if (val == 0)
                        break;
                    outbytes[i] = (byte)((val % base85) + 33ul);
                    val /= base85;
                }


                output.Write(outbytes, 0, 5);
            } while (readbytes > 0);

            //WriteEOD
            output.WriteByte((byte)'~');
            output.WriteByte((byte)'>');
            output.Seek(0, SeekOrigin.Begin);
            if (linelength < 2)
                linelength = (int)output.Length;

            byte[] temp2 = new byte[linelength];

            vdArray<string> arr = new vdArray<string>();
            int len;
            do
            {
                len = output.Read(temp2, 0, linelength);
                if (len == 0)
                    break;
                arr.AddItem(Encoding.ASCII.GetString(temp2, 0, len));
            }
            while (len > 0);
            output.Close();
            return arr;
        }
        //-----------------------------------------------------------
        public override void DrawLine(object sender, gPoint sp, gPoint ep)
        {
            // Under the solid-only highlight filter, a non-solid linetype is handed to the
            // linetype's own DrawLine instead of being written as one segment.
            if (IsScanMode || !mcanwrite)
                return;
            if ((!PenStyle.LineType.IsDrawSolid(this)) && ActiveHighLightFilter == vdRender.HighLightFilter.OnlyHighLightSolidLinetypes)
            {
                PenStyle.LineType.DrawLine(sender, this, sp, ep, 0, true);
                return;
            }
            // Otherwise the line is emitted as a two-point polyline through DrawPLine.
            gPoints p = new gPoints();
            p.Add(sp);
            p.Add(ep);
            DrawPLine(sender, p);
        }
        //-----------------------------------------------------------
        public override void StartDraw(bool updateproperties)
        {
            base.StartDraw(updateproperties);
            mCurrentPage = -1;
            // The identity matrix pushed here is popped in EndDraw.
            PushMatrix(new Matrix());

            if (!IsScanMode)
            {

                // In the writing pass, the header, catalog, outlines, all shared resources and the
                // page tree are written before any page, using what the scan pass collected.
                objdict.Clear();
                mcanwrite = true;

                mStream.WriteLine("%PDF-1.4");

                objdict.Add(1, mStream.BaseStream.Position);
                mStream.WriteLine("1 0 obj");
                mStream.WriteLine("<< /Type /Catalog");
                mStream.WriteLine("/Outlines 2 0 R");
                mStream.WriteLine("/Pages 3 0 R");


                WriteSupportLayer();


                mStream.WriteLine(">>");
                mStream.WriteLine("endobj");

                objdict.Add(2, mStream.BaseStream.Position);
                mStream.WriteLine("2 0 obj");
                mStream.WriteLine("<< /Type /Outlines");
                mStream.WriteLine("/Count 0");
                mStream.WriteLine(">>");
                mStream.WriteLine("endobj");

                writedefsAndFonts();


                objdict.Add(3, mStream.BaseStream.Position);
                mStream.WriteLine("3 0 obj");
                mStream.WriteLine("<< /Type /Pages");
                mStream.WriteLine("/Kids [");
                // Page objects are numbered from 7 in page order, matching the numbers StartPage
                // assigns. NumPages has to be known before drawing starts.
                for (int i = 0; i < NumPages; i++)
                {
                    mStream.WriteLine((i + 7).ToString() + " 0 R");


                }
                mStream.WriteLine("]");
                mStream.WriteLine("/Count " + NumPages.ToString());
                mStream.WriteLine(">>");
                mStream.WriteLine("endobj");
            }
        }
        //-----------------------------------------------------------
        public override void StartPage()
        {
            base.StartPage();
            // mCurrentPage starts at -1, so the first page is index 0 and gets object 7.
            mCurrentPage++;
            // Paired with the PopMatrix in EndPage.
            PushMatrix(new Matrix());

            if (IsScanMode)
                return;

            // The page object number is 7 plus the page index, and the content object is 7 +
            // NumPages + page index. For example, with 3 pages, page 1 is object 8 and its content
            // is object 11.
            int frobj = 7 + CurrentPage;
            objdict.Add(frobj, mStream.BaseStream.Position);
            mStream.WriteLine(frobj.ToString() + " 0 obj");
            mStream.WriteLine("<< /Type /Page");
            mStream.WriteLine("/Parent 3 0 R");
            // The page size is converted from pixels to points with DpiScale.
            mStream.WriteLine("/MediaBox [" + UpperLeft.X.ToString() + " " + UpperLeft.Y.ToString() + " " + (Serializer.DoubleToString(Width * DpiScale, DoublePrecisionFormat)) + " " + (Serializer.DoubleToString(Height * DpiScale, DoublePrecisionFormat)) + "]");
            mStream.WriteLine("/Contents " + (7 + NumPages + CurrentPage).ToString() + " 0 R");
            mStream.WriteLine("/Resources 6 0 R");
            mStream.WriteLine(">>");
            mStream.WriteLine("endobj");

            // Page operators go to an in-memory buffer so EndPage can compress the content and
            // know its length. mStream is redirected, so every drawing method writes into this
            // buffer.
            mTempStream = new StreamWriter(new MemoryStream(), Encoding.ASCII, 4096);
            mTempStream.AutoFlush = true;
            mRealStream = mStream;
            mStream = mTempStream;

            // With square caps, line join and cap style 0 are written. Otherwise both are set to
            // 1, which is round in PDF.
            if (vdRender.PenCapsSquare)
            {
                mStream.WriteLine(0.ToString() + " j");
                mStream.WriteLine(0.ToString() + " J");
            }
            else
            {
                mStream.WriteLine(1.ToString() + " j");
                mStream.WriteLine(1.ToString() + " J");
            }
            // Writes the initial stroke color, width and dash pattern. previousPen is null, so the
            // unchanged-pen shortcut does not apply.
            PenStyleChanged(null);


            // The three cm operators flip the y axis, shift by the page height in points and scale
            // pixels to points. Pixel coordinates with y growing downward therefore land with the
            // origin at the top left. For example, at DpiY 96 and Height 1000, pixel y 0 maps to
            // 750 points and y 1000 maps to 0.
            mStream.WriteLine(1.ToString() + " " + 0.ToString() + " " + 0.ToString() + " " + (-1).ToString() + " " + 0.ToString() + " " + 0.ToString() + " " + "cm");
            mStream.WriteLine(1.ToString() + " " + 0.ToString() + " " + 0.ToString() + " " + 1.ToString() + " " + 0.ToString() + " " + "-" + Serializer.DoubleToString(Height * DpiScale, DoublePrecisionFormat) + " " + "cm");
            mStream.WriteLine(string.Format("{0} {1} {1} {0} {1} {1} cm", Serializer.DoubleToString(DpiScale, DoublePrecisionFormat), (0).ToString()));
        }
        //-----------------------------------------------------------
        public override void EndPage()
        {
            // Pops the matrix pushed in StartPage.
            PopMatrix();

            base.EndPage();

            if (IsScanMode)
                return;


            long cont_length = 0;
            Byte[] bytes = null;
            // Compresses the whole buffered page content in one step.
            bytes = PDFCompressStream((MemoryStream)mTempStream.BaseStream);
            if (bytes != null)
                cont_length = bytes.Length;
            else
                cont_length = mTempStream.BaseStream.Length;

            // Restores the document writer. The content object number matches the /Contents
            // reference written in StartPage.
            mStream = mRealStream;
            mRealStream = null;
            int frobj = 7 + NumPages + CurrentPage;
            objdict.Add(frobj, mStream.BaseStream.Position);
            mStream.WriteLine(frobj.ToString() + " 0 obj");
            mStream.WriteLine("<</Type /ObjStm ");
            mStream.WriteLine("/Length " + cont_length.ToString());
            if (bytes != null)
                mStream.WriteLine("/Filter /FlateDecode");
            mStream.WriteLine(">>");
            mStream.WriteLine("stream");

            try
            {
                if (bytes != null)
                {
                    mStream.BaseStream.Write(bytes, 0, bytes.Length);
                    mStream.WriteLine("");

                }
                else
                {
                    // Uncompressed content is copied byte by byte from the start of the buffer.
                    mTempStream.BaseStream.Seek(0, SeekOrigin.Begin);
                    int ByteRead = 0;
                    while ((ByteRead = mTempStream.BaseStream.ReadByte()) != -1)
                    {
                        mStream.BaseStream.WriteByte((Byte)ByteRead);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error saving pdf", e);
            }
            finally
            {
                // The buffer is closed and endstream written even when copying fails, before the
                // wrapped exception propagates.
                if (mTempStream != null)
                {
                    mTempStream.Close();
                    mTempStream = null;
                }

                mStream.WriteLine("endstream");
                mStream.WriteLine("endobj");
            }

        }
        //-----------------------------------------------------------
        public override void EndDraw()
        {
            // Pops the matrix pushed in StartDraw.
            PopMatrix();

            base.EndDraw();
            mCurrentPage = -1;

            if (IsScanMode)
                return;

            // The info dictionary takes the number after the highest one used. The trailer's /Info
            // entry references that same number.
            int Last = 0;
            foreach (KeyValuePair<int, long> item in objdict)
            {
                Last = Math.Max(item.Key, Last);
            }
            Last++;
            objdict.Add(Last, mStream.BaseStream.Position);
            mStream.WriteLine(Last.ToString() + " 0 obj");


            DateTime tm = DateTime.Now;
            long toffset = tm.ToFileTime() - tm.ToFileTimeUtc();
            DateTime toff = DateTime.FromFileTime(Math.Abs(toffset));
            // Builds a date string of the form D:YYYYMMDDHHmmSS, followed by a sign and the hours
            // and minutes of the offset between the local and UTC file times.
            string tmoffset = tm.ToString("yyyyMMddHHmmss") + (toffset < 0 ? "-" : "+") + toff.Hour.ToString("00") + "'" + toff.Minute.ToString("00") + "'";//"+01'00'"


            mStream.WriteLine("<<");
            mStream.WriteLine("/CreationDate(D:" + tmoffset + ")");
            mStream.WriteLine("/ModDate(D:" + tmoffset + ")");
            mStream.WriteLine("/Producer(MiviTro Developer Framework 6.6025.1.0 -- www.producer.example)");
            mStream.WriteLine("/Title(" + Title + ")");
            mStream.WriteLine("/Subject(" + Subject + ")");
            mStream.WriteLine("/Author(" + Author + ")");
            mStream.WriteLine(">>");
            mStream.WriteLine("endobj");


            // Offset of the xref keyword, which is written after startxref.
            long XrefPos = mStream.BaseStream.Position;
            //Write xref and trailer
            mStream.WriteLine("xref");
            // Writes one subsection per run of consecutive object numbers present in objdict and
            // skips the gaps. For example, objects 1, 2, 3, 6, 7, 8 give headers '1 3' and '6 3'.
            // Each header is followed by 10-digit offsets with generation 00000 and 'n'.
            for (int j = 0; j <= Last; j++)
            {
                int st = j;
                // After a run, j stops at the first missing number, which the outer loop's j++
                // then steps past.
                for (; objdict.ContainsKey(st); st++) ;
                if (st != j)
                {
                    mStream.WriteLine(j.ToString() + " " + (st - j).ToString());
                    for (; j < st; j++)
                        mStream.WriteLine(objdict[j].ToString().PadLeft(10, '0') + " " + 0.ToString().PadLeft(5, '0') + " " + "n");
                }
            }
            mStream.WriteLine("trailer");
            mStream.WriteLine("<< /Size " + (Last + 1).ToString());
            mStream.WriteLine("/Root 1 0 R");
            mStream.WriteLine("/Info " + Last.ToString() + " 0 R");
            mStream.WriteLine(">>");
            mStream.WriteLine("startxref");
            mStream.WriteLine(XrefPos.ToString());
            mStream.WriteLine("%%EOF");
            // Clearing the offsets and mcanwrite ends the writing window, so later drawing calls
            // write nothing.
            objdict.Clear();
            mcanwrite = false;

        }
        //-----------------------------------------------------------
        public override void PenStyleChanged(vdGdiPenStyle previousPen)
        {
            base.PenStyleChanged(previousPen);

            if (IsScanMode || !mcanwrite)
                return;

            double penwidth = PenStyle.GetPixelWidth(this);
            // Writes nothing when the previous pen has the same color and pixel width, so repeated
            // identical state operators are avoided.
            if (previousPen != null)
            {
                double prwidth = previousPen.GetPixelWidth(this);
                if (previousPen.color.Equals(PenStyle.color) && penwidth == prwidth)
                    return;
            }

            mStream.WriteLine(SystemColorToString(SystemPenColor, false));

            mStream.WriteLine(Serializer.DoubleToString(penwidth, DoublePrecisionFormat) + " w");
            // Under the dashed-only highlight filter, lines get a 3-unit dash. Otherwise a solid
            // pattern is restored.
            if (ActiveHighLightFilter == vdRender.HighLightFilter.OnlyHighLightDashedLinetypes)
                mStream.WriteLine("[3] 0 d");
            else
                mStream.WriteLine("[] 0 d");
        }
        //-----------------------------------------------------------
        public override void Clear(System.Drawing.Color color, bool applyGradient)
        {
            base.Clear(color, applyGradient);
            if (IsScanMode || !mcanwrite)
                return;


            // Fills the whole page rectangle in raw pixel coordinates, which the page transform
            // from StartPage maps to points.
            mStream.WriteLine(SystemColorToString(color, true));


            mStream.WriteLine(UpperLeft.X.ToString() + " " + UpperLeft.Y.ToString() + " " + "m");
            mStream.WriteLine((UpperLeft.X + Width).ToString() + " " + UpperLeft.Y.ToString() + " " + "l");
            mStream.WriteLine((UpperLeft.X + Width).ToString() + " " + (UpperLeft.Y + Height).ToString() + " " + "l");
            mStream.WriteLine((UpperLeft.X).ToString() + " " + (UpperLeft.Y + Height).ToString() + " " + "l");
            mStream.WriteLine("h");
            mStream.WriteLine("f");



        }
        //-----------------------------------------------------------
        public override void OnUpdateClipping(bool ispop)
        {
            if (IsScanMode || !mcanwrite)
                return;

            if (!ispop)
            {
                // Each push saves graphics state with q, so the matching pop's Q removes the clip.
                // q is written even when no polygon follows, which keeps the pairs balanced.
                mStream.WriteLine("q");
                vdArray<gPoints> polys = ClippingRegion.GetPolygons();
                if (polys == null)
                    return;
                bool FoundPolygon = false;
                foreach (gPoints inpts in polys)
                {
                    // Clip polygons are converted to pixel space, duplicate points are removed and
                    // zero-area polygons are dropped.
                    gPoints pts = View2PixelMatrix.Transform(inpts, false);
                    pts.RemoveEqualPoints();
                    double area = pts.Area();
                    if (!Globals.AreEqual(area, 0, Globals.DefaultAreaEquality))
                    {
                        // Polygons with positive area are reversed, so all written polygons share
                        // one winding direction.
                        if (area > 0)
                            pts.Reverse();

                        pts.makeClosed();
                        FoundPolygon = true;
                        bool first = true;
                        foreach (gPoint pt in pts)
                        {
                            // Clip coordinates are rounded to whole pixels.
                            mStream.WriteLine(Serializer.DoubleToString(pt.x, "0") + " " + Serializer.DoubleToString(pt.y, "0") + (first ? " m" : " l"));
                            first = false;
                        }
                    }
                }
                // W n sets the clip from the path without painting it. With no valid polygon, no
                // clip is applied inside this save.
                if (FoundPolygon)
                    mStream.WriteLine("W n");
            }
            else
                mStream.WriteLine("Q");

        }
        //-----------------------------------------------------------
        public override void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2)
        {
            if (IsScanMode || !mcanwrite)
                return;

            // The points are already in pixel space, so no world transform is applied.
            mStream.WriteLine(Serializer.DoubleToString(p1.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(p1.y, DoublePrecisionFormat) + " m");
            mStream.WriteLine(Serializer.DoubleToString(p2.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(p2.y, DoublePrecisionFormat) + " l");
            mStream.WriteLine("S");
        }
        //-----------------------------------------------------------
        public override void DrawPLine(object sender, gPoints points)
        {
            if (IsScanMode || !mcanwrite)
                return;

            if ((!PenStyle.LineType.IsDrawSolid(this)) && ActiveHighLightFilter == vdRender.HighLightFilter.OnlyHighLightSolidLinetypes)
            {
                PenStyle.LineType.DrawPLine(sender, this, points, 0);
                return;
            }
            gPoints pts = new gPoints();
            pts.AddRange(points);
            // The copied points are transformed from world to pixel space before being written.
            World2Pixelmatrix.Transform(pts);
            bool first = true;
            foreach (gPoint p in pts)
            {
                mStream.WriteLine(Serializer.DoubleToString(p.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(p.y, DoublePrecisionFormat) + (first ? " m" : " l"));
                first = false;
            }
            // Closed polylines end with s, which closes the subpath before stroking.
            if (points.IsClosed())
                mStream.WriteLine("s");
            else
                mStream.WriteLine("S");
        }
        //-----------------------------------------------------------
        public override void DrawSolidPolygon(object sender, gPoints inpoints, vdRender.PolygonType ptype)
        {
            // Pens with a valid material are filled with tiled images, and the plain fill is
            // skipped.
            if (DrawImagePattern(sender, inpoints, ptype))
                return;

            // Checked before the scan-mode return, so the scan pass already flags transparency and
            // StartDraw writes the GSA states.
            if (PenStyle.AlphaBlending < 255)
                mUseAlphaBlending = true;

            if (IsScanMode || !mcanwrite)
                return;

            gPoints pts = World2Pixelmatrix.Transform(inpoints, ptype == vdRender.PolygonType.Closed);
            mStream.WriteLine(SystemColorToString(SystemPenColor, true));
            bool first = true;
            // q and Q keep any transparency state chosen for this fill from affecting later
            // drawing.
            mStream.WriteLine("q");
            foreach (gPoint p in pts)
            {
                mStream.WriteLine(Serializer.DoubleToString(p.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(p.y, DoublePrecisionFormat) + (first ? " m" : " l"));
                first = false;
            }

            mStream.WriteLine("h");

            string gs;




            if (PenStyle.AlphaBlending < 255)
            {
                // Alpha is rounded down to a multiple of 16 to choose a GSA state. For example,
                // alpha 200 gives 12*16, so /GSA192 is used.
                gs = "/GSA" + ((int)((double)PenStyle.AlphaBlending / 16) * 16).ToString() + " gs";
                mStream.WriteLine(gs);
            }
            mStream.WriteLine("f");

            mStream.WriteLine("Q");
        }
        //-----------------------------------------------------------
        private bool DrawImagePattern(object sender, gPoints inpoints, vdRender.PolygonType ptype)
        {
            // Returns false when the pen has no valid material, so the caller fills normally.
            // Otherwise the polygon is handled here.
            if ((PenStyle.MaterialBind == null) || (!PenStyle.MaterialBind.IsValid()))
                return false;

            if (IsScanMode || !mcanwrite)
            {
                // The scan pass only registers the image, so writeImageDefs emits it as an object.
                ImageBinds.AddImage(sender, PenStyle.MaterialBind);
                return true;
            }


            // Derives tile width, tile height, rotation and offset from the material matrix, then
            // maps the polygon into unrotated material space.
            Matrix patt = new Matrix();
            patt.ScaleMatrix(1.0 / PenStyle.MaterialBind.Width, 1.0 / PenStyle.MaterialBind.Height, 1.0);
            patt.Multiply(PenStyle.MaterialMatrix.GetInvertion());
            double w = patt.Properties.Scales.x * PenStyle.MaterialBind.Width;
            double h = patt.Properties.Scales.y * PenStyle.MaterialBind.Height;
            double ang = patt.Properties.Zangle;
            gPoint off = patt.Properties.Offset;
            Matrix World2MaterialMatrix = new Matrix();
            World2MaterialMatrix.TranslateMatrix(off * -1);
            World2MaterialMatrix.RotateZMatrix(-ang);
            gPoints ppts = World2MaterialMatrix.Transform(inpoints, ptype == vdRender.PolygonType.Closed);

            Box rect = ppts.GetBox();
            gPoint curin = new gPoint(rect.Min);

            // The start point lies one tile below and left of the tile edge at or under the box
            // minimum, so the tiles cover the box. For example, min.x 25 and w 10 give 25 - (5 +
            // 10) = 10, and min.x -25 gives -25 - (-5 + 10) = -30.
            curin -= new gPoint(curin.x % w + w, curin.y % h + h);
            // Tiles are drawn in material space and clipped to the polygon. Both pushes are undone
            // after the loops.
            PushMatrix(World2MaterialMatrix.GetInvertion());
            PushClipPerigram(CurrentMatrix, ppts, GpcWrapper.ClippingOperation.INTERSECTION);

            Matrix temp = new Matrix();
            for (double x = curin.x; x < rect.Max.x; x += w)
            {
                for (double y = curin.y; y < rect.Max.y; y += h)
                {
                    // Each tile is drawn by DrawImage under a translation to its corner.
                    temp.IdentityMatrix();
                    temp.TranslateMatrix(new gPoint(x, y));
                    PushMatrix(temp);
                    DrawImage(sender, PenStyle.MaterialBind, w, h);
                    PopMatrix();

                }
            }
            PopClipPerigram();
            PopMatrix();
            return true;
        }
        //-----------------------------------------------------------
        public override void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints inpoints)
        {
            // Copies the current pen and gives it this image as material. The material matrix
            // inverts a scale by image size times scale and a rotation by angle, so
            // DrawSolidPolygon routes into DrawImagePattern. The pen is popped afterwards.
            vdGdiPenStyle ppen = new vdGdiPenStyle();
            ppen.CopyFrom(PenStyle);
            ppen.MaterialBind = cImage;
            Matrix mt = new Matrix();
            mt.ScaleMatrix(cImage.Width * scale, cImage.Height * scale, 1);
            mt.RotateZMatrix(angle);
            ppen.MaterialMatrix = mt.GetInvertion();
            ppen.color = System.Drawing.Color.White;
            PushPenstyle(ppen);
            DrawSolidPolygon(sender, inpoints, default(vdRender.PolygonType));
            PopPenstyle();

        }
        //-----------------------------------------------------------
        public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight)
        {
            // The scan pass only registers the image, so it is written as an object by
            // writeImageDefs.
            if (IsScanMode || !mcanwrite)
            {
                ImageBinds.AddImage(sender, cImage);
                return;
            }
            // Images not registered in the scan pass have no resource name and are skipped.
            String iname = ImageBinds.getImageName(sender, cImage);
            if (iname == null)
                return;
            // Scales the unit square to the image size, shifts it down by its height, then maps it
            // to pixels. PDF draws an image into the unit square, so the cm operator places it.
            Matrix mt = new Matrix();
            mt.ScaleMatrix(cWidth, cHeight, 1.0);
            mt.TranslateMatrix(0.0, -cHeight, 0.0);
            mt.Multiply(World2Pixelmatrix);
            string str = Matrix2dString(mt, true, 1.0, DoublePrecisionFormat8);

            if (str == null)
                return;

            mStream.WriteLine("q ");
            mStream.WriteLine(str + " cm");

            mStream.WriteLine("/" + iname + " Do");
            mStream.WriteLine("Q");
        }
        //-----------------------------------------------------------

        public override void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox)
        {

            grTextStyleExtra extr = extra;
            // Uses the style's own extra settings when none are passed.
            if (extr == null)
                extr = style.Extra;
            bool outline = extr.DrawOutline || DrawOutlineText;

            if (style.IsgrFont)
                outline = true;

            // Outline is forced by the extra setting, by the renderer flag or by a style that
            // IsgrFont. Otherwise StringType picks the mode.
            CharDesriptor.StringFontType stype = CharDesriptor.StringType(style, str);

            if (outline)
                stype = CharDesriptor.StringFontType.OutLine;

            if (IsScanMode || !mcanwrite)
            {
                // The scan pass only collects glyphs, and only for Custom strings.
                if (stype == CharDesriptor.StringFontType.Custom)
                {
                    Addshape(style, str);
                }
                return;
            }

            String fontfile = CharDesriptor.getFontFileName(style);
            // A Custom font not collected in the scan pass has no Type3 font, so its text is drawn
            // as outlines.
            if (stype == CharDesriptor.StringFontType.Custom)
                if (!mShapes.ContainsKey(fontfile))
                {
                    stype = CharDesriptor.StringFontType.OutLine;
                }

            // Decorations are placed relative to the ascent. For example, Ascent 10 and
            // TopLeftOffsetY 0 put the underline at y -12 and the overline at y 2, and the
            // strike-out sits at the middle of the box.
            Box r = new Box(textBox != null ? textBox : style.GetBaseTextBox(str, extr));
            {
                if (extr.IsUnderLine)
                    DrawLine(this, new gPoint(r.Left, -style.Ascent * 0.20 - style.Ascent - style.TopLeftOffsetY), new gPoint(r.Right, -style.Ascent * 0.20 - style.Ascent - style.TopLeftOffsetY));
                if (extr.IsStrikeOut)
                    DrawLine(this, new gPoint(r.Left, (r.Top + r.Bottom) / 2.0), new gPoint(r.Right, (r.Top + r.Bottom) / 2.0));
                if (extr.IsOverLine)
                    DrawLine(this, new gPoint(r.Left, style.Ascent * 1.20 - style.Ascent - style.TopLeftOffsetY), new gPoint(r.Right, style.Ascent * 1.20 - style.Ascent - style.TopLeftOffsetY));
            }

            Matrix base_mat = new Matrix();

            string mat = null;

            if (stype == CharDesriptor.StringFontType.OutLine)
            {

                // Style-level SHX and TrueType drawing are tried first. The GraphicsPath fallback
                // runs only if both return false.
                if (style.DrawSHXString(sender, this, extra, str))
                    return;

                if (style.DrawTTFString(sender, this, extra, str))
                    return;

                base_mat.Multiply(World2Pixelmatrix);
                mat = Matrix2dString(base_mat, false, 1, DoublePrecisionFormat8);
                if (mat == null)
                    return;


                mStream.WriteLine(SystemColorToString(SystemPenColor, true));


                GraphicsPath gp = new GraphicsPath();
                gp.AddString(str, style.FontFamily, extr.Bold ? 1 : 0, style.EmHeight, new System.Drawing.Point(0, 0), new System.Drawing.StringFormat());

                // The flattening tolerance is derived from pixel size, current scale and DPI, with
                // a floor of 0.25.
                float precission = (float)((double)PixelSize / CurrentMatrix.Properties.Scales.y) * DpiY * 0.025f / 25.4F;//in inches
                precission = Math.Max(0.25f, precission);
                gp.Flatten(new System.Drawing.Drawing2D.Matrix(), precission);


                if (gp.PointCount == 0)
                {
                    gp.Dispose();
                    return;
                }
                mStream.WriteLine("q");
                mStream.WriteLine(mat + " cm");
                Byte[] types = gp.PathTypes;
                System.Drawing.PointF[] Points = gp.PathPoints;
                // After flattening, type 0 starts a subpath with m, and types with the low bit set
                // continue it with l.
                for (int i = 0; i < types.Length; i++)
                {
                    Byte type = types[i];
                    if (type == 0)
                        mStream.WriteLine(Serializer.DoubleToString(Points[i].X, DoublePrecisionFormat) + " " + Serializer.DoubleToString(Points[i].Y, DoublePrecisionFormat) + (" m"));
                    else if ((type & 1) == 1)
                        mStream.WriteLine(Serializer.DoubleToString(Points[i].X, DoublePrecisionFormat) + " " + Serializer.DoubleToString(Points[i].Y, DoublePrecisionFormat) + (" l"));
                    else if ((type & 0x02) == 2)
                        type = 3;
                    else if ((type & 0x03) == 3)
                        type = 2;
                    else
                        type = 2;
                }
                gp.Dispose();
                // All subpaths are filled together under the matrix set above, then the saved
                // state is restored.
                mStream.WriteLine("h");
                mStream.WriteLine("f");
                mStream.WriteLine("Q");
                return;
            }
            else
            {
                if (stype == CharDesriptor.StringFontType.Standard)
                {
                    // Moves the origin to the style's top-left offset below the ascent. Passing
                    // EmHeight as multiplay scales the size-1 font to the text height.
                    base_mat.TranslateMatrix(style.TopLeftOffsetX, -(style.TopLeftOffsetY + style.Ascent), 0.0);
                    base_mat.Multiply(World2Pixelmatrix);
                    mat = Matrix2dString(base_mat, true, style.EmHeight, DoublePrecisionFormat8);
                }
                else if (!style.IsSHX)
                {
                    // Undoes the glyph scale applied by ScaleItemsAndCalculate and shifts by the
                    // first glyph's stored left offset, because glyph outlines were stored
                    // starting at x 0.
                    double mOne = 0.0;
                    double fontscale = CharDesriptor.GetFontScale(style);
                    int matrix_index = str.Length > 0 ? CharDesriptor.getcharMap255(str[0], style) : -1;


                    if (matrix_index >= 0 && mShapes.ContainsKey(fontfile))
                    {
                        mOne = mShapes[fontfile][matrix_index].TopLeftOffsetX;
                    }
                    base_mat.TranslateMatrix(mOne, 0.0, 0.0);
                    base_mat.ScaleMatrix(1.0 / fontscale, 1.0 / fontscale, 0.0);
                    base_mat.Multiply(World2Pixelmatrix);
                    mat = Matrix2dString(base_mat, false, 1, DoublePrecisionFormat8);
                }
                else
                {
                    // SHX text is shifted down by half the descent and has the glyph scale undone,
                    // with the y axis reversed as for standard text.
                    double fontscale = CharDesriptor.GetFontScale(style);
                    base_mat.TranslateMatrix(0.0, -style.Descent / 2.0, 0.0);
                    base_mat.ScaleMatrix(1.0 / fontscale, 1.0 / fontscale, 0.0);
                    base_mat.Multiply(World2Pixelmatrix);
                    mat = Matrix2dString(base_mat, true, 1, DoublePrecisionFormat8);
                }
            }
            if (mat == null)
                return;

            string fontname = GetFontName(style, extr, stype);
            if (fontname == null)
                fontname = "Arial";

            mStream.WriteLine("q");
            mStream.WriteLine(SystemColorToString(SystemPenColor, true));

            mStream.WriteLine("BT");
            // Size 1 in Tf, so the text matrix carries all the scaling.
            mStream.WriteLine("/" + fontname + " 1.0 Tf");
            mStream.WriteLine(mat + " Tm");

            mStream.WriteLine("0 0 Td");
            // Backslashes are escaped first so that the ones added for parentheses are not
            // doubled. For example, a(b becomes a\(b. Non-ASCII characters then become octal
            // escapes of their code-page byte.
            string jstr = str.Replace("\\", "\\\\");
            jstr = jstr.Replace(")", "\\)");
            jstr = jstr.Replace("(", "\\(");
            jstr = CharDesriptor.StringOctal(jstr, style);
            mStream.WriteLine("(" + jstr + ") Tj");
            mStream.WriteLine("ET");

            mStream.WriteLine("Q");
        }
        //-----------------------------------------------------------------------------------------------
        private class CharDesriptor
        {
            /// <summary>
            /// GetFontScale scales glyphs so that the style's ascent becomes 36 units, the value of
            /// this constant.
            /// </summary>
            public const double ASCENT = 36;
            /// <summary>
            /// Code-page byte of this glyph stored as a char. 0 means the descriptor is not filled,
            /// and such descriptors are skipped everywhere.
            /// </summary>
            public char mchr;
            grTextStyle mstyle;
            /// <summary>
            /// Glyph outline as polylines in scaled glyph units, with x starting at 0 for TrueType
            /// glyphs.
            /// </summary>
            public vdArray<gPoints> descPts;
            public double characterwidth;
            public double TopLeftOffsetX;

            public static string StringOctal(string str, grTextStyle style)
            {
                string rstr = "";
                char[] charrs = style.StringToCharArray(str);
                foreach (char chr in charrs)
                {
                    // ASCII characters pass through unchanged. Other characters become a backslash
                    // plus the octal form of their code-page byte, so byte 233 becomes \351.
                    if (chr <= 127)
                        rstr += new string(chr, 1);
                    else
                        rstr += "\\" + PdfRender.DecimalToBase(getcharMap255(chr, style), 8);
                }
                return rstr;
            }
            //----------------------------------------------------------

            public static String getFontFileName(grTextStyle style)
            {
                // TrueType styles use the family name, with Courier New shortened to Courier and
                // Times New Roman to Times. SHX styles use the font file name without its
                // extension plus _SHX, so txt.shx becomes txt_SHX. Spaces are then replaced by
                // underscores, so My Font becomes My_Font.
                String ret = style.FontFile;
                if (!style.IsSHX)
                {
                    ret = style.FontFamily.Name;
                    if (String.Compare(ret, "Courier New", StringComparison.InvariantCultureIgnoreCase) == 0)
                        ret = "Courier";
                    else if (String.Compare(ret, "Times New Roman", StringComparison.InvariantCultureIgnoreCase) == 0)
                        ret = "Times";
                }
                else if (ret != null && ret != "")
                    ret = System.IO.Path.GetFileNameWithoutExtension(ret) + "_SHX";
                ret = ret.Replace(' ', '_');
                return ret;
            }
            //----------------------------------------------------------

            public enum StringFontType { Standard, Custom, OutLine };
            public static String[] defaultFontNames = new String[] { "Arial", "Courier", "Times" };

            public static bool IsStyleStandardFont(grTextStyle style)
            {
                String str = CharDesriptor.getFontFileName(style);
                foreach (String x in defaultFontNames)
                {
                    if (String.Compare(str, x, StringComparison.InvariantCultureIgnoreCase) == 0)
                        return true;
                }
                return false;
            }
            //------------------------------------------------------------
            public static StringFontType StringType(grTextStyle style, string str)
            {
                // Standard applies only to non-SHX base fonts whose characters are all ASCII.
                // Otherwise the string is Custom when every character has a single-byte code, and
                // OutLine when any character lacks one. For example, Arial with abc is Standard.
                char[] ch = style.StringToCharArray(str);
                if ((!style.IsSHX)&&IsStyleStandardFont(style))
                {
                    StringFontType ret = StringFontType.Standard;
                    foreach (char chr in ch)
                    {
                        if (chr > 127)
                        {
                            ret = StringFontType.Custom;
                            break;
                        }
                    }

                    if (ret == StringFontType.Standard)
                    {
                        return StringFontType.Standard;
                    }
                }


                foreach (char chr in ch)
                {
                    int index = getcharMap255(chr, style);
                    if (index == -1 || index > 255)
                        return StringFontType.OutLine;
                }

                return StringFontType.Custom;
            }
            //----------------------------------------------------------
            public static double GetFontScale(grTextStyle style)
            {
                if (style == null)
                    return 1;
                // For example, Ascent 9 gives 4, and a null style gives 1.
                return 36 / (style.Ascent);
            }
            public grTextStyle Style { get { return mstyle; } }
            public Box BBox = new Box();
            PdfRender OwnerPdf;
            public CharDesriptor(PdfRender ownerpdf)
            {
                OwnerPdf = ownerpdf;
                // Each new descriptor takes the owner's next glyph object id, even if its slot is
                // later left empty.
                OwnerPdf.CharDesriptorPdfId++;
                mid = OwnerPdf.CharDesriptorPdfId;
            }
            public bool isEmpty
            {
                // Empty boxes mark glyphs that are left out of widths, CharProcs, Encoding and
                // glyph procedures.
                get { return BBox.IsEmpty; }
            }


            int mid;
            public int id
            {
                get { return mid; }
            }


            static internal int getcharMap255(char chr, grTextStyle style)
            {
                // Encodes the character with the Windows code page derived from the style's
                // BigShxDrawingCodePage. Returns the single resulting byte, or -1 when the
                // encoding needs more than one byte or the conversion fails.
                Encoder encod = Encoding.GetEncoding(grTextStyle.asWinCodePage(style.BigShxDrawingCodePage.GetHashCode())).GetEncoder();
                Encoder encoder = encod;
                int bytecount = encoder.GetByteCount(new char[] { chr }, 0, 1, true);
                if (bytecount != 1)
                    return -1;
                Byte[] bytes = new Byte[bytecount];
                int bytesUsed, charsUsed;
                bool completed;
                try
                {
                    encoder.Convert(new char[] { chr }, 0, 1, bytes, 0, bytecount, true, out bytesUsed, out charsUsed, out completed);
                }
                catch
                {
                    return -1;
                }
                if (charsUsed != 1 || !completed)
                    return -1;
                int retval = (int)((Byte)(bytes.GetValue(0)));
                // The encoder's replacement character is '?' (63), so 63 counts only when the
                // input really is '?'. A character the code page lacks returns -1.
                if (retval == 63 && retval != chr)
                    return -1;
                return retval;
            }
            private static double GetSpaceWidth(grTextStyle style, vdRender render)
            {
                // Measures the gap in "| |" by subtracting the right edge and the width of "|"
                // from the width of the three-character string. For example, bb1 at left 1 and
                // width 2, with bb2 width 10, gives 10 - 3 - 2 = 5. Never returns less than
                // style.SpaceWidth.
                double spaceWidth = style.SpaceWidth;
                GraphicsPath gp1 = new GraphicsPath();
                gp1.AddString("|", style.FontFamily, style.Extra.Bold ? 1 : 0, (float)style.EmHeight, new System.Drawing.Point(0, 0), new System.Drawing.StringFormat());

                GraphicsPath gp2 = new GraphicsPath();
                gp2.AddString("| |", style.FontFamily, style.Extra.Bold ? 1 : 0, (float)style.EmHeight, new System.Drawing.Point(0, 0), new System.Drawing.StringFormat());

                System.Drawing.RectangleF bb1 = gp1.GetBounds();
                System.Drawing.RectangleF bb2 = gp2.GetBounds();
                spaceWidth = (bb2.Width - bb1.Right - bb1.Width);

                gp1.Dispose();
                gp2.Dispose();
                return Math.Max(style.SpaceWidth, spaceWidth);
            }
            private void FullPropertiesTTF(grTextStyle style, char chr, vdRender render)
            {
                char mInMapIndex = (char)getcharMap255(chr, style);
                // A slot already filled for this code is left as is, so each glyph is measured
                // once.
                if (mchr == mInMapIndex)
                    return;

                mchr = mInMapIndex;

                char chToCalculate = chr;

                // Characters mapped to the '?' slot are drawn with the '?' glyph.
                if (mchr == '?')
                    chToCalculate = '?';

                mstyle = style;


                //*** get the height of the character
                GraphicsPath path1 = new GraphicsPath();
                // Outline of the single character at EmHeight, used for its bounds and path.
                path1.AddString(new string(chToCalculate, 1), style.FontFamily, style.Extra.Bold ? 1 : 0, (float)style.EmHeight, new System.Drawing.Point(0, 0), new System.Drawing.StringFormat());

                byte[] tps = null;
                System.Drawing.PointF[] pts = null;
                descPts = new vdArray<gPoints>();
                var temppts = new gPoints();
                // An empty outline, such as a space, gets the measured space width and one point
                // at (width, Ascent). Its bounding box is then not empty, so the glyph is still
                // emitted.
                if (path1.PointCount == 0)
                {
                    path1.Dispose();
                    double space = GetSpaceWidth(style, render);
                    characterwidth = space;
                    temppts.Add(new gPoint(characterwidth, style.Ascent));
                    descPts.AddItem(temppts);
                }
                else
                {
                    tps = path1.PathTypes;
                    pts = path1.PathPoints;

                    System.Drawing.RectangleF rect1 = path1.GetBounds();


                    TopLeftOffsetX = rect1.Left;



                    GraphicsPath path2 = new GraphicsPath();
                    path2.AddString(new string(chToCalculate, 2), style.FontFamily, style.Extra.Bold ? 1 : 0, (float)style.EmHeight, new System.Drawing.Point(0, 0), new System.Drawing.StringFormat());
                    System.Drawing.RectangleF rect2 = path2.GetBounds();
                    // The advance width is how much the bounds grow when the character is doubled,
                    // so it includes the spacing between glyphs.
                    characterwidth = (rect2.Width - rect1.Width);
                    path2.Dispose();

                    float precission = (float)((double)render.PixelSize / render.CurrentMatrix.Properties.Scales.y) * render.DpiY * 0.025f / 25.4F;//in inches
                    precission = Math.Max(0.25f, precission);
                    path1.Flatten(new System.Drawing.Drawing2D.Matrix(), precission);
                    tps = path1.PathTypes;
                    pts = path1.PathPoints;
                    for (int k = 0; k < tps.Length; k++)
                    {
                        Byte type = tps[k];
                        if (type == 0)
                        {
                            if (temppts.Count > 0)
                            {
                                descPts.AddItem(temppts);
                            }
                            temppts = new gPoints();
                            // x is shifted by the outline's left edge so the glyph starts at 0.
                            // TopLeftOffsetX keeps that edge for DrawString.
                            temppts.Add(new gPoint(pts[k].X - rect1.Left, (double)pts[k].Y));
                        }
                        else if ((type & 1) == 1)
                            temppts.Add(new gPoint(pts[k].X - rect1.Left, (double)pts[k].Y));
                        else if ((type & 0x02) == 2)
                            type = 3;
                        else if ((type & 0x03) == 3)
                            type = 2;
                        else
                            type = 2;
                    }
                    path1.Dispose();
                    if (temppts.Count > 0)
                    {
                        descPts.AddItem(temppts);
                    }
                }

                ScaleItemsAndCalculate();
            }
            //------------------------------------------------------------------
            void ScaleItemsAndCalculate()
            {
                // Scales outline points, width and left offset by GetFontScale and builds BBox
                // from the scaled points. For example, fontscale 4 turns the point (2, 9) into (8,
                // 36).
                if (descPts == null)
                    return;

                double fontscale = GetFontScale(mstyle);
                Matrix sizeadj = new Matrix();
                sizeadj.ScaleMatrix(fontscale, fontscale, 0.0);

                foreach (gPoints pts in descPts)
                {
                    foreach (gPoint p in pts)
                    {
                        p.x *= fontscale;
                        p.y *= fontscale;
                        BBox.AddPoint(p);
                    }
                }
                characterwidth *= fontscale;
                TopLeftOffsetX *= fontscale;
            }
            public void FillProperties(grTextStyle style, char chr, vdRender render)
            {
                // TrueType styles are measured through GraphicsPath. SHX styles take their
                // outlines from the style itself.
                if (!style.IsSHX)
                {
                    FullPropertiesTTF(style, chr, render);
                    return;
                }
                char mInMapIndex = (char)getcharMap255(chr, style);
                if (mchr == mInMapIndex)
                    return;

                mchr = mInMapIndex;

                char chToCalculate = chr;

                if (mchr == '?')
                    chToCalculate = '?';


                mstyle = style;


                double topleft_x = 0, yadvance = 0;

                // SHX outlines come from the style as polylines. The call also sets the left
                // offset, the vertical advance and the character width.
                descPts = style.ShxShapeDesc(chToCalculate, out topleft_x, out yadvance, out characterwidth);

                if (descPts == null)
                    descPts = new vdArray<gPoints>();
                // An empty shape gets one point at its offset, so its bounding box is not empty
                // and the glyph is emitted.
                if (descPts.Count == 0)
                {
                    gPoints s1 = new gPoints();
                    s1.Add(new gPoint(topleft_x, yadvance));
                    descPts.AddItem(s1);
                }
                ScaleItemsAndCalculate();
            }

        }
    }
}
