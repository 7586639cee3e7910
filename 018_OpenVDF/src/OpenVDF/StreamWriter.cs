/*
 * Serializes an in-memory drawing document into a binary stream, in a fixed field order, through a
 * set of static Write overloads that all write to a vdfWriter. Write(vdfWriter, vdDocument, bool)
 * drives the whole save. It optionally emits a file header and preview, then the drawing settings,
 * then the tables: palette, images, hatch patterns, line types, block directory, layers, text
 * styles, dimension styles and blocks. Model entities, lights and layouts come last, and each
 * object is handed to the overload for its type. Collections are written as a count of non-deleted
 * items followed by those items, often each preceded by an Int32 record tag. Entities without a
 * known code are exploded into simpler figures first, and the writer's Document must be set before
 * any handle or line type is written.
 */
using System;
using System.Collections.Generic;

using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdDelegates;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Professional.Constants;
using MiviTro.Professional;
using System.Drawing;
using MiviTro.Professional.Serialize;

namespace OpenVDF
{
    /// <summary>
    /// Holds only static methods. All state travels in the vdfWriter argument and in the objects
    /// being saved; several writers add or update XProperties on those objects, and those changes
    /// remain after the save.
    /// </summary>
    public class StreamWriter
    {
       /// <summary>
       /// Packs a System.Drawing color into 32 bits: red in the low byte, green in the next, blue
       /// in the third, and the top byte zero, so alpha is dropped. For R=0x12, G=0x34, B=0x56 the
       /// result is 0x00563412.
       /// </summary>
       private static uint RGBFromSystem(Color color)
        {
           return ((uint)((((uint)color.R) | (((uint)color.G) << 8)) | (((uint)color.B) << 16)));
        }
      
       /// <param name="stream">The stream object for saving</param>
       /// <param name="ObjectToSave">The vdDocument object for save</param>
       /// <param name="ismemorystream">False=&gt; 8 bytes(Archive's label) and the preview image </param>
       public static bool Write(vdfWriter stream, vdDocument ObjectToSave, bool ismemorystream)
       {
           bool RetValue = false;
      
           try
           {
               // This must come first. Write(vdHandle) reads stream.Document for the progress
               // meter and Write(vdLineType) reads its LineTypes, so every later call depends on
               // this assignment.
               stream.Document = ObjectToSave;

               ByteArray PreviewbBytes;
               uint bytelen;

               // The header is emitted only when ismemorystream is false: two integers, the format
               // label, the preview, a reserved zero, two more zeros and the custom properties.
               // Memory saves start directly with the SerialNo block.
               if (!ismemorystream)
               {
                   stream.Write((int)5);
                   stream.Write((int)1);
                   stream.WriteUNICODEString("VectroDrawFormat");

                   if (ObjectToSave.FileProperties.SaveImagePreview)
                   {
                       // The preview length is read as an Int32 at byte offset 2 of the preview
                       // bytes, but only when there are more than six bytes; shorter arrays give
                       // 0. That length is written, then exactly that many bytes, so the stored
                       // count and the payload agree.
                       PreviewbBytes = ObjectToSave.FileProperties.GetPreviewBitmapBytes();
                       bytelen = 0;
                       if (PreviewbBytes.Count > 6)
                           bytelen = PreviewbBytes.ReadInt32(2);
                       stream.Write((int)bytelen);
                       stream.Write(PreviewbBytes, (int)bytelen);
                   }
                   else
                       stream.Write(new ByteArray());

                   stream.Write((int)0);

                   ObjectToSave.FileProperties.OnSaveUpdateTime();

                   stream.Write((int)0);
                   stream.Write((int)0);

                   // fill Header custom properties
                   stream.Write((int)(2 * ObjectToSave.FileProperties.CustomProperties.Count));

                   string[] splitStr;
                   ByteArray arrayStr;
                   // Each custom property becomes two strings, key then value, which is why the
                   // count written just before is twice the number of entries. "key=value" splits
                   // into "key" and "value". An entry with no '=' or with several, such as
                   // "a=b=c", writes two empty arrays instead, so the number of strings still
                   // matches the count.
                   foreach (string props in ObjectToSave.FileProperties.CustomProperties)
                   {
                       splitStr = props.Split('=');
                       if (splitStr == null || splitStr.Length != 2)
                       {
                           stream.Write(new ByteArray());
                           stream.Write(new ByteArray());
                       }
                       else
                       {
                           arrayStr = stream.StringToANSIByteArray(splitStr[0]);
                           stream.Write(arrayStr);
                           arrayStr = stream.StringToANSIByteArray(splitStr[1]);
                           stream.Write(arrayStr);
                       }
                   }
               }

               // The SerialNo block is written for file and memory saves alike, and every setting
               // from here on is in both.
               stream.Write((int)5);
               stream.Write((int)1);
               stream.WriteUNICODEString("SerialNo");
               Int16 code;
               // The default drawing code page is stored as an Int16. The same code is passed to
               // SetEncoding before the palette material names and all later strings are written.
               code = (short)ObjectToSave.FileProperties.DefaultDrawingCodePage;
               stream.Write(code);
               stream.SetEncoding(code);
               int val;
               val = 0;
               stream.Write((int)val);
               val = 0;
               stream.Write((int)val);
               // One material record per palette entry follows, preceded by the entry count. The
               // palette colours come later, from Write(stream, Palette).
               val = ObjectToSave.Palette.Count;
               stream.Write((Int32)val);
               string matname = "";
               // Color and texture material
               for (int i = 0; i < val; i++)
               {
                   // Scale defaults to 1.0 when the entry has no material matrix, and the image
                   // name defaults to an empty string when there is no material image.
                   // AlphaBlending is stored divided by 255, so 255 becomes 1.0 and 128 becomes
                   // about 0.502.
                   double scale = 1.0;
                   if (ObjectToSave.Palette[i].MaterialMatrix != null)
                       scale = ObjectToSave.Palette[i].GetMaterialScale();
                   stream.Write(scale);
                   matname = "";
                   if (ObjectToSave.Palette[i].MaterialImage != null)
                       matname = ObjectToSave.Palette[i].MaterialImage.FileName;
                   stream.WriteUNICODEString(matname);
                   stream.Write((double)(ObjectToSave.Palette[i].AlphaBlending /255.0 ));
               }
               // Palette colours and image definitions come right after the material records.
               Write(stream, ObjectToSave.Palette);               
               Write(stream, ObjectToSave.Images);
               // Line weight, its display flag, the angle base and direction follow, then type and
               // precision for angular units and for linear units, all as Int16 except the angle
               // base.
               stream.Write((Int16)ObjectToSave.LineWeight);
               stream.Write((Int16)(ObjectToSave.LineWeightDisplay ? 1:0));
               stream.Write((double)ObjectToSave.AngBase);
               stream.Write((Int16)ObjectToSave.Angdir);
               stream.Write((Int16)ObjectToSave.aunits.UType);
               stream.Write((Int16)ObjectToSave.aunits.Precision);
               stream.Write((Int16)ObjectToSave.lunits.UType);
               stream.Write((Int16)ObjectToSave.lunits.Precision);

               vdHandle activelayerhandle;
               // The document's HandleCurrent value is wrapped in a vdHandle and written as raw
               // bytes. The same bytes are written again as the very last item of the stream.
               activelayerhandle = new vdHandle(ObjectToSave.HandleCurrent);
               stream.Write(activelayerhandle.ToByteArray());
               stream.Write((Int32)ObjectToSave.PointStyleMode);
               stream.Write((double)ObjectToSave.PointStyleSize);
               
               stream.Write(ObjectToSave.BasePoint);

               // Seven zero doubles, a zero int, a zero point, a zero Int32 and two zero points
               // hold fixed places in the layout. Changing how many are written shifts every later
               // field.
               stream.Write((double)0);
               stream.Write((double)0);
               stream.Write((double)0);
               stream.Write((double)0);
               stream.Write((double)0);
               stream.Write((double)0);
               stream.Write((double)0);

               stream.Write((int)0);
               stream.Write(new gPoint());
               stream.Write((Int32)0);
               stream.Write(new gPoint());
               stream.Write(new gPoint());

               // Grid, snap and snap base come from the active layout. Booleans are written as
               // Int32 1 or 0, and snap style and the isometric setting as Int16.
               stream.Write((Int32)(ObjectToSave.ActiveLayOut.GridMode ? 1:0));
               stream.Write((double)ObjectToSave.ActiveLayOut.GridSpaceX);
               stream.Write((double)ObjectToSave.ActiveLayOut.GridSpaceY);

               stream.Write((Int32)(ObjectToSave.ActiveLayOut.SnapMode ? 1:0));
               stream.Write((double)ObjectToSave.ActiveLayOut.SnapSpaceX);
               stream.Write((double)ObjectToSave.ActiveLayOut.SnapSpaceY);
               stream.Write((double)ObjectToSave.ActiveLayOut.SnapAngle);
               stream.Write((Int16)ObjectToSave.ActiveLayOut.SnapStyle);

               stream.Write((Int16)ObjectToSave.ActiveLayOut.SnapIso);
               stream.Write((double)ObjectToSave.ActiveLayOut.SnapBase.x);
               stream.Write((double)ObjectToSave.ActiveLayOut.SnapBase.y);
               stream.Write((double)ObjectToSave.Limits.Min.x);       // Limits
               stream.Write((double)ObjectToSave.Limits.Min.y);
               stream.Write((double)ObjectToSave.Limits.Max.x);
               stream.Write((double)ObjectToSave.Limits.Max.y);

               // Ortho mode, line type scale, the current pen colour as an Int32 and the current
               // line type as its Int16 code.
               stream.Write((Int32)(ObjectToSave.OrthoMode ? 1 : 0));
               stream.Write((double)ObjectToSave.LineTypeScale);
               Write(stream, ObjectToSave.ActivePenColor);
               Write(stream, ObjectToSave.ActiveLineType);

               // The active layer, text style and dimension style are stored by name only, not by
               // handle.
               stream.WriteUNICODEString(ObjectToSave.ActiveLayer.Name);
               stream.WriteUNICODEString(ObjectToSave.ActiveTextStyle.Name);  
               stream.WriteUNICODEString(ObjectToSave.ActiveDimStyle.Name);
               
               bool bStartMeter=false;
               // The meter is started with PrimaryCount before any handle is written, because each
               // Write(vdHandle) call advances it. It is stopped only on the path that reaches the
               // end without an exception.
               ObjectToSave.MeterProgress.start("Exporting Drawing", ObjectToSave.PrimaryCount);
               bStartMeter=true;
               //Count
               stream.Write((int)ObjectToSave.PrimaryCount);
               //extmin
               stream.Write(new gPoint());
               //extmax
               stream.Write(new gPoint());
               // Hatch patterns and line types come before the block directory.
               Write(stream, ObjectToSave.HatchPatterns);
               Write(stream, ObjectToSave.LineTypes);
               //All blocks.
               //count
               stream.Write((int)ObjectToSave.Blocks.Count);
               
               // This first pass over the blocks writes only a directory entry for each block:
               // name, handle string, xref flag as an int, and external path. Its count is
               // Blocks.Count, and it does not test Deleted. The full block records are written
               // later by Write(stream, Blocks), after the layers, text styles and dimension
               // styles.
               foreach(vdBlock myblock in ObjectToSave.Blocks)
               {
                   stream.WriteUNICODEString(myblock.Name);
          
                   string handle = myblock.Handle.ToStringValue();
                   stream.WriteUNICODEString(handle);
          
                   stream.Write(myblock.IsXref ? 1 : 0);
                   
                   stream.WriteUNICODEString(myblock.ExternalReferencePath);
               }

               // Layers, text styles and dimension styles sit between the block directory and the
               // full block records.
               Write(stream, ObjectToSave.Layers);
               Write(stream, ObjectToSave.TextStyles);
               Write(stream, ObjectToSave.DimStyles);

               //Blocks are writen twice!!
               Write(stream, ObjectToSave.Blocks);
               
               // Model entities, then lights, then layouts complete the body.
               Write(stream, ObjectToSave.Model);
               Write(stream, ObjectToSave.Lights);
               Write(stream, ObjectToSave.LayOuts);

                // The active layout name and a second copy of the current handle bytes close the
                // stream.
                stream.WriteUNICODEString(ObjectToSave.ActiveLayOut.Name);
                stream.Write(activelayerhandle.ToByteArray());
          
                if (bStartMeter)
                    ObjectToSave.MeterProgress.stop();

                RetValue = true;
           }
           catch (Exception ex)
           {
               ObjectToSave.RaiseGenericError("vdDocument.Save", ex.Message);
               RetValue =false;
           }

         return RetValue;

       } 

