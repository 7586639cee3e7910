/*
 * Reads the entity records of a DXF stream into a document's entity collections. ReadEntities
 * looks at the name on each code-0 record and hands it to a per-type reader, which consumes
 * group-code/value records up to the next code 0 and leaves that record current for the
 * dispatcher. The readers for infinite lines, lines, circles, arcs and ellipses follow one
 * pattern: build the figure with document defaults, let IsCommonProperty take shared codes, fill
 * type-specific fields from the rest, then place the figure in the layout named by its owner
 * records or else in the target collection. Some entity names have no reader; their raw records go
 * to the document through an unknown-objects event. All readers share the class's current record,
 * so each must stop exactly on a code-0 record for the dispatch loop to stay in step.
 */
using System;
using MiviTro.Serialize;
using System.IO;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Generics;
using MiviTro.Professional.Constants;
using MiviTro.LinearSolver;
using MiviTro.Professional.vdConstants;
using MiviTro.Professional.vdOrderManager;
using System.Drawing.Drawing2D;
using Activator = MiviTro.Serialize.Activator;
using Matrix = MiviTro.Geometry.Matrix;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Dispatch loop for one entity list. On entry the current record must be a code-0 entity
        /// name. The loop never reads a record itself: it relies on each handler to consume its
        /// entity and stop on the next code-0 record. It returns when ENDBLK, ENDSEC or EOF is
        /// current and does not consume that record, so the caller still sees the terminator. The
        /// VIEWPORT branch can reassign the local addto, which redirects every later entity of this
        /// call.
        /// </summary>
        private void ReadEntities(vdEntities addto)
        {
            // The stream length is held as a double so the position division below is done in
            // floating point; integer division would give 0 until the very end. For example,
            // position 2500 in a 10000-byte stream gives 0.25.
            double length = file.BaseStream.Length;
            double cprogress = 0;
            // CE is fetched once and never reassigned. The switch reads CE.ValueStr on each pass,
            // so the dispatch can only move forward because the handlers refill this shared
            // current record object.
            DxfRecord CE = CurrentRecord;
            // Counts VIEWPORT records accepted as the first viewport. While it is 0, the next
            // VIEWPORT is still handled as the first one.
            short viewposition = 0;
            bool needtoexit = false;

            System.IO.StreamWriter wr = null;

            do
            {
                // The progress is a fraction from 0 to 1 of the bytes consumed, read before each
                // entity is dispatched.
                cprogress = file.BaseStream.Position / length;

                MainDoc.MeterProgress.SetProgressBarPercent(cprogress);

                if (wr != null)
                {
                    System.Console.WriteLine(CE.ValueStr + "    " + cprogress);
                    wr.WriteLine(CE.ValueStr + "    " + cprogress);
                    wr.Flush();
                }

                // The match is an exact, case-sensitive comparison on the entity name held in the
                // current code-0 record.
                switch (CE.ValueStr)
                {
                    case "LINE":
                        {
                            AddLine(addto);
                            break;
                        }

                    case "CIRCLE":
                        {
                            AddCircle(addto);
                            break;
                        }

                    case "POLYLINE":
                        {
                            Add2D3DPolyline(addto);
                            break;
                        }

                    case "LWPOLYLINE":
                        {
                            Addlwpolyline(addto);
                            break;
                        }

                    case "ARC":
                        {
                            AddArc(addto);
                            break;
                        }

                    case "TEXT":
                        {
                            AddText(addto);
                            break;
                        }

                    case "INSERT":
                        {
                            AddInsert(addto);
                            break;
                        }

                    case "ELLIPSE":
                        {
                            AddEllipse(addto);
                            break;
                        }

                    case "DIMENSION":
                        {
                            AddDim(addto);
                            break;
                        }

                    case "HATCH":
                        {
                            // Passing null means the hatch is read as a standalone entity.
                            // AddCircle and AddEllipse instead pass the figure that carried a
                            // reactor record.
                            AddHatch(addto, null);
                            break;
                        }

                    case "MTEXT":
                        {
                            // The boolean separates MTEXT (false) from ARCALIGNEDTEXT (true),
                            // which goes through the same reader.
                            AddMtext(addto, false);
                            break;
                        }

                    case "ENDBLK":
                        {
                            // The ENDBLK record is left current so the block reader that called
                            // this method can consume it.
                            needtoexit = true;
                            break;
                        }
                    

                        // in AutoCAD initial viewport refers to perspective
                        // viewport, the second one *MODEL_SPACE viewport to MS viewport
                    case "VIEWPORT":
                        {
                            // stat stays true unless AddViewport returns false, and only that
                            // outcome undoes the count change below.
                            bool stat = true;
                            
                            if (viewposition == 0)
                            {
                                MiviTro.Professional.vdPrimaries.vdLayout lyout ;
                                // For files whose version value is 14 or lower, the first viewport
                                // goes to the first layout. A layout named "PaperSpace" is created
                                // when the document has none.
                                if (version <= 14)
                                {
                                    if (MainDoc.LayOuts.Count == 0)
                                    {
                                        lyout = MainDoc.LayOuts.Add("PaperSpace");
                                    }
                                    else
                                    {
                                        lyout = MainDoc.LayOuts[0];
                                    }
                                    // This viewport is added to the layout's entities regardless
                                    // of which collection addto currently names.
                                    stat = AddViewport(lyout.Entities, true);

                                    // If entities were already added to addto before this first
                                    // viewport and the version is below 14, the local addto is
                                    // switched to the layout's entities. Every later entity read
                                    // in this call then goes to that layout. The caller's
                                    // collection is not replaced, only this method's reference.
                                    if (addto.Count > 0)
                                    {
                                        if (version != 14)
                                        {
                                            addto = lyout.Entities;//the viewport belongs to PaperSpace
                                        }
                                    }
                                }
                                else
                                {
                                    // In later versions the first viewport is added to the current
                                    // target collection like any other entity.
                                    stat = AddViewport(addto, true);
                                }
                                
                                

                                // Worked case: a failed first AddViewport drops viewposition from
                                // 0 to -1 here, and the increment below brings it back to 0, so
                                // the next VIEWPORT is again treated as the first. A success
                                // leaves it at 1, and later viewports take the else branch.
                                if (!stat)
                                {
                                    viewposition = (short)(viewposition - 1);
                                }
                            }
                            else
                            {
                                // Second and later viewports are added to addto with the flag
                                // false.
                                stat = AddViewport(addto, false);
                            }

                            viewposition = (short)(viewposition + 1);
                            break;
                        }

                    case "SPLINE":
                        {
                            AddSPline(addto);
                            break;
                        }

                    case "3DFACE":
                        {
                            Add3dface(addto);
                            break;
                        }

                    case "SOLID":
                        {
                            AddSolid(addto);
                            break;
                        }

                    case "ATTDEF":
                        {
                            // ATTDEF records outside an insert are read by the attribute reader
                            // with no owning block reference.
                            Addattribute(null, addto, -1);
                            break;
                        }

                    case "TRACE":
                        {
                            AddTrace(addto);
                            break;
                        }

                    case "ACAD_PROXY_ENTITY":
                        {
                            AddProxy(addto);
                            break;
                        }

                    case "POINT":
                        {
                            AddPoint(addto);
                            break;
                        }
                    
                    case "LEADER":
                        {
                            AddLeader(addto);
                            break;
                        }
                    
                    case "IMAGE":
                        {
                            AddImage(addto);
                            break;
                        }
                    case "TOLERANCE":
                        {
                            AddTolerance(addto);
                            break;
                        }
                    case "RAY":
                        {
                            // The same reader serves RAY and XLINE; the flag only chooses the
                            // InfinityType set after the records are read.
                            AddInfinityLine(addto, true);
                            break;
                        }
                    case "XLINE":
                        {
                            AddInfinityLine(addto, false);
                            break;
                        }
                    case "MLINE":
                        {
                            AddMultiline(addto);
                            break;
                        }
                    // These three names share one reader, AddAcis.
                    case "3DSOLID":
                    case "BODY":
                    case "REGION":
                        {
                            AddAcis(addto);
                            break;
                        }
                    case "OLEFRAME":
                    case "OLE2FRAME":
                        {
                            AddOLE(addto);
                            break;
                        }
                    // These names have no reader of their own. Their records up to the next code 0
                    // are collected and handed to the document, and no entity is created for them.
                    case "MLEADER":
                    case "TABLE":
                    case "ACAD_TABLE":
                    case "SHAPE":
                    case "WIPEOUT":
                        {
                            RaiseEntityUnknownEvent(CE);
                            break;
                        }
                    case "ARCALIGNEDTEXT":
                        {
                            AddMtext(addto, true);
                            break;
                        }
                    case "SECTIONOBJECT":
                        {
                            AddSection(addto);
                            break;
                        }
                    case "ENDSEC":
                        {
                            // ENDSEC ends the loop the same way ENDBLK does, leaving the record
                            // current for the caller.
                            needtoexit = true;
                            break;
                        }
                    case "SEQEND":
                        {
                            // Reads the record after the SEQEND name. If that record is not a
                            // code-0 record, the inner loop skips records until one is, so the
                            // dispatcher resumes on the next entity name. A SEQEND followed
                            // directly by a code-0 record costs just this one read.
                            ReadCurrentRecord();
                            if (CE.CodeStr != 0) //one seqend can contain objects inside it 
                            {
                                while (CE.CodeStr != 0){//till we find the end of seqend object
                                    ReadCurrentRecord();
                                }
                            }
                            break;
                        }
                    case "EOF":
                        {
                            // EOF ends the loop without reading further.
                            needtoexit = true; //yes we need to exit
                            break;
                        }
                    default:
                        {
                            // Unmatched names fall back to AddProxy, the reader used for
                            // ACAD_PROXY_ENTITY. The unknown-objects event is used only for the
                            // names listed above.
                            AddProxy(addto);
                            break;
                        }
                }
            }
            while (needtoexit == false);

            if (wr != null)
            {
                wr.Flush();
                wr.Close();
            }
        }

        /// <summary>
        /// Collects the records that follow an entity name, up to but not including the next code-0
        /// record, and raises them as one unknown-object event. A new DxfRecord is built from rec
        /// for each entry because rec is the current record that every ReadCurrentRecord refills;
        /// adding rec itself would put the same object in every slot.
        /// </summary>
        private void RaiseEntityUnknownEvent(DxfRecord rec)
        {
            vdArray<DxfRecord> recs = new vdArray<DxfRecord>();
            // The first read moves past the entity-name record, so the name itself is not part of
            // the list.
            ReadCurrentRecord();
            do
            {
                recs.AddItem(new DxfRecord(rec));
                ReadCurrentRecord();
            }
            while (rec.CodeStr != 0);
            RaiseEvent(recs);
        }
        /// <summary>
        /// This overload ignores rec and raises the list it is given as is.
        /// </summary>
        private void RaiseEntityUnknownEvent(DxfRecord rec, vdArray<DxfRecord> recs)
        {
            RaiseEvent(recs);
        }

        /// <summary>
        /// Wraps the records in DxfRecords and LoadUnknownObjectsEventArgs and raises them through
        /// the document, so a handler gets the raw group codes and values of the skipped entity.
        /// </summary>
        private void RaiseEvent(vdArray<DxfRecord> recs)
        {
            MainDoc.RaiseLoadUnknownObjects(new LoadUnknownObjectsEventArgs(new DxfRecords(recs)));
        }

        private void test(vdEntities addto)
        {
            vdLine vdln = new vdLine();
            vdln.SetUnRegisterDocument(this.MainDoc);
            vdln.setDocumentDefaults();
            InitFigureValues(vdln, addto);
            DxfRecord CE = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (CE.CodeStr)
                {
                    case 5:
                        {
                            vdln.StartPoint.x = ReadDouble("0.1231230", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 10:
                        {
                            vdln.StartPoint.x = ReadDouble("0.0122", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 1001:
                        {
                            vdln.StartPoint.x = ReadDouble("0.12312310", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 20:
                        {
                            vdln.StartPoint.x = ReadDouble("0.0222", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 330:
                        {
                            vdln.StartPoint.x = ReadDouble("0.21312310", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 11:
                        {
                            vdln.StartPoint.x = ReadDouble("0.02223", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 21:
                        {
                            vdln.StartPoint.x = ReadDouble("0.03332", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 30:
                        {
                            vdln.StartPoint.x = ReadDouble("0.0111", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 31:
                        {
                            vdln.StartPoint.x = ReadDouble("0.131230", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 39:
                        {
                            vdln.StartPoint.x = ReadDouble("0.1231230", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 210:
                        {
                            vdln.StartPoint.x = ReadDouble("0.123120", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 220:
                        {
                            vdln.StartPoint.x = ReadDouble("0.0213123", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 230:
                        {
                            vdln.StartPoint.x = ReadDouble("0.2131230", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 420:
                        {
                            vdln.StartPoint.x = ReadDouble("0.123123120", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 6:
                        {
                            vdln.StartPoint.x = ReadDouble("0.123123120", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 7:
                        {
                            vdln.StartPoint.x = ReadDouble("0.123123120", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 8:
                        {
                            vdln.StartPoint.x = ReadDouble("0.12312310", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 9:
                        {
                            vdln.StartPoint.x = ReadDouble("0.123123120", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 62:
                        {
                            vdln.StartPoint.x = ReadDouble("0.12312310", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    case 67:
                        {
                            vdln.StartPoint.x = ReadDouble("0.123123120", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }

                    default:
                        {
                            vdln.StartPoint.x = ReadDouble("0.123123120", MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        }
                }
            }
            while (CE.CodeStr != 0);
        }

        /// <summary>
        /// Reads a RAY or XLINE entity. The base point (codes 10/20/30) and direction (codes
        /// 11/21/31) are stored exactly as read, with no extrusion transform, and the isray flag
        /// decides the type once all records are consumed.
        /// </summary>
        private void AddInfinityLine(vdEntities addto, bool isray)
        {
            vdInfinityLine infinityline = new vdInfinityLine();
            // The figure is attached to MainDoc without being registered, then given document
            // defaults, then initialized against the target collection. Every reader here follows
            // this same order before reading records.
            infinityline.SetUnRegisterDocument(this.MainDoc);
            infinityline.setDocumentDefaults();
            InitFigureValues(infinityline, addto);
            // Stays empty unless a 330 or 67 record sets it. It selects the layout that receives
            // the figure after the loop.
            string layoutname = "";
            // CE is the shared current record, and the do/while below stops once ReadCurrentRecord
            // leaves a code-0 record in it. That record is left for ReadEntities to dispatch.
            DxfRecord CE = CurrentRecord;

            do
            {
                ReadCurrentRecord();

                // IsCommonProperty gets the first look at each record. Only when it returns false
                // is the code matched below, so any code it handles never reaches these cases.
                if (!IsCommonProperty(infinityline, CE, false))
                {
                     
                    switch (CE.CodeStr)
                    {
                        case 10:
                            {
                                infinityline.BasePoint.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 20:
                            {
                                infinityline.BasePoint.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 30:
                            {
                                infinityline.BasePoint.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 11:
                            {
                                infinityline.Direction.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 21:
                            {
                                infinityline.Direction.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 31:
                            {
                                infinityline.Direction.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 330:
                            {
                                // The owner value is kept as a layout name to look up later. A
                                // later 330 overwrites an earlier one.
                                layoutname = CE.ValueStr;
                                break;
                            }

                        case 67:
                            {
                                // The value is trimmed before comparing, so " 1" also counts. The
                                // layout's name is used only when no 330 has set one first: 330
                                // "A" then 67 "1" keeps "A", while 67 "1" then 330 "B" ends with
                                // "B". This branch assumes the document has at least one layout.
                                if ((CE.ValueStr.Trim() == "1"))
                                {
                                    //If Paper Space
                                    if ((layoutname == ""))
                                    {
                                        layoutname = MainDoc.LayOuts[0].Name;
                                    }
                                }
                                break;
                            }

                        case 1001:
                            {
                                // Extended data may hold several application groups in a row, so
                                // HasXprops is called again for as long as the current record is
                                // still a 1001 name. Each call gets a fresh three-element array
                                // and point. The loop ends only when HasXprops leaves a record
                                // with another code current.
                                do
                                {
                                    double[] xprop = new double[3];
                                    HasXprops(infinityline, xprop, CE, new gPoint());
                                } while (CE.CodeStr == 1001);
                                break;
                            }
                    }
                }
            }
            while (CE.CodeStr != 0);

            // The type is set after the loop, so no record read above can change it.
            if (isray)
            {
                infinityline.InfinityType = vdInfinityLine.InfinityTypes.Ray;
            }
            else
            {
                infinityline.InfinityType = vdInfinityLine.InfinityTypes.XLine;
            }

            // When FindName returns null, the figure goes to addto; otherwise it goes to the named
            // layout's entities.
            MiviTro.Professional.vdPrimaries.vdLayout lyout = MainDoc.LayOuts.FindName(layoutname);
            if ((lyout != null))
            {
                lyout.Entities.AddItem(infinityline);
            }
            else
            {
                addto.AddItem(infinityline);
            }
        }

        /// <summary>
        /// Reads a LINE entity. The start point (codes 10/20/30) and end point (11/21/31) are
        /// stored as read, without the extrusion transform that AddCircle and AddArc apply to their
        /// centers. Placement follows the same 330/67 layout rule as the other readers.
        /// </summary>
        private void AddLine(vdEntities addto)
        {
            vdLine line = new vdLine();
            line.SetUnRegisterDocument(this.MainDoc);
            line.setDocumentDefaults();
            InitFigureValues(line, addto);
            string layoutname = "";
            DxfRecord CE = CurrentRecord;

            do
            {
                ReadCurrentRecord();

                if (!IsCommonProperty(line, CE, false))
                {
                    switch (CE.CodeStr)
                    {
                        case 10:
                            {
                                line.StartPoint.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 20:
                            {
                                line.StartPoint.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 30:
                            {
                                line.StartPoint.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 11:
                            {
                                line.EndPoint.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 21:
                            {
                                line.EndPoint.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 31:
                            {
                                line.EndPoint.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        // Thickness (code 39) and the extrusion vector (codes 210/220/230) are
                        // stored on the line but not used to move its points here.
                        case 39:
                            {
                                line.Thickness = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 210:
                            {
                                line.ExtrusionVector.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 220:
                            {
                                line.ExtrusionVector.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 230:
                            {
                                line.ExtrusionVector.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 330:
                            {
                                layoutname = CE.ValueStr;
                                break;
                            }

                        case 67:
                            {
                                if ((CE.ValueStr.Trim() == "1"))
                                {
                                    //If Paper Space
                                    if ((layoutname == ""))
                                    {
                                        layoutname = this.MainDoc.LayOuts[0].Name;
                                    }
                                }
                                break;
                            }

                        case 1001:
                            {
                                do
                                {
                                    double[] xprop = new double[3];
                                    HasXprops(line, xprop, CE, new gPoint());
                                } while (CE.CodeStr == 1001);
                                break;
                            }
                    }
                }
            }
            while (CE.CodeStr != 0);

            MiviTro.Professional.vdPrimaries.vdLayout lyout = this.MainDoc.LayOuts.FindName(layoutname);
            if ((lyout != null))
            {
                lyout.Entities.AddItem(line);
            }
            else
            {
                addto.AddItem(line);
            }
        }

        /// <summary>
        /// Add Circle Entity Start End Read the records with code 0 and goes here
        /// </summary>
        /// <param name="addto"></param>
        /// <remarks></remarks>
        private void AddCircle(vdEntities addto)
        {
            // The center is collected in a separate point because it is read in the entity's own
            // coordinate system. It can be converted only after the extrusion vector is known, and
            // that vector arrives in later records.
            gPoint CNT = new gPoint();
            vdCircle cir = new vdCircle();
            //default settings
            cir.SetUnRegisterDocument(this.MainDoc);
            cir.setDocumentDefaults();

            InitFigureValues(cir, addto);

            // each record for circle
            string layoutname = "";
            // Holds the value of the first reactor record. When it is non-empty, the circle is
            // passed to AddHatch after it has been placed.
            string associatedHatch = "";
            DxfRecord CE = CurrentRecord;
            do
            {
                ReadCurrentRecord();

                if (!IsCommonProperty(cir, CE, false))
                {
                    // if it is not a common property of the entity 
                    // all the dxf is you can check autocad help file
                    switch (CE.CodeStr)
                    {
                        case 10:
                            {
                                // These coordinates are object-system values and are converted to
                                // world coordinates after the loop.
                                CNT.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 20:
                            {
                                CNT.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 30:
                            {
                                CNT.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 40:
                            {
                                cir.Radius = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 39:
                            {
                                cir.Thickness = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 210:
                            {
                                cir.ExtrusionVector.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 220:
                            {
                                cir.ExtrusionVector.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 230:
                            {
                                cir.ExtrusionVector.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 330:
                            {
                                layoutname = CE.ValueStr;
                                break;
                            }

                        case 67:
                            {
                                if ((CE.ValueStr.Trim() == "1"))
                                {
                                    //If Paper Space
                                    if ((layoutname == ""))
                                    {
                                        layoutname = MainDoc.LayOuts[0].Name;
                                    }
                                }
                                break;
                            }

                        case 1001:
                            {
                                do
                                {
                                    double[] xprop = new double[3];
                                    HasXprops(cir, xprop, CE, new gPoint());
                                } while (CE.CodeStr == 1001);
                                break;
                            }
                        case 102:
                            {
                                // A 102 record opening "{ACAD_REACTORS" starts a reactor list.
                                // Only the very next record is examined here, and its value is
                                // kept if its code is 330. The reader moves on from whatever
                                // record that was.
                                if (CE.ValueStr == "{ACAD_REACTORS")
                                {
                                    ReadCurrentRecord();
                                    if (CE.CodeStr == 330)
                                    {
                                        associatedHatch = CE.ValueStr;
                                    }
                                }
                                break;
                            }
                    }
                }
            } while (CE.CodeStr != 0);

            // An ECS-to-WCS matrix is built from the extrusion vector, and the collected center is
            // transformed with it. Under the DXF arbitrary-axis rule, an extrusion of (0,0,1)
            // makes the object system equal to world, so in that case the center stays as read.
            Matrix m = new Matrix();
            m.ApplyECS2WCS(cir.ExtrusionVector);
            cir.Center = m.Transform(CNT);
            // Placement uses the same layout lookup as the other readers, and it happens after the
            // center transform.
            MiviTro.Professional.vdPrimaries.vdLayout lyout = this.MainDoc.LayOuts.FindName(layoutname);
            if ((lyout != null))
            {
                // current layout
                lyout.Entities.AddItem(cir);
            }
            else
            {
                addto.AddItem(cir);
            }

            // The hatch read follows the circle's placement. It receives addto and the circle, not
            // the layout collection the circle may have gone to.
            if (associatedHatch != "")
            {
                AddHatch(addto, cir);
            }
        }

        /// <summary>
        /// Reads an ARC entity. The center (codes 10/20/30), radius and angles are gathered first,
        /// then the center gets the same extrusion transform as in AddCircle. The arc has no
        /// reactor handling, so no hatch is read after it.
        /// </summary>
        private void AddArc(vdEntities addto)
        {
            string layoutname = "";
            //arc setting generating
            vdArc arc = new vdArc();
            arc.SetUnRegisterDocument(this.MainDoc);
            arc.setDocumentDefaults();

            InitFigureValues(arc, addto);
            DxfRecord CE = CurrentRecord;
            gPoint CNT = new gPoint();

            do
            {
                ReadCurrentRecord();

                if (!IsCommonProperty(arc, CE, false))
                {


                    switch (CE.CodeStr)
                    {
                        case 10:
                            {
                                CNT.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 20:
                            {
                                CNT.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 30:
                            {
                                CNT.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 40:
                            {
                                arc.Radius = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 50:
                            {
                                // DXF angles are in degrees. Multiplying by pi/180 gives radians,
                                // which FixAngle then normalizes; for example, 90 becomes about
                                // 1.5708. The end angle on code 51 is handled the same way.
                                arc.StartAngle = Globals.FixAngle(ReadDouble(CE.ValueStr, Activator.GetNumberFormat()) * 0.017453292519943334);
                                break;
                            }

                        case 51:
                            {
                                arc.EndAngle = Globals.FixAngle(ReadDouble(CE.ValueStr, Activator.GetNumberFormat()) * 0.017453292519943334);
                                break;
                            }

                        case 39:
                            {
                                arc.Thickness = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 210:
                            {
                                arc.ExtrusionVector.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 220:
                            {
                                arc.ExtrusionVector.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 230:
                            {
                                arc.ExtrusionVector.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 330:
                            {
                                layoutname = CE.ValueStr;
                                break;
                            }

                        case 67:
                            {
                                if ((CE.ValueStr.Trim() == "1"))
                                {
                                    //If Paper Space
                                    if ((layoutname == ""))
                                    {
                                        layoutname = MainDoc.LayOuts[0].Name;
                                    }
                                }
                                break;
                            }

                        case 1001:
                            {
                                do
                                {
                                    double[] xprop = new double[3];
                                    HasXprops(arc, xprop, CE, new gPoint());
                                } while (CE.CodeStr == 1001);
                                break;
                            }
                    }
                }
            }
            while (CE.CodeStr != 0);

            // Only the center goes through the matrix. Radius and angles are kept as read.
            Matrix m = new Matrix();
            m.ApplyECS2WCS(arc.ExtrusionVector);
            arc.Center = m.Transform(CNT);
            MiviTro.Professional.vdPrimaries.vdLayout lyout = this.MainDoc.LayOuts.FindName(layoutname);
            if ((lyout != null))
            {
                lyout.Entities.AddItem(arc);
            }
            else
            {
                addto.AddItem(arc);
            }
        }

        /// <summary>
        /// Reads an ELLIPSE entity. The major-axis endpoint, axis ratio and start/end parameters
        /// are collected first. They are turned into lengths and angles in the ellipse's plane only
        /// after the extrusion vector is known.
        /// </summary>
        private void AddEllipse(vdEntities addto)
        {
            vdEllipse ell = new vdEllipse();
            ell.SetUnRegisterDocument(this.MainDoc);
            ell.setDocumentDefaults();
            InitFigureValues(ell, addto);
            gPoint SecEP = new gPoint();
            double ReEP = 0d;
            double EndAN = 0d;
            double MjraDB = 0d;
            string layoutname = "";
            string associatedHatch = "";
            DxfRecord CE = CurrentRecord;

            do
            {
                ReadCurrentRecord();

                if (!IsCommonProperty(ell, CE, false))
                {
                    switch (CE.CodeStr)
                    {
                        case 10:
                            {
                                // The center is written straight into the ellipse from codes
                                // 10/20/30, without the transform that AddCircle and AddArc apply
                                // to their centers.
                                ell.Center.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 20:
                            {
                                ell.Center.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 30:
                            {
                                ell.Center.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 11:
                            {
                                // Codes 11/21/31 give the major-axis endpoint as a vector from the
                                // center, kept here until the plane is known.
                                SecEP.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 21:
                            {
                                SecEP.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 31:
                            {
                                SecEP.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 40:
                            {
                                // Code 40 is the ratio of minor to major axis. It is applied to
                                // the major length after the loop.
                                MjraDB = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 41:
                            {
                                // Codes 41 and 42 are the start and end parameters in radians, not
                                // the angles of the end points. They are converted below. If
                                // either code is absent its parameter stays 0, which gives an
                                // angle of 0.
                                ReEP = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 42:
                            {
                                EndAN = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 39:
                            {
                                ell.Thickness = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 210:
                            {
                                ell.ExtrusionVector.x = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 220:
                            {
                                ell.ExtrusionVector.y = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 230:
                            {
                                ell.ExtrusionVector.z = ReadDouble(CE.ValueStr, Activator.GetNumberFormat());
                                break;
                            }

                        case 330:
                            {
                                layoutname = CE.ValueStr;
                                break;
                            }

                        case 67:
                            {
                                if ((CE.ValueStr.Trim() == "1"))
                                {
                                    //If Paper Space
                                    if ((layoutname == ""))
                                    {
                                        layoutname = this.MainDoc.LayOuts[0].Name;
                                    }
                                }
                                break;
                            }

                        case 1001:
                            {
                                do
                                {
                                    double[] xprop = new double[3];
                                    HasXprops(ell, xprop, CE, new gPoint());
                                } while (CE.CodeStr == 1001);
                                break;
                            }
                        case 102:
                            {
                                if (CE.ValueStr == "{ACAD_REACTORS")
                                {
                                    ReadCurrentRecord();
                                    if (CE.CodeStr == 330)
                                    {
                                        associatedHatch = CE.ValueStr;
                                    }
                                }
                                break;
                            }

                    }
                }
            }
            while (CE.CodeStr != 0);
            // The ECS-to-WCS matrix from the extrusion vector is inverted, so that transforming
            // the world-space axis vector brings it into the ellipse's own plane. Its length and
            // planar direction can then be measured there.
            Matrix m = new Matrix();
            m.ApplyECS2WCS(ell.ExtrusionVector);
            m.Invert();
            SecEP = m.Transform(SecEP);
            // The major length is the length of the axis vector. For example, an axis of (0,10,0)
            // with extrusion (0,0,1) gives 10.
            double majradl = SecEP.Distance3D(new gPoint(0.0d, 0.0d, 0.0d));
            ell.MinorLength = 0d;
            ell.MajorLength = majradl;
            // The major angle is the direction of the plane-space axis vector seen from the
            // origin.
            ell.MajorAngle = Globals.GetAngle(new gPoint(0.0d, 0.0d, 0.0d), SecEP);
            // The minor length is ratio times major length: a ratio of 0.5 with a major length of
            // 10 gives 5. This must run after MajorLength is set, because it reads that value.
            ell.MinorLength = MjraDB * ell.MajorLength;
            gPoint vps = new gPoint(0.0d, 0.0d, 0.0d);
            gPoint vpe = new gPoint(0.0d, 0.0d, 0.0d);
            // Each parameter t is mapped to the point (cos t * major, sin t * minor) on the
            // unrotated ellipse, and that point's direction becomes the angle. With major 10,
            // minor 5 and t = pi/4, the point is about (7.07, 3.54), whose direction is about 0.46
            // rad (26.6 degrees), not 45. For t = pi/2 the point is (0, 5), and the angle equals
            // the parameter.
            vps.x = Math.Cos(ReEP) * ell.MajorLength;
            vps.y = Math.Sin(ReEP) * ell.MinorLength;
            vpe.x = Math.Cos(EndAN) * ell.MajorLength;
            vpe.y = Math.Sin(EndAN) * ell.MinorLength;
            // The angles are measured in the ellipse's unrotated frame and then normalized by
            // FixAngle. MajorAngle is kept separately.
            ell.StartAngle = Globals.FixAngle(Globals.GetAngle(new gPoint(0.0d, 0.0d, 0.0d), vps));
            ell.EndAngle = Globals.FixAngle(Globals.GetAngle(new gPoint(0.0d, 0.0d, 0.0d), vpe));
            // Placement follows the same 330/67 layout lookup as the other readers.
            MiviTro.Professional.vdPrimaries.vdLayout lyout = this.MainDoc.LayOuts.FindName(layoutname);
            if ((lyout != null))
            {
                lyout.Entities.AddItem(ell);
            }
            else
            {
                addto.AddItem(ell);
            }

            // As in AddCircle, a reactor value triggers reading a hatch associated with this
            // ellipse into addto after the ellipse is placed.
            if (associatedHatch != "")
            {
                AddHatch(addto, ell);
            }
        }
    }
}
