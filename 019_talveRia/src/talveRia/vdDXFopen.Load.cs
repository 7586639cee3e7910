/*
 * Reads a text or binary DXF drawing into a vdDocument. The public LoadFromStream and LoadDXF
 * overloads set up the shared file reader, and the private LoadDXF walks the file section by
 * section, handing header, table, block, entity and object records to their readers. Every reader
 * steps through the shared CurrentRecord with ReadCurrentRecord and stops at the first group code
 * 0, which leaves the start of the next object for its caller. ReadDictionary must run before
 * AddGroup and AddImageDef, because it creates the groups and image definitions those methods
 * later find by handle. Recordbin holds a single code/value pair read from two text lines.
 */
using System;
using System.IO;
using System.Text;


using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.Constants;
using MiviTro.Generics;
using MiviTro.Serialize;
using Activator = MiviTro.Serialize.Activator;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Linear tolerance for comparisons. It starts at the library default and is public, so a
        /// caller can change it before loading.
        /// </summary>
        public double equality = Globals.DefaultLinearEquality;
        /// <summary>
        /// Type references collected while reading. They are resolved against blockslist when the
        /// Entities section begins.
        /// </summary>
        DXFResolveList Resolvetypes = new DXFResolveList();
        /// <summary>
        /// Blocks read from the Blocks section. This list is what Resolvetypes resolves against.
        /// </summary>
        BlocksTableList blockslist = new BlocksTableList();
        /// <summary>
        /// Image entities waiting for their definition. AddImageDef links each one whose dictionary
        /// handle matches the definition it has just read.
        /// </summary>
        ImageTableList Imagelist = new ImageTableList();
        vdArray<mMultilineJoints> MultiJoints = new vdArray<mMultilineJoints>();
        /// <summary>
        /// The one record buffer shared by every reader. Each method keeps a local alias named
        /// active and reads through it, so it relies on ReadCurrentRecord refilling this same
        /// instance rather than replacing it.
        /// </summary>
        DxfRecord CurrentRecord = new DxfRecord();
        /// <summary>
        /// Replaced at the start of each load by the document's list of TrueType fonts.
        /// </summary>
        MiviTro.Professional.vdCollections.StringArray ttffonts = new MiviTro.Professional.vdCollections.StringArray();
        string LeaderMtextHandle = "";
        bool firstTextstyle = true;
        /// <summary>
        /// Handle of the group dictionary, taken from the root dictionary's ACAD_GROUP entry. It
        /// lets ReadDictionary recognise that dictionary when its own code 5 handle appears later.
        /// </summary>
        string GroupDictionaryHandle = "";
        /// <summary>
        /// Handle of the image dictionary, taken from the ACAD_IMAGE_DICT entry. It is used the
        /// same way as GroupDictionaryHandle.
        /// </summary>
        string ImagesDictionaryHandle = "";
        /// <summary>
        /// Reads one multiline style object. Code 2 finds the style by name or creates it, and
        /// registers it under the handle read so far, so only a code 5 that comes before the name
        /// supplies that handle. Codes 3, 70, 51, 52 and 62 are ignored until a style exists.
        /// </summary>
        private void AddMultilineStyle()
        {
            vdMultilineStyle curmlstyle = null;
            string handle = "";
            string description = "";
            DxfRecord active = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (active.CodeStr)
                {
                    case 2://name of style
                        description = active.ValueStr;
                        curmlstyle = this.MainDoc.MultilineStyles. FindName(description);
                        if (curmlstyle == null)
                            curmlstyle = this.MainDoc.MultilineStyles.Add(description);
                        this.MainDoc.RegisterObjectHandle(curmlstyle, new vdHandle(handle));
                        break;
                    case 3://description
                        if (curmlstyle == null)
                            break;
                        curmlstyle.Description = active.ValueStr;
                        break;
                    case 5://handle
                        handle = active.ValueStr;
                        break;
                    case 70://mlflags
                        if (curmlstyle == null)
                            break;
                        // Each set bit ORs one flag into the style, and existing flags are never
                        // cleared. For example, flags = 17 (1 + 16) adds DisplayJoints and
                        // StartSquareCap.
                        int flags = int.Parse(active.ValueStr, System.Globalization.NumberStyles.Any);
                        if ((flags & 1) == 1)
                            curmlstyle.Flags = curmlstyle.Flags | VdMultilineFlags.DisplayJoints;
                        if ((flags & 2) == 2)
                            curmlstyle.Flags |= VdMultilineFlags.PolylineMiter;
                        if ((flags & 16) == 16)
                            curmlstyle.Flags |= VdMultilineFlags.StartSquareCap;
                        if ((flags & 32) == 32)
                            curmlstyle.Flags |= VdMultilineFlags.StartInnerArcs;
                        if ((flags & 64) == 64)
                            curmlstyle.Flags |= VdMultilineFlags.StartRoundCap;
                        if ((flags & 256) == 256)
                            curmlstyle.Flags |= VdMultilineFlags.EndSquareCap;
                        if ((flags & 512) == 512)
                            curmlstyle.Flags |= VdMultilineFlags.EndInnerArcs;
                        if ((flags & 1024) == 1024)
                            curmlstyle.Flags |= VdMultilineFlags.EndRoundCap;
                        break;
                    case 51:
                        if (curmlstyle == null)
                            break;
                        double start_angle = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        // The file stores the cap angle in degrees and the style keeps radians, so
                        // 90 becomes π/2.
                        curmlstyle.StartAngle = Globals.DegreesToRadians(start_angle);
                        break;
                    case 52:
                        if (curmlstyle == null)
                            break;
                        double end_angle = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        curmlstyle.EndAngle = Globals.DegreesToRadians(end_angle);
                        break;
                    case 62://fill color
                        if (curmlstyle == null)
                            break;
                        int fillColor = int.Parse(active.ValueStr, System.Globalization.NumberStyles.Any);
                        fillColor = fixcolor(short.Parse(active.ValueStr));
                        // Only a result from 0 through 256 is stored. Any other value leaves the
                        // fill colour as it was.
                        if (fillColor > -1 && fillColor < 257)
                            curmlstyle.FillColor.OldColorIndex = (short)fillColor;
                        break;
                    case 71://Count elements 
                        // Rebuilds the element list from scratch. Each of the count elements
                        // starts as ByLayer colour, ByLayer linetype and weight LW_0. The loop
                        // then reads one record and takes codes 49, 62 and 6 only in that order,
                        // reading ahead after 49 and after 62. For count = 2 with 49,62,6 twice,
                        // both elements get an offset, a colour and a linetype.
                        int count = int.Parse(active.ValueStr, System.Globalization.NumberStyles.Any);
                        if (curmlstyle != null)
                        {
                            curmlstyle.Elements.RemoveAll();
                            for (int i = 0; i < count; i++)
                            {
                                vdMultilineStyleElement nel = new vdMultilineStyleElement();
                                nel.ElementColor.ByLayer = true;
                                nel.ElementLineType = this.MainDoc.LineTypes.ByLayer;
                                nel.ElementLineWeight = VdConstLineWeight.LW_0;
                                ReadCurrentRecord();
                                if (active.CodeStr == 49)
                                {
                                    nel.Offset  = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                                    ReadCurrentRecord();
                                }
                                if (active.CodeStr == 62)
                                {
                                    short color = fixcolor(short.Parse(active.ValueStr));
                                    nel.ElementColor.OldColorIndex = color;
                                    ReadCurrentRecord();
                                }
                                if (active.CodeStr == 6)
                                {
                                    nel.ElementLineType = this.MainDoc.LineTypes.FindName(active.ValueStr); 
                                }
                                curmlstyle.Elements.Add(nel);
                            }
                        }
                        break;
                }
            } while (active.CodeStr != 0);
            // Once the object ends, a style that received a name is passed to the collection's
            // object overload of Add.
            if (description != "" && curmlstyle !=null)
                this.MainDoc.MultilineStyles.Add((object)curmlstyle);
        }
        /// <summary>
        /// Reads a group object whose vdGroup was created earlier by ReadDictionary. Code 5 is
        /// matched against the handle strings of the existing groups. If no group matches, the
        /// method returns at once and leaves the rest of the object's records unread.
        /// </summary>
        private void AddGroup()
        {
            vdGroup currentgroup = null;
            DxfRecord active = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (active.CodeStr)
                {
                    case 5://handle
                        string handle = active.ValueStr;
                        foreach (vdGroup gr in MainDoc.Groups)
                        {
                            if (gr.Handle.ToStringValue() == handle)
                            {
                                currentgroup = gr;
                                break;
                            }
                        }
                        if (currentgroup == null)
                            return;
                        break;
                   case 70://unnamed group
                        break;
                    case 71://anonymous
                        if (currentgroup == null)
                            break;
                        // The group becomes selectable only when the trimmed value is exactly "1".
                        // Any other value makes it unselectable.
                        currentgroup.Selectable = active.ValueStr.Trim() == "1";
                        break;
                    case 300://description
                        if (currentgroup == null)
                            break;
                        currentgroup.Description = ConvertString(active.ValueStr);
                        break;
                    case 340://ItemInGroup
                        if (currentgroup != null)
                        {
                            // Each member handle is looked up as a figure. A handle that does not
                            // resolve to a vdFigure is skipped.
                            vdFigure item =MainDoc.FindFromHandle(new vdHandle(active.ValueStr),typeof(vdFigure)) as vdFigure;
                            if (item != null)
                                currentgroup.AddItem(item);
                        }
                        break;
                }
            } while (active.CodeStr != 0);
        }
        /// <summary>
        /// Plays two roles. In the root dictionary it records the handles paired with the
        /// ACAD_GROUP and ACAD_IMAGE_DICT names. When a later dictionary's code 5 equals one of
        /// those handles, every name/handle pair in it creates a group or image definition
        /// registered under the code 350 handle. This only works if the root dictionary has been
        /// read first.
        /// </summary>
        private void ReadDictionary()
        {
            DxfRecord active = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (active.CodeStr)
                {
                    case 3:
                        if (active.ValueStr == "ACAD_GROUP")
                        {
                            // The entry's handle must be the very next record with code 350.
                            // Otherwise the name is ignored and that record is consumed.
                            ReadCurrentRecord();
                            if (active.CodeStr == 350)
                                GroupDictionaryHandle = active.ValueStr;
                        }
                        else if (active.ValueStr == "ACAD_IMAGE_DICT")
                        {
                            ReadCurrentRecord();
                            if (active.CodeStr == 350)
                                ImagesDictionaryHandle = active.ValueStr;
                        }
                        break;
                    case 5://handle
                        if (active.ValueStr == GroupDictionaryHandle)
                        {
                            // The inner loop stops at code 0, and the outer loop then sees the
                            // same code 0 and ends as well.
                            do
                            {
                                ReadCurrentRecord();
                                switch (active.CodeStr)
                                {
                                    case 3:
                                        vdGroup group = MainDoc.Groups.Add(ConvertString(active.ValueStr));
                                        ReadCurrentRecord();
                                        if (active.CodeStr == 350)
                                            MainDoc.RegisterObjectHandle(group, new vdHandle(active.ValueStr));
                                        break;
                                }
                            } while (active.CodeStr != 0);
                        }
                        else if (active.ValueStr == ImagesDictionaryHandle)
                        {
                            do
                            {
                                ReadCurrentRecord();
                                switch (active.CodeStr)
                                {
                                    case 3:
                                        // The image definition is named by the dictionary entry.
                                        // AddImageDef later finds it by the handle registered here
                                        // and sets its file name.
                                        vdImageDef image = MainDoc.Images.Add(ConvertString(active.ValueStr));
                                        ReadCurrentRecord();
                                        if (active.CodeStr == 350)
                                            MainDoc.RegisterObjectHandle(image, new vdHandle(active.ValueStr));
                                        break;
                                }
                            } while (active.CodeStr != 0);
                        }
                        break;
                }
            } while (active.CodeStr != 0);
        }
        /// <summary>
        /// Reorders one layout's entities from a sort table. Code 330 picks the layout and fills
        /// strArray with each entity's handle in its current order, so entities with no entry keep
        /// their own handle as key. Each code 5 then replaces the key of the entity named by the
        /// most recent code 331.
        /// </summary>
        private void AddSortTable()
        {
            MiviTro.Professional.vdCollections.StringArray strArray = null;
            string ownerHandleStr = "";
            string str = "";
            vdLayout layout = null;
            DxfRecord active = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (active.CodeStr)
                {
                    case 330:
                        // Every later step depends on this layout. If the handle is not a layout,
                        // no keys are collected and nothing is sorted.
                        layout = this.MainDoc.FindFromHandle(new vdHandle(active.ValueStr), typeof(vdLayout)) as vdLayout;
                        if (layout != null)
                        {
                            strArray = new MiviTro.Professional.vdCollections.StringArray();
                            foreach (vdFigure ent in layout.Entities)
                            {
                                strArray.AddItem(ent.Handle.ToStringValue());
                            }
                            layout.Entities.MakeIndexDictionary();
                        }
                        break;
                    case 331:
                        ownerHandleStr = active.ValueStr;
                        break;
                    case 5:
                        // Sort handles are applied only when bit 16 of mSortEnts is set. Otherwise
                        // the entities keep their handle order.
                        if (layout != null && (this.mSortEnts & 16) == 16)
                        {
                            // Right-aligns the handle in 16 characters, so shorter hex handles
                            // sort first under a character comparison. For example, "A" (10) pads
                            // with more spaces than "1F" (31) and so comes before it.
                            str = string.Format("{0,16}", active.ValueStr);
                            vdFigure fig = this.MainDoc.FindFromHandle(new vdHandle(ownerHandleStr), typeof(vdFigure)) as vdFigure;
                            // Uses the index dictionary built at code 330. A result of -1 (entity
                            // not in this layout) leaves its key unchanged.
                            int index = layout.Entities.GetObjectRealPosition(fig);
                            if (index != -1)
                                strArray[index] = str;
                        }
                        break;
                }
            } while (active.CodeStr != 0);
            if (layout != null)
            {
                // The index dictionary is cleared before sorting, and the entities are then
                // ordered by the collected keys.
                layout.Entities.ClearIndexDictionary();
                layout.Entities.SortByKeys(strArray);
            }
        }
        /// <summary>
        /// Reads an image definition object. If codes 1 or 5 repeat, the last value wins. An image
        /// already created under the same handle by ReadDictionary gets the file name; otherwise a
        /// new image definition is added under the file name.
        /// </summary>
        private void AddImageDef()
        {
            string fhandle = "";
            string filename = "";
            DxfRecord active = CurrentRecord;
            vdImageDef image;
            do
            {
                ReadCurrentRecord();
                switch (active.CodeStr)
                {
                    case 1://filename
                        filename = active.ValueStr;
                        break;
                    case 5://handle
                        fhandle = active.ValueStr;
                        break;
                }
            } while (active.CodeStr != 0);
            image = null;
            foreach (vdImageDef img in MainDoc.Images)
            {
                if (img.Handle.ToStringValue() == fhandle)
                {
                    image = img;
                    image.FileName = filename;
                    break;
                }
            }
            if (image == null)
                image = MainDoc.Images.Add(filename);
            // Links every pending image entity whose dictionary handle equals this object's
            // handle, compared without regard to case. More than one entity can share a
            // definition.
            foreach (ImageTable imtable in Imagelist)
            {
                if (string.Compare(imtable.m_DictionaryHandle, fhandle, true) == 0)
                    imtable.m_img.ImageDefinition = image;
            }
        }
        /// <summary>
        /// Reads a layout object into locals, starting from defaults such as papersize 5, landScape
        /// 1 and scales 1.0. Extended data goes into the temporary newlay and is copied to the
        /// target layout at the end. A name not starting with MODEL (any case) updates the paper
        /// layout whose name equals the code 330 text. Otherwise the values go to the model.
        /// </summary>
        private void AddLayout()
        {
            vdLayout newlay = new vdLayout();
            string layoutname = "";
            string layoutHandle = "";
            string ownerhandle = "";
            string printer = "";
            gPoint minlimits = new gPoint();
            gPoint maxlimits = new gPoint();
            double width = 0.0;
            double height = 0.0;
            double scaleOnx = 1.0;
            double scaleOny = 1.0;
            double left = 0.0;
            double bottom = 0.0;
            double apperaturesizex = 0.0;
            double apperaturesizey = 0.0;
            int papersize = 5;
            int rotation = 0;
            int landScape = 1;
            double topmargin = 0.0;
            double rigthmargin = 0.0;
            double bottommargin = 0.0;
            double leftmargin = 0.0;
            double paperUnit = 0.0;
            double drawingUnit = 0.0;
            string stylesheet = "";
            DxfRecord active = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (active.CodeStr)
                {
                    case 1:
                        layoutname = ConvertString(active.ValueStr);
                        break;
                    case 2://printer name
                        printer = active.ValueStr;
                        break;
                    case 5://handle
                        layoutHandle = active.ValueStr;
                        break;
                    case 6:
                        break;
                    case 7://style sheet
                        stylesheet = active.ValueStr;
                        break;
                    case 8:
                        break;
                    case 9:
                        break;
                    case 10://LowerLeftCorner's x -value
                        minlimits.x = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20://LowerLeftCorner's y -value
                        minlimits.y = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 11://UpperRightCorner's X value
                        maxlimits.x = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21://UpperRightCorner's Y value 
                        maxlimits.y = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 40://left margin , the distances, in millimeters, of the Paper Spce's image area to the unprintable area of the sheet
                        left = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 41://bottom margin
                        bottom = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 42://Right margin
                        rigthmargin = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 43://Top margin
                        topmargin = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 140://PlotPaperSize in X direction in millimeters
                        apperaturesizex = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 141://PlotPaperSize in Y direction in millimeters
                        apperaturesizey = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 142://scale factor in the paper unit
                        scaleOnx = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 143://scale factor in the drawing unit scaleOny
                        scaleOny = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 70:
                        landScape = int.Parse(active.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 74://PaperSize
                        papersize = int.Parse(active.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 73:
                        rotation = int.Parse(active.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 75:
                        int HasWeeds = int.Parse(active.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 44:
                        width = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 45:
                        height = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 46:
                        leftmargin = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 47:
                        drawingUnit = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 48:
                        paperUnit = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 49:
                        bottommargin = ReadDouble(active.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 330://ownerHandle
                        ownerhandle = active.ValueStr;
                        break;
                    // HasXprops is called again for as long as the current record is still code
                    // 1001, so several application blocks of extended data are read in a row.
                    case 1001:
                        do {
                                double[] param = new double[3];
                                HasXprops(newlay, param, active , new gPoint() );
                        } while (active.CodeStr == 1001);
                        break;
                }
            } while (active.CodeStr != 0);
            vdXProperty xprop1;
            // The printer width and height are written both as size and as available size. Each
            // property is reused if it already exists on newlay, and added otherwise.
            xprop1 = newlay.XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET");
            if (xprop1 == null)
                xprop1 = newlay.XProperties.Add("VD_EX_PRINTER_DWG_STYLE_SHEET");
            xprop1.PropValue = stylesheet;

            xprop1 = newlay.XProperties.FindName("VD_EX_PRINTER_SIZEX");
            if (xprop1 == null)
                xprop1 = newlay.XProperties.Add("VD_EX_PRINTER_SIZEX");
            xprop1.PropValue = width;

            xprop1 = newlay.XProperties.FindName("VD_EX_PRINTER_AVSIZEX");
            if (xprop1 == null)
                xprop1 = newlay.XProperties.Add("VD_EX_PRINTER_AVSIZEX");
            xprop1.PropValue = width;

            xprop1 = newlay.XProperties.FindName("VD_EX_PRINTER_SIZEY");
            if (xprop1 == null)
                xprop1 = newlay.XProperties.Add("VD_EX_PRINTER_SIZEY");
            xprop1.PropValue = height;

            xprop1 = newlay.XProperties.FindName("VD_EX_PRINTER_AVSIZEY");
            if (xprop1 == null)
                xprop1 = newlay.XProperties.Add("VD_EX_PRINTER_AVSIZEY");
            xprop1.PropValue = height;

            if (!layoutname.ToUpper().StartsWith("MODEL"))
            {
                // The lookup key is the owner handle read from code 330, and it is matched against
                // layout names.
                vdLayout lay = this.MainDoc.LayOuts.FindName(ownerhandle);
                if (lay != null)
                {
                    lay.Limits.AddPoint(minlimits);
                    lay.Limits.AddPoint(maxlimits);
                    if (layoutname != "")
                        lay.Name = layoutname;
                    MainDoc.RegisterObjectHandle(lay, new vdHandle(layoutHandle));
                    // The layout whose handle equals tilemode becomes the active layout.
                    if (tilemode == layoutHandle)
                        MainDoc.ActiveLayOut = lay;
                    MainDoc.LayOuts.ChangeOrder(lay, false);
                    CopyXproperties(newlay, lay);
                    // The factor equals 100/25.4, so millimetres become hundredths of an inch,
                    // truncated by the int cast. Left is codes 40+46, top 43+47, right 42 and
                    // bottom 41. For example, a left margin of 10 mm with 0 in code 46 gives 39.
                    lay.Printer.margins = new MARGINS((int)((left + leftmargin) * 3.937007874015748), (int)((topmargin + drawingUnit) * 3.937007874015748), (int)(rigthmargin * 3.937007874015748), (int)(bottom * 3.937007874015748));
                    // Code 70 equal to 1 selects the paper-space linetype scale. Any other value
                    // selects Automatic.
                    if (landScape == 1)
                        lay.ViewportLTScale = MiviTro.Render.vdRender.ViewportLTScaleFlag.AsPaperSpace;
                    else
                        lay.ViewportLTScale = MiviTro.Render.vdRender.ViewportLTScaleFlag.Automatic;
                    AddPrinterValues(lay, rotation, papersize, height, width, minlimits, maxlimits, printer, paperUnit, bottommargin, apperaturesizex, apperaturesizey, scaleOnx, scaleOny);
                }
            }
            else
            {
                // Once a viewport has been found, the model keeps its properties and limits. Only
                // the margins, printer values and extended properties below are still applied.
                if (!foundvport)
                {

                    MainDoc.Model.MatchPropertiesWithoutEntities(newlay, this.MainDoc);
                    MainDoc.Model.Limits.AddPoint(minlimits);
                    MainDoc.Model.Limits.AddPoint(maxlimits);
                }
                MainDoc.Model.Printer.margins = new MARGINS((int)((left + leftmargin) * 3.937007874015748), (int)((topmargin + drawingUnit) * 3.937007874015748), (int)(rigthmargin * 3.937007874015748), (int)(bottom * 3.937007874015748));
                AddPrinterValues(MainDoc.Model, rotation, papersize, height, width, minlimits, maxlimits, printer, paperUnit, bottommargin, apperaturesizex, apperaturesizey, scaleOnx, scaleOny);
                CopyXproperties(newlay, MainDoc.Model);
            }
        }
        /// <summary>
        /// Skips an XRECORD without storing anything. This stops its records from being read as
        /// part of the next object.
        /// </summary>
        private void AddXrecord()
        {
            DxfRecord active = CurrentRecord;
            do
            {
                ReadCurrentRecord();
            } while (active.CodeStr != 0);
        }
        /// <summary>
        /// Turns commas into periods before parsing, so "1,5" reads as 1.5. Text that does not
        /// parse returns 0.0 instead of throwing.
        /// </summary>
        private double TryReadDouble(string dbl, System.Globalization.NumberFormatInfo ni)
        {
            dbl = dbl.Replace(',', '.');
            double val = 0.0;
            bool cvtd = double.TryParse(dbl, out val);
            if (!cvtd)
                return 0.0;
            return val;
        }
        /// <summary>
        /// Turns commas into periods and parses with ni, so "12,5" becomes 12.5 under a format
        /// whose decimal separator is a period. Text that does not parse throws. The exception ends
        /// the whole load in LoadDXF's catch, with the line position added to the message.
        /// </summary>
        private double ReadDouble(string dbl, System.Globalization.NumberFormatInfo ni)
        {
            dbl = dbl.Replace(',', '.');
            return System.Double.Parse(dbl, ni);
        }
       /// <summary>
       /// Loads from any stream through a fresh loader instance. An exception that escapes the load
       /// is reported through the document's generic error with the meter stopped, and false is
       /// returned.
       /// </summary>
       public static bool LoadFromStream(vdDocument document , Stream stream)
        {
            try
            {
                vdDXFopen vdx = new  vdDXFopen();
                vdx.file = new StreamReader(stream);
                return vdx.LoadDXF(document);
               }
            catch (System.Exception ex)
            {
                document.RaiseGenericError("vdDocument.Open", ex.Message);
                document.MeterProgress.stop();
            }
            return false;
        }
        /// <summary>
        /// Reads a DXF held in memory. The byte array is wrapped in a reader and the result of the
        /// core loader is returned.
        /// </summary>
        public bool LoadDXF(vdDocument input_MainDoc , byte[] bytes)
        {
            bool res = false;
            MemoryStream ms = new MemoryStream(bytes);
            file = new StreamReader(ms);
            if (file.EndOfStream)
                res = false ;
            res = LoadDXF(input_MainDoc);
            if (file != null)
                file.Close();
            file = null;
            return res;
        }

        /// <summary>
        /// Picks a text encoding from a byte order mark in the first five bytes, defaulting to code
        /// page 1252. A file shorter than five bytes leaves zeros in the rest of the buffer, so it
        /// gets the default. The last two checks run after the chain and override it: FE FF becomes
        /// UTF-16 big endian (1201) and FF FE becomes UTF-16 little endian (1200).
        /// </summary>
        Encoding GetFileEncoding(string srcFile)
        {
            Encoding enc = Encoding.GetEncoding(1252);// the default encoding
            Byte[] buffer = new Byte[5];
            FileStream file = new FileStream(srcFile, FileMode.Open);
            file.Read(buffer, 0, 5);
            file.Close();
            if (buffer[0] == 0xef && buffer[1] == 0xbb && buffer[2] == 0xbf)
                enc = Encoding.UTF8;
            else if (buffer[0] == 0xfe && buffer[1] == 0xff)
                enc = Encoding.Unicode;
            else if (buffer[0] == 0 && buffer[1] == 0 && buffer[2] == 0xfe && buffer[3] == 0xff)
                enc = Encoding.UTF32;
            else if (buffer[0] == 0x2b && buffer[1] == 0x2f && buffer[2] == 0x76)
                enc = Encoding.UTF7;
            if (buffer[0] == 0xfe && buffer[1] == 0xff) // Unicode Big Endian
                enc = Encoding.GetEncoding(1201);
            if (buffer[0] == 0xff && buffer[1] == 0xfe)// Unicode
                enc = Encoding.GetEncoding(1200);
            return enc;
        }
        /// <summary>
        /// Reads the whole file as text and returns it re-encoded as code page 1252 bytes. The
        /// reader reports the encoding it settled on after reading, including one found from a byte
        /// order mark. Characters missing from 1252 are replaced during conversion. The returned
        /// stream is positioned at its start.
        /// </summary>
        public static System.IO.MemoryStream readFileAsUtf8(string fileName)
        {
            Encoding enc = System.Text.Encoding.UTF8;

            string result = string.Empty;
            using (StreamReader r = new StreamReader(fileName, System.Text.Encoding.Default))
            {
                result = r.ReadToEnd();
                enc = r.CurrentEncoding;
                r.Close();
            }

            byte[] unicodeBytes = enc.GetBytes(result);
            byte[] windows1252Bytes = Encoding.Convert(enc, Encoding.GetEncoding(1252), unicodeBytes);
            System.IO.MemoryStream stm = new MemoryStream(windows1252Bytes);
            return stm;
        }

        public bool LoadDXF(vdDocument input_MainDoc, string cFilename)
        {
            bool res = false;
            try
            {
                
                // Opens with FileShare.ReadWrite so that a file another process has open for
                // writing can still be read.
                file = new StreamReader(System.IO.File.Open(cFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ));
                file.BaseStream.Flush();
                string fLine = DxfRecord.ReadLine(file);
                // A binary DXF is recognised by its first line and converted by Records into a
                // reader of text records. Any other file is reopened with code page 1252, which
                // also restarts reading at the first line consumed by this check.
                if (fLine.Trim().Equals("AutoCAD Binary DXF"))
                {
                    Records myrecs = new Records();
                    file = myrecs.LoadRecords(cFilename);
                }
                else
                {
                    file.Close();
                    file = new StreamReader(System.IO.File.Open(cFilename , FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.GetEncoding(1252));
                }
                // An empty file returns false without touching the document.
                if (file.EndOfStream)
                    res = false;
                else
                    res = LoadDXF(input_MainDoc);
                
            }
            catch (System.Exception ex)
            {
                input_MainDoc.RaiseGenericError("vdDocument.Open", ex.Message);
                input_MainDoc.MeterProgress.stop();
                res = false;
            }
            // The reader is closed and cleared on every path, including after an error.
            if (file != null)
                file.Close();
            file = null;
            return res;
        }
        /// <summary>
        /// Core loader that the public overloads call once file is set. Before reading it clears
        /// the document, freezes actions, disables undo, starts the progress meter over the stream
        /// length and sets tilemode to "1". Every step after the try runs whether or not reading
        /// failed. The freeze and undo states are popped in the reverse of the order they were
        /// pushed, and the reader is closed and cleared.
        /// </summary>
        bool LoadDXF(vdDocument input_MainDoc)
        {
            bool res = false;
            MainDoc = input_MainDoc;
            MainDoc.FileProperties.Reset();
            MainDoc.MeterProgress.start("Importing Drawing", file.BaseStream.Length);
            double pos = 0;
            MainDoc.FreezeActionsStack.Push(true);
            MainDoc.UndoHistory.PushEnable(false);
            MainDoc.ClearAll();
            tilemode = "1";
            double filelenght= file.BaseStream.Length ;
            ttffonts = MainDoc.GetTTFFonts();
            ttfFonts = MiviTro.Professional.vdObjects.vdDocument.GetTTFFileNames();
            MainDoc.BlockColorOper = vdDocument.BlockColorOperEnum.vdByBlockLayer;
            try
            {
                // Restarting the line counter makes the position in an error message count from
                // the start of this file.
                DxfRecord.linepos = 0;
               
                for (Section sec = DxfRecord.FindNextSection(file); sec != Section.EndOfFile; sec = DxfRecord.FindNextSection(file))
                {
                    // Progress is the stream position over its length. For example, 5000 of 20000
                    // bytes shows 0.25.
                    pos = ((double )file.BaseStream.Position / filelenght);
                    MainDoc.MeterProgress.SetProgressBarPercent(pos);
                    switch (sec)
                    {
                        case Section.Header:
                            ReadHeader();
                            break;
                        case Section.Tables:
                            FindNextTableType();
                            break;
                        case Section.Blocks:
                            bool readingblocks = true;
                            DxfRecord df = CurrentRecord;
                            // Reads until the section's ENDSEC. Each BLOCK record hands control to
                            // Addblock, and every other record is passed over here.
                            while (readingblocks)
                            {
                                ReadCurrentRecord();
                                if (df.CodeStr == 0)
                                {
                                    if (df.ValueStr  == "BLOCK")
                                        Addblock();
                                    else if (df.ValueStr == "ENDSEC")
                                        readingblocks = false;
                                }
                                
                            }
                            FinishedBlocks = true;
                            break;
                        case Section.Entities:
                            // Pending type references are resolved against the finished block list
                            // before any model entity is read.
                            Resolvetypes.Resolve(MainDoc, blockslist);
                            ReadCurrentRecord();
                            // Makes sure the layer named "0" exists when the tables defined no
                            // layers, before entities are read.
                            if (MainDoc.Layers.Count == 0)
                            {
                                MiviTro.Professional.vdPrimaries.vdLayer lay = MainDoc.Layers.Add("0");
                                lay.InitializeProperties();
                            }
                            ReadEntities(MainDoc.Model.Entities);
                            break;
                        case Section.Objects:
                            ReadCurrentRecord();
                            ReadObjects();
                            // When version is 14 or less, the first layout is renamed PaperSpace.
                            if (version <= 14)
                                if (MainDoc.LayOuts.Count > 0)
                                    MainDoc.LayOuts[0].Name = "PaperSpace";
                            break;
                        case Section.Unknown:
                        default:
                            // A section this loader does not handle is skipped record by record up
                            // to its ENDSEC.
                            ReadCurrentRecord();
                            while (CurrentRecord.ValueStr != "ENDSEC")
                            {
                                ReadCurrentRecord();
                            }
                            break;
                    }
                }
                res = true;
            }
            catch (System.Exception ex)
            {
                // The error text includes the DXF line reached, and res stays false. The cleanup
                // below still runs.
                MainDoc.RaiseGenericError("vdDocument.Open", "Dxf line position = " + DxfRecord.linepos.ToString() + " : " + ex.Message);
                res = false;
            }
            // Removes the vdLayerTransparency extended property from every layer that has one.
            ClearTransparencyXpropertyFromLayers();
            MainDoc.ClearEraseItems();
            MainDoc.EnsureDefaults();
            MainDoc.FreezeActionsStack.Pop();
            MainDoc.UndoHistory.PopEnable();
            MainDoc.MeterProgress.stop();
            file.Close();
            file = null;
            return res;
        }
        void ClearTransparencyXpropertyFromLayers()
        {
            MiviTro.Professional.vdObjects.vdXProperty xProp;
            foreach (vdLayer lay in MainDoc.Layers)
            {
                xProp = lay.XProperties.FindName("vdLayerTransparency");
                if (xProp != null)
                    lay.XProperties.RemoveItem(xProp);
            }
        }
    }
    /// <summary>
    /// A single DXF group: an integer code and its text value.
    /// </summary>
    class Recordbin
    {
        public Recordbin()
        { }
        public Recordbin(short code, string value)
        {
            mCodeStr = code;
            mValueStr = value;
        }
        int mCodeStr = 0;
        string mValueStr = "";
        public int CodeStr
        {
            get { return mCodeStr; }
            set { mCodeStr = value; }

        }
        public string ValueStr
        {
            get { return mValueStr; }
            set { mValueStr = value; }
        }
        /// <summary>
        /// Reads one group as two lines, the code first and then the value. Code text that is not
        /// an integer, or a missing line at the end of the stream, makes int.Parse throw.
        /// </summary>
        internal static Recordbin ReadDXFRecord(StreamReader file)
        {
            Recordbin rec = new Recordbin();
            rec.CodeStr = int.Parse(file.ReadLine());
            rec.ValueStr = file.ReadLine();
            return rec;
        }
    }

}
