/*
 * Writes drawing figures out as DXF R12-style group-code records, one AddRecord call per
 * code/value pair, so the call order is the output order. Each Add…12 method casts the figure to
 * its concrete type and emits the entity-type record (group 0). It then calls
 * addcommonproperties12, writes the geometry codes, and ends with optional extras: xproperties,
 * URL/tooltip and AddVDEXTRAPARAM. Inserts with attributes, sampled ellipses and polyfaces write
 * follow-on ATTRIB or VERTEX records closed by a SEQEND that takes a fresh handle from MainDoc.
 * Rectangles are rebuilt as a temporary polyline and handed to AddPolyline12.
 */
using System;
using System.Collections.Generic;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Emits one ATTRIB record set; AddInsert12 calls it once per attribute, passing the
        /// insert's handle as owner, so the output lands between the INSERT header and its SEQEND.
        /// </summary>
        private void AddAtribute12(vdFigure entity, string owner, bool add67)
        {
            // Callers must pass a vdAttrib: the as-cast otherwise yields null and the first
            // property access below throws.
            vdAttrib attrib = entity as vdAttrib;
            this.AddRecord(0, "ATTRIB");
            addcommonproperties12(attrib, owner, add67);
            double th = attrib.Thickness;
            // Thickness (group 39) is written only when it is exactly non-zero, so flat attributes
            // carry no 39 record.
            if (!th.Equals(0))
            {
                this.AddRecord(39, attrib.Thickness);
            }
            Vector extrusion = attrib.ExtrusionVector;
            gPoint insPoint = attrib.InsertionPoint;
            gPoint algPoint = attrib.AlignmentPoint;
            int dxfHJust = 0;
            int dxfVJust = 0;
            // Builds a WCS-to-ECS matrix from the extrusion vector so both text points are written
            // in the entity's own coordinate system, which is what the 210/220/230 extrusion
            // written later refers to.
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(extrusion);
            insPoint = matrix.Transform(insPoint);
            algPoint = matrix.Transform(algPoint);
            bool isreal;
            // isreal is false for baseline-left, Fit and None justification, where the insertion
            // point is the primary point; every other combination makes the alignment point
            // primary and swaps which point goes to group 10 and which to group 11.
            if ((( attrib.VerJustify==VdConstVerJust.VdTextVerBaseLine && attrib.HorJustify==VdConstHorJust.VdTextLeft)
                ||(attrib.HorJustify==VdConstHorJust.VdTextFit||attrib.HorJustify==VdConstHorJust.VdTextNone)))
                isreal= false;
            else isreal = true;
            // Maps the horizontal justification to a DXF code, e.g. Center with vertical centre
            // gives 4, Right gives 2. RealCenter and RealRight leave it at 0 but still make isreal
            // true.
            switch (attrib.HorJustify)
            {
                case VdConstHorJust.VdTextFit: dxfHJust = 3; break;
                case VdConstHorJust.VdTextCenter:
                    dxfHJust = 1;
                    if (attrib.VerJustify == VdConstVerJust.VdTextVerCen)
                    {
                        dxfHJust = 4;
                    }
                    break;
                case VdConstHorJust.VdTextNone: dxfHJust = 5; break;
                case VdConstHorJust.VdTextLeft: dxfHJust = 0; break;
                case VdConstHorJust.VdTextRight: dxfHJust = 2; break;
                case VdConstHorJust.VdTextRealCenter: break;
                case VdConstHorJust.VdTextRealRight: break;
            }

            // Vertical codes are 0 baseline, 1 bottom, 2 middle, 3 top; example: Right and Top
            // give 72 = 2 and 74 = 3.
            switch (attrib.VerJustify)
            {
                case VdConstVerJust.VdTextVerBaseLine: dxfVJust = 0; if (dxfHJust == 4) { dxfVJust = 2; } break;
                case VdConstVerJust.VdTextVerBottom: dxfVJust = 1; break;
                case VdConstVerJust.VdTextVerCen: dxfVJust = 2; break;
                case VdConstVerJust.VdTextVerTop: dxfVJust = 3; break;
            }
            // Group 10 gets the alignment point when isreal is set, otherwise the insertion point;
            // e.g. baseline-left writes the insertion point here.
            if (isreal)
            {
                this.AddRecord(10, algPoint.x);
                this.AddRecord(20, algPoint.y);
                this.AddRecord(30, algPoint.z);
            }
            else
            {
                this.AddRecord(10, insPoint.x);
                this.AddRecord(20, insPoint.y);
                this.AddRecord(30, insPoint.z);
            }
            this.AddRecord(40, attrib.Height);
            // Group 1 holds a single line, so CRLF pairs are replaced first and then lone LFs;
            // "A\r\nB" becomes "A B" rather than "A  B".
            this.AddRecord(1, attrib.ValueString.Replace("\r\n", " ").Replace("\n", " "));

            // Radians to degrees, e.g. PI/2 becomes 90; omitted when within the class's equality
            // tolerance of 0.
            double rot = attrib.Rotation * 180 / Math.PI;
            if (!Globals.AreEqual(rot, 0, equality)) this.AddRecord(50, rot);
            // Width factor 1 is the default and is skipped within the same tolerance.
            if (!Globals.AreEqual(attrib.WidthFactor, 1, equality)) this.AddRecord(41, attrib.WidthFactor);
            // The text generation flag is written as the integer string of its enum value, and
            // only when it is not vdStyleNotUsed.
            if (attrib.Flag != VdConstTextstyleFlag.vdStyleNotUsed) this.AddRecord(71, attrib.Flag.GetHashCode().ToString());
            // Justification 0 (left) is the default, so group 72 is skipped for it.
            if (dxfHJust != 0) this.AddRecord(72, dxfHJust.ToString());
            // The style name is compared upper-cased, so "Standard" or "standard" also omit group
            // 7.
            if ((!attrib.Style.Name.ToUpper().Equals("STANDARD"))) this.AddRecord(7, attrib.Style.Name);
            // Group 11 receives whichever point group 10 did not, completing the swap chosen by
            // isreal.
            if (isreal)
            {
                this.AddRecord(11, insPoint.x);
                this.AddRecord(21, insPoint.y);
                this.AddRecord(31, insPoint.z);
            }
            else
            {
                this.AddRecord(11, algPoint.x);
                this.AddRecord(21, algPoint.y);
                this.AddRecord(31, algPoint.z);
            }
            // The extrusion is written only when it differs exactly from (0,0,1), the default
            // direction.
            if (!(extrusion.x.Equals(0) && extrusion.y.Equals(0) && extrusion.z.Equals(1)))
            {

                this.AddRecord(210, extrusion.x);
                this.AddRecord(220, extrusion.y);
                this.AddRecord(230, extrusion.z);
            }
            // The AcDbAttribute subclass marker comes before the tag and the attribute flags.
            this.AddRecord(100, "AcDbAttribute");
            this.AddRecord(2, attrib.TagString);
            // Flag bits: 1 for invisible and 2 for constant, so an invisible constant attribute
            // writes 70 = 3.
            int flag = 0;
            if (attrib.InVisibleMode)
                flag += 1;
            if (attrib.IsConstant)
                flag += 2;
            this.AddRecord(70, flag.ToString());
            // ATTRIB stores vertical justification under 74, whereas AddText12 uses 73 for the
            // same value.
            this.AddRecord(74, dxfVJust.ToString());

            // The same optional tail closes every entity here: xproperties only when any exist,
            // and URL/tooltip when either string is non-empty.
            if (entity.XProperties.Count > 0)
            {
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                //URl and tooltip
                this.AddURLTool(entity);
            }
            // Extra parameters are written when a label exists or the pen width is non-zero.
            if (entity.Label != "" || !entity.PenWidth.Equals(0))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
        /// <summary>
        /// Writes an INSERT of insert.Block by name. When the insert has attributes, group 66 = 1
        /// announces that ATTRIB records follow, and they are written after the insert's own tail
        /// and closed with SEQEND.
        /// </summary>
        private void AddInsert12(vdFigure entity, string owner, bool add67)
        {
            vdInsert insert = entity as vdInsert;
            Vector extrusion = insert.ExtrusionVector;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(extrusion);
            this.AddRecord(0, "INSERT");
            addcommonproperties12(insert, owner, add67);
            int attcount = insert.Attributes.Count;
            if (attcount != 0) this.AddRecord(66, "1");
            this.AddRecord(2, insert.Block.Name);
            // The insertion point is converted to ECS with the matrix built from the extrusion,
            // matching the 210/220/230 written below.
            gPoint insPnt = matrix.Transform(insert.InsertionPoint);
            this.AddRecord(10, insPnt.x);
            this.AddRecord(20, insPnt.y);
            this.AddRecord(30, insPnt.z);

            //scale
            if (insert.Xscale != 1.0) this.AddRecord(41, insert.Xscale);
            // Each scale factor is written only when it differs exactly from 1; the X scale above
            // follows the same rule.
            if (insert.Yscale != 1.0) this.AddRecord(42, insert.Yscale);
            if (insert.Zscale != 1.0) this.AddRecord(43, insert.Zscale);

            //rotation
            double rot = insert.Rotation * 180 / Math.PI;
            // Here the raw radian value must be exactly non-zero, unlike TEXT and ATTRIB, which
            // test the degree value against a tolerance.
            if (!insert.Rotation.Equals(0))
            {
                this.AddRecord(50, rot);
            }
            if (!(extrusion.x.Equals(0) && extrusion.y.Equals(0) && extrusion.z.Equals(1)))
            {

                this.AddRecord(210, extrusion.x);
                this.AddRecord(220, extrusion.y);
                this.AddRecord(230, extrusion.z);
            }

            if (entity.XProperties.Count > 0)
            {
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                //URl and tooltip
                this.AddURLTool(entity);
            }
            if (entity.Label != "" || !entity.PenWidth.Equals(0))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
            // The attribute count captured before group 66 decides both the 66 flag and this
            // block, so the flag and the ATTRIB/SEQEND records stay consistent.
            if (attcount != 0)
            {
                foreach (vdAttrib attrib in insert.Attributes)
                {
                    // Each attribute is written with the insert's handle as its owner and the same
                    // add67 setting as the insert.
                    this.AddAtribute12(attrib, insert.Handle.ToStringValue(),add67);
                }
                // SEQEND gets a newly created document handle and the insert's layer, closing the
                // attribute sequence.
                this.AddRecord(0, "SEQEND");
                this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
                this.AddRecord(8, insert.Layer.Name);
            }
        }
        /// <summary>
        /// Writes a TEXT entity. Point selection, justification mapping and optional codes mirror
        /// AddAtribute12, except vertical justification goes to group 73 and the string passes
        /// through StringToDXF.
        /// </summary>
        private void AddText12(vdFigure entity, string owner, bool add67)
        {
            vdText text = entity as vdText;
            this.AddRecord(0, "TEXT");
            addcommonproperties12(text, owner, add67);
            double th = text.Thickness;
            if (!th.Equals(0))
            {
                this.AddRecord(39, text.Thickness);
            }
            Vector extrusion = text.ExtrusionVector;
            gPoint insPoint = text.InsertionPoint;
            gPoint algPoint = text.AlignmentPoint;
            int dxfHJust = 0;
            int dxfVJust = 0;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(extrusion);
            insPoint = matrix.Transform(insPoint);
            algPoint = matrix.Transform(algPoint);
            bool isreal;
            if ((( text.VerJustify==VdConstVerJust.VdTextVerBaseLine && text.HorJustify==VdConstHorJust.VdTextLeft)
                ||(text.HorJustify==VdConstHorJust.VdTextFit||text.HorJustify==VdConstHorJust.VdTextNone)))
                isreal= false;
            else isreal = true;
            
            switch (text.HorJustify)
            {
                case VdConstHorJust.VdTextFit: dxfHJust=3;break;
                case VdConstHorJust.VdTextCenter: 
                    dxfHJust=1;
                    if (text.VerJustify == VdConstVerJust.VdTextVerCen)
                    {
                        dxfHJust = 4;
                    }
                    break;
                case VdConstHorJust.VdTextNone:dxfHJust=5;break;
                case VdConstHorJust.VdTextLeft:dxfHJust=0;break;
                case VdConstHorJust.VdTextRight:dxfHJust=2;break;
                case VdConstHorJust.VdTextRealCenter:break;
                case VdConstHorJust.VdTextRealRight:break;
            }

            switch (text.VerJustify)
            {
                case VdConstVerJust.VdTextVerBaseLine:dxfVJust=0;if (dxfHJust == 4) { dxfVJust = 2; }; break;
                case VdConstVerJust.VdTextVerBottom: dxfVJust=1; break;
                case VdConstVerJust.VdTextVerCen: dxfVJust=2; break;
                case VdConstVerJust.VdTextVerTop:dxfVJust=3; break;
            }
            if (isreal)
            {
                this.AddRecord(10, algPoint.x);
                this.AddRecord(20, algPoint.y);
                this.AddRecord(30, algPoint.z);
            }
            else
            {
                this.AddRecord(10, insPoint.x);
                this.AddRecord(20, insPoint.y);
                this.AddRecord(30, insPoint.z);
            }
            this.AddRecord(40, text.Height);
            // The style is looked up by name in the document's text styles; if it is not found, no
            // underline handling happens.
            vdTextstyle tsyle = MainDoc.TextStyles.FindName(text.Style.Name);
            string textString = text.TextString;
            // Underline is expressed by the %%u prefix, added only once: text already starting
            // with %%u is left as is.
            if (tsyle != null && tsyle.Extra.IsUnderLine && !textString.StartsWith("%%u"))
                textString = "%%u"+ textString;
            this.AddRecord(1, StringToDXF(textString));

            double rot = text.Rotation * 180 / Math.PI;
            if (!Globals.AreEqual(rot, 0, equality)) this.AddRecord(50, rot);
            if (!Globals.AreEqual(text.WidthFactor, 1, equality)) this.AddRecord(41, text.WidthFactor);
            if (text.Flag != VdConstTextstyleFlag.vdStyleNotUsed) this.AddRecord(71, text.Flag.GetHashCode().ToString());
            if (dxfHJust != 0) this.AddRecord(72, dxfHJust.ToString());
            if ((!text.Style.Name.ToUpper().Equals("STANDARD"))) this.AddRecord(7, text.Style.Name);
            if (isreal)
            {
                this.AddRecord(11, insPoint.x);
                this.AddRecord(21, insPoint.y);
                this.AddRecord(31, insPoint.z);
            }
            else
            {
                this.AddRecord(11, algPoint.x);
                this.AddRecord(21, algPoint.y);
                this.AddRecord(31, algPoint.z);
            }
            if (!(extrusion.x.Equals(0) && extrusion.y.Equals(0) && extrusion.z.Equals(1)))
            {

                this.AddRecord(210, extrusion.x);
                this.AddRecord(220, extrusion.y);
                this.AddRecord(230, extrusion.z);
            }
            // Vertical justification is always written, even when 0.
            this.AddRecord(73, dxfVJust.ToString());

            if (entity.XProperties.Count > 0)
            {
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                //URl and tooltip
                this.AddURLTool(entity);
            }
            if (entity.Label != "" || !entity.PenWidth.Equals(0))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Writes an ARC. The centre is converted to ECS, the radius goes to 40, and both angles
        /// are always written in degrees after the AcDbArc marker.
        /// </summary>
        private void AddArc12(vdFigure entity, string owner, bool add67)
        {
            vdArc arc = entity as vdArc;
            this.AddRecord(0, "ARC");
            addcommonproperties12(arc, owner, add67);
            double th = arc.Thickness;
            if (!th.Equals(0))
            {
                this.AddRecord(39, arc.Thickness);
            }
            gPoint cen = arc.Center;
            Vector extrusion = arc.ExtrusionVector;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(extrusion);
            cen = matrix.Transform(cen);

            this.AddRecord(10, cen.x);
            this.AddRecord(20, cen.y);
            this.AddRecord(30, cen.z);
            this.AddRecord(40, arc.Radius);
            if (!(extrusion.x.Equals(0) && extrusion.y.Equals(0) && extrusion.z.Equals(1)))
            {

                this.AddRecord(210, extrusion.x);
                this.AddRecord(220, extrusion.y);
                this.AddRecord(230, extrusion.z);
            }
            this.AddRecord(100, "AcDbArc");
            // Start and end angles are converted from radians, e.g. 0 and PI give 50 = 0 and 51 =
            // 180.
            double startrot = arc.StartAngle * 180 / Math.PI;
            double endrot = arc.EndAngle * 180 / Math.PI;
            this.AddRecord(50, startrot);
            this.AddRecord(51, endrot);

            if (entity.XProperties.Count > 0)
            {
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                //URl and tooltip
                this.AddURLTool(entity);
            }
            // Extra parameters are considered only when HatchProperties is non-null; then a fill
            // mode other than none, a label or a pen width each trigger them.
            if (arc.HatchProperties != null)
            {
                if (arc.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0))
                {
                    this.AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }
        /// <summary>
        /// Writes a LINE with thickness and both endpoints.
        /// </summary>
        private void AddLine12(vdFigure entity, string owner, bool add67)
        {
            vdLine line = entity as vdLine;
            this.AddRecord(0, "LINE");
            addcommonproperties12(line, owner, add67);
            double th = line.Thickness;
            if (!th.Equals(0))
            {
                this.AddRecord(39, line.Thickness);
            }
            // Endpoints are written as stored, with no ECS conversion and no extrusion record.
            gPoint start = line.StartPoint;
            this.AddRecord(10, (double)start.x);
            this.AddRecord(20, (double)start.y);
            this.AddRecord(30, (double)start.z);
            gPoint end = line.EndPoint;
            this.AddRecord(11, end.x);
            this.AddRecord(21, end.y);
            this.AddRecord(31, end.z);

            if (entity.XProperties.Count > 0)
            {
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                //URl and tooltip
                this.AddURLTool(entity);
            }
            if (entity.Label != "" || !entity.PenWidth.Equals(0))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
        /// <summary>
        /// Writes a CIRCLE: optional thickness, ECS centre, radius, optional extrusion, then the
        /// same tail as AddArc12, including the fill-mode condition.
        /// </summary>
        private void AddCircle12(vdFigure entity, string owner, bool add67)
        {
            vdCircle circle = entity as vdCircle;
            this.AddRecord(0, "CIRCLE");
            this.addcommonproperties12(entity, owner, add67);
            double th = circle.Thickness;
            if (!th.Equals(0))
            {
                this.AddRecord(39, circle.Thickness);
            }
            gPoint cen = circle.Center;
            Vector extrusion = circle.ExtrusionVector;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(extrusion);
            cen = matrix.Transform(cen);

            this.AddRecord(10, cen.x);
            this.AddRecord(20, cen.y);
            this.AddRecord(30, cen.z);
            this.AddRecord(40, circle.Radius);

            if (!(extrusion.x.Equals(0) && extrusion.y.Equals(0) && extrusion.z.Equals(1)))
            {

                this.AddRecord(210, extrusion.x);
                this.AddRecord(220, extrusion.y);
                this.AddRecord(230, extrusion.z);
            }

            if (entity.XProperties.Count > 0)
            {
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                //URl and tooltip
                this.AddURLTool(entity);
            }
            if (circle.HatchProperties != null)
            {
                if (circle.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0))
                {
                    this.AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }
        /// <summary>
        /// Writes a POINT. The position is written untransformed, followed by the extrusion when it
        /// is not (0,0,1).
        /// </summary>
        private void AddPoint12(vdFigure entity, string owner, bool add67)
        {
            vdPoint point = entity as vdPoint;
            this.AddRecord(0, "POINT");
            addcommonproperties12(point, owner, add67);
            gPoint inspoint = point.InsertionPoint;
            this.AddRecord(10, inspoint.x);
            this.AddRecord(20, inspoint.y);
            this.AddRecord(30, inspoint.z);
            Vector extrusion = point.ExtrusionVector;

            if (!(extrusion.x.Equals(0) && extrusion.y.Equals(0) && extrusion.z.Equals(1)))
            {

                this.AddRecord(210, extrusion.x);
                this.AddRecord(220, extrusion.y);
                this.AddRecord(230, extrusion.z);
            }

            if (entity.XProperties.Count > 0)
            {
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                //URl and tooltip
                this.AddURLTool(entity);
            }
            if (entity.Label != "" || !entity.PenWidth.Equals(0))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Writes a 3DFACE from exactly four vertices, mapping corners 0 to 3 to groups 10/20/30
        /// through 13/23/33.
        /// </summary>
        private void Add3DFace12(vdFigure entity, string owner, bool add67)
        {
            vd3DFace face3d = entity as vd3DFace;
            gPoints points = face3d.VertexList;
            // Any other vertex count returns before anything is written, so the figure is left out
            // of the output.
            if (points.Count != 4)
            {
                return;
            }

            this.AddRecord(0, "3DFACE");
            //writecommonproperies
            addcommonproperties12(face3d, owner, add67);
            this.AddRecord(10, (double)points[0].x);
            this.AddRecord(20, (double)points[0].y);
            this.AddRecord(30, (double)points[0].z);
            this.AddRecord(11, (double)points[1].x);
            this.AddRecord(21, (double)points[1].y);
            this.AddRecord(31, (double)points[1].z);
            this.AddRecord(12, points[2].x);
            this.AddRecord(22, points[2].y);
            this.AddRecord(32, points[2].z);
            this.AddRecord(13, points[3].x);
            this.AddRecord(23, points[3].y);
            this.AddRecord(33, points[3].z);
            // Group 70 carries the edge visibility value cast to int and written as a string.
            this.AddRecord(70, ((int)face3d.visibility).GetHashCode().ToString());

            if (entity.XProperties.Count > 0)
            {
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                //URl and tooltip
                this.AddURLTool(entity);
            }
            if (entity.Label != "" || !entity.PenWidth.Equals(0))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
        /// <summary>
        /// Exports an ellipse as a closed POLYLINE approximated by sampled points, followed by one
        /// VERTEX per sample and a SEQEND.
        /// </summary>
        private void AddEllipse12(vdFigure entity, string owner, bool add67)
        {
            vdEllipse ellipse = entity as vdEllipse;
            // Samples about 128 points; an empty result returns before anything is written.
            gPoints points = ellipse.GetSamplePoints(128, 0);//look you are gettind sample points interpolation around 128
            if (points.Count == 0)
            {
                return;
            }
            // The first sample's z becomes the polyline elevation in group 30, while the base x/y
            // are written as 0.
            double zdist = points[0].z;
            this.AddRecord(0, "POLYLINE");
            //writecommonproperies
            addcommonproperties12(ellipse, owner, add67);
            // 66 = 1 announces following VERTEX records; 70 = 1 marks the polyline closed.
            this.AddRecord(66, "1");//Vertex OK!
            this.AddRecord(70, "1");
            this.AddRecord(10, 0.0);
            this.AddRecord(20, 0.0);
            this.AddRecord(30, zdist);

            Vector extrusion = ellipse.ExtrusionVector;
            if (!(extrusion.x.Equals(0) && extrusion.y.Equals(0) && extrusion.z.Equals(1)))
            {

                this.AddRecord(210, extrusion.x);
                this.AddRecord(220, extrusion.y);
                this.AddRecord(230, extrusion.z);
            }

            //XProperties;
            if (entity.XProperties.Count > 0)
            {
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                //URl and tooltip
                this.AddURLTool(entity);
            }
            // As with arcs, extra parameters are considered only when HatchProperties is non-null.
            if (ellipse.HatchProperties != null)
            {
                if (ellipse.HatchProperties.FillMode != VdConstFill.VdFillModeNone || ellipse.Label != "" || !ellipse.PenWidth.Equals(0))
                {
                    this.AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
            // Each vertex gets its own new handle and the ellipse's layer, and its sample
            // coordinates are written without further transformation.
            foreach (gPoint point in points)
            {
                this.AddRecord(0, "VERTEX");
                this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
                this.AddRecord(8, ellipse.Layer.Name);

                this.AddRecord(10, point.x);
                this.AddRecord(20, point.y);
                this.AddRecord(30, point.z);
            }
            // SEQEND ends the vertex run with a new handle and the same layer.
            this.AddRecord(0, "SEQEND");
            this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
            this.AddRecord(8, ellipse.Layer.Name);
        }
        /// <summary>
        /// Converts a rectangle into a polyline and delegates to AddPolyline12, so no RECT-specific
        /// records are written.
        /// </summary>
        private void AddRect12(vdFigure entity, string owner, bool add67)
        {
            vdRect rect = entity as vdRect;
            Vector extrusion = rect.ExtrusionVector;
            // Four corner samples are requested; fewer than four returns with no output.
            gPoints points = rect.GetSamplePoints(4, 0);
            if (points.Count < 4)
            {
                return;
            }
            // The corners are transformed by the rectangle's ECS matrix before being copied into
            // the polyline.
            rect.ECSMatrix.Transform(points);
            // The polyline is tied to the document without being registered, gets document
            // defaults, then copies the rectangle's properties so layer, colour and similar
            // settings carry over.
            vdPolyline polyline = new vdPolyline();
            polyline.SetUnRegisterDocument(this.MainDoc);
            polyline.setDocumentDefaults();
            polyline.MatchProperties(rect, this.MainDoc);
            polyline.VertexList.AddRange(points);
            AddPolyline12(polyline,  owner, add67);
        }
        /// <summary>
        /// Writes a polyface mesh as a POLYLINE with flag 64. Every position is written as a VERTEX
        /// (flag 192), then every face as a VERTEX (flag 128) holding vertex indices, and the run
        /// ends with SEQEND.
        /// </summary>
        private void AddPolyface12(vdFigure entity, string owner, bool add67)
        {
            vdPolyface polyface = entity as vdPolyface;
            gPoints points = polyface.VertexList;
            Int32Array faces = polyface.FaceList;
            // An empty vertex list returns before anything is written, even if faces exist.
            if (points.Count == 0)
            {
                return;
            }

            double zdist = points[0].z;
            this.AddRecord(0, "POLYLINE");
            //writecommonproperies
            addcommonproperties12(polyface, owner, add67);
            
            this.AddRecord(66, "1");//Vertex OK!
            this.AddRecord(10, 0.0);
            this.AddRecord(20, 0.0);
            this.AddRecord(30, zdist);
            this.AddRecord(70, "64");
            // Groups 71 and 72 give the vertex and face counts that the following VERTEX records
            // must match.
            this.AddRecord(71, points.Count.ToString());
            // FaceList is read in strides of five: four indices plus a fifth value; e.g. 20
            // entries give 5 faces, and any remainder entries are ignored.
            int nfaces = faces.Count / 5;
            this.AddRecord(72, nfaces.ToString());

            //XProperties;
            if (entity.XProperties.Count > 0)
            { 
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip!="")
            { 
                //URl and tooltip
                this.AddURLTool(entity);
            }
            if (polyface.Label != "" || !entity.PenWidth.Equals(0))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
            gPoint point = null;
            // Position vertices come first so that the face records' indices can refer to them.
            for (int i = 0; i < points.Count; i++)
            {
                this.AddRecord(0, "VERTEX");
                this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
                this.AddRecord(8, polyface.Layer.Name);
                point = new gPoint(points[i]);
                this.AddRecord(10, point.x);
                this.AddRecord(20, point.y);
                this.AddRecord(30, point.z);
                this.AddRecord(70, "192");
            }
            // Face records use the same stride of five as the count written in group 72.
            for (int i = 0; i < faces.Count; i += 5)
            {
                
                this.AddRecord(0, "VERTEX");
                this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
                this.AddRecord(8, polyface.Layer.Name);
                // A fifth value of -1 writes colour 0; any other value writes the polyface's pen
                // colour through fixColor.
                int invisible = faces[i + 4];
                if (invisible != -1)
                {
                    string str = fixColor(polyface.PenColor);
                    this.AddRecord(62, str);
                }
                else
                    this.AddRecord(62, "0");

                // Face records carry no position of their own; their coordinates are zero.
                this.AddRecord(10, 0.0);
                this.AddRecord(20, 0.0);
                this.AddRecord(30, 0.0);
                this.AddRecord(70, "128");
                // Groups 71 to 74 carry the face's four vertex indices exactly as stored in
                // FaceList.
                this.AddRecord(71, faces[i].ToString());
                this.AddRecord(72, faces[i + 1].ToString());
                this.AddRecord(73, faces[i + 2].ToString());
                this.AddRecord(74, faces[i + 3].ToString());
            }
            // SEQEND closes the polyface with a new handle and the polyface's layer.
            this.AddRecord(0, "SEQEND");
            this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
            this.AddRecord(8, polyface.Layer.Name);
        }
    }
}
