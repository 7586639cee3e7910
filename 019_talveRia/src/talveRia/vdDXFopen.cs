/*
 * Reads DXF entity records for solids, text, traces, points and multilines into drawing figures,
 * one entity per call, starting from the reader's current record. Each reader creates its figure,
 * copies document defaults onto it and calls InitFigureValues. It then pulls records until group
 * code 0 comes up, letting IsCommonProperty take shared properties first and reading
 * entity-specific codes in a switch. After the loop it turns OCS coordinates into world
 * coordinates where needed and adds the figure to the layout whose name matches the collected
 * owner value, or to the supplied collection when none matches. Code 0 ends the entity, so that
 * record is left current for the caller.
 */
using System;

using MiviTro.Professional.Utilities;
using MiviTro.Serialize;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using System.Globalization;
using MiviTro.Actions;
using MiviTro.Generics;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using Activator = MiviTro.Serialize.Activator;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Builds a closed, solid-filled polyline from a SOLID entity's corners and adds it to a
        /// matching layout or to addto.
        /// </summary>
        private void AddSolid(vdEntities addto)
        {
            // The figure uses MainDoc's defaults but is not registered there; it only becomes part
            // of the drawing through the AddItem call at the end.
            vdPolyline twoD = new vdPolyline();
            ((vdBaseObject)twoD).SetUnRegisterDocument((vdDocument)MainDoc);
            ((vdPrimary)twoD).setDocumentDefaults();


            this.InitFigureValues((vdFigure)twoD, addto);

            Vertexes pnts = new Vertexes();

            // Each corner starts as a new point, so a coordinate missing from the file keeps
            // whatever value the gPoint constructor gives it.
            gPoint p0 = new gPoint();
            gPoint p1 = new gPoint();
            gPoint p2 = new gPoint();
            gPoint p3 = new gPoint();


            // The extrusion defaults to +Z, so an entity without codes 210/220/230 keeps that
            // direction for the OCS-to-WCS matrix below.
            Vector extrusion = new Vector(0.0, 0.0, 1.0);
            // Stays empty unless code 330 or code 67 sets it, so FindName gets an empty string and
            // the figure normally falls back to addto.
            string plName = "";

            // oldrec is never reassigned, so the loop only moves forward because ReadCurrentRecord
            // refreshes the record object that oldrec refers to.
            DxfRecord oldrec = this.CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                // In a do-while, continue jumps to the code 0 test, so properties taken here, and
                // unknown codes in the default branch, still end the loop correctly.
                if (this.IsCommonProperty((vdFigure)twoD, oldrec, false))
                    continue;
                switch (oldrec.CodeStr)
                {
                    case 10:
                        p0.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        p0.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        p0.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 11:
                        p1.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21:
                        p1.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 31:
                        p1.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    // Codes 12/22/32 fill p3 and codes 13/23/33 fill p2, so the later Add order
                    // p0, p1, p2, p3 lists the file's third and fourth corners swapped to follow
                    // the outline.
                    case 12:
                        p3.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 22:
                        p3.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 32:
                        p3.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 13:
                        p2.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 23:
                        p2.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 33:
                        p2.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 39:
                        ((vdCurve)twoD).Thickness = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 210:
                        extrusion.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        extrusion.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        extrusion.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 330:
                        plName = oldrec.ValueStr;
                        break;
                    // Extended data can hold several 1001 application groups in a row, so
                    // HasXprops is called again while the current record is still a 1001 record.
                    case 1001:
                        do
                        {
                            this.HasXprops((vdFigure)twoD, new double[3], oldrec, new gPoint());
                        } while (oldrec.CodeStr == 1001);
                        break;
                    // Code 67 set to 1 sends the entity to the first layout, but only if no owner
                    // value was read yet; a later 330 record still overwrites plName.
                    case 67:
                        if (oldrec.ValueStr.Trim() == "1" && plName == "")
                        {
                            plName = MainDoc.LayOuts[0].Name;
                        }
                        break;
                    default:
                        continue;
                }
            } while (oldrec.CodeStr != 0);

            // The matrix maps the entity's object coordinates into world coordinates using the
            // extrusion vector collected above.
            Matrix m = new Matrix();
            m.ApplyECS2WCS(extrusion);
            pnts.Add(p0);
            // FindVertexPoint returns -1 when the point is not yet listed, so repeated corners are
            // skipped. For example, corners (0,0), (1,0), then (0,1) for both codes 12 and 13 give
            // a three-vertex triangle.
            if (pnts.FindVertexPoint(p1) == -1)
                pnts.Add(p1);

            if (pnts.FindVertexPoint(p2) == -1)
                pnts.Add(p2);

            if (pnts.FindVertexPoint(p3) == -1)
                pnts.Add(p3);


            // The whole vertex list is transformed in one call, after deduplication, so equal
            // corners are compared in object coordinates.
            m.Transform(pnts);
            twoD.HatchProperties = new vdHatchProperties();
            twoD.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
            // PenColor is read after the loop, so the fill uses the color that IsCommonProperty
            // may have set from the file.
            twoD.HatchProperties.FillColor = twoD.PenColor;

            twoD.Flag = VdConstPlineFlag.PlFlagCLOSE;
            twoD.ExtrusionVector = extrusion;
            twoD.VertexList = pnts;

            // plName holds the raw code 330 value, or the first layout's name from code 67; when
            // no layout has that name, lay is null and addto receives the figure.
            vdLayout lay = MainDoc.LayOuts.FindName(plName);

            if (lay != null)
            {
                lay.Entities.AddItem(twoD);
            }
            else
            {
                addto.AddItem(twoD);
            }
        }

        /// <summary>
        /// Builds a vdText from a TEXT entity, working out justification from codes 72/73 and
        /// choosing which file point becomes the insertion point.
        /// </summary>
        private void AddText(vdEntities addto)
        {
            vdText text = new vdText();

            // ins collects codes 10/20/30 and ali collects codes 11/21/31; both stay in object
            // coordinates until after the loop.
            gPoint ins = new gPoint(), ali = new gPoint();
            Matrix m;
            int textType = 0;
            ((vdBaseObject)text).SetUnRegisterDocument((vdDocument)this.MainDoc);
            ((vdPrimary)text).setDocumentDefaults();
            this.InitFigureValues((vdFigure)text, addto);
            // Starts from baseline-left, standard style and width 1 so that entities without codes
            // 72, 73, 7 or 41 still get complete settings.
            text.VerJustify = VdConstVerJust.vdVerBaseLine;
            text.HorJustify = VdConstHorJust.vdLeft;
            text.Style = this.MainDoc.TextStyles.Standard;
            text.WidthFactor = 1.0;
            VdConstTextstyleFlag topEmbTextFlag = 0;
            string plName = "";
            DxfRecord oldrec = this.CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                if (this.IsCommonProperty((vdFigure)text, oldrec, false))
                    continue;
                switch (oldrec.CodeStr)
                {
                    case 1:
                        text.TextString = this.ConvertString(oldrec.ValueStr);
                        break;
                    case 10:
                        ins.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        ins.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        ins.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 40:
                        text.Height = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 50:
                        // Converts degrees to radians: the factor is about pi/180, so 90 becomes
                        // about 1.5708.
                        text.Rotation = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat()) * 0.017453292519943334;
                        break;
                    case 51:
                        double angle = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        // Angles above 90 are moved into negative degrees, for example 350 becomes
                        // -(360 - 350) = -10. The result stays in degrees, unlike Rotation.
                        if (angle > 90.0)
                            angle = -(360.0 - System.Math.Abs(angle));
                        text.ObliqueAngle = angle;
                        break;
                    case 41:
                        text.WidthFactor = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 11:
                        ali.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21:
                        ali.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 31:
                        ali.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 7:
                        // FindName can return null for an unknown style name; the check after the
                        // loop then falls back to the standard style.
                        text.Style = this.MainDoc.TextStyles.FindName(this.ConvertString(oldrec.ValueStr));
                        break;
                    case 39:
                        text.Thickness = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 210:
                        text.ExtrusionVector.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        text.ExtrusionVector.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        text.ExtrusionVector.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 71:
                        // Code 71 is kept as a flag value and only applied to text.Flag once the
                        // loop ends.
                        topEmbTextFlag = (VdConstTextstyleFlag)int.Parse(oldrec.ValueStr, NumberStyles.Any);
                        break;
                    case 72:
                        // textType is remembered so that a later code 73 can tell whether middle
                        // alignment (type 4) was already chosen; values not listed leave
                        // justification unchanged.
                        textType = int.Parse(oldrec.ValueStr, NumberStyles.Any);
                        switch (textType)
                        {
                            case 1:
                                text.HorJustify = VdConstHorJust.vdCenter;
                                break;
                            case 0:
                                text.HorJustify = VdConstHorJust.vdLeft;
                                break;
                            case 2:
                                text.HorJustify = VdConstHorJust.vdRight;
                                break;
                            case 5:
                                text.HorJustify = VdConstHorJust.vdFit;
                                break;
                            case 4:
                                text.HorJustify = VdConstHorJust.vdCenter;
                                text.VerJustify = VdConstVerJust.vdVerMid;
                                break;
                            case 3:
                                text.HorJustify = VdConstHorJust.vdAlign;
                                break;
                        }

                        break;
                    case 73:
                        switch (int.Parse(oldrec.ValueStr, NumberStyles.Any))
                        {
                            case 0:
                                text.VerJustify = VdConstVerJust.vdVerBaseLine;
                                // Type 4 sets vertical middle itself, so a following 73 value of 0
                                // must not reset it to baseline. This only works when code 72
                                // comes before code 73.
                                if (textType == 4)
                                    text.VerJustify = VdConstVerJust.vdVerMid;
                                break;
                            case 1:
                                text.VerJustify = VdConstVerJust.vdVerBottom;
                                break;
                            case 2:
                                text.VerJustify = VdConstVerJust.vdVerMid;
                                break;
                            case 3:
                                text.VerJustify = VdConstVerJust.vdVerTop;
                                break;
                        }

                        break;
                    case 330:
                        plName = oldrec.ValueStr;
                        break;
                    case 1001:
                        do
                        {
                            this.HasXprops((vdFigure)text, new double[3], oldrec, new gPoint());
                        } while (oldrec.CodeStr == 1001);

                        break;
                    case 67:
                        if (oldrec.ValueStr.Trim() == "1" && plName == "")
                        {
                            plName = this.MainDoc.LayOuts[0].Name;
                        }
                        break;
                    default:
                        continue;
                }
            } while (oldrec.CodeStr != 0);
            // Covers both an unknown code 7 name and a style that was never set to a valid one.
            if (text.Style == null)
                text.Style = this.MainDoc.TextStyles.Standard;
            text.Flag = topEmbTextFlag;
            m = new Matrix();
            // The extrusion vector may have been changed by codes 210-230, so the matrix is built
            // only after all records are read.
            m.ApplyECS2WCS(text.ExtrusionVector);
            ins = m.Transform(ins);
            ali = m.Transform(ali);
            // Baseline-left, align and fit text keep the first point as insertion and the second
            // as alignment; every other justification swaps them.
            if (text.VerJustify == VdConstVerJust.vdVerBaseLine && text.HorJustify == VdConstHorJust.vdLeft || text.HorJustify == VdConstHorJust.vdAlign || text.HorJustify == VdConstHorJust.vdFit)
            {
                text.InsertionPoint = ins;
                text.AlignmentPoint = ali;
            }
            else
            {
                text.AlignmentPoint = ins;
                text.InsertionPoint = ali;
            }
            // Any justification other than baseline-left, align or fit puts the second point in
            // InsertionPoint. For example, fit text with vertical middle takes the first branch
            // above and then gets ali here, so both points end up equal to ali.
            if (text.HorJustify != VdConstHorJust.vdFit && text.HorJustify != VdConstHorJust.vdAlign && text.HorJustify != VdConstHorJust.vdLeft || text.VerJustify != VdConstVerJust.vdVerBaseLine)
                text.InsertionPoint = ali;
            vdLayout pl = this.MainDoc.LayOuts.FindName(plName);
            if (pl != null)
            {
                pl.Entities.AddItem(text);
            }
            else
            {
                addto.AddItem(text);
            }
        }

        /// <summary>
        /// Builds a closed polyline from a TRACE entity's four corners; unlike AddSolid it does not
        /// fill the outline or remove repeated corners.
        /// </summary>
        private void AddTrace(vdEntities addto)
        {
            MiviTro.Professional.vdFigures.vdPolyline twoD = new MiviTro.Professional.vdFigures.vdPolyline();
            ((MiviTro.Professional.vdObjects.vdBaseObject)twoD).SetUnRegisterDocument(MainDoc);
            ((MiviTro.Professional.vdObjects.vdPrimary)twoD).setDocumentDefaults();


            this.InitFigureValues(twoD, addto);

            gPoint p0 = new gPoint(), p1 = new gPoint(), p2 = new gPoint(), p3 = new gPoint();
            Vertexes pnts;
            DxfRecord oldrec = this.CurrentRecord;
            string plName = "";
            do
            {
                this.ReadCurrentRecord();
                if (this.IsCommonProperty((vdFigure)twoD, oldrec, false))
                    continue;
                switch (oldrec.CodeStr)
                {
                    case 10:
                        p0.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        p0.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        p0.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 11:
                        p1.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21:
                        p1.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 31:
                        p1.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 12:
                        p2.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 22:
                        p2.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 32:
                        p2.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 13:
                        p3.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 23:
                        p3.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 33:
                        p3.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 39:
                        twoD.Thickness = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 210:
                        // The extrusion is written straight into the figure's own vector, so no
                        // separate default is set here and the figure keeps its initial value when
                        // the codes are missing.
                        twoD.ExtrusionVector.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        twoD.ExtrusionVector.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        twoD.ExtrusionVector.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 330:
                        plName = oldrec.ValueStr;
                        break;
                    case 1001:
                        do
                        {
                            this.HasXprops((vdFigure)twoD, new double[3], oldrec, new gPoint());
                        } while (oldrec.CodeStr == 1001);

                        break;
                    case 67:
                        if (oldrec.ValueStr.Trim() == "1" && plName == "")
                        {
                            plName = this.MainDoc.LayOuts[0].Name;
                        }
                        break;
                    default:
                        continue;
                }
            } while (oldrec.CodeStr != 0);
            Matrix m = new Matrix();
            m.ApplyECS2WCS(twoD.ExtrusionVector);
            // Each corner is transformed on its own before the list is built, so all four corners
            // are always kept, even when two of them are equal.
            p0 = m.Transform(p0);
            p1 = m.Transform(p1);
            p2 = m.Transform(p2);
            p3 = m.Transform(p3);
            pnts = new Vertexes();
            pnts.Add(p0);
            pnts.Add(p1);
            // Adding p3 (codes 13/23/33) before p2 (codes 12/22/32) lists the corners around the
            // outline rather than in file order.
            pnts.Add(p3);
            pnts.Add(p2);
            twoD.Flag = VdConstPlineFlag.PlFlagCLOSE;
            twoD.VertexList = pnts;
            vdLayout lay = MainDoc.LayOuts.FindName(plName);

            if (lay != null)
            {
                lay.Entities.AddItem((vdFigure)twoD);
            }
            else
            {
                addto.AddItem((vdFigure)twoD);
            }

        }

        /// <summary>
        /// Reads a POINT entity into a vdPoint, with its position and extrusion written directly
        /// onto the figure.
        /// </summary>
        private void AddPoint(vdEntities addto)
        {
            vdPoint twoD = new vdPoint();
            ((vdBaseObject)twoD).SetUnRegisterDocument((vdDocument)MainDoc);
            ((vdPrimary)twoD).setDocumentDefaults();
            this.InitFigureValues((vdFigure)twoD, addto);
            string plName = "";
            DxfRecord oldrec = this.CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                if (this.IsCommonProperty((vdFigure)twoD, oldrec, false))
                    continue;
                switch (oldrec.CodeStr)
                {
                    case 10:
                        twoD.InsertionPoint.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        twoD.InsertionPoint.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        twoD.InsertionPoint.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 210:
                        ((gPoint)twoD.ExtrusionVector).x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        twoD.ExtrusionVector.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        twoD.ExtrusionVector.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 330:
                        plName = oldrec.ValueStr;
                        break;
                    case 1001:
                        do
                        {
                            this.HasXprops((vdFigure)twoD, new double[3], oldrec, new gPoint());
                        } while (oldrec.CodeStr == 1001);
                        break;
                    case 67:
                        if (oldrec.ValueStr.Trim() == "1" && plName == "")
                        {
                            plName = this.MainDoc.LayOuts[0].Name;
                        }
                        break;
                    default:
                        continue;
                }
            } while (oldrec.CodeStr != 0);
            vdLayout lay = this.MainDoc.LayOuts.FindName(plName);
            // With bit 256 of ImportDWGFlags set, points on the DEFPOINTS layer (compared without
            // case) are dropped. Their records have already been read, so the reader still ends on
            // the code 0 record.
            if (((int)this.MainDoc.FileProperties.ImportDWGFlags & 256) == 256 && string.Compare(twoD.Layer.Name.ToUpper(), "DEFPOINTS") == 0)
                return;
            if (lay != null)
            {
                lay.Entities.AddItem((vdFigure)twoD);
            }
            else
            {
                addto.AddItem((vdFigure)twoD);
            }


        }

        /// <summary>
        /// Reads an MLINE entity into a vdMultiline, collecting vertices, flags, justification and
        /// per-vertex joint data.
        /// </summary>
        private void AddMultiline(vdEntities addto)
        {
            // One array is reused for every HasXprops call on this entity, unlike the other
            // readers, which pass a new array each time.
            double[] xprops = new double[3];
            MiviTro.Professional.vdFigures.vdMultiline multiline = new MiviTro.Professional.vdFigures.vdMultiline(MainDoc);


            Vector extrusion = new Vector();
            Vector vector = new Vector();
            Vertex vertex = new Vertex();

            string plName = "";
            // Created only when a code 74 record appears, so multilines without joint data add
            // nothing to MultiJoints.
            MiviTro.Professional.vdFigures.MultiLineJoints mlstubs = null;
            DxfRecord oldrec = this.CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                if (this.IsCommonProperty((vdFigure)multiline, oldrec, false))
                    continue;
                switch (oldrec.CodeStr)
                {
                    case 2:
                        // An unknown style name creates a new style with that name, so the
                        // multiline always gets a style object when code 2 is present.
                        MiviTro.Professional.vdPrimaries.vdMultilineStyle mstyle = MainDoc.MultilineStyles.FindName(oldrec.ValueStr);
                        if (mstyle == null)
                            mstyle = MainDoc.MultilineStyles.Add(oldrec.ValueStr);
                        multiline.MultilineStyle = mstyle;
                        break;
                    case 40:
                        multiline.ScaleFactor = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 11:
                        // Code 11 starts a new vertex and only code 31 appends it, so a vertex is
                        // added only once its z value has arrived.
                        vertex = new Vertex();
                        vertex.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21:
                        vertex.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 31:
                        vertex.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        multiline.VertexList.Add(vertex);
                        break;
                    case 13:
                        // Codes 13/23/33 set the direction vector used when the following code 74
                        // record builds a joint for the current vertex.
                        vector = new Vector();
                        vector.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 23:
                        vector.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 33:
                        vector.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 70:
                        int n1 = int.Parse(oldrec.ValueStr, NumberStyles.Any);
                        // Values 0, 1 and 2 map to baseline, top and bottom; any other value falls
                        // back to top.
                        switch (n1)
                        {
                            case 0:
                                multiline.Justification = VdConstMultilineJustification.vdJ_Baseline;
                                break;
                            case 1:
                                multiline.Justification = VdConstMultilineJustification.vdJ_Top;
                                break;
                            case 2:
                                multiline.Justification = VdConstMultilineJustification.vdJ_Bottom;
                                break;
                            default:
                                multiline.Justification = VdConstMultilineJustification.vdJ_Top;
                                break;
                        }
                        break;
                    case 71:
                        int num2 = int.Parse(oldrec.ValueStr, NumberStyles.Any);
                        // Bits 2, 4 and 8 each add their own flag to the ones already on the
                        // multiline; other bits are ignored.
                        if ((num2 & 2) == 2)
                            multiline.Flags = multiline.Flags | VdConstMultilineFlags.vdMlineHasSegments;
                        if ((num2 & 4) == 4)
                            multiline.Flags = multiline.Flags | VdConstMultilineFlags.vdMlineClosePath;
                        if ((num2 & 8) != 8)
                            break;
                        multiline.Flags = multiline.Flags | VdConstMultilineFlags.vdMlineHasMiterVertices;
                        break;
                    case 72:
                        int.Parse(oldrec.ValueStr, NumberStyles.Any);
                        break;
                    case 73:
                        int.Parse(oldrec.ValueStr, NumberStyles.Any);
                        break;
                    case 74:
                        // The code 74 value is the number of records to read next. Records with
                        // other codes in that span are read but ignored.
                        int textStyle = int.Parse(oldrec.ValueStr, NumberStyles.Any);
                        if (mlstubs == null)
                            mlstubs = new MiviTro.Professional.vdFigures.MultiLineJoints();

                        DoubleArray doubleArray = new DoubleArray();
                        double stubLen = 0.0;
                        for (int index = 0; index < textStyle; ++index)
                        {
                            this.ReadCurrentRecord();
                            if (oldrec.CodeStr == 41)
                            {
                                // The first code 41 value becomes the stub length; later ones go
                                // into doubleArray. This holds only if the first record in the
                                // span is a 41.
                                if (index == 0)
                                {
                                    stubLen = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                                }
                                else
                                {
                                    doubleArray.Add(this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat()));
                                }
                            }
                        }
                        // A joint is stored only when doubleArray has at least two values, which
                        // means at least three code 41 records in total.
                        if (doubleArray.Count > 1)
                        {
                            // ps is placed from the current vertex along the 2D angle of the
                            // direction vector, at the stub length.
                            gPoint ps = ((gPoint)vertex).Polar(vector.Angle2DDirection(), stubLen);
                            mlstubs.AddItem(new MiviTro.Professional.vdFigures.MultiLineJoint(vertex, stubLen, doubleArray, ps));
                        }

                        break;
                    case 210:
                        extrusion.x = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        extrusion.y = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        extrusion.z = this.ReadDouble(oldrec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 1001:
                        do
                        {
                            this.HasXprops((vdFigure)multiline, xprops, oldrec, new gPoint());
                        } while (oldrec.CodeStr == 1001);

                        break;
                    case 67:
                        if (oldrec.ValueStr.Trim() == "1" && plName == "")
                        {
                            plName = this.MainDoc.LayOuts[0].Name;
                        }
                        break;
                    default:
                        continue;
                }
            } while (oldrec.CodeStr != 0);
            // Links the collected joints to this multiline in MultiJoints so they stay attached to
            // it after this method returns.
            if (mlstubs != null)
                this.MultiJoints.AddItem(new mMultilineJoints(multiline, mlstubs));

            // The extrusion is assigned but the vertices are not transformed here, unlike the
            // solid, trace and text readers.
            multiline.ExtrusionVector = extrusion;
            // This reader has no code 330 case, so only code 67 can point plName at a layout;
            // otherwise the name is empty and the multiline normally goes to addto.
            vdLayout lay = this.MainDoc.LayOuts.FindName(plName);
            if (lay != null)
            {
                lay.Entities.AddItem((vdFigure)multiline);
            }
            else
            {
                addto.AddItem((vdFigure)multiline);
            }
        }

    }
}
