/*
 * Writes a drawing document out as DXF text and holds shared helpers for that output. Every record
 * goes through AddRecord, which writes a group code line and a value line to the StreamWriter in
 * file. StringToDXF, fixColor, GetRGB and GetAlphaValue turn document values into the text those
 * records carry. addcommonproperties and addhatchcommonproperties write an entity's header codes,
 * and the version field decides which optional codes appear; Addxproperties, AddURLTool and
 * AddVDEXTRAPARAM add extended data. AddMaxHandle_CloseFile seeks back to maxhandlepos, writes the
 * next free handle there and closes the stream, so it must come last, after EndFile writes EOF.
 */
namespace talveRia
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using MiviTro;
    using MiviTro.Generics;
    using MiviTro.Geometry;
    using MiviTro.Professional;
    using MiviTro.Professional.Constants;
    using MiviTro.Professional.dPDFLib;
    using MiviTro.Professional.ObjectSnaps;
    using MiviTro.Professional.vdCollections;
    using MiviTro.Professional.vdFigures;
    using MiviTro.Professional.vdObjects;
    using MiviTro.Professional.vdPrimaries;
    using MiviTro.Professional.vdUCSs;
    using MiviTro.Professional.vdViews;
    using MiviTro.Render;
    using MiviTro.Serialize;

    public partial class vdDXFSAVE
    {
        #region Variables

        /// <summary>
        /// Output for all records: AddRecord writes to it, and AddMaxHandle_CloseFile flushes it,
        /// seeks its base stream and closes it, so nothing can be written after that call.
        /// </summary>
        private StreamWriter file;
        /// <summary>
        /// Document being exported; it supplies the handle table, the layouts and every new handle
        /// created while writing.
        /// </summary>
        private vdDocument MainDoc;
        /// <summary>
        /// Byte offset into the output where AddMaxHandle_CloseFile writes the padded handle value,
        /// over whatever text already occupies those bytes.
        /// </summary>
        private long maxhandlepos;
        private SortedList Handlelist;

        #endregion

        #region internals
        //---------------------------------------------------------------------------//
        // Converts a byte value to a two-digit hexadecimal string.
        //---------------------------------------------------------------------------//
        internal static string DecimalToBase(byte _iDec)
        {
            int iDec = _iDec;
            string sHexa = "";
            // Digits are filled from the right, with calc[1] taking the low nibble and calc[0] the
            // high one. A byte never needs more than two base-16 digits, so the index never drops
            // below zero. For 5 the loop stops after one pass and calc stays {0,5}, so small
            // values keep a leading zero. For 200 the result is {12,8}.
            int[] calc = new int[2];
            int i = 2;

            do
            {
                int i1 = iDec % 16;
                calc[--i] = i1;
            }
            while ((iDec /= 16) > 0);

            for (int z = 0; z < calc.Length; z++)
            {
                // Digit values of base10 and up are taken from cHexa at digit % base10; smaller
                // digits are appended as their decimal text.
                if ((int)calc.GetValue(z) >= base10)
                {
                    sHexa = sHexa + cHexa[((int)calc.GetValue(z)) % base10];
                }
                else
                {
                    sHexa = sHexa + calc.GetValue(z);
                }
            }

            return sHexa;
        }
        #endregion



        #region Basic IO
        //---------------------------------------------------------------------------//
        // Cast string to DXF
        //---------------------------------------------------------------------------//
        private string StringToDXF(string str)
        {
            // Builds the converted text one character at a time. An empty string returns empty,
            // and a null string would throw in the foreach.
            string k = "";
            foreach (char c in str)
            {
                
                // Characters above 127 become a \U+ escape made of four hex digits from their
                // UTF-16 code unit.
                if (c>127)
                {
                    // Encoding.Unicode is little-endian, so ba[0] is the low byte and ba[1] the
                    // high byte. Writing ba[1] first puts the code unit in reading order: U+00E9
                    // gives bytes {0xE9, 0x00}, and the digits for 0x00 come before those for
                    // 0xE9.
                    byte[] ba = System.Text.Encoding.Unicode.GetBytes(new char[] { c });
                    if(ba.Length == 2)
                    {
                        string v = DecimalToBase(ba[1]);
                        string u = DecimalToBase(ba[0]);
                        k += "\\U+" + v + u;
                    }
                    else
                    {
                        k += new string(new char[] { c });
                    }
                }
                else
                {
                    switch ((int)c)
                    {
                        case 176: // '°'
                            k = k+ "%%d";
                            break;
                        case 177: // '±'
                            k = k + "%%p";
                            break;
                        case 248:
                            k= k +"%%248";
                            break;
                        case 216:
                            k = k + "%%c";
                            break;
                        default:
                            k = k + new string(c, 1);
                            break;
                    }
                }
            }
            
            return k;
        }
        //---------------------------------------------------------------------------//
        // Replaces characters that are not allowed in table names
        //---------------------------------------------------------------------------//
        private string ValidateTableName(string name)
        {
            // A name containing none of the 13 listed characters is returned unchanged, with no
            // new strings built.
            if (name.IndexOfAny(new char[] { '<', '>', '/', '\\', '\"', ':', ',', '?', '*', '|', ';', '=', '`' }) == -1)
                return name;
            else
            {
                // Each listed character becomes an underscore and the length is kept, so "A<B:C"
                // becomes "A_B_C". Two different names can become equal after this replacement.
                name = name.Replace('<', '_');
                name = name.Replace('>', '_');
                name = name.Replace('/', '_');
                name = name.Replace('\\', '_');
                name = name.Replace('\"', '_');
                name = name.Replace(':', '_');
                name = name.Replace(',', '_');
                name = name.Replace('?', '_');
                name = name.Replace('*', '_');
                name = name.Replace('|', '_');
                name = name.Replace(';', '_');
                name = name.Replace('=', '_');
                name = name.Replace('`', '_');
            }
            return name;
        }
        private vdArray<vdDimension> GetDimensions()
        {
            vdDimension dim = null;
            vdArray<vdDimension> list = new vdArray<vdDimension>();
            // The handle table is a SortedList, so dimensions come out in key order. Entries that
            // are not vdDimension, or are marked Deleted, are skipped, and an empty table gives an
            // empty list.
            SortedList allitems = MainDoc.GetSortedHandleTable();
            foreach (DictionaryEntry dic in allitems)
            {
                dim = dic.Value as vdDimension;
                if (dim == null)
                    continue;
                if (dim.Deleted) continue;
                list.AddItem(dim);
            }
            return list;
        }
        //---------------------------------------------------------------------------//
        // Gets Given Matrix's View Properties
        //---------------------------------------------------------------------------//
        private void MatrixViewProperties(Matrix matview, out gPoint ptarg, out Vector vdir, out double twist)
        {
            // vdir starts as the Z axis of view space and is passed to TransformVector of the
            // inverted view matrix.
            vdir = new Vector(0, 0, 1);
            matview.GetInvertion().TransformVector(vdir);
            ptarg = new gPoint(0, 0, 0);
            // The target is where the view-space origin lands in world space, found by
            // transforming (0,0,0) with the inverted matrix.
            ptarg = matview.GetInvertion().Transform(ptarg);
            // The inverted matrix is copied and its translation removed by moving it by minus the
            // target. It is then expressed in the entity system of vdir and inverted, and its
            // rotation about Z is read as the twist.
            Matrix mat = new Matrix();
            mat.Multiply(matview.GetInvertion());
            mat.TranslateMatrix(-ptarg.x, -ptarg.y, -ptarg.z);
            mat.ApplyWCS2ECS(vdir);
            mat.Invert();
            twist = mat.Properties.Zangle;
        }

        private void AddMaxHandle_CloseFile()
        {
            // Flushing first sends the buffered text to the stream before the position moves;
            // otherwise that text would be written at the new position.
            file.Flush();
            file.BaseStream.Seek(this.maxhandlepos, SeekOrigin.Begin);

            // The value is a handle newly created at close time and right-aligned in 17
            // characters. A 3-character handle gets 14 leading spaces, and one longer than 17
            // characters is written without padding.
            string hemax = new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue();
            int ahandl = hemax.Length;
            for (int i = 0; i < (17 - ahandl); i++)
            {
                hemax = " " + hemax;
            }
            file.Write(hemax);
            file.Close();
        }
        private string fixColor(vdColor color)
        {
            // Checks run in the order ByBlock, ByLayer, foreground, so a color flagged more than
            // one way takes the first match. ByBlock maps to 0, ByLayer to 256 and foreground to
            // index 7; every other color, background included, uses its OldColorIndex.
            if (color.ByBlock)
                return "0";
            if (color.ByLayer)
                return "256";
            if (color.IsForGround)
                return "7";
            if (color.IsBackGround)
            {
                return color.OldColorIndex.ToString();
            }
            return color.OldColorIndex.ToString();
        }
        private string GetAlphaValue(byte alpha)
        {
            int al = alpha;
            // The alpha byte is added to 0x2000000 (33554432), so alpha 255 writes 33554687 and
            // alpha 0 writes 33554432.
            return (0x2000000 + al).ToString();
        }
        private string GetRGB(vdColor color)
        {
            // Builds a copy with red and blue exchanged and green kept, then writes its TrueColor
            // integer, so the red and blue channels of the number are swapped compared with the
            // source color.
            vdColor col = new vdColor();
            col.Red = color.Blue;
            col.Green = color.Green;
            col.Blue = color.Red;
            return col.TrueColor.ToString();
        }
        private void AddRecord(int code, string value)
        {
            // Each record is two lines: two spaces and the group code, then the value on its own
            // line. A value containing a line break would shift every following code/value pair.
            file.Write("  ");
            file.WriteLine(code);
            file.WriteLine(value);
        }
        private void AddRecord(int code, double value)
        {
            file.Write("  ");
            file.WriteLine(code);
            // Doubles are formatted through Serializer.DoubleToString with the shared doubleformat
            // setting, not through ToString.
            file.WriteLine(Serializer.DoubleToString(value, doubleformat));
        }
        private void EndFile()
        {
            AddRecord(0, "EOF");
        }
        private VdConstXPropType getXpropType(vdXProperty prop)
        {
            // The first matching runtime type decides the kind. int and Int16 both map to propint,
            // and any other type, or a null value, falls to nopropertyvalue.
            if (prop.PropValue is string) return VdConstXPropType.PropString;
            else if (prop.PropValue is int) return VdConstXPropType.propint;
            else if (prop.PropValue is Int16) return VdConstXPropType.propint;
            else if (prop.PropValue is Int64) return VdConstXPropType.proplong;
            else if (prop.PropValue is vdHandle) return VdConstXPropType.prophandle;
            else if (prop.PropValue is ByteArray) return VdConstXPropType.propByteArray;
            else if (prop.PropValue is double)
            {
                // Doubles are told apart by TransformID: none gives propdouble, an ECS vector
                // propdouble2 and a WCS vector propdouble3. Any other transform falls back to
                // propdouble.
                if (prop.TransformID == vdXProperty.TransformationType.transform_none)
                    return VdConstXPropType.propdouble;
                else if (prop.TransformID == vdXProperty.TransformationType.transform_ecs_vector)
                    return VdConstXPropType.propdouble2;
                else if (prop.TransformID == vdXProperty.TransformationType.transform_wcs_vector)
                    return VdConstXPropType.propdouble3;
                return VdConstXPropType.propdouble;
            }
            else if (prop.PropValue is gPoint)
            {
                // Points follow the same pattern: none or an unlisted transform gives proppoint, a
                // WCS displacement proppoint1, a WCS direction proppoint2 and a UCS direction
                // proppoint3.
                if (prop.TransformID == vdXProperty.TransformationType.transform_none)
                    return VdConstXPropType.proppoint;
                else if (prop.TransformID == vdXProperty.TransformationType.transform_wcs_displacement)
                    return VdConstXPropType.proppoint1;
                else if (prop.TransformID == vdXProperty.TransformationType.transform_ucs_direction)
                    return VdConstXPropType.proppoint3;
                else if (prop.TransformID == vdXProperty.TransformationType.transform_wcs_direction)
                    return VdConstXPropType.proppoint2;
                return VdConstXPropType.proppoint;
            }
            else return VdConstXPropType.nopropertyvalue;
        }
        private void Addxproperties(vdPrimary primary)
        {
            if (primary == null)
                return;
            // lastname holds the previous application name, so a run of properties under one name
            // can share a single 1001 header. A null primary writes nothing.
            string lastname = "";
            foreach (vdXProperty prop in primary.XProperties)
            {
                if (prop.Deleted)
                    continue;
                // Deleted and nameless properties produce no records.
                if (prop.Name == "") continue;
                if (prop.Name == string.Empty) continue;
                // A 1001 record is written when the raw name differs from lastname, which stores
                // the converted previous name. For names that StringToDXF leaves unchanged,
                // consecutive equal names therefore share one header.
                if (lastname != prop.Name)
                {
                    AddRecord(1001, StringToDXF(prop.Name));
                }
                lastname = StringToDXF(prop.Name);
                VdConstXPropType type = getXpropType(prop);
                switch (type)
                {
                    case VdConstXPropType.propdouble:
                        double dv = (double)prop.PropValue;
                        AddRecord(1040, dv);
                        break;
                    case VdConstXPropType.propdouble2:
                        double dv2 = (double)prop.PropValue;
                        AddRecord(1041, dv2);
                        break;
                    case VdConstXPropType.propdouble3:
                        double dv3 = (double)prop.PropValue;
                        AddRecord(1042, dv3);
                        break;
                    case VdConstXPropType.PropString:
                        string pstr = prop.PropValue as string;
                        // Line breaks are removed, not replaced, so the value stays on one record
                        // line; "a\r\nb" is written as "ab".
                        pstr = pstr.Replace("\r\n", "");
                        pstr = pstr.Replace("\n", "");
                        AddRecord(1000, StringToDXF(pstr));
                        break;
                    case VdConstXPropType.propint:
                        int iv = int.Parse(prop.PropValue.ToString());
                        // Values in the 16-bit range use code 1070 and larger ones use 1071: 300
                        // is written under 1070 and 40000 under 1071. Int16 values also pass
                        // through here and always get 1070.
                        AddRecord((iv >= Int16.MinValue && iv <= Int16.MaxValue) ? 1070 : 1071, iv.ToString());
                        break;
                    case VdConstXPropType.proplong:
                        // Int64 values always use 1071, even when small enough for 1070.
                        Int64 iv64 = (Int64)prop.PropValue;
                        AddRecord(1071, iv64.ToString());
                        break;
                    case VdConstXPropType.propByteArray:
                        ByteArray bv = prop.PropValue as ByteArray;
                        // Byte arrays are written as one hex string under 1004; handles are
                        // written under 1005 through their ToString.
                        string hexstring = bv.ToHexString();
                        AddRecord(1004, hexstring);
                        break;
                    case VdConstXPropType.prophandle:
                        vdHandle pv = prop.PropValue as vdHandle;
                        AddRecord(1005, pv.ToString());
                        break;
                    // Each point kind writes x, y and z under codes ten apart: 1010/1020/1030 for
                    // plain points, and the 1011, 1012 and 1013 series for proppoint1, proppoint2
                    // and proppoint3.
                    case VdConstXPropType.proppoint:
                        gPoint ppv = prop.PropValue as gPoint;
                        AddRecord(1010, ppv.x);
                        AddRecord(1020, ppv.y);
                        AddRecord(1030, ppv.z);
                        break;
                    case VdConstXPropType.proppoint1:
                        gPoint pv1 = prop.PropValue as gPoint;
                        AddRecord(1011, pv1.x);
                        AddRecord(1021, pv1.y);
                        AddRecord(1031, pv1.z);
                        break;
                    case VdConstXPropType.proppoint2:
                        gPoint pv2 = prop.PropValue as gPoint;
                        AddRecord(1012, pv2.x);
                        AddRecord(1022, pv2.y);
                        AddRecord(1032, pv2.z);
                        break;
                    case VdConstXPropType.proppoint3:
                        gPoint pv3 = prop.PropValue as gPoint;
                        AddRecord(1013, pv3.x);
                        AddRecord(1023, pv3.y);
                        AddRecord(1033, pv3.z);
                        break;
                    default:
                        // Values whose type has no code, nopropertyvalue included, are written as
                        // the text ERROR under 1000.
                        AddRecord(1000, "ERROR");
                        break;
                }
            }
        }
        private void AddURLTool(vdFigure fig)
        {
            string urlstring = fig.ToolTip;
            // Text longer than 256 characters is cut to its first 255; text of exactly 256
            // characters is kept. Line breaks in the tooltip become spaces so it fits in one
            // record.
            if (urlstring.Length > 256) urlstring = urlstring.Substring(0, 255);
            urlstring = urlstring.Replace("\r\n", " ");
            urlstring = urlstring.Replace("\n", " ");

            string urlpath = fig.URL;
            if (urlpath.Length > 256)
                urlpath = urlpath.Substring(0, 255);
            // Both values go under application name PE_URL: the URL as a 1000 string, then the
            // tooltip inside a 1002 brace pair.
            AddRecord(1001, "PE_URL");
            AddRecord(1000, urlpath);
            AddRecord(1002, "{");
            AddRecord(1000, urlstring);
            AddRecord(1002, "}");

        }
        private figuretype GetFigureType(vdFigure fig)
        {
            // The first matching test wins, so proxy figures are always reported as Proxy, and an
            // object matching several tests takes the earlier type. Anything that matches none is
            // unknown.
            if (fig is IvdProxyFigure) return figuretype.Proxy;
            else if (fig is vdLine) return figuretype.line;
            else if (fig is vdArc) return figuretype.arc;
            else if (fig is vdCircle) return figuretype.circle;
            else if (fig is vdEllipse) return figuretype.ellipse;
            else if (fig is vdPolyline) return figuretype.polyline;
            else if (fig is vdAttribDef) return figuretype.attdef;
            else if (fig is vdAttrib) return figuretype.attrib;
            else if (fig is vdMText) return figuretype.Mtext;
            else if (fig is vdText) return figuretype.text;
            else if (fig is vdDimension) return figuretype.dimension;
            else if (fig is vdInsert) return figuretype.insert;
            else if (fig is vdPolyhatch) return figuretype.polyhatch;
            else if (fig is vdPolyface) return figuretype.polyface;
            else if (fig is vdImage) return figuretype.image;
            else if (fig is vdRect) return figuretype.rect;
            else if (fig is vdMultiline) return figuretype.multiline;
            else if (fig is vdPoint) return figuretype.point;
            else if (fig is vd3DFace) return figuretype.vd3dface;
            else if (fig is vdViewport) return figuretype.viewport;
            else if (fig is vdInfinityLine) return figuretype.Infinity;
            else if (fig is vdLeader) return figuretype.Leader;
            else return figuretype.unknown;
        }

        //---------------------------------------------------------------------------//
        // Creates a Layout
        //---------------------------------------------------------------------------//
        private void Create1Layout()
        {
            // Adds a layout named Layout1 and registers a freshly created handle for it.
            vdLayout lay = MainDoc.LayOuts.Add("Layout1");
            MainDoc.RegisterObjectHandle(lay, new vdHandle(MainDoc.CreateNewHandle()));
        }
        private void addcommonproperties(vdFigure entity, string owner, string acdb, bool add67, string leaderhandle)
        {
            // An entity whose handle text is empty gets a code 5 value from CreateNewHandle. This
            // method only writes that handle and does not store it on the entity.
            if (entity.Handle.ToStringValue() == "")
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            else
                AddRecord(5, entity.Handle.ToStringValue());

            // A non-empty leaderhandle adds an ACAD_REACTORS group that names that object, written
            // before the owner code.
            if(leaderhandle != "")
            {
                AddRecord(102, "{ACAD_REACTORS");
                AddRecord(330, leaderhandle);
                AddRecord(102, "}");
            }

            // For hatch figures, a VDASSOCIATIVE extended property supplies the reactor handle as
            // its string value. Without that property, a filled hatch names the handle from
            // GetNextValidHandle. A hatch with no HatchProperties, or with fill mode none, gets no
            // reactor group.
            IvdHatchFigure hatch = entity as IvdHatchFigure;
            if(hatch != null)
            {
                vdXProperty prop = entity.XProperties.FindName("VDASSOCIATIVE");
                if(prop != null)
                {
                    AddRecord(102, "{ACAD_REACTORS");
                    AddRecord(330, (string)prop.PropValue);
                    AddRecord(102, "}");
                }
                else
                {
                    if(hatch.HatchProperties != null)
                        if(hatch.HatchProperties.FillMode != VdConstFill.VdFillModeNone)
                        {
                            AddRecord(102, "{ACAD_REACTORS");
                            AddRecord(330, new vdHandle(MainDoc.GetNextValidHandle()).ToStringValue());
                            AddRecord(102, "}");
                        }
                }
            }

            // Owner code 330 and the AcDbEntity marker follow any reactor groups, so the reactor's
            // 330 comes before the owner's.
            AddRecord(330, owner);
            AddRecord(100, "AcDbEntity");
            // Code 67 is written only when add67 is set and the owner is not generalhandle.
            if (generalhandle != owner)
                if (add67) AddRecord(67, "1");
            // The layer name is always written. Line type is written only when one is set and it
            // is not ByLayer, and the color index only when the color is not ByLayer.
            AddRecord(8, StringToDXF(entity.Layer.Name));
            if (entity.LineType != null)
                if (entity.LineType.IsByLayer() == false)
                    AddRecord(6, GetLineTypeName(entity.LineType));
            if (entity.PenColor.ByLayer == false)
                AddRecord(62, fixColor(entity.PenColor));
            // A ColorFlag of 194 adds the 420 true-color record, but only for versions after 2003.
            if ((int)entity.PenColor.ColorFlag == 194)
                if (version > 2003)
                    AddRecord(420, GetRGB(entity.PenColor));
            // Code 440 is written only for versions after 2007. Custom and Default use the pen
            // alpha, ByLayer uses the layer pen's alpha, and ByBlock writes the fixed value
            // 16777216 as a double; other methods write nothing.
            if (version > 2007)
            {
                if (entity.TransparencyMethod == vdFigure.TransparencyMethodEnum.Custom)
                    AddRecord(440, GetAlphaValue(entity.PenColor.AlphaBlending));
                else if (entity.TransparencyMethod == vdFigure.TransparencyMethodEnum.Default)
                    AddRecord(440, GetAlphaValue(entity.PenColor.AlphaBlending));
                else if (entity.TransparencyMethod == vdFigure.TransparencyMethodEnum.ByBlock)
                    AddRecord(440, 16777216.0);
                else if (entity.TransparencyMethod == vdFigure.TransparencyMethodEnum.ByLayer)
                    AddRecord(440, GetAlphaValue(entity.Layer.PenColor.AlphaBlending));
            }
            // Line weight is left out when its value is -1. Otherwise its integer value is
            // written, since an int's GetHashCode is the int itself.
            if ((int)(entity.LineWeight) != -1)
                AddRecord(370, ((int)(entity.LineWeight)).GetHashCode().ToString());
            // Scale 1.0 is not written, and only invisible entities get code 60 with value 1.
            if (entity.LineTypeScale != 1.0)
                AddRecord(48, entity.LineTypeScale);
            if (entity.visibility == vdFigure.VisibilityEnum.Invisible)
                AddRecord(60, "1");
            // The subclass marker comes last, so the entity's own group codes can follow directly
            // after this header.
            AddRecord(100, acdb);
        }

        private void addhatchcommonproperties(vdFigure entity, string owner, string acdb, string handle, bool add67)
        {
            // The handle comes from the caller, and no reactor group is written. entity must
            // implement IvdHatchFigure with non-null HatchProperties and a non-null LineType,
            // because the later steps use them without null tests.
            IvdHatchFigure hatch = entity as IvdHatchFigure;
            AddRecord(5, handle);
            AddRecord(330, owner);
            AddRecord(100, "AcDbEntity");
            if (generalhandle != owner)
                if (add67) AddRecord(67, "1");
            AddRecord(8, StringToDXF(entity.Layer.Name));
            if (entity.LineType.IsByLayer() == false)
                AddRecord(6, GetLineTypeName(entity.LineType));
            if (hatch != null)
            {
                // Code 62 uses the pen color when the fill color is ByLayer or ByBlock, and the
                // fill color otherwise.
                if (hatch.HatchProperties.FillColor.ByLayer == true || hatch.HatchProperties.FillColor.ByBlock == true)
                    AddRecord(62, fixColor(entity.PenColor));
                else
                    AddRecord(62, fixColor(hatch.HatchProperties.FillColor));
            }
            // For versions after 2003, a background pen color is preferred over a background fill
            // color as the source of 420. A fill color with ColorFlag 194 then adds its own 420
            // record.
            if (version > 2003)
            {
                if (entity.PenColor.IsBackGround == true)
                {
                    AddRecord(420, GetRGB(entity.PenColor));
                }
                else if (hatch.HatchProperties.FillColor.IsBackGround == true)
                {
                    AddRecord(420, GetRGB(hatch.HatchProperties.FillColor));
                }
            }
            if ((int)hatch.HatchProperties.FillColor.ColorFlag == 194)
                if (version > 2003)
                    AddRecord(420, GetRGB(hatch.HatchProperties.FillColor));
            // After 2007, the hatch's solid transparency is written when it is not 0xff, otherwise
            // the pen alpha when that is not 0xff. When both are 0xff, no 440 is written.
            if (version > 2007)
            {
                if (hatch.HatchProperties.Solid2dTransparency != 0xff)
                    AddRecord(440, GetAlphaValue(hatch.HatchProperties.Solid2dTransparency));
                else if (entity.PenColor.AlphaBlending != 0xff)
                    AddRecord(440, GetAlphaValue(entity.PenColor.AlphaBlending));
            }
            // Unlike addcommonproperties, this header never writes line type scale (48) or
            // visibility (60).
            if ((int)(entity.LineWeight) != -1)
                AddRecord(370, ((int)(entity.LineWeight)).GetHashCode().ToString());
            AddRecord(100, acdb);
        }

        private void AddVDEXTRAPARAM(vdFigure fig, string owner, bool add67)
        {
            // Versions below 14 get none of these extended groups.
            if (version < 14)
                return;
            {
                // A non-empty label is written under application name VDEXTRAPARAM.
                if (fig.Label != "")
                {
                    AddRecord(1001, "VDEXTRAPARAM");
                    AddRecord(1000, fig.Label);
                }
                // For hatch figures, a solid transparency other than 0xff is written as text under
                // VDEXTRASOLID2D. Filled figures that are not vdPolyhatch also get the output of
                // addVDEXTRAhatch, with the same owner and add67.
                IvdHatchFigure hatch = fig as IvdHatchFigure;
                if (hatch != null)
                {
                    if (hatch.HatchProperties.Solid2dTransparency != 0xff)
                    {
                        AddRecord(1001, "VDEXTRASOLID2D");
                        AddRecord(1000, hatch.HatchProperties.Solid2dTransparency.ToString());
                    }
                    vdPolyhatch cas = fig as vdPolyhatch;
                    if (cas == null)
                    {
                        if (hatch.HatchProperties.FillMode != VdConstFill.VdFillModeNone)
                            addVDEXTRAhatch(fig, owner, add67);
                    }

                }
            }
        }
        #endregion
        /// <summary>
        /// Distance from the centre to the ellipse boundary along an angle measured from the major
        /// axis, using r = ab/sqrt(b² + a²tan²θ) split into x and y. With a=2, b=1 and θ=π/4,
        /// x=y≈0.894 and dist≈1.265; θ=0 gives dist 2. The quadrant sign flips change x and y but
        /// not dist.
        /// </summary>
        private void getEllipseDistOnAngle(double angle, gPoint cen, double MajorAngle, double MajorAxis, double MinorAxis, ref double dist, ref double x, ref double y)
        {
            double tanr = 0;

            Globals.FixAngle(angle);
            tanr = Math.Tan(angle);

            x = Math.Sqrt((MajorAxis * MajorAxis * MinorAxis * MinorAxis) / (MinorAxis * MinorAxis + MajorAxis * MajorAxis * tanr * tanr));
            y = Math.Abs(x * tanr);

            if (((angle >= Math.PI / 2) && (angle < Math.PI)))
            {
                x = x * -1;
            }
            if (((angle >= Math.PI) && (angle < Math.PI + Math.PI / 2)))
            {
                x = x * -1;
                y = y * -1;
            }
            if (((angle >= Math.PI + Math.PI / 2) && (angle < 2.0 * Math.PI)))
            {
                y = y * -1;
            }

            dist = Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Returns a new point at distance dst from p in direction ang in the XY plane, keeping p's
        /// z. p itself is not changed, even though it is passed by ref.
        /// </summary>
        private gPoint polar(ref gPoint p, double ang, double dst)
        {
            gPoint tmp = new gPoint();
            tmp.x = Math.Cos(ang) * dst + p.x;
            tmp.y = Math.Sin(ang) * dst + p.y;
            tmp.z = p.z;
            return tmp;
        }


        //---------------------------------------------------------------------------//
        // Gets an Ellipse's  Startpoint and Endpoint by given parameters
        //---------------------------------------------------------------------------//
        private void getEllipseStarts(gPoint cen, double MajorAngle, double MajorAxis, double MinorAxis, double sa, double ea, ref gPoint sp, ref gPoint ep)
        {
            // Each angle is turned into a boundary distance, and the point lies at that distance
            // along the angle plus MajorAngle, so sa and ea are measured from the major axis. With
            // MajorAngle 0, axes 2 and 1 and sa 0, sp is cen moved 2 along X.
            double x = 0, y = 0;
            double dist = 0;

            // Start Point
            getEllipseDistOnAngle(sa, cen, MajorAngle, MajorAxis, MinorAxis, ref dist, ref x, ref y);
            sp = polar(ref cen, sa + MajorAngle, dist);
            // End Point
            getEllipseDistOnAngle(ea, cen, MajorAngle, MajorAxis, MinorAxis, ref dist, ref x, ref y);
            ep = polar(ref cen, ea + MajorAngle, dist);
        }

        private double GetEllipseAngle(double dx, double dy)
        {
            // Returns the direction angle of (dx,dy) in the range [0, 2π). A component within
            // equality of zero snaps to an axis angle: dx≈0 gives π/2 when dy is positive and 3π/2
            // otherwise, including when dy is also zero.
            double PI = Math.PI;
            double Theta = 0;

            if (Globals.AreEqual(dx, 0, equality))
            {
                if (dy > 0)
                    Theta = PI / 2;
                else
                    Theta = 3 * PI / 2;
                return Theta;
            }
            if (Globals.AreEqual(dy, 0, equality))
            {
                if (dx > 0)
                    Theta = 0;
                else
                    Theta = PI;
                return Theta;
            }
            // The first-quadrant angle from atan(|dy|/|dx|) is mirrored by the signs: dx=-1, dy=1
            // gives π−π/4 = 3π/4.
            Theta = Math.Atan(Math.Abs(dy) / Math.Abs(dx));
            if ((dy > 0) && (dx < 0))
                Theta = PI - Theta;
            else if ((dy < 0) && (dx < 0))
                Theta = PI + Theta;
            else if ((dy < 0) && (dx > 0))
                Theta = 2 * PI - Theta;
            return Theta;
        }

        private Vertexes AddDumpPoint(Vertexes vertexlist)
        {
            // Returns two vertices: the first input vertex and a point 0.0000001 further along x
            // with the same y and z. A collapsed outline thus keeps two distinct points, and any
            // later input vertices are dropped.
            gPoint lastVertex = new gPoint(vertexlist[0].x + 0.0000001, ((Vertex)vertexlist[0]).y, ((Vertex)vertexlist[0]).z);
            Vertexes tmp = new Vertexes();
            tmp.Add(vertexlist[0]);
            tmp.Add(lastVertex);
            return tmp;
        }

        private Vertexes fixpoints(Vertexes vertexlist, Vector ev)
        {
            // The first vertex is copied along with its bulge. After that, a vertex is kept only
            // when it differs, within equality, from both the vertex before it and the first
            // vertex, and kept vertices are new copies. The input must hold at least one vertex.
            Vertex firstVertex = new Vertex(((Vertex)vertexlist[0]).x, ((Vertex)vertexlist[0]).y, ((Vertex)vertexlist[0]).z, vertexlist[0].Bulge);

            Vertex lastVertex = new Vertex(500000, 500000, 500000);
            Vertex v = new Vertex(0, 0, 0);
            int i = 0;
            Vertexes realVertexes = new Vertexes(vertexlist.Count);

            realVertexes.Add(firstVertex);
            foreach (Vertex curVertex in vertexlist)
            {
                // Example: A, A, B, B, C, A gives A, B, C. Both repeats are removed, and so is the
                // final return to the start point.
                if (((curVertex.AreEqual(lastVertex, equality) == false)) && ((curVertex.AreEqual(firstVertex, equality) == false)))
                {
                    v = new Vertex(curVertex);
                    realVertexes.Add(v);
                    i++;
                }
                lastVertex = curVertex;
            }
            // If only the first vertex survives, as with A, A, A, AddDumpPoint pads the result to
            // two points.
            if (realVertexes.Count == 1)
                realVertexes = AddDumpPoint(realVertexes);
            return realVertexes;
        }

    }
}
