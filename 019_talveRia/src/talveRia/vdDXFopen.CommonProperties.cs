/*
 * Reads a DXF file's per-entity data into MiviTro figures. IsCommonProperty applies the group
 * codes that any figure can carry: handle, layer, colour, line type, visibility, transparency and
 * line weight. InitFigureValues sets ByLayer defaults for those properties, and HasXprops consumes
 * one block of extended data chosen by its application name. HasXprops walks records through
 * ReadCurrentRecord and the shared CurrentRecord, writing onto the entity, into the caller's
 * exportvalue array and tp point, or into MainDoc. Layer transparency stored by HasXprops as
 * "vdLayerTransparency" is read back by IsCommonProperty when a figure names that layer, in both
 * places only when version exceeds 21.
 */
using System;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using System.Globalization;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Utilities;
using MiviTro.Professional.DataEntities;
using MiviTro.Professional.Constants;
using MiviTro.Render;
using MiviTro.Professional;
using MiviTro.Actions;
using MiviTro;
using MiviTro.Professional.PrintUtilities;
using MiviTro.Serialize;
using Activator = MiviTro.Serialize.Activator;


namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Consumes the extended data that follows rec, choosing a branch by rec.ValueStr, the
        /// application name. Every return yields true, so results reach the caller only through
        /// entity, exportvalue, tp and MainDoc. Indices 0 to 3 of exportvalue are written, so it
        /// needs at least four slots. Skip branches read until a record with group code 0 (next
        /// entity) or 1001 (next application) and stop on it, leaving that record current for the
        /// caller.
        /// </summary>
        private bool HasXprops(vdPrimary entity, double[] exportvalue,
            DxfRecord rec, gPoint tp)
        {
            // isclosed stays true on every path, so the closing return yields true as well.
            bool isclosed = true;
            String value = "";
            vdFigure fig=entity as vdFigure;
            // The application name is kept before rec is switched to CurrentRecord.
            value = rec.ValueStr;
            // From here the loops test rec after each ReadCurrentRecord call, so they rely on rec
            // showing the record just read.
            rec = CurrentRecord;
            // Layer-standard data carries nothing the reader keeps, so the whole block is skipped
            // up to the next entity or application block.
            if (value == "AcAecLayerStandard")
            {
                do
                {
                    ReadCurrentRecord();
                } while (rec.CodeStr != 0 && rec.CodeStr != 1001);
                return true;
            }
            else if (value == "AcCmTransparency")
            {
                // Moves to the record that holds the packed transparency integer.
                ReadCurrentRecord();
                int transparency = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                // Only the low byte is kept as alpha: for 0x0200007F it is 0x7F, which is 127.
                byte alpha = (byte)(transparency & 0x000000FF); ;
                // An alpha of 255 adds no property, so the entity keeps its default transparency.
                if (alpha != 255 && version > 21)
                {
                    // IsCommonProperty reads this property from a figure's layer and unboxes it
                    // with (byte). That unboxing needs the boxed value to be exactly a byte, as it
                    // is here.
                    vdXProperty prop = entity.XProperties.Add("vdLayerTransparency");
                    prop.PropValue = alpha;
                }
                return true;
            }
            else if (value == "VD_INVISIBLE_NOT_FOR_READ" ||
                value == "VD_EXTRASTYLE" ||
                value == "VD_HANDLE")
            {
                // These blocks are skipped whole, and -1001 in exportvalue[0] flags to the caller
                // that one was met.
                do
                {
                    ReadCurrentRecord();
                } while (rec.CodeStr != 0 && rec.CodeStr != 1001);
                exportvalue[0] = -1001;
                return true;
            }
            else if (value == "VD_TEMPHATCH")
            {
                // Skipped whole, with no flag set in exportvalue.
                do
                {
                    ReadCurrentRecord();
                } while (rec.CodeStr != 0 && rec.CodeStr != 1001);
                return true;
            }
            else if (value == "VDEXTRASOLID2D")
            {
                // Reads the transparency record. This branch has no return, so afterwards control
                // reaches the checks below and, matching none of their names, ends in the final
                // else branch that reads the rest of the block.
                ReadCurrentRecord();
                MiviTro.Professional.vdObjects.IvdHatchFigure hatchfigure =
                    entity as MiviTro.Professional.vdObjects.IvdHatchFigure;
                if (hatchfigure != null)
                {
                    // byte.Parse throws for text that is not a number from 0 to 255.
                    byte tr = byte.Parse(rec.ValueStr);
                    // Hatch properties are created on demand so the value has somewhere to go. For
                    // an entity that is not a hatch figure, the record is read but ignored.
                    if (hatchfigure.HatchProperties != null)
                    {
                        hatchfigure.HatchProperties.Solid2dTransparency = tr;
                    }
                    else
                    {
                        hatchfigure.HatchProperties = new vdHatchProperties();
                        hatchfigure.HatchProperties.Solid2dTransparency = tr;
                    }
                }
            }
            // Either cast may give null; each switch below runs only for its non-null result.
            vdDimension dimension = entity as vdDimension;
            vdLeader leader = entity as vdLeader;
            // ACAD data may hold a DSTYLE override list, an MVIEW layout or viewport block, an
            // embedded OLE block or a bare 1010 point. The first record after the name decides
            // which, and every path through this branch returns true.
            if (value == "ACAD")
            {
                ReadCurrentRecord();
                // DSTYLE overrides come as pairs: a 1070 record naming the dimension variable
                // code, then one record holding its value.
                if (rec.CodeStr == 1000 && rec.ValueStr == "DSTYLE")
                {
                    // cd keeps the variable code of the current pair. isblock2 records whether
                    // variable 173 was 1, which decides which arrow handle pair (341/342 or
                    // 343/344) is honoured for dimensions.
                    int cd = 0;
                    ReadCurrentRecord();
                    bool isblock2 = false;
                    do
                    {
                        // Records that are not 1070, such as an opening brace, are passed over by
                        // the read at the end of the loop.
                        if (rec.CodeStr == 1070)
                        {
                            cd = int.Parse(rec.ValueStr, NumberStyles.Any);
                            // After this read, rec is the value record for variable cd.
                            ReadCurrentRecord();
                            // Variable 176 on a polyline is handed back through exportvalue[0]
                            // rather than applied to the entity.
                            if (cd == 176 && entity is vdPolyline)
                            {
                                exportvalue[0] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            }
                            if (dimension != null)
                            {
                                // Only value records with these group codes are applied; any other
                                // code leaves the dimension unchanged for this pair.
                                if (rec.CodeStr == 1070 ||
                                    rec.CodeStr == 1040 ||
                                    rec.CodeStr == 1000 ||
                                    rec.CodeStr == 1005)
                                {
                                    // Each case maps one variable code to a dimension property.
                                    // Doubles go through ReadDouble with the shared number format,
                                    // and integers through int.Parse or short.Parse, which throw
                                    // on text they cannot parse.
                                    switch (cd)
                                    {
                                        case 40:
                                            dimension.ScaleFactor = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 41:
                                            dimension.ArrowSize = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 140:
                                            dimension.TextHeight = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 147:
                                            dimension.TextDist = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 73:
                                            dimension.TextHorRotation = (VdConstDimTextHorRot)int.Parse(rec.ValueStr, NumberStyles.Any);
                                            break;
                                        case 178:
                                            dimension.TextColor.OldColorIndex = short.Parse(rec.ValueStr);
                                            break;
                                        case 177:
                                            dimension.ExtLineColor.OldColorIndex = short.Parse(rec.ValueStr);
                                            break;
                                        case 44:
                                            dimension.ExtLineDist2 = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 42:
                                            dimension.ExtLineDist1 = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 75:
                                            // 0 gives ExtLineVisible true; 1 or any other value
                                            // gives false.
                                            dimension.ExtLineVisible = int.Parse(rec.ValueStr, NumberStyles.Any) == 0;
                                            break;
                                        case 144:
                                            dimension.LinearScaleFactor = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 179:
                                            dimension.DimAdec = short.Parse(rec.ValueStr);
                                            break;
                                        case 71:
                                            // Only exactly 1 turns tolerances on; 0, 2 or any
                                            // other value leaves DimTol false.
                                            dimension.DimTol = (int.Parse(rec.ValueStr, NumberStyles.Any) == 1)
                                                ? true : false;
                                            break;
                                        case 47:
                                            dimension.DimTp = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 48:
                                            dimension.DimTm = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 78:
                                            dimension.DimZin = (LUnits.LZeroSuppression)int.Parse(rec.ValueStr, NumberStyles.Any);
                                            break;
                                        case 79:
                                            dimension.DimaZin = (AUnits.AZeroSuppression)int.Parse(rec.ValueStr, NumberStyles.Any);
                                            break;
                                        case 173:
                                            // isblock2 starts false, so the arrow handle cases
                                            // below depend on 173 arriving before them. If 341 is
                                            // read before 173=1, ArrowBlock first takes the 341
                                            // block and a later 343 then replaces it.
                                            isblock2 = int.Parse(rec.ValueStr, NumberStyles.Any) == 1;
                                            break;
                                        case 176:
                                            dimension.DimLineColor.OldColorIndex = short.Parse(rec.ValueStr);
                                            break;
                                        case 3:
                                            dimension.PostString = rec.ValueStr;
                                            break;
                                        case 271:
                                        case 272:
                                            dimension.DecimalPrecision = short.Parse(rec.ValueStr);
                                            break;
                                        case 282:
                                            dimension.LineIsInvisible = int.Parse(rec.ValueStr, NumberStyles.Any) == 1;
                                            break;
                                        case 277:
                                            dimension.DimLunit=(LUnits.LUnitType)int.Parse(rec.ValueStr, NumberStyles.Any);
                                            break;
                                        case 275:
                                            dimension.DimAunit = (AUnits.AUnitType)int.Parse(rec.ValueStr, NumberStyles.Any);
                                            break;
                                        case 343:
                                        case 344:
                                            // The handle in rec.ValueStr is looked up in
                                            // blockslist for a block name, then that name is
                                            // looked up in MainDoc.Blocks. ArrowBlock is set only
                                            // when both lookups succeed; otherwise the earlier
                                            // arrow stays.
                                            if (isblock2)
                                            {
                                                string blck = blockslist.SearchList(checkBlocksorLayout.DXFBlock,
                                                                rec.ValueStr, "m_handle1", "m_name");
                                                if (blck != null)
                                                {
                                                    vdBlock currblock =
                                                        MainDoc.Blocks.FindName(blck);
                                                    if (currblock != null)
                                                        dimension.ArrowBlock = currblock;
                                                }
                                            }
                                            break;
                                        case 341:
                                        case 342:
                                            // Used while 173 has not been read as 1.
                                            if (!isblock2)
                                            {
                                                string blck = blockslist.SearchList(checkBlocksorLayout.DXFBlock,
                                                                rec.ValueStr, "m_handle1", "m_name");
                                                if (blck != null)
                                                {
                                                    vdBlock currblock =
                                                        MainDoc.Blocks.FindName(blck);
                                                    if (currblock != null)
                                                        dimension.ArrowBlock = currblock;
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                            if (leader != null)
                            {
                                if (rec.CodeStr == 1070 ||
                                    rec.CodeStr == 1040 ||
                                    rec.CodeStr == 1000 ||
                                    rec.CodeStr == 1005)
                                {
                                    // Leaders take a smaller set of the same variable codes; codes
                                    // without a case are ignored.
                                    switch (cd)
                                    {
                                        case 40:
                                            leader.ScaleOverall = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 41:
                                            leader.ArrowSize = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 77:
                                            // 0 places leader text centred; any other value puts
                                            // it above.
                                            if (int.Parse(rec.ValueStr, NumberStyles.Any) == 0)
                                                leader.TextIsAbove = VdConstDimTextVerJust.vdCenter;
                                            else
                                                leader.TextIsAbove = VdConstDimTextVerJust.vdAbove;
                                            break;
                                        case 147:
                                            leader.TextOffset = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        // All four arrow handles are honoured for leaders
                                        // regardless of isblock2, so the last one resolved wins.
                                        case 341:
                                        case 342:
                                        case 343:
                                        case 344:
                                            string blck = blockslist.SearchList(checkBlocksorLayout.DXFBlock,
                                                            rec.ValueStr, "m_handle1", "m_name");
                                            if (blck != null)
                                            {
                                                vdBlock currblock =
                                                    MainDoc.Blocks.FindName(blck);
                                                if (currblock != null)
                                                    leader.ArrowBlock = currblock;
                                            }
                                            break;
                                        case 176:
                                            // Unlike the dimension's 176 case, the leader's colour
                                            // index passes through fixcolor before it is stored.
                                            leader.LineColor.OldColorIndex =
                                                fixcolor(short.Parse(rec.ValueStr));
                                            break;
                                    }
                                }
                            }
                        }
                        // Moves to the next pair. The list ends at a record whose value is "}" or
                        // at group code 0, and that record is left current.
                        ReadCurrentRecord();
                    } while (rec.ValueStr != "}" && rec.CodeStr != 0);
                }
                // After a DSTYLE list, rec holds "}" or code 0, so neither this check nor the
                // OLEBEGIN check can match. They act when their marker is the first record after
                // ACAD.
                if (rec.CodeStr == 1000 && rec.ValueStr == "MVIEW")//Layout extension data
                {
                    // layout is null for viewports and other entities; the else branch below
                    // covers those.
                    vdLayout layout = entity as vdLayout;
                    // Records are skipped up to the first 1010. Meeting group code 0 first means
                    // there is no view data, so the block is abandoned.
                    do
                    {
                        ReadCurrentRecord();
                        if (rec.CodeStr == 0)//new entity
                        {
                            // Reads onward until a 0 or 1001 record before returning.
                            do
                            {
                                ReadCurrentRecord();
                            } while (rec.CodeStr != 0 && rec.CodeStr != 1001);
                            return true;
                        }
                    } while (rec.CodeStr != 1010);
                    // From here records are taken by position. The 1010 record and the next two
                    // fill tp, two more are passed over, and the following three fill
                    // exportvalue[0] to exportvalue[2].
                    tp.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    ReadCurrentRecord();
                    tp.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    ReadCurrentRecord();
                    tp.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    ReadCurrentRecord();
                    ReadCurrentRecord();
                    ReadCurrentRecord();
                    exportvalue[0] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    ReadCurrentRecord();
                    exportvalue[1] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    ReadCurrentRecord();
                    exportvalue[2] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());

                    // Skips ahead to the first 1040 record; the view values are read relative to
                    // it.
                    do
                    {
                        ReadCurrentRecord();
                    }while(rec.CodeStr != 1040);
                    gPoint tr = new gPoint();
                    if (layout != null)
                    {
                        // For a layout, the 1040 record itself is passed over. The next three give
                        // ViewSize and the x and y of ViewCenter, whose z is set to 0.
                        ReadCurrentRecord();
                        layout.ViewSize = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        ReadCurrentRecord();
                        tr.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        ReadCurrentRecord();
                        tr.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        tr.z = 0;
                        layout.ViewCenter = tr;
                        // Skips the rest of the block, stopping on the next 1001 record or on
                        // group code 0.
                        do
                        {
                            ReadCurrentRecord();
                            if (rec.CodeStr == 0)//new entity
                                break;
                        } while (rec.CodeStr != 1001);
                    }
                    else
                    {
                        vdViewport viewport = entity as vdViewport;
                        if (viewport != null)
                        {
                            // For a viewport, the 1040 record's own value goes to exportvalue[3],
                            // and the next three records give ViewSize and the view centre.
                            exportvalue[3] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            viewport.ViewSize = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            tr.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            tr.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            tr.z = 0;
                            viewport.ViewCenter = tr;
                        }
                        // Collects each 1003 record as a frozen layer name until the next entity
                        // or application block.
                        do
                        {
                            ReadCurrentRecord();
                            if (rec.CodeStr == 1003)//frozen layers
                            {
                                viewport.FrozenLayerList.AddItem(rec.ValueStr);
                            }
                        } while (rec.CodeStr != 0 && rec.CodeStr != 1001);//new entity
                    }
                }
                // Embedded OLE data is read only for images. For any other entity the method
                // returns at once with the OLEBEGIN record still current.
                if (rec.CodeStr == 1000 && rec.ValueStr == "OLEBEGIN")
                {
                    //read embed image data
                    int cd = 0;
                    vdImage image = entity as vdImage;
                    if (image == null)
                        return true;
                    // Entries come in pairs: a 1070 code, then its value. Codes 41 and 42 go to
                    // exportvalue[0] and exportvalue[1]; others are read and dropped. The loop
                    // runs until a record whose value is OLEEND.
                    do
                    {
                        ReadCurrentRecord();
                        if (rec.CodeStr == 1070)
                        {
                            cd = int.Parse(rec.ValueStr, NumberStyles.Any);
                        }
                        // Checked between the two reads, so an OLEEND that appears where a code is
                        // expected ends the loop without consuming the next record.
                        if (rec.CodeStr == 1000 && rec.ValueStr == "OLEEND")
                            break;
                        ReadCurrentRecord();
                        switch (cd)
                        {
                            case 41:
                                exportvalue[0] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 42:
                                exportvalue[1] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                break;
                        }
                    } while (rec.ValueStr != "OLEEND");
                }
                // A bare point: x, y and z go to exportvalue[0] to exportvalue[2]. If the y or z
                // record has another code, reading stops there and the coordinates filled so far
                // are kept.
                if (rec.CodeStr == 1010)
                {
                    exportvalue[0] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    ReadCurrentRecord();
                    if (rec.CodeStr != 1020)
                    {
                        return true;
                    }
                    exportvalue[1] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    ReadCurrentRecord();
                    if (rec.CodeStr != 1030)
                    {
                        return true;
                    }
                    exportvalue[2] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                }
                return true;
            }
            // A 1071 record right after the name sets the figure's line type; otherwise the block
            // is skipped. After a line type is set there is no return, so control reaches the
            // final else branch below.
            if (value == "VDEXTRALINETYPE")
            {
                ReadCurrentRecord();
                if (rec.CodeStr == 1071 && fig != null)
                {
                    fig.LineType = this.ConvertLineType(rec.ValueStr, MainDoc.LineTypes);
                }
                else
                {
                    do
                    {
                        ReadCurrentRecord();
                    } while (rec.CodeStr != 0 && rec.CodeStr != 1001);
                    return true;
                }
            }
            // A 1071 value is handed back through exportvalue[3], and the method then returns with
            // that record current. Any other record makes the block be skipped.
            if (value == "HATCHBACKGROUNDCOLOR")
            {
                ReadCurrentRecord();
                if (rec.CodeStr == 1071)
                {
                    exportvalue[3] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                }
                else
                {
                    do
                    {
                        ReadCurrentRecord();
                    } while (rec.CodeStr != 0 && rec.CodeStr != 1001);
                    return true;
                }
            }
            else if (value == "VDEXTRAPARAM")
            {
                // On group code 0 right after the name, it reads on to the next 0 or 1001 record
                // and returns.
                ReadCurrentRecord();
                if (rec.CodeStr == 0)
                {
                    do
                    {
                        ReadCurrentRecord();
                    }
                    while (rec.CodeStr != 0 && rec.CodeStr != 1001);
                    return true;
                }
                // A 1000 string becomes the entity's Label. One more record is then read, and the
                // method returns with that record current.
                if (rec.CodeStr == 1000)
                {
                    entity.Label = rec.ValueStr;//param
                }
                ReadCurrentRecord();
            }
            else if (value == "PE_URL")
            {
                // 1000 values go to URL until any 1002 record is seen, after which they go to
                // ToolTip. For 1000 "a", 1002 "{", 1000 "b", 1002 "}", this gives URL "a" and
                // ToolTip "b", and the loop stops on the "}". fig is used without a null check, so
                // this path expects a vdFigure.
                bool istooltip = false;
                ReadCurrentRecord();
                do
                {
                    switch (rec.CodeStr)
                    {
                        case 1000:
                            if (istooltip)
                            {
                                fig.ToolTip = rec.ValueStr;
                            }
                            else
                            {
                                fig.URL = rec.ValueStr;
                            }
                            break;
                        case 1002:
                            istooltip = true;
                            break;
                    }
                    ReadCurrentRecord();
                    // Group code 0 ends the entity and is left current for the caller.
                    if (rec.CodeStr == 0)//new entity
                        return true;
                } while (rec.ValueStr != "}");
            }
            else//check for custom data
            {
                // Any name not matched above ends here, including names whose branch above did not
                // return. When the 2 bit of ImportDWGFlags is set, this data is skipped instead of
                // stored.
                bool istool = (((int)this.MainDoc.FileProperties.ImportDWGFlags & 2) == 2);
                if (istool)
                {
                    do
                    {
                        ReadCurrentRecord();
                    } while (rec.CodeStr != 0 && rec.CodeStr != 1001);
                    return true;
                }
                // isdata flags group code 0. That case ends the loop without another read, so the
                // code 0 record stays current.
                bool isdata = false;
                ReadCurrentRecord();
                // tempt gathers a point across its x, y and z records. The property is added only
                // when a z record (1030 to 1033) arrives, and the z code picks the TransformID.
                // For 1010 1.5, 1020 2, 1031 0, a point (1.5, 2, 0) tagged vdTranslation is added.
                gPoint tempt = new gPoint();
                do
                {
                    switch (rec.CodeStr)
                    {
                        case 0:
                            isdata = true;
                            break;
                        case 1000:
                            // Every value record adds a property named after the application. For
                            // a 1000 string both name and value pass through ConvertString; the
                            // other cases use the name as read.
                            vdXProperty prop = entity.XProperties.Add(ConvertString(value));
                            prop.PropValue = ConvertString(rec.ValueStr);
                            break;
                        case 1004:
                            // 1004 holds binary data as hex text, which is loaded into a
                            // ByteArray.
                            string hex = rec.ValueStr;
                            ByteArray hexdata = new ByteArray();
                            hexdata.AddHexString(hex);
                            prop=entity.XProperties.Add(value);
                            prop.PropValue = hexdata;
                            break;
                        case 1005:
                            prop = entity.XProperties.Add(value);
                            // 1005 handles are kept as vdHandle objects and are not resolved to
                            // entities here.
                            vdHandle shndle = new vdHandle(rec.ValueStr);
                            prop.PropValue = shndle;
                            break;
                        // x and y records only update tempt; a later 1030 to 1033 record turns the
                        // point into a property.
                        case 1010:
                        case 1011:
                        case 1012:
                        case 1013:
                            tempt.x = TryReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 1020:
                        case 1021:
                        case 1022:
                        case 1023:
                            tempt.y = TryReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 1030:
                            tempt.z = TryReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            prop = entity.XProperties.Add(value);
                            prop.PropValue = new gPoint(tempt);
                            break;
                        case 1031:
                            tempt.z = TryReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            prop = entity.XProperties.Add(value);
                            prop.PropValue = new gPoint(tempt);
                            prop.TransformID = vdXProperty.TransformationType.vdTranslation;
                            break;
                        case 1032:
                            tempt.z = TryReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            prop = entity.XProperties.Add(value);
                            prop.PropValue = new gPoint(tempt);
                            prop.TransformID = vdXProperty.TransformationType.vdScaling;
                            break;
                        case 1033:
                            tempt.z = TryReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            prop = entity.XProperties.Add(value);
                            prop.PropValue = new gPoint(tempt);
                            prop.TransformID = vdXProperty.TransformationType.vdRotation;
                            break;
                        // Plain doubles: 1040 gets no TransformID, 1041 is tagged vdBreak and 1042
                        // vdReflection.
                        case 1040:
                            prop = entity.XProperties.Add(value);
                            prop.PropValue = TryReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 1041:
                            prop = entity.XProperties.Add(value);
                            prop.PropValue = TryReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            prop.TransformID = vdXProperty.TransformationType.vdBreak;
                            break;
                        case 1042:
                            prop = entity.XProperties.Add(value);
                            prop.PropValue = TryReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            prop.TransformID = vdXProperty.TransformationType.vdReflection;
                            break;
                        // 1070 is parsed with NumberStyles.Any and throws on text it cannot read,
                        // whereas 1071 falls back to 0 when long.Parse fails.
                        case 1070:
                            prop = entity.XProperties.Add(value);
                            prop.PropValue = int.Parse(rec.ValueStr, NumberStyles.Any);
                            break;
                        case 1071:
                            prop = entity.XProperties.Add(value);
                            try
                            {
                                prop.PropValue = long.Parse(rec.ValueStr);
                            }
                            catch
                            {
                                prop.PropValue = 0;
                            }
                            break;
                    }
                    // Breaks before reading, so the code 0 record is not consumed.
                    if (isdata)
                        break;
                    // A 1001 record starts another application's data, ends this loop and is left
                    // current. Codes without a case, such as 1002 braces, are passed over.
                    ReadCurrentRecord();
                    if (rec.CodeStr == 1001)//new app data
                        break;
                } while (true);
            }
            return isclosed;
        }
        /// <summary>
        /// Applies one group code and returns true when it was handled. It returns false for a
        /// non-figure entity or an unlisted code, leaving that record to the caller. Ishatch must
        /// be true only when entity is a vdPolyhatch with HatchProperties set, since both are used
        /// without a null check. With Ishatch, colour and transparency also go to the hatch fill.
        /// </summary>
        private bool IsCommonProperty(vdPrimary entity, DxfRecord rec, bool Ishatch = false)
        {
            vdFigure fig = entity as vdFigure;
            if (fig == null)
                return false;
            switch (rec.CodeStr)
            {
                case 5:
                    // Code 5 registers the entity in MainDoc under the handle read from the file.
                    MainDoc.RegisterObjectHandle(entity, new vdHandle(rec.ValueStr));
                    break;
                case 8:
                    string layer = rec.ValueStr;
                    // An empty layer name is mapped to layer "0".
                    if (layer == "")
                        layer = "0";
                    vdLayer text2 = MainDoc.Layers.Add(ConvertString(layer));
                    fig.Layer = text2;
                    // A transparency stored on the layer by the AcCmTransparency branch of
                    // HasXprops is copied to the figure as a fixed value.
                    if (version > 21)
                    {
                        vdXProperty tranprop = text2.XProperties.FindName("vdLayerTransparency");
                        if (tranprop != null)
                        {
                            fig.TransparencyMethod = vdFigure.TransparencyMethodEnum.Value;
                            fig.PenColor.AlphaBlending = (byte)tranprop.PropValue;
                        }
                    }
                    break;
                case 62:
                    // The code 62 colour index goes through fixcolor before use; short.Parse
                    // throws on text that is not a 16-bit integer.
                    short color1 = this.fixcolor(short.Parse(rec.ValueStr));
                    fig.PenColor.OldColorIndex = color1;
                    if (Ishatch)
                    {
                        MiviTro.Professional.vdFigures.vdPolyhatch ph =
                                    fig as MiviTro.Professional.vdFigures.vdPolyhatch;
                        ph.HatchProperties.FillColor.OldColorIndex = color1;
                    }
                    break;
                case 6:
                    fig.LineType = this.ConvertLineType(rec.ValueStr, MainDoc.LineTypes);
                    break;
                case 48:
                    fig.LineTypeScale = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    break;
                case 60:
                    // Code 60: 1 hides the figure; 0 or any other value shows it.
                    switch (int.Parse(rec.ValueStr, NumberStyles.Any))
                    {
                        case 0:
                            fig.visibility = vdFigure.VisibilityEnum.Visible;
                            break;
                        case 1:
                            fig.visibility = vdFigure.VisibilityEnum.Invisible;
                            break;
                        default:
                            fig.visibility = vdFigure.VisibilityEnum.Visible;
                            break;
                    }
                    break;
                case 420:
                    // Code 420 packs 24-bit RGB: 0x00FF8040 gives red 255, green 128 and blue 64.
                    int clrval = int.Parse(rec.ValueStr, NumberStyles.Any);
                    fig.PenColor.ColorFlag = vdColor.ColorType.TRUECOLOR;
                    fig.PenColor.Red = (byte)((clrval >> 16) & 0x000000FF);
                    fig.PenColor.Green = (byte)((clrval >> 8) & 0x000000FF);
                    fig.PenColor.Blue = (byte)(clrval & 0x000000FF);
                    if (Ishatch)
                    {
                        MiviTro.Professional.vdFigures.vdPolyhatch ph =
                                    fig as MiviTro.Professional.vdFigures.vdPolyhatch;
                        ph.HatchProperties.FillColor.ColorFlag = vdColor.ColorType.TRUECOLOR;
                        ph.HatchProperties.FillColor.Red = (byte)((clrval >> 16) & 0x000000FF);
                        ph.HatchProperties.FillColor.Green = (byte)((clrval >> 8) & 0x000000FF);
                        ph.HatchProperties.FillColor.Blue = (byte)(clrval & 0x000000FF);
                    }
                    break;
                case 440:
                    clrval = int.Parse(rec.ValueStr, NumberStyles.Any);
                    // Code 440: 0x1000000 selects ByBlock transparency. Otherwise the low byte is
                    // the alpha, so 0x0200004D gives 77.
                    if(clrval ==  0x1000000)
                    {
                        fig.TransparencyMethod = vdFigure.TransparencyMethodEnum.ByBlock;
                        break;
                    }
                    else
                    {
                        byte alpha = (byte)(clrval & 0x000000FF);
                        // Alpha 255 changes nothing, so the figure keeps the transparency method
                        // it already had, such as ByLayer from InitFigureValues.
                        if (alpha == 255)
                        {
                            break;
                        }
                        else
                        {
                            fig.TransparencyMethod = vdFigure.TransparencyMethodEnum.Value;
                            fig.PenColor.AlphaBlending = alpha;
                            if (Ishatch)
                            {
                                MiviTro.Professional.vdFigures.vdPolyhatch ph =
                                             fig as MiviTro.Professional.vdFigures.vdPolyhatch;
                                ph.HatchProperties.Solid2dTransparency = alpha;
                            }
                        }
                    }

                    break;
                case 370:
                    // Code 370 is cast straight to VdConstLineWeight, so the enum's values must
                    // equal the numbers in the file.
                    clrval = int.Parse(rec.ValueStr, NumberStyles.Any);
                    fig.LineWeight = (VdConstLineWeight)clrval;
                    break;
                default:
                    return false;
            }
            return true;
        }
		/// <summary>
		/// Resets pen colour, line type, line weight and transparency to ByLayer and line type
		/// scale to 1; a null figure is ignored. IsCommonProperty changes these only when their
		/// codes appear, so when this runs first, any code absent from the file leaves the ByLayer
		/// value in place.
		/// </summary>
		private void InitFigureValues(MiviTro.Professional.vdPrimaries.vdFigure fig,vdEntities addto)
        {
            if (fig == null)
                return;
            fig.PenColor.ByLayer=true;
            fig.LineType =this. MainDoc.LineTypes.ByLayer;
            fig.LineTypeScale = 1;
            fig.LineWeight = VdConstLineWeight.ByLayer;
            fig.TransparencyMethod = vdFigure.TransparencyMethodEnum.ByLayer;
        }
	}
}