       /// <summary>
       /// Writes a handle as its string value and advances the document's progress meter by one
       /// step. Every figure and table record writes its handle through here, so the meter moves
       /// once per such object.
       /// </summary>
       public static void Write(vdfWriter stream, vdHandle obj)
       {
           stream.Document.MeterProgress.Progress();
           stream.WriteUNICODEString(obj.ToStringValue());
      }

       /// <summary>
       /// Writes the shared figure header used by 3D faces, polyfaces and viewports. The field
       /// order is line weight, line type scale, a vector, visibility, URL, tooltip, label, handle,
       /// pen width, pen colour, line type, a double, layer name and XProperties. The text, image,
       /// insert, point, polyhatch and dimension writers repeat this order inline. Here the vector
       /// is always zero and the double is always 0.
       /// </summary>
       public static void WriteFigure(vdfWriter stream, vdFigure obj)
       {
           stream.Write((Int16)obj.LineWeight);
           stream.Write((double)obj.LineTypeScale);
           stream.Write(new Vector());
           // Visibility is reduced to 1 for Visible and 2 for any other state.
           stream.Write((Int16)(obj.visibility == vdFigure.VisibilityEnum.Visible ? 1 : 2));
           stream.WriteUNICODEString(obj.URL);
           stream.WriteUNICODEString(obj.ToolTip);
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);
           stream.Write((double)obj.PenWidth);       // pen width
           Write(stream, obj.PenColor);
           Write(stream, obj.LineType);
           stream.Write((double)0);        // elevation
           stream.WriteUNICODEString(obj.Layer.Name);
           Write(stream, obj.XProperties);
       }

       /// <summary>
       /// Same layout as WriteFigure, but with the figure's real ExtrusionVector and its Thickness
       /// in place of the zero vector and zero double. Arcs, circles, ellipses, lines, polylines
       /// and rectangles use this header.
       /// </summary>
       public static void WriteCurve(vdfWriter stream, vdCurve obj)
       {
           stream.Write((Int16)obj.LineWeight);
           stream.Write((double)obj.LineTypeScale);
           stream.Write(obj.ExtrusionVector);
           stream.Write((Int16)(obj.visibility == vdFigure.VisibilityEnum.Visible ? 1:2));
           stream.WriteUNICODEString(obj.URL);
           stream.WriteUNICODEString(obj.ToolTip);
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);
           stream.Write((double)obj.PenWidth);       // pen width
           Write(stream, obj.PenColor);
           Write(stream, obj.LineType);
           stream.Write((double)obj.Thickness);        // elevation [material]
           stream.WriteUNICODEString(obj.Layer.Name);
           Write(stream, obj.XProperties);
       }

       public static void Write(vdfWriter stream, vdColor obj)
       {
           // A vdColor is stored as the single Int32 returned by ToInt32.
           stream.Write((Int32)obj.ToInt32());
       }

       /// <summary>
       /// Writes a hatch pattern as an Int16 line count, then the Int32 byte size of the line data,
       /// then each line. A null pattern is written as count 0 and size 0, the same bytes as a
       /// pattern with no lines.
       /// </summary>
       public static void Write(vdfWriter stream, vdHatchPattern obj)
       {
           if (obj == null)
           {
               stream.Write((Int16)0);
               stream.Write((int)0);
               return;
           }

           stream.Write((Int16)obj.PatternLines.Count);
           int patternLineslen;
          
           patternLineslen=0;
         
           foreach(MiviTro.DrawElements.grPatternLine mval in obj.PatternLines)
           {
               // Each pattern line takes five doubles (angle, origin x and y, offset x and y), one
               // Int16 dash count, and eight bytes per dash. A line with two dashes therefore adds
               // 40 + 2 + 16 = 58 bytes. This sum must match what the second loop actually writes.
               patternLineslen += (sizeof(double) * 5);
               //data members
               patternLineslen += sizeof(Int16);
               patternLineslen += (mval.Dashes.Count * sizeof(double));
           }
        
           stream.Write((Int32)patternLineslen);

           foreach(MiviTro.DrawElements.grPatternLine mval in obj.PatternLines)
           {
               stream.Write((double)mval.Angle);
               stream.Write((double)mval.Origin.x);
               stream.Write((double)mval.Origin.y);
               stream.Write((double)mval.Offset.x);
               stream.Write((double)mval.Offset.y);

               stream.Write((Int16)mval.Dashes.Count);
               foreach (double val in mval.Dashes)
               {
                   stream.Write((double)val);
               }
           }


       }

       /// <summary>
       /// Writes fill settings. A null argument is replaced by a default-constructed
       /// vdHatchProperties, so the record always has the same shape.
       /// </summary>
       public static void Write(vdfWriter stream, vdHatchProperties obj)
       {
           vdHatchProperties lobj;
           lobj = obj;
           if (lobj == null)
           {
               lobj = new vdHatchProperties();
           }

           Int16 flags;
           // flags holds the fill mode value, plus 64 when the boundary is not drawn. A fill mode
           // of value 3 with no boundary gives 67.
           flags = (Int16)lobj.FillMode;
           
           if (lobj.DrawBoundary == false)
               flags += 64;

           stream.Write((Int16)flags);
           Write(stream, lobj.FillColor);
           Write(stream, lobj.FillBkColor);
           // The stored name depends on the fill mode. Texture fill with a block writes the block
           // name, and image fill with an image writes the image file name. Otherwise the pattern
           // name is written if there is a pattern, or an empty string if not.
           if (lobj.FillMode == VdConstFill.VdFillModeTexture && lobj.HatchBlock != null)
               stream.WriteUNICODEString(lobj.HatchBlock.Name);                                 //texture block name.
           else
           if (lobj.FillMode == VdConstFill.VdFillModeImage && lobj.HatchImage != null)
               stream.WriteUNICODEString(lobj.HatchImage.FileName);                         //image path.
           else if (lobj.HatchPattern != null)
               stream.WriteUNICODEString(lobj.HatchPattern.Name);
           else
               stream.WriteUNICODEString("");
           stream.Write((double)lobj.HatchScale);
           stream.Write((double)lobj.HatchAngle);

           // The full pattern definition follows scale and angle, and a null pattern writes zero
           // count and zero size.
           Write(stream, lobj.HatchPattern);
           

       }

       /// <summary>
       /// Writes the background colour packed by RGBFromSystem, then the TrueColor of palette
       /// entries 0 through 254, which is 255 Int32 values. The palette must hold at least that
       /// many entries.
       /// </summary>
       public static void Write(vdfWriter stream, vdPalette obj)
       {
           //background color
           stream.Write((uint)RGBFromSystem(obj.Background));
           
           for (int k = 0; k < 255; k++)
               stream.Write((Int32)obj[k].TrueColor);
       }

       /// <summary>
       /// A section clip is its name, an enabled flag as an int, its origin point and its
       /// direction.
       /// </summary>
       public static void Write(vdfWriter stream, vdSectionClip obj)
       {
           stream.WriteUNICODEString(obj.Name);
           stream.Write((int)(obj.Enable ? 1 : 0));
           stream.Write(obj.OriginPoint);
           stream.Write(obj.Direction);
       }

       /// <summary>
       /// Writes a full block record. The dynamic flag is 1 when the block contains any attribute
       /// definition. Entities are written only for blocks that are not external references, so an
       /// xref record ends with its path.
       /// </summary>
       public static void Write(vdfWriter stream, vdBlock obj)
       {
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);
           Write(stream, obj.XProperties);
           stream.WriteUNICODEString(obj.Name);
           stream.Write(obj.Origin);
           
           bool dynamicblock;
           dynamicblock = obj.Contains(typeof(vdAttribDef));
           stream.Write((Int32)(dynamicblock ? 1 : 0));
           stream.Write((Int32)(obj.IsXref ? 1 : 0));
           stream.WriteUNICODEString(obj.ExternalReferencePath);
           if (!obj.IsXref)
               Write(stream, obj.Entities);
       }

       /// <summary>
       /// Writes the file name, the constant 100, then the transparency colour packed by
       /// RGBFromSystem, or -1 when it is Color.Empty. Embedded images take their bytes from
       /// Image.GetImageBytes(true); all others write the stored Bytes.
       /// </summary>
       public static void Write(vdfWriter stream, vdImageDef obj)
       {
           stream.WriteUNICODEString(obj.FileName);

           stream.Write(100);
           if (obj.Transparency == Color.Empty)
               stream.Write((Int32)(-1));
           else
               stream.Write((Int32)RGBFromSystem(obj.Transparency));

            //for the bitmaps
           ByteArray arrayStr;
           arrayStr = obj.Bytes;
           if (obj.IsEmbeded)
           {
               arrayStr = new ByteArray(obj.Image.GetImageBytes(true));
           }
           stream.Write(arrayStr);
       }

       /// <summary>
       /// A layer record has its own header order, starting with line weight and ending with an
       /// Int16 flag word. Frozen sets 1 and locked sets 4, so a frozen, locked layer writes 5.
       /// </summary>
       public static void Write(vdfWriter stream, vdLayer obj)
       {
           stream.Write((Int16)obj.LineWeight);
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);
           Write(stream, obj.PenColor);
           Write(stream, obj.LineType);
           stream.WriteUNICODEString(obj.Name);
           Write(stream, obj.XProperties);

           Int16 flags = 0;
           if (obj.Frozen == true)
               flags |= 1;
           if(obj.Lock)
               flags |= 4;

           stream.Write((Int16)flags);
       }

       /// <summary>
       /// Before writing its XProperties, this adds or updates eight printer properties on the
       /// layout: orientation, printer name, paper size, margins and printable area. They are
       /// serialized with the other XProperties and stay on the in-memory layout after the save.
       /// </summary>
       public static void Write(vdfWriter stream, vdLayout obj)
       {
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);

           //this is to keep the printer while saving as...
           vdXProperty pr;
           pr = obj.XProperties.FindName("VD_EX_PRINTER_ORIENT");
           if (pr == null)
               pr = obj.XProperties.Add("VD_EX_PRINTER_ORIENT");
           // Orientation is stored as 2 for landscape and 1 for portrait.
           pr.PropValue = (obj.Printer.LandScape == true) ? 2 : 1;
           pr = obj.XProperties.FindName("VD_EX_PRINTER_NAME");
           if (pr == null)
               pr = obj.XProperties.Add("VD_EX_PRINTER_NAME");
           pr.PropValue = obj.Printer.PrinterName;
           pr = obj.XProperties.FindName("VD_EX_PRINTER_SIZEX");
           if (pr == null)
               pr = obj.XProperties.Add("VD_EX_PRINTER_SIZEX");
           // In landscape, SIZEX takes the paper width and SIZEY the height; in portrait they
           // swap. Each value is multiplied by 0.254 and truncated toward zero.
           if (obj.Printer.LandScape == true)
               pr.PropValue = (int)((obj.Printer.paperSize.Width) * 0.254);
           else
               pr.PropValue = (int)((obj.Printer.paperSize.Height) * 0.254);
           pr = obj.XProperties.FindName("VD_EX_PRINTER_SIZEY");
           if (pr == null)
               pr = obj.XProperties.Add("VD_EX_PRINTER_SIZEY");
           if (obj.Printer.LandScape == true)
               pr.PropValue = (int)((obj.Printer.paperSize.Height) * 0.254);
           else
               pr.PropValue = (int)((obj.Printer.paperSize.Width) * 0.254);
           pr = obj.XProperties.FindName("VD_EX_PRINTER_MARX");
           if (pr == null)
               pr = obj.XProperties.Add("VD_EX_PRINTER_MARX");
           // Margins and printable area are divided by 100 and truncated to int, so 1250 becomes
           // 12 and 99 becomes 0.
           pr.PropValue = (int)((obj.Printer.HardmarginsMM.Left) / 100d);
           pr = obj.XProperties.FindName("VD_EX_PRINTER_MARY");
           if (pr == null)
               pr = obj.XProperties.Add("VD_EX_PRINTER_MARY");
           pr.PropValue = (int)((obj.Printer.HardmarginsMM.Top) / 100d);
           pr = obj.XProperties.FindName("VD_EX_PRINTER_AVSIZEX");
           if (pr == null)
               pr = obj.XProperties.Add("VD_EX_PRINTER_AVSIZEX");
           pr.PropValue = (int)((obj.Printer.PrintableAreaMM.Width) / 100d);
           pr = obj.XProperties.FindName("VD_EX_PRINTER_AVSIZEY");
           if (pr == null)
               pr = obj.XProperties.Add("VD_EX_PRINTER_AVSIZEY");
           pr.PropValue = (int)((obj.Printer.PrintableAreaMM.Height) / 100d);
           Write(stream, obj.XProperties);

           stream.WriteUNICODEString(obj.Name); // write name 2x
           stream.Write(obj.ViewCenter);
           stream.Write((double)obj.ViewSize);
           double a1, a2, a3;
           a1 = 0; a2 = 0; a3 = 0;
           // The view is stored as the offset of the inverted World2View matrix plus three
           // rotation angles from getRotations, written in the order third, first, second.
           MiviTro.Geometry.Matrix mInversed = obj.World2ViewMatrix.GetInvertion();
           gPoint offs = mInversed.Offset;
           stream.Write(offs);

           MatrixProperties.getRotations(mInversed, out a1, out a2, out a3);
           stream.Write((double)a3);
           stream.Write((double)a1);
           stream.Write((double)a2);
           int val;
           // Render modes map to fixed codes. Unlisted modes fall back to 2, the same as
           // Wireframe2D. The viewport writer uses the same table, so the two must change
           // together.
           switch (obj.RenderMode)
           {
               case vdRender.Mode.Wireframe2D:
                   val = 2;
                   break;
               case vdRender.Mode.Wireframe3D:
                   val = 8;
                   break;
               case vdRender.Mode.Hidden:
                   val = 16;
                   break;
               case vdRender.Mode.Flat:
                   val = 32;
                   break;
               case vdRender.Mode.Gouraud:
                   val = 40;
                   break;
               case vdRender.Mode.FlatWire:
                   val = 64;
                   break;
               default:
                   val = 2;
                   break;
           }
           stream.Write((Int32)val);
           stream.Write((Int32)(obj.ShowHidenEdges ? 1 : 0));
           stream.Write((Int32)obj.PerspectiveMod);
           stream.Write((double)obj.FocalLength);
           stream.Write((double)obj.LensAngle);

           stream.Write((double)obj.Limits.Min.x);
           stream.Write((double)obj.Limits.Min.y);
           stream.Write((double)obj.Limits.Max.x);
           stream.Write((double)obj.Limits.Max.y);
               
           Write(stream, obj.Printer);
           Write(stream, obj.Sections);

           vdColor col = new vdColor();
           // An empty background colour is stored as a ByLayer vdColor; any other colour is
           // converted from the system colour.
           if (vdRender.IsColorEmpty(obj.BkColorEx))
           {
               col.ByLayer = true;
           }
           else
           {
               col.FromSystemColor(obj.BkColorEx);
           }
           Write(stream, col);
           // The layout's entities come last, after the printer settings and section clips.
           Write(stream, obj.Entities);
      }

       /// <summary>
       /// Text style flags are 2 for bold, 4 for a nonzero oblique angle, 8 for underline and 16
       /// for strikeout, so bold with underline gives 0x0A. Only whether the oblique angle is
       /// nonzero is recorded, not its value. A zero double follows the height.
       /// </summary>
       public static void Write(vdfWriter stream, vdTextstyle obj)
       {
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);
           Write(stream, obj.XProperties);
           stream.WriteUNICODEString(obj.Name);
           stream.WriteUNICODEString(obj.FontFile);
           stream.Write((double)obj.Height);
           stream.Write((double)0);
           Int32 flags;
           flags = 0;
           if (obj.Extra.Bold == true)
               flags |= 0x0002;
           if (obj.Extra.ObliquingAngle != 0.0)
               flags |= 0x0004;
           if ((obj.Extra.TextLine & VdConstTextLine.VdUnderLine) == VdConstTextLine.VdUnderLine)
               flags |= 0x0008;
           if ((obj.Extra.TextLine & VdConstTextLine.VdStrickOut) == VdConstTextLine.VdStrickOut)
               flags |= 0x0010;
           stream.Write((Int32)flags);
           stream.WriteUNICODEString(obj.BigFontFile);
           stream.Write((Int16)obj.Flag);
       }

       /// <summary>
       /// Line types are not written inline. StreamReader.ConvertToVDF maps the line type against
       /// the document's line type collection, and the result is stored as an Int16, so
       /// stream.Document must already be set.
       /// </summary>
       public static void Write(vdfWriter stream, MiviTro.Professional.vdPrimaries.vdLineType obj)
       {
          stream.Write((Int16)StreamReader.ConvertToVDF(obj,stream.Document.LineTypes));
       }

       /// <summary>
       /// A missing arrow block is stored as an empty name and a missing text style as "standard".
       /// Colours are written as full vdColor Int32 values, unlike the dimension entity writer,
       /// which stores old colour indexes.
       /// </summary>
       public static void Write(vdfWriter stream, vdDimstyle obj)
       {
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);
           Write(stream, obj.XProperties);
           stream.WriteUNICODEString(obj.Name);
           stream.Write((double)obj.ScaleFactor);
           stream.WriteUNICODEString(obj.ArrowBlock != null ? obj.ArrowBlock.Name : "");
           stream.Write((double)obj.ArrowSize);
           stream.WriteUNICODEString(obj.TextStyle != null ? obj.TextStyle.Name : "standard");
           stream.Write((double)obj.TextHeight);
           stream.Write((double)obj.TextDist);
           stream.Write((Int16)0);
           stream.Write((Int16)obj.TextVerJust);
           stream.Write((Int16)obj.TextHorRotation);
           Write(stream, obj.TextColor);
           Write(stream, obj.ExtLineColor);
           stream.Write((double)obj.ExtLineDist1);
           stream.Write((double)obj.ExtLineDist2);
           stream.Write((Int16)(obj.ExtLineVisible ? 1 : 0));
           stream.Write((Int16)obj.DecimalPrecision);
           stream.Write((double)obj.LinearScaleFactor);
           stream.Write((Int16)(obj.LineIsInvisible ? 1 : 0));
           stream.Write((Int16)obj.DimLunit);
           stream.Write((Int16)obj.DimAunit);
           stream.Write((Int16)obj.DimAdec);
           stream.Write((byte)(obj.DimTol ? 1 : 0));
           stream.Write((double)obj.DimTp);
           stream.Write((double)obj.DimTm);
           stream.Write((Int32)obj.DimZin);
           stream.Write((Int32)obj.DimaZin);
           Write(stream, obj.DimLineColor);
           stream.WriteUNICODEString(obj.PostString);
      }

       /// <summary>
       /// Attributes are counted without the deleted ones, and each is written with Int32 tag 2
       /// through the vdAttrib overload. Both loops use the same Deleted test, so the count matches
       /// the records written.
       /// </summary>
       public static void Write(vdfWriter stream, vdAttribs obj)
       {
           int i;

           i = 0;
           foreach (vdPrimary tag in obj)
           {
               if (tag.Deleted == false)
                   i++;
           }

           stream.Write((int)i);

           foreach(vdAttrib tag in obj)
           {
               if (tag.Deleted == false)
               {
                   stream.Write((int)2);
                   Write(stream, tag);
               }
           }
       }

       /// <summary>
       /// Blocks use tag 3. An exception inside a block is rewrapped with the block name appended,
       /// keeping the original as the inner exception, and then reaches the document-level catch.
       /// </summary>
       public static void Write(vdfWriter stream, vdBlocks obj)
       {
           int i;
           i = 0;
           
           foreach(vdPrimary block in obj)
           {
               if(block.Deleted==false)
                 i++;
           }

           stream.Write((int)i);
           foreach (vdBlock cell in obj)
           {
               if (cell.Deleted == false)
               {
                   stream.Write((int)3);
                   try
                   {
                       Write(stream, cell);
                   }
                   catch (Exception ex)
                   {
                       throw new Exception(ex.Message + "\nError saving Bolck with name:" + cell.Name, ex);
                   }
               }
           }
       }

       /// <summary>
       /// Dimension styles use the same count-then-records pattern, with tag 14 before each record.
       /// </summary>
       public static void Write(vdfWriter stream, vdDimstyles obj)
       {
           int i;
           i = 0;
           
           foreach (vdPrimary dimstyle in obj)
           {
               if (dimstyle.Deleted == false)
                   i++;
           }
           
           stream.Write((Int32)i);

           foreach (vdDimstyle dimstyle in obj)
           {
               if (dimstyle.Deleted == false)
               { 
                   stream.Write((int)14);
                   Write(stream, dimstyle);
               }
            
           }
       }

       /// <summary>
       /// These values are written as the Int32 before each entity, so changing one changes the
       /// stored code for that entity type. vdAttrib and vdAttribDef share COD_ATTRIBDEF.
       /// </summary>
       public enum ObjectCode{
             COD_UNKNOWN=(-1), COD_3DFACE=18, COD_ARC=1, COD_ATTRIBDEF=2, COD_CIRCLE=4,
             COD_ELLIPSE=11, COD_IMAGE=13, COD_INSERT=5, COD_LINE=7, COD_POINT=17,
             COD_POLYFACE=19, COD_POLYHATCH=20, COD_POLYLINE=8, COD_RECT=12, COD_TEXT=9,
             COD_VIEWPORT=21, COD_DIMENSION=15
       }
       /// <summary>
       /// Returns the code of the first type test that matches, so order matters. vdAttribDef and
       /// vdAttrib are cast to vdText by their writers and must be tested before vdText. Dimensions
       /// get a code only when ExplodeDimensions is false; otherwise they fall through to
       /// COD_UNKNOWN like any unlisted type, and getSupportedEntities explodes them.
       /// </summary>
       public static ObjectCode FigureCode(vdfWriter stream, vdFigure fig)
       {
           if (fig is vd3DFace)
               return ObjectCode.COD_3DFACE;
           else if (fig is vdArc)
               return ObjectCode.COD_ARC;
           else if (fig is vdAttribDef)
               return ObjectCode.COD_ATTRIBDEF;
           else if (fig is vdAttrib)
               return ObjectCode.COD_ATTRIBDEF;
           else if (fig is vdCircle)
               return ObjectCode.COD_CIRCLE;
           else if (fig is vdEllipse)
               return ObjectCode.COD_ELLIPSE;
           else if (fig is vdImage)
               return ObjectCode.COD_IMAGE;
           else if (fig is vdInsert)
               return ObjectCode.COD_INSERT;
           else if (fig is vdLine)
               return ObjectCode.COD_LINE;
           else if (fig is vdPoint)
               return ObjectCode.COD_POINT;
           else if (fig is vdPolyface)
               return ObjectCode.COD_POLYFACE;
           else if (fig is vdPolyhatch)
               return ObjectCode.COD_POLYHATCH;
           else if (fig is vdPolyline)
               return ObjectCode.COD_POLYLINE;
           else if (fig is vdRect)
               return ObjectCode.COD_RECT;
           else if (fig is vdText)
               return ObjectCode.COD_TEXT;
           else if (fig is vdViewport)
               return ObjectCode.COD_VIEWPORT;
           else if (fig is vdDimension && stream.ExplodeDimensions==false)
               return ObjectCode.COD_DIMENSION;
           return ObjectCode.COD_UNKNOWN;
       }
       /// <summary>
       /// Writes an entity collection after replacing unsupported figures with their exploded
       /// parts. The count written is for the filtered list, not the input. Each entity is preceded
       /// by its Int32 code and sent to the overload for its type.
       /// </summary>
       public static void Write(vdfWriter stream, MiviTro.Professional.vdCollections.vdEntities obj)
       {
           vdEntities outentities=null;
           // outentities starts null, so the first filtering pass creates a new collection and the
           // input collection is never modified.
           getSupportedEntities(stream,obj, ref outentities);

           stream.Write((int)outentities.Count);
           ObjectCode objcode;
           foreach (vdFigure entity in outentities)
           {
               objcode=FigureCode(stream,entity);
               stream.Write((int)objcode);
               try
               {
                   switch(objcode)
                   {
                       case ObjectCode.COD_3DFACE:
                           Write(stream, entity as vd3DFace);
                           break;
                       case ObjectCode.COD_ARC:
                           Write(stream, entity as vdArc);
                           break;
                       case ObjectCode.COD_ATTRIBDEF:
                           Write(stream, entity as vdAttribDef);
                           break;
                       case ObjectCode.COD_CIRCLE:
                           Write(stream, entity as vdCircle);
                           break;
                       case ObjectCode.COD_ELLIPSE:
                           Write(stream, entity as vdEllipse);
                           break;
                       case ObjectCode.COD_IMAGE:
                           Write(stream, entity as vdImage);
                           break;
                       case ObjectCode.COD_INSERT:
                           Write(stream, entity as vdInsert);
                           break;
                       case ObjectCode.COD_LINE:
                           Write(stream, entity as vdLine);
                           break;
                       case ObjectCode.COD_POINT:
                           Write(stream, entity as vdPoint);
                           break;
                       case ObjectCode.COD_POLYFACE:
                           Write(stream, entity as vdPolyface);
                           break;
                       case ObjectCode.COD_POLYHATCH:
                           Write(stream, entity as vdPolyhatch);
                           break;
                       case ObjectCode.COD_POLYLINE:
                           Write(stream, entity as vdPolyline);
                           break;
                       case ObjectCode.COD_RECT:
                           Write(stream, entity as vdRect);
                           break;
                       case ObjectCode.COD_TEXT:
                           Write(stream, entity as vdText);
                           break;
                       case ObjectCode.COD_VIEWPORT:
                           Write(stream, entity as vdViewport);
                           break;
                       case ObjectCode.COD_DIMENSION:
                           Write(stream, entity as vdDimension);
                           break;
                       // No filtered entity carries this code: the last filtering pass exploded
                       // nothing, and unknown figures that explode to nothing are dropped. This
                       // case would write only the code.
                       case ObjectCode.COD_UNKNOWN:
                           break;
                       default:
                           throw (new Exception("Stream vdEntities Writer error."));
                   };
               }
               catch(Exception ex)
               {
                   // Only the message is carried over, with the handle and runtime type name
                   // added. The original exception is not kept as an inner exception.
                   throw (new Exception(ex.Message + "\nError saving entity with handle:" + entity.Handle + " - typeof(" + entity.GetType().ToString()+")"));
               }
           }
       }

       /// <summary>
       /// Repeats filtering passes until one explodes nothing, each pass reading the previous
       /// pass's output. outentities is reset to null so the next pass builds a fresh collection.
       /// Example: an unknown figure that explodes into three lines makes the first pass return 3;
       /// the second pass keeps the three lines and returns 0, which ends the loop.
       /// </summary>
       static void getSupportedEntities(vdfWriter stream, vdEntities inentities, ref vdEntities outentities)
       {
          while( getSupportedEntities1(stream, inentities, ref outentities)>0 )
           {
               inentities = outentities;
               outentities = null;
           }
       }

       /// <returns>The number of items exploded</returns>       
       static int getSupportedEntities1(vdfWriter stream, vdEntities inentities, ref vdEntities outentities)
       {
           int itemsresolved=0;
           vdEntities enresolved;

           if(outentities ==null  )
                outentities = new MiviTro.Professional.vdCollections.vdEntities();
            
           foreach (MiviTro.Professional.vdPrimaries.vdFigure entity in inentities)
           {
               if (entity.Deleted == true)
                   continue;
               ObjectCode objcode;
               objcode = FigureCode(stream, entity);
               if (objcode == ObjectCode.COD_UNKNOWN)//If the constant is not known..
               {

                   enresolved = entity.Explode();
                  
                   if (enresolved != null)
                       foreach (vdFigure fg in enresolved)
                       {
                           outentities.AddItem(fg);
                           itemsresolved++;
                       }

               }
               else//but if its known
                   outentities.AddItem(entity);//..the object is added to outentities..
           }
           return itemsresolved;
       }

       /// <summary>
       /// Each hatch pattern is its name in a 32-wide ANSI field followed by the pattern data, with
       /// no record tag.
       /// </summary>
       public static void Write(vdfWriter stream, vdHatchPatterns obj)
       {
           int i;
           i = 0;
          
           foreach (vdPrimary patt in obj)
           {
               if (patt.Deleted == false)
                   i++;
           
           }
           //count
           stream.Write((Int32)i);
           foreach (vdHatchPattern patt in obj)
           {
               if (patt.Deleted == false)
               {     
                   stream.WriteAnsiString(patt.Name, 32);
                   Write(stream, patt);
               }
           }
           
       }

       /// <summary>
       /// Image definitions are written without a record tag, only the count and then each
       /// non-deleted definition.
       /// </summary>
       public static void Write(vdfWriter stream, vdImages obj)
       {
           int i;
           i = 0;
           
           foreach (vdPrimary cell in obj)
           {
               if (cell.Deleted == false)
                   i++;
           }

           stream.Write((Int32)i);
           foreach (vdImageDef cell in obj)
           {
               if (cell.Deleted == false)
                   Write(stream, cell);
           }
       }

       /// <summary>
       /// Layers use tag 6 before each record, and the count excludes deleted layers.
       /// </summary>
       public static void Write(vdfWriter stream, vdLayers obj)
       {
           int i;
           i = 0;
           foreach (vdPrimary tag in obj)
           {
               if (tag.Deleted == false)
                   i++;
           }

           //count
           stream.Write((Int32)i);
            
           foreach (vdLayer tag in obj)
           {
               if (tag.Deleted == false)
               {
                   stream.Write((int)6);
                   Write(stream, tag);
               }
           }
       }

       /// <summary>
       /// Layouts use tag 22 before each record, and the count excludes deleted layouts.
       /// </summary>
       public static void Write(vdfWriter stream, vdLayouts obj)
       {
           int i;
           i = 0;
           
           foreach (vdPrimary lay in obj)
           {
               if (lay.Deleted == false)
                  i++;
           }

           //count
           stream.Write((Int32)i);
           foreach (vdLayout lay in obj)
           {
               if(lay.Deleted ==false)
               { 
                   stream.Write((int)22);
                   Write(stream, lay);
               }
           }     
       }

       /// <summary>
       /// The default light is written first and is not counted. The count and the list then leave
       /// it out by reference identity, along with deleted lights.
       /// </summary>
       public static void Write(vdfWriter stream, vdLights obj)
       {
           //Default light
           Write(stream, obj.Default);

           int i;
           i = 0;
           
           foreach (vdPrimary tag in obj)
           {
               if (object.ReferenceEquals(tag, obj.Default) == false &&
                   tag.Deleted == false)
                   i++;
          }

           //count
           stream.Write((Int32)i);

           foreach (vdLight tag in obj)
           {
               if (object.ReferenceEquals(tag, obj.Default) == false &&
                   tag.Deleted == false)
                 
                  Write(stream, tag);
           }
       }

       /// <summary>
       /// Text styles use tag 10 before each record, and the count excludes deleted styles.
       /// </summary>
       public static void Write(vdfWriter stream, vdTextstyles obj)
       {
           int i;
           i = 0;
          
           foreach (vdPrimary tag in obj)
           {
               if (tag.Deleted == false)
                   i++;
           }

           stream.Write((Int32)i);
          
           foreach (vdTextstyle tag in obj)
           {
               if (tag.Deleted == false)
               { 
                   stream.Write((int)10);
                   Write(stream, tag);
               }
           }
       }

       /// <summary>
       /// XProperties use tag 16 before each record. An empty collection writes only a count of 0.
       /// </summary>
       public static void Write(vdfWriter stream, vdXProperties obj)
       {
           int i;
           i = 0;
           
           foreach(vdXProperty prop in obj)
           {
               if (prop.Deleted == false)
                   i++;
           }
           
           stream.Write((int)i);

           foreach (vdXProperty prop in obj)
           {
               if (prop.Deleted == false)
               {
                   stream.Write((int)16);
                   Write(stream, prop);
               }
           }
       }

       /// <summary>
       /// Section clips have no record tag, only the count of non-deleted clips followed by each
       /// clip.
       /// </summary>
       public static void Write(vdfWriter stream, vdSectionClips obj)
       {
           int i;
           i = 0;
           foreach (vdSectionClip clip in obj)
           {
               if (clip.Deleted == false)
                   i++;
           }

           //Count
           stream.Write((int)i);

           foreach (vdSectionClip clip in obj)
           {
               if (clip.Deleted == false)
                   Write(stream, clip);
           }
       }

       /// <summary>
       /// Margins are multiplied by 25.4 and divided by 100 before being written as doubles.
       /// Exactly 256 pen widths follow: the first 256 values of Penwidth, then zeros. A list of 10
       /// widths adds 246 zeros, and a longer list is cut at 256. The print window and the scale
       /// numerator and denominator end the record.
       /// </summary>
       public static void Write(vdfWriter stream, MiviTro.Professional.vdObjects.vdPrint printer)
       {
           stream.Write((short)printer.MaxBitmapSize);
           stream.Write((short)(printer.PrintAsAPIWhenPossible == true ? 1 : 0));
           stream.WriteUNICODEString(printer.DocumentName);
           stream.Write((double)(printer.margins.Left * 25.4 / 100));
           stream.Write((double)(printer.margins.Top * 25.4 / 100));
           stream.Write((double)(printer.margins.Right * 25.4 / 100));
           stream.Write((double)(printer.margins.Bottom * 25.4 / 100));
           stream.Write((int)(printer.OutInBlackWhite == true ? 1 : 0));
           int i;
           i=0;
           foreach (double pw in printer.Penwidth)
           {
               if (i == 256)
                   break;
               i++;
               stream.Write((double)pw);
           }
           for (; i < 256; i++)
               stream.Write((double)0);

           stream.Write((double)printer.PrintWindow.Min.x);
           stream.Write((double)printer.PrintWindow.Min.y);
           stream.Write((double)printer.PrintWindow.Max.x);
           stream.Write((double)printer.PrintWindow.Max.y);


           stream.Write((int)printer.PrintScale.Numerator);
           stream.Write((int)printer.PrintScale.Denumerator);
       }

       /// <summary>
       /// Writes line types as fixed-size records: segment count, name and comment in 512-wide ANSI
       /// fields, padding, exactly 30 segment slots, then the overall length.
       /// </summary>
       public static void Write(vdfWriter stream, vdLineTypes obj)
       {
           int i;
           i = 0;
           
           foreach (vdPrimary tag in obj)
           {
               if (tag.Deleted == false)
                   i++;
           }
           //Count
           stream.Write((Int32)i);

           {
               int count = 0;
               int cmt = 0;
               int totaladd;

               // The first call sets count, the number of zero bytes written after each slot's
               // shape number. Its return value times 30, plus 4 + 1024 + 8, is passed to the
               // second call, which sets cmt, the number of zero bytes written after the comment.
               totaladd = vdfReader.GetStructAddMemSize(174, ref count);//get sizeof LineTypeSegment
               vdfReader.GetStructAddMemSize(totaladd * 30 + 4 + 1024 + 8, ref cmt);
              
               {

                   foreach (MiviTro.Professional.vdPrimaries.vdLineType cell in obj)
                   {
                       if (cell.Deleted == false)
                       { 
                           // The count written here is the real number of segments, even when it
                           // exceeds the 30 slots that follow.
                           stream.Write((int)cell.Segments.Count);
                           stream.WriteAnsiString(cell.Name, 512);
                           stream.WriteAnsiString(cell.Comment, 512);
                           for (int zk = 0; zk < cmt; zk++)
                           {
                               stream.Write((byte)0);
                           }
                           int loopcount;
                           loopcount = 0;
                           // Only the first 30 segments are written. Fewer are padded with zero
                           // slots of identical shape, so a line type with 2 segments gets 28
                           // empty slots.
                           foreach (MiviTro.Render.LineTypeSegment seg in cell.Segments)
                           {
                               stream.Write((double)seg.DashLen);
                               stream.Write((byte)(0));
                               stream.Write((byte)(0));
                               stream.Write((Int16)seg.Flag);
                               stream.Write((Int16)seg.Shapenumber);
                               for (int zk = 0; zk < count; zk++)
                               {
                                   stream.Write((byte)0);
                               }

                               stream.Write((double)seg.ShapeScale);
                               stream.Write((double)seg.ShapeRotation);
                               stream.Write((double)seg.ShapeOffsetX);
                               stream.Write((double)seg.ShapeOffsetY);
                               stream.WriteAnsiString(seg.shapefontfilename, 64);
                               stream.WriteAnsiString(seg.ShapeText, 64);

                               loopcount++;
                               if (loopcount == 30)
                                   break;
                           }
                           for (; loopcount < 30; loopcount++)
                           {
                               stream.Write((double)0.0);
                               stream.Write((byte)(0));
                               stream.Write((byte)(0));
                               stream.Write((Int16)0);
                               stream.Write((Int16)0);
                               for (int zk = 0; zk < count; zk++)
                               {
                                   stream.Write((byte)0);
                               }

                               stream.Write((double)0.0);
                               stream.Write((double)0.0);
                               stream.Write((double)0.0);
                               stream.Write((double)0.0);
                               stream.WriteAnsiString("", 64);
                               stream.WriteAnsiString("", 64);
                           }
                           // The overall pattern length closes each record, after all 30 slots.
                           stream.Write((double)cell.Segments.OverAllLength);
                             
                       }
                   }
               }
           }
       }

       /// <summary>
       /// Picks the stored type from the runtime value: strings, 16, 32 and 64 bit integers,
       /// handles, byte arrays, doubles and points. Doubles and points are refined by TransformID,
       /// with unlisted transforms falling back to scalar and plain point. Any other value,
       /// including null, throws, which aborts the save.
       /// </summary>
       internal static VdConstXPropType getXpropType(MiviTro.Professional.vdObjects.vdXProperty prop)
       {
           if (prop.PropValue is string)
           {
               return VdConstXPropType.XpString;
           }
           else if (prop.PropValue is int || prop.PropValue is Int16 || prop.PropValue is Int64)
           {
               return VdConstXPropType.XpInt32;
           }
           else if (prop.PropValue is vdHandle)
           {
               return VdConstXPropType.XpHandle;
           }
           else if (prop.PropValue is ByteArray)
           {
               return VdConstXPropType.XpByteArray;
           }
           else if (prop.PropValue is double)
           {
               if (prop.TransformID == vdXProperty.TransformationType.XTransfNone)
               {
                   return VdConstXPropType.XpScalar;
               }
               else if (prop.TransformID== vdXProperty.TransformationType.XTransfRotation)
               {
                   return VdConstXPropType.XpTSangle;
               }
               else if (prop.TransformID == vdXProperty.TransformationType.XTransfUnits)
               {
                   return VdConstXPropType.XpTSdist;
               }
               else
                   return VdConstXPropType.XpScalar;
           }
           else if (prop.PropValue is MiviTro.Geometry.gPoint)
           {
               if (prop.TransformID == vdXProperty.TransformationType.XTransfNone)
               {
                   return VdConstXPropType.XpP3d;
               }
               else if (prop.TransformID == vdXProperty.TransformationType.XTransfdisVector)
               {
                   return VdConstXPropType.XpDisplacmentPoint;
               }
               else if (prop.TransformID == vdXProperty.TransformationType.XTransfScale)
               {
                   return VdConstXPropType.XpScalePoint;
               }
               else if (prop.TransformID == vdXProperty.TransformationType.XTransfdisPoint)
               {
                   return VdConstXPropType.XpDistancePoint;
               }
              
               return VdConstXPropType.XpP3d;
           }

           throw (new Exception("Incorect property value in Xproperty object."));
       }

       /// <summary>
       /// Writes the name length as an Int32, the name in an ANSI field of that length, the type
       /// code, then a UInt16 payload size and the payload. Strings and handles are converted to
       /// ANSI bytes first, so the size is a byte count. Points write 24 then three doubles, and
       /// doubles write 8 then the value.
       /// </summary>
       public static void Write(vdfWriter stream, MiviTro.Professional.vdObjects.vdXProperty obj)
       {
           VdConstXPropType TypeCode;

           stream.Write((int)obj.Name.Length);
           stream.WriteAnsiString(obj.Name, obj.Name.Length);
           TypeCode = getXpropType(obj);
           stream.Write((Int32)TypeCode);

           switch (TypeCode)
           {
               case VdConstXPropType.XpString:
                   {
                       string val = obj.PropValue as string;
                       ByteArray b = stream.StringToANSIByteArray(val);
                       stream.Write((UInt16)b.Count);
                       foreach (byte pByte in b)
                           stream.Write(pByte);
                   }
                   break;

               case VdConstXPropType.XpByteArray:
                   {
                       ByteArray b = obj.PropValue as ByteArray;
                       stream.Write((UInt16)b.Count);
                       foreach (byte pByte in b)
                           stream.Write(pByte);
                   }
                   break;

               case VdConstXPropType.XpHandle:
                   {
                       vdHandle h1 = obj.PropValue as vdHandle;
                       string hex = h1.ToStringValue();
                       ByteArray b = stream.StringToANSIByteArray(hex);
                       stream.Write((UInt16)b.Count);
                       foreach (byte pByte in b)
                           stream.Write(pByte);
                   }
                   break;
 
               case VdConstXPropType.XpP3d:
               case VdConstXPropType.XpDisplacmentPoint:
               case VdConstXPropType.XpScalePoint:
               case VdConstXPropType.XpDistancePoint:
                   stream.Write((UInt16)(sizeof(double)*3));
                   stream.Write(obj.PropValue as gPoint);
                   break;

               case VdConstXPropType.XpScalar:
               case VdConstXPropType.XpTSdist:
               case VdConstXPropType.XpTSangle:
                   stream.Write((UInt16)sizeof(double));
                   stream.Write((double)obj.PropValue);
                   break;

               case VdConstXPropType.XpInt32:
               case VdConstXPropType.XpLtype:
                   stream.Write((UInt16)sizeof(Int32));
                   // Integer values are parsed from their text form, so an Int64 outside the Int32
                   // range makes Int32.Parse throw and the save fails.
                   stream.Write(Int32.Parse(obj.PropValue.ToString()));
                   break;

               case VdConstXPropType.XpNull:
               default:
                   throw( new Exception("Stream vdXproperty Writer error."));
           }
       }

       /// <summary>
       /// A 3D face is the shared figure header, the edge visibility as an Int16, and then exactly
       /// the first four vertices, so VertexList must hold at least four.
       /// </summary>
       public static void Write(vdfWriter stream, vd3DFace obj)
       {
           WriteFigure(stream, obj);
           stream.Write((Int16)obj.EdgeVisibility);
           stream.Write((gPoint)obj.VertexList[0]);
           stream.Write((gPoint)obj.VertexList[1]);
           stream.Write((gPoint)obj.VertexList[2]);
           stream.Write((gPoint)obj.VertexList[3]);
       }
       
       /// <summary>
       /// Writes the same header as WriteCurve, inline, followed by the text fields. Attributes and
       /// attribute definitions reuse this overload through a cast, so any change here changes
       /// their records too.
       /// </summary>
       public static void Write(vdfWriter stream, vdText text)
       {
           stream.Write((Int16)text.LineWeight);
           stream.Write((double)text.LineTypeScale);
           stream.Write(text.ExtrusionVector);
           stream.Write((Int16)(text.visibility == vdFigure.VisibilityEnum.Visible ? 1 : 2));
           stream.WriteUNICODEString(text.URL);
           stream.WriteUNICODEString(text.ToolTip);
           stream.WriteUNICODEString(text.Label);
           Write(stream, text.Handle);
           stream.Write((double)text.PenWidth);       // pen width
           Write(stream, text.PenColor);
           Write(stream, text.LineType);
           stream.Write((double)text.Thickness);        // elevation [material]
           stream.WriteUNICODEString(text.Layer.Name);
           Write(stream, text.XProperties);

           stream.Write(text.InsertionPoint);
           stream.Write((double)text.Height);
           stream.Write((double)text.Rotation);
           stream.WriteUNICODEString(text.TextString);
           stream.WriteUNICODEString(text.Style.Name);
           stream.Write((Int16)text.HorJustify);
           stream.Write((Int16)text.VerJustify);
           stream.Write((Int16)text.Flag);
           stream.Write((double)text.WidthFactor);
           stream.Write(text.AlignmentPoint);
       }

       public static void Write(vdfWriter stream, vdAttrib obj)
       {
           Write(stream, (MiviTro.Professional.vdFigures.vdText)obj);
           stream.Write((int)(obj.InVisibleMode == true ? 1 : 0));
           stream.WriteUNICODEString(obj.TagString);
           // An attribute has no prompt, so an empty string holds that slot and keeps its layout
           // identical to an attribute definition.
           stream.WriteUNICODEString("");
           stream.WriteUNICODEString(obj.ValueString);
       }

       public static void Write(vdfWriter stream, vdAttribDef obj)
       {
           Write(stream, (MiviTro.Professional.vdFigures.vdText)obj);
           stream.Write((int)(obj.InVisibleMode == true ? 1 : 0));
           stream.WriteUNICODEString(obj.TagString);
           stream.WriteUNICODEString(obj.PromptString);
           stream.WriteUNICODEString(obj.ValueString);
       }

       public static void Write(vdfWriter stream, vdArc obj)
       {
           // A fill transparency other than 255 is copied into the VD_SOLID_FILL_TRANSP XProperty,
           // which is created if missing. This must happen before WriteCurve, which writes the
           // XProperties. The property stays on the object, and at 255 an existing property keeps
           // its old value.
           if (obj.HatchProperties != null && 
               obj.HatchProperties.Solid2dTransparency != 255)
           {
               MiviTro.Professional.vdObjects.vdXProperty prp;
               prp = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
               if (prp == null)
               {
                   prp = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
               }
               prp.PropValue = (int)(obj.HatchProperties.Solid2dTransparency);
           }
           WriteCurve(stream, obj);
           stream.Write((gPoint)obj.Center);
           stream.Write((double)obj.Radius);
           stream.Write((double)obj.StartAngle);
           stream.Write((double)obj.EndAngle);
           Write(stream, obj.HatchProperties);
       }

       /// <summary>
       /// Same transparency step as the arc writer, then the curve header, centre, radius and hatch
       /// properties.
       /// </summary>
       public static void Write(vdfWriter stream, vdCircle obj)
       {
           if (obj.HatchProperties != null && 
               obj.HatchProperties.Solid2dTransparency != 255)
           {
               MiviTro.Professional.vdObjects.vdXProperty prp;
               prp = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
               if (prp == null)
               {
                   prp = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
               }
               prp.PropValue = (int)(obj.HatchProperties.Solid2dTransparency);
           }
           WriteCurve(stream, obj);
           stream.Write(obj.Center);
           stream.Write((double)obj.Radius);
           Write(stream, obj.HatchProperties);
      }

       /// <summary>
       /// Same transparency step as the arc writer, then the centre, major angle, both axis lengths
       /// and the start and end angles.
       /// </summary>
       public static void Write(vdfWriter stream, vdEllipse obj)
       {
           if (obj.HatchProperties != null && 
               obj.HatchProperties.Solid2dTransparency != 255)
           {
               MiviTro.Professional.vdObjects.vdXProperty prp;
               prp = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
               if (prp == null)
               {
                   prp = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
               }
               prp.PropValue = (int)(obj.HatchProperties.Solid2dTransparency);
           }

           WriteCurve(stream, obj);
           stream.Write(obj.Center);
           stream.Write((double)obj.MajorAngle);
           stream.Write((double)obj.MajorLength);
           stream.Write((double)obj.MinorLength);
           stream.Write((double)obj.StartAngle);
           stream.Write((double)obj.EndAngle);
           Write(stream, obj.HatchProperties);
      }

       /// <summary>
       /// The header is inline with a zero elevation. After the placement and size come the hatch
       /// properties, the image definition's file name through the plain string overload, display
       /// flags, scale, the definition's size and the clip boundary.
       /// </summary>
       public static void Write(vdfWriter stream, vdImage obj)
       {
           stream.Write((Int16)obj.LineWeight);
           stream.Write((double)obj.LineTypeScale);
           stream.Write(obj.ExtrusionVector);
           stream.Write((Int16)(obj.visibility == vdFigure.VisibilityEnum.Visible ? 1 : 2));
           stream.WriteUNICODEString(obj.URL);
           stream.WriteUNICODEString(obj.ToolTip);
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);
           stream.Write((double)obj.PenWidth);       // pen width
           Write(stream, obj.PenColor);
           Write(stream, obj.LineType);
           stream.Write((double)0);        // elevation [material]
           stream.WriteUNICODEString(obj.Layer.Name);
           Write(stream, obj.XProperties);

           stream.Write(obj.InsertionPoint);
           stream.Write((double)obj.Rotation);
           stream.Write((double)obj.Width);
           stream.Write((double)obj.Height);
           Write(stream, obj.HatchProperties);
           stream.Write((string)obj.ImageDefinition.FileName);
           stream.Write((Int16)obj.Display);
           stream.Write((double)obj.ImageScale);
           stream.Write((double)obj.ImageDefinition.Width);
           stream.Write((double)obj.ImageDefinition.Height);
           stream.Write(obj.ClipBoundary);
      }

       /// <summary>
       /// A line is the curve header plus its two end points.
       /// </summary>
       public static void Write(vdfWriter stream, vdLine obj)
       {
           WriteCurve(stream,obj);
           stream.Write(obj.StartPoint);
           stream.Write(obj.EndPoint);
      }

       /// <summary>
       /// Same transparency step as the arc writer. The hatch properties are written inline rather
       /// than through Write(vdHatchProperties), because the vertex list sits between the hatch
       /// scale and the hatch angle.
       /// </summary>
       public static void Write(vdfWriter stream, vdPolyline obj)
       {
           if (obj.HatchProperties != null && 
           obj.HatchProperties.Solid2dTransparency != 255)
           {
               MiviTro.Professional.vdObjects.vdXProperty prp;
               prp = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
               if (prp == null)
               {
                   prp = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
               }
               prp.PropValue = (int)(obj.HatchProperties.Solid2dTransparency);
           }

           WriteCurve(stream,obj);
           stream.Write((int)obj.SPlineFlag);
           stream.Write((Int16)obj.Flag);

           vdHatchProperties lobj;
            lobj = obj.HatchProperties;
            if (lobj == null)
            {
                lobj = new vdHatchProperties();
            }

            Int16 flags;
            flags = (Int16)lobj.FillMode;

            if (lobj.DrawBoundary == false)
                flags += 64;

               stream.Write((Int16)flags);
               Write(stream, lobj.FillColor);
               Write(stream, lobj.FillBkColor);
               if (lobj.FillMode == VdConstFill.VdFillModeTexture && lobj.HatchBlock != null)
                   stream.WriteUNICODEString(lobj.HatchBlock.Name);                                 //texture block name.
               else
               if (lobj.FillMode == VdConstFill.VdFillModeImage && lobj.HatchImage != null)
                   stream.WriteUNICODEString(lobj.HatchImage.FileName);                         //image path.
               else if (lobj.HatchPattern != null)
                   stream.WriteUNICODEString(lobj.HatchPattern.Name);
               else
                   stream.WriteUNICODEString("");
               stream.Write((double)lobj.HatchScale);
           
           stream.Write(obj.VertexList);
           stream.Write((double)lobj.HatchAngle);
          
           Write(stream, lobj.HatchPattern);
      }

       /// <summary>
       /// Same transparency step as the arc writer, then insertion point, rotation, width, height
       /// and hatch properties.
       /// </summary>
       public static void Write(vdfWriter stream, vdRect obj)
       {
           if (obj.HatchProperties != null && 
               obj.HatchProperties.Solid2dTransparency != 255)
           {
               MiviTro.Professional.vdObjects.vdXProperty prp;
               prp = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
               if (prp == null)
               {
                   prp = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
               }
               prp.PropValue = (int)(obj.HatchProperties.Solid2dTransparency);
           }

           WriteCurve(stream, obj);
           stream.Write(obj.InsertionPoint);
           stream.Write((double)obj.Rotation);
           stream.Write((double)obj.Width);
           stream.Write((double)obj.Height);
           Write(stream, obj.HatchProperties);
       }

       /// <summary>
       /// Same transparency step as the arc writer, then the header inline with Thickness. Each
       /// boundary is written as sampled points rather than as curves.
       /// </summary>
       public static void Write(vdfWriter stream, vdPolyhatch obj)
       {
           if (obj.HatchProperties != null &&
               obj.HatchProperties.Solid2dTransparency != 255)
           {
               MiviTro.Professional.vdObjects.vdXProperty prp;
               prp = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
               if (prp == null)
               {
                   prp = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
               }
               prp.PropValue = (int)(obj.HatchProperties.Solid2dTransparency);
           }

           stream.Write((Int16)obj.LineWeight);
           stream.Write((double)obj.LineTypeScale);
           stream.Write(obj.ExtrusionVector);
           stream.Write((Int16)(obj.visibility == vdFigure.VisibilityEnum.Visible ? 1 : 2));
           stream.WriteUNICODEString(obj.URL);
           stream.WriteUNICODEString(obj.ToolTip);
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);
           stream.Write((double)obj.PenWidth);       // pen width
           Write(stream, obj.PenColor);
           Write(stream, obj.LineType);
           stream.Write((double)obj.Thickness);        // elevation [material]
           stream.WriteUNICODEString(obj.Layer.Name);
           Write(stream, obj.XProperties);

           MiviTro.Geometry.Matrix exmemat;
           exmemat = obj.ECSMatrix;
           stream.Write((int)obj.PolyCurves.Count);
           foreach (vdCurves curves in obj.PolyCurves)
           {

               MiviTro.Geometry.gPoints pts;
               pts = new MiviTro.Geometry.gPoints();
               {
                   MiviTro.Geometry.gPoints mptss;
                   foreach (vdCurve curve in curves)
                   {
                       mptss = new MiviTro.Geometry.gPoints();
                       // Each curve is sampled with GetSamplePoints(64, 0), moved by the curve's
                       // ECS matrix and then by the hatch's ECS matrix, and appended. All curves
                       // of one boundary become one point list.
                       mptss.AddRange(curve.GetSamplePoints(64, 0));
                       curve.ECSMatrix.Transform(mptss);
                       exmemat.Transform(mptss);
                       pts.AddRange(mptss);
                   }
               }

               //boundary count
               stream.Write((Int16)pts.Count);
               // Each point is followed by a zero double, and every boundary ends with an Int32 1.
               // The point count is written as an Int16.
               foreach (gPoint mpt in pts)
               {
                   stream.Write(mpt);
                   stream.Write((double)0);
               }
               //outer closed
               stream.Write((Int32)1);

           }

           Write(stream, obj.HatchProperties);
       }

       /// <summary>
       /// The header is inline with a zero elevation, followed by the block name, placement, three
       /// scales, rows and columns as Int16, their spacings, and the attributes through
       /// Write(vdAttribs).
       /// </summary>
       public static void Write(vdfWriter stream, vdInsert obj)
       {
           stream.Write((Int16)obj.LineWeight);
           stream.Write((double)obj.LineTypeScale);
           stream.Write(obj.ExtrusionVector);
           stream.Write((Int16)(obj.visibility == vdFigure.VisibilityEnum.Visible ? 1 : 2));
           stream.WriteUNICODEString(obj.URL);
           stream.WriteUNICODEString(obj.ToolTip);
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);
           stream.Write((double)obj.PenWidth);       // pen width
           Write(stream, obj.PenColor);
           Write(stream, obj.LineType);
           stream.Write((double)0);        // elevation [material]
           stream.WriteUNICODEString(obj.Layer.Name);
           Write(stream, obj.XProperties);

           stream.WriteUNICODEString(obj.Block.Name);
           stream.Write(obj.InsertionPoint);
           stream.Write((double)obj.Rotation);
           stream.Write((double)obj.Xscale);
           stream.Write((double)obj.Yscale);
           stream.Write((double)obj.Zscale);
           stream.Write((Int16)obj.Rows);
           stream.Write((Int16)obj.Columns);
           stream.Write((double)obj.RowDist);
           stream.Write((double)obj.ColumnDist);
           Write(stream, obj.Attributes);
       }

       /// <summary>
       /// A light is its name in a 32-wide ANSI field, an enabled byte, four-component position,
       /// spot data and colour (colour written twice), then direction, radius, angle, falloff and
       /// two deltas. Radius and both deltas are always 0 and falloff is always 1.
       /// </summary>
       public static void Write(vdfWriter stream, vdLight obj)
       {
           stream.WriteAnsiString(obj.Name, 32);
           stream.Write((byte)(obj.Enable ==true? 1:0));
        
           DoubleArray position = new MiviTro.Geometry.DoubleArray(4);
           DoubleArray spotdata = new MiviTro.Geometry.DoubleArray(4);
           DoubleArray color = new MiviTro.Geometry.DoubleArray(4);
           Vector direct = new Vector();

           double angle = 0;
           double falloff=1.0;
           double radius = 0.0;
           double conedelta = 0.0;
           double beamdelta=0.0;

           // The first three spot values are IntensityValue divided by 255 and the fourth is 1, so
           // an intensity of 255 gives 1.0.
           spotdata[3] = 1.0f;
           spotdata[0] = spotdata[1] = spotdata[2] = obj.IntensityValue/255.0f;
           System.Drawing.Color mcolor=new Color();
           mcolor=obj.color  ;
           // Colour components are divided by 255 with a fourth component of 1, so R=255, G=128
           // gives 1.0 and about 0.502.
           color[0] = mcolor.R/255.0;
           color[1] = mcolor.G/255.0;
           color[2] = mcolor.B/255.0;
           color[3] = 1.0f;
           
           // Distant lights store their direction with w = 0. Point lights store their position
           // with w = 1 and an angle of 180. Every other type is handled as a spot: position with
           // w = 1, SpotAngle and Direction. Only that last case writes a non-zero direction
           // vector.
           if (obj.TypeOfLight == vdConstLight.vdDistantLight)
           {
               position[0] = ((gPoint)obj.Direction).x;
               position[1] = ((gPoint)obj.Direction).y;
               position[2] = ((gPoint)obj.Direction).z;
               position[3] = 0.0f;
           }
           else if (obj.TypeOfLight == vdConstLight.vdPointLight)
           {
               position[0] = (obj.Position).x;
               position[1] = (obj.Position).y;
               position[2] = (obj.Position).z;
               position[3] = 1.0f;
               angle = 180;
           }
           else
           {
               position[0] = (obj.Position).x;
               position[1] = (obj.Position).y;
               position[2] = (obj.Position).z;
               position[3] = 1.0f;
               angle = obj.SpotAngle;
               direct = new MiviTro.Geometry.Vector(obj.Direction);
           }
           stream.Write(position, 4);
           stream.Write(spotdata, 4);
           stream.Write(color, 4);
           stream.Write(color, 4);
           stream.Write(direct);
           stream.Write((double)radius);
           stream.Write((double)angle);
           stream.Write((double)falloff);
           stream.Write((double)conedelta);
           stream.Write((double)beamdelta);
       }

       /// <summary>
       /// A point has the inline header with a zero elevation, followed only by its insertion
       /// point.
       /// </summary>
       public static void Write(vdfWriter stream, vdPoint obj)
       {
           stream.Write((Int16)obj.LineWeight);
           stream.Write((double)obj.LineTypeScale);
           stream.Write(obj.ExtrusionVector);
           stream.Write((Int16)(obj.visibility == vdFigure.VisibilityEnum.Visible ? 1 : 2));
           stream.WriteUNICODEString(obj.URL);
           stream.WriteUNICODEString(obj.ToolTip);
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);
           stream.Write((double)obj.PenWidth);       // pen width
           Write(stream, obj.PenColor);
           Write(stream, obj.LineType);
           stream.Write((double)0);        // elevation [material]
           stream.WriteUNICODEString(obj.Layer.Name);
           Write(stream, obj.XProperties);
           stream.Write(obj.InsertionPoint);
       }

       public static void Write(vdfWriter stream,vdPolyface obj)
       {
           WriteFigure(stream, obj);
           stream.Write(obj.VertexList);
           MiviTro.Geometry.Int32Array tnew = new MiviTro.Geometry.Int32Array();
           
           int i;
           i = 0;
           
           // A copy of FaceList is adjusted at every fifth value (indices 4, 9, 14 and so on): -1
           // becomes 256 and anything else is increased by 1. [1,2,3,4,-1] becomes [1,2,3,4,256]
           // and [1,2,3,4,6] becomes [1,2,3,4,7]. FaceList itself is unchanged.
           tnew.AddRange(obj.FaceList);
           for (i = 4; i < tnew.Count; i += 5)
           {
               if (tnew[i] == -1) tnew[i] = 256;
               else tnew[i] = tnew[i] + 1;
           }

           stream.Write(tnew);
      }

       /// <summary>
       /// A viewport is the figure header, centre and size, render mode from the same table as
       /// layouts, and the view as the inverted matrix offset with angles in order third, first,
       /// second. Then come the clip object handle (or an empty handle), frozen layer names,
       /// section clips and background colour.
       /// </summary>
       public static void Write(vdfWriter stream,vdViewport obj)
       {
           WriteFigure(stream, obj);

           stream.Write((gPoint)obj.Center);
           stream.Write((double)obj.Width);
           stream.Write((double)obj.Height);
           
           int obcm;//-vdConstAcView
           switch (obj.RenderMode)
           {
               case vdRender.Mode.Wireframe2D:
                   obcm = 2;
                   break;
               case vdRender.Mode.Wireframe3D:
                   obcm = 8;
                   break;
               case vdRender.Mode.Hidden:
                   obcm = 16;
                   break;
               case vdRender.Mode.Flat:
                   obcm = 32;
                   break;
               case vdRender.Mode.Gouraud:
                   obcm = 40;
                   break;
               case vdRender.Mode.FlatWire:
                   obcm = 64;
                   break;
               default:
                   obcm = 2;
                   break;
           }
           stream.Write((Int32)obcm);
           stream.Write((Int32)(obj.ShowHidenEdges ? 1 : 0));
           
           stream.Write(obj.ViewCenter);
           stream.Write((double)obj.ViewSize);

           double angle1, angle2, angle3;
           angle1 = angle2 = angle3 = 0;

           MiviTro.Geometry.Matrix lmat = obj.World2ViewMatrix.GetInvertion();

           gPoint lx;
           lx = lmat.Offset;
           stream.Write(lx);
           
           MatrixProperties.getRotations(lmat, out angle1, out angle2, out angle3);
           stream.Write((double)angle3);
           stream.Write((double)angle1);
           stream.Write((double)angle2);

           Write(stream, obj.ClipObj != null ? obj.ClipObj.Handle : new vdHandle());
           stream.Write((Int32)obj.FrozenLayerList.Count);
           foreach (string frozen_item in obj.FrozenLayerList)
               stream.WriteUNICODEString(frozen_item);

           Write(stream, obj.Sections);
           {
               vdColor col = new vdColor();
               if (vdRender.IsColorEmpty(obj.BkColorEx))
               {
                   col.ByLayer = true;
               }
               else
               {
                   col.FromSystemColor(obj.BkColorEx);
               }

               Write(stream, col);
           }
      }

       /// <summary>
       /// The header is inline with a zero elevation, followed by type flags, definition points,
       /// text, style name and a fixed-size block of style values. Colours are stored as Int16 old
       /// colour indexes. The arrow block name uses a 512-wide field and the post string a 255-wide
       /// field plus one zero byte.
       /// </summary>
       public static void Write(vdfWriter stream, vdDimension obj)
       {
           stream.Write((Int16)obj.LineWeight);
           stream.Write((double)obj.LineTypeScale);
           stream.Write(obj.ExtrusionVector);
           stream.Write((Int16)(obj.visibility == vdFigure.VisibilityEnum.Visible ? 1 : 2));
           stream.WriteUNICODEString(obj.URL);
           stream.WriteUNICODEString(obj.ToolTip);
           stream.WriteUNICODEString(obj.Label);
           Write(stream, obj.Handle);

           stream.Write((double)obj.PenWidth);       // pen width

           Write(stream, obj.PenColor);
           Write(stream, obj.LineType);
           stream.Write((double)0);        // elevation [material]
           stream.WriteUNICODEString(obj.Layer.Name);

           Write(stream, obj.XProperties);

           int DimType;
           DimType = (int)obj.dimType;
           if (obj.UsingDefaultTextPosition == false)
               DimType |= 128;        // off means default position

           // With the 128 bit set, a dimension type of value 1 that does not use the default text
           // position is stored as 129.
           stream.Write((Int32)(DimType));
           stream.Write(obj.Rotation);

           //Dimension info
           stream.Write((gPoint)obj.DefPoint1);
           stream.Write((gPoint)obj.DefPoint2);
           stream.Write((gPoint)obj.DefPoint3);
           stream.Write((gPoint)obj.DefPoint4);
           stream.Write((gPoint)obj.TextPosition);
           stream.Write((gPoint)obj.LinePosition);
           stream.WriteUNICODEString(obj.dimText);//final string
           stream.WriteUNICODEString(obj.Style.Name);
           stream.Write(obj.DimOverwriteValue);
  
           // The zero runs of 4, 6, 4, 7 and 6 bytes keep later fields at fixed offsets. Removing
           // or resizing one shifts every field after it.
           stream.WriteZeroBytes(4);
           
           stream.Write(obj.ScaleFactor);
           stream.Write(obj.ArrowSize);
           stream.Write(obj.TextHeight);
           stream.Write(obj.TextDist);
           stream.Write((Int16)0);
           stream.Write((Int16)obj.TextVerJust);
           stream.Write((Int16)obj.TextHorRotation);
           stream.Write((Int16)(obj.TextColor.OldColorIndex)); 
           stream.Write((Int16)(obj.ExtLineColor.OldColorIndex));
           
           stream.WriteZeroBytes(sizeof(byte) * 6);
           
           stream.Write((double)obj.ExtLineDist1);
           stream.Write((double)obj.ExtLineDist2);
           stream.Write((Int16)(obj.ExtLineVisible ? 1 : 0));
           stream.Write((Int16)obj.DecimalPrecision);
           stream.WriteZeroBytes(sizeof(Int32));
           
           stream.Write((double)obj.LinearScaleFactor);
           stream.Write((Int16)(obj.LineIsInvisible == true ? 1 : 0));
           stream.Write((Int16)obj.DimLunit);
           stream.Write((Int16)obj.DimAunit);
           stream.Write((Int16)obj.DimAdec);
           stream.Write((byte)(obj.DimTol ? 1 : 0));
           
           stream.WriteZeroBytes(sizeof(byte) * 7);
           
           stream.Write((double)obj.DimTp);
           stream.WriteAnsiString(obj.ArrowBlock != null ? obj.ArrowBlock.Name : "", 512);

           stream.Write((int)obj.DimZin);
           stream.Write((int)obj.DimaZin);
           stream.Write((double)obj.DimTm);
           stream.Write((Int16)(obj.DimLineColor.OldColorIndex));
           
           stream.WriteZeroBytes(sizeof(byte) * 6);
           
           stream.WriteAnsiString(obj.PostString, 255);
           stream.WriteZeroBytes(1);
       }
    }
}
