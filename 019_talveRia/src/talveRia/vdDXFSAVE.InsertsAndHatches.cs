/*
 * Writes DXF group-code records for block references and for hatch entities built from one closed
 * figure, all through the shared AddRecord writer of the partial vdDXFSAVE class. AddInsert emits
 * an INSERT header with optional array, scale, rotation and extrusion values, then the non-deleted
 * attributes and a closing SEQEND. addVDEXTRAhatch works out an extrusion vector and elevation for
 * the figure, writes the HATCH header and pattern name, and hands the single boundary path to
 * AddHatchCurves before writing pattern, gradient and extended data. HasPolyline and
 * getPolyHatchElevation are small queries over curve collections.
 */
using System;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Geometry;
using MiviTro.Professional.Utilities;
using MiviTro.Professional.vdObjects;
using System.Collections.Generic;
using MiviTro.Serialize;
using MiviTro.Professional.Constants;
using MiviTro.Professional.ConstructionTools;
using MiviTro.Render;
using MiviTro.Professional.ComponentModel;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        #region enity methods


        /// <summary>
        /// Writes one INSERT entity. Values equal to their defaults are skipped: zero array counts
        /// or spacings, unit scales, zero rotation and the (0,0,1) extrusion. When the insert has
        /// live attributes, the 66 flag, the ATTRIB records and the SEQEND trailer are all written
        /// together, so a reader sees a matching sequence.
        /// </summary>
        private void AddInsert(vdFigure entity, string owner, bool add67)
        {
            vdInsert MyInsert = entity as vdInsert;
            MiviTro.Geometry.Vector ev = MyInsert.ExtrusionVector;
            // The matrix maps world coordinates into the insert's object coordinate system, so the
            // insertion point below is stored in ECS as DXF expects for this entity.
            MiviTro.Geometry.Matrix ECSMat = new MiviTro.Geometry.Matrix();
            ECSMat.ApplyWCS2ECS(ev);

            AddRecord(0, "INSERT");

            addcommonproperties(MyInsert, owner, "AcDbBlockReference", add67, "");

            // Deleted attributes are left out of the count, so an insert whose attributes are all
            // deleted gets neither the 66 flag nor a SEQEND.
            int nbAttributesCount = MyInsert.Attributes.GetNotDeletedItems().Length;
            if (nbAttributesCount > 0) //entity has attributes
            {
                AddRecord(66, "1");
            }
            AddRecord(2, MyInsert.Block.Name);
            gPoint point1 = ECSMat.Transform(MyInsert.InsertionPoint);
            AddRecord(10, point1.x);
            AddRecord(20, point1.y);
            AddRecord(30, point1.z);
            if (MyInsert.Columns != 0)
            {
                AddRecord(70, MyInsert.Columns.ToString());
            }
            if (MyInsert.Rows != 0)
            {
                AddRecord(71, MyInsert.Rows.ToString());
            }
            if (!MyInsert.ColumnDist.Equals(0.0))
            {
                AddRecord(44, MyInsert.ColumnDist);
            }
            if (!MyInsert.RowDist.Equals(0.0))
            {
                AddRecord(45, MyInsert.RowDist);
            }

            if (MyInsert.Xscale != 1)
            {
                AddRecord(41, MyInsert.Xscale);
            }
            if (MyInsert.Yscale != 1)
            {
                AddRecord(42, MyInsert.Yscale);
            }
            if (MyInsert.Zscale != 1)
            {
                AddRecord(43, MyInsert.Zscale);
            }

            // Rotation is held in radians but DXF code 50 is in degrees, so Rotation = π/2 gives
            // 90. The value is only written when the stored rotation is not zero.
            double rot = MyInsert.Rotation * 180 / 3.1415926535898;
            if (!MyInsert.Rotation.Equals(0.0))
            {
                AddRecord(50, rot);
            }

            // The extrusion is written only when it differs from the default world Z axis (0,0,1).
            if ((!ev.x.Equals(0.0) || !ev.y.Equals(0.0) || !ev.z.Equals(1.0)))
            {
                AddRecord(210, ev.x);
                AddRecord(220, ev.y);
                AddRecord(230, ev.z);
            }

            if (entity.XProperties.Count != 0)
                Addxproperties(entity);

            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);

            if (entity.Label != "" || !entity.PenWidth.Equals(0))
                AddVDEXTRAPARAM(entity, owner, add67);
                        
            // Attributes must follow the INSERT's own records and its extended data. Each gets the
            // insert's handle as its owner.
            if (nbAttributesCount > 0) //entity has attributes
            {
                foreach (vdAttrib attrib in MyInsert.Attributes)
                {
                    if (!(attrib.Deleted))
                        AddAtribute(attrib, MyInsert.Handle.ToStringValue(), add67);
                }
            }

            // SEQEND closes the attribute sequence. It takes a fresh document handle and names the
            // insert as its owner through code 330.
            if (nbAttributesCount > 0) //entity has attributes
            {
                AddRecord(0, "SEQEND");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, MyInsert.Handle.ToStringValue());

                AddRecord(100, "AcDbEntity");
                AddRecord(8, StringToDXF(MyInsert.Layer.Name));
            }
        }

        /// <summary>
        /// Writes one boundary path for the given figure, in the plane defined by ev. Circles
        /// become a single full arc edge. Arcs and partial ellipses become three edges (a line from
        /// the center to the start point, the curve, and a line back to the center), which closes a
        /// pie-shaped region. Rectangles and polylines become polyline paths. Figure types not
        /// listed write only the closing 97 record.
        /// </summary>
        private void AddHatchCurves(vdFigure entity, MiviTro.Geometry.Vector ev)
        {
            figuretype type = GetFigureType(entity);
            MiviTro.Geometry.gPoint firstpoint = new MiviTro.Geometry.gPoint();
            Matrix ECSMat = new Matrix();
            ECSMat.ApplyWCS2ECS(ev);
            switch (type)
            {
                case figuretype.circle:
                    vdCircle mycircle = entity as vdCircle;
                    // Path flag 1 with one edge of type 2 (circular arc), running 0 to 360 degrees
                    // counterclockwise (73 = 1), describes the whole circle.
                    AddRecord(92, "1");
                    AddRecord(93, "1");
                    AddRecord(72, "2");
                    firstpoint = ECSMat.Transform(mycircle.Center);
                    AddRecord(10, firstpoint.x);
                    AddRecord(20, firstpoint.y);
                    AddRecord(40, mycircle.Radius);
                    double angle = 0;
                    AddRecord(50, angle);
                    angle = 360.0;
                    AddRecord(51, angle);
                    AddRecord(73, "1");
                    break;
                case figuretype.arc:
                    vdArc myarc = entity as vdArc;
                    AddRecord(92, "0");
                    AddRecord(93, "3");
                    firstpoint = ECSMat.Transform(myarc.Center);
                    AddRecord(72, "1");
                    // The start point is taken from the ECS center at the arc's radius and start
                    // angle, so the first line edge runs from the center out to where the arc
                    // begins.
                    MiviTro.Geometry.gPoint seccpoint = firstpoint.Polar(myarc.StartAngle, myarc.Radius);
                    AddRecord(10, firstpoint.x);
                    AddRecord(20, firstpoint.y);
                    AddRecord(11, seccpoint.x);
                    AddRecord(21, seccpoint.y);
                    AddRecord(72, "2");
                    AddRecord(10, firstpoint.x);
                    AddRecord(20, firstpoint.y);
                    AddRecord(40, myarc.Radius);
                    angle = myarc.StartAngle;
                    // Arc angles are converted from radians to degrees for codes 50 and 51. For
                    // example, StartAngle π/4 is written as 45.
                    angle = angle * 180 / 3.1415926535898;
                    AddRecord(50, angle);
                    angle = myarc.EndAngle;
                    angle = angle * 180 / 3.1415926535898;
                    AddRecord(51, angle);
                    AddRecord(73,"1");
                    AddRecord(72, "1");
                    seccpoint = firstpoint.Polar(myarc.EndAngle, myarc.Radius);
                    AddRecord(10, seccpoint.x);
                    AddRecord(20, seccpoint.y);
                    AddRecord(11, firstpoint.x);
                    AddRecord(21, firstpoint.y);
                    break;
                case figuretype.ellipse:
                    vdEllipse myellipse = entity as vdEllipse;
                    // fixMajorMinorLength is called before the axis lengths are read, so the ratio
                    // and the major axis below are computed after that adjustment.
                    myellipse.fixMajorMinorLength();
                    int counter = 1;
                    firstpoint = ECSMat.Transform(myellipse.Center);
                    gPoint start= new gPoint();
                    gPoint end1 = new gPoint();

                    getEllipseStarts(firstpoint, myellipse.MajorAngle, myellipse.MajorLength, myellipse.MinorLength,  myellipse.StartAngle, myellipse.EndAngle, ref start, ref end1);
                    
                    AddRecord(92, "0");
                    // Equal start and end angles are treated as a full ellipse. That case writes a
                    // single elliptic edge, while any other pair writes the three-edge pie path.
                    if(!myellipse.StartAngle.Equals(myellipse.EndAngle))
                        AddRecord(93, "3");
                    else
                        AddRecord(93, "1");
                    //1
                    if (!myellipse.StartAngle.Equals(myellipse.EndAngle))
                    {
                        AddRecord(72, "1");
                        AddRecord(10, firstpoint.x);
                        AddRecord(20, firstpoint.y);
                        AddRecord(11, start.x);
                        AddRecord(21, start.y);
                    }
                    //2
                    AddRecord(72, "3");
                    firstpoint = ECSMat.Transform(myellipse.Center);
                    AddRecord(10, firstpoint.x);
                    AddRecord(20, firstpoint.y);
                    // Code 11/21 holds the major axis endpoint relative to the center. It is built
                    // from the origin rather than the center, so MajorLength 4 at angle 0 gives
                    // (4,0).
                    gPoint MA = new gPoint(0, 0, 0).Polar(myellipse.MajorAngle, myellipse.MajorLength);
                    AddRecord(11, MA.x);
                    AddRecord(21, MA.y);
                    // The minor-to-major ratio goes to code 40. For example, MinorLength 2 and
                    // MajorLength 4 give 0.5.
                    double dratio = myellipse.MinorLength / myellipse.MajorLength;
                    AddRecord(40, dratio);
                    double ang_start = Globals.RadiansToDegrees(myellipse.StartAngle);
                    AddRecord(50, ang_start);
                    double ang_end = Globals.RadiansToDegrees(myellipse.EndAngle);
                    // For a full ellipse the end angle is set to start plus 360 degrees, so the
                    // edge sweeps the whole curve.
                    if (myellipse.StartAngle.Equals(myellipse.EndAngle))
                        ang_end = ang_start + 360.0;
                    AddRecord(51, ang_end);

                    AddRecord(73, counter.ToString());
                    //3
                    if (!myellipse.StartAngle.Equals(myellipse.EndAngle))
                    {
                        AddRecord(72, "1");
                        AddRecord(10, end1.x);
                        AddRecord(20, end1.y);
                        AddRecord(11, firstpoint.x);
                        AddRecord(21, firstpoint.y);
                    }
                    break;
                case figuretype.rect:
                    vdRect myRect = entity as vdRect;
                    // Four sample points give the corners. Code 72 = 0 marks the path as having no
                    // bulges, and 73 = 1 marks it as closed.
                    gPoints list = myRect.GetSamplePoints(4, 0.0);
                    Vertexes newlist = new Vertexes(); newlist.AddRange(list);
                    myRect.ECSMatrix.Transform(newlist);
                    AddRecord(92, "2");
                    AddRecord(72, "0");
                    AddRecord(73, "1");
                    Vertexes ECSpointslist = new Vertexes(list);
                    myRect.ECSMatrix.Transform(ECSpointslist);
                    // fixpoints receives the transformed corner points together with the extrusion
                    // vector, and its result sets both the vertex count (93) and the vertices
                    // written.
                    ECSpointslist = fixpoints(ECSpointslist, ev);
                    AddRecord(93, ECSpointslist.Count.ToString());
                    foreach (gPoint p in ECSpointslist)
                    {
                        AddRecord(10, p.x);
                        AddRecord(20, p.y);
                    }
                    break;
                case figuretype.polyline:
                    vdPolyline mypline = entity as vdPolyline;
                    newlist = mypline.VertexList;
                    AddRecord(92, "2");
                    bool hasBulges = mypline.HasBulges();
                    if (hasBulges)
                        AddRecord(72, "1");//bulges defined
                    else
                        AddRecord(72, "0");//no bulges

                    AddRecord(73, "1");
                    // Spline-fit polylines are replaced by 64 sample points. These points carry no
                    // bulges, so hasBulges is cleared and no 42 records are written for them.
                    if (mypline.SPlineFlag != VdConstSplineFlag.SFlagNONE)
                    { 
                        newlist = new Vertexes();
                        newlist.AddRange(mypline.GetSamplePoints(64, 0.0));
                        mypline.ECSMatrix.Transform(newlist);
                        hasBulges = false;
                    }
                    Vertexes tempList = new Vertexes(newlist);
                    // The inverse of the polyline's ECS matrix is applied to a copy of the vertex
                    // list, so the polyline's own VertexList is not changed by this transform.
                    mypline.ECSMatrix.GetInvertion().Transform(tempList);
                    tempList = fixpoints(tempList, ev);
                    AddRecord(93, tempList.Count.ToString());
                    foreach (Vertex vp in tempList)
                    {
                        AddRecord(10, vp.x);
                        AddRecord(20, vp.y);
                        if (hasBulges)
                            AddRecord(42, vp.Bulge);
                    }
                    break;
            }
            // Code 97 gives the number of source boundary objects. A polyhatch writes none. Any
            // other figure names itself as the single source object through 330.
            if (entity is vdPolyhatch)
                AddRecord(97, "0");
            else
            {
            AddRecord(97, "1");
            AddRecord(330, entity.Handle.ToStringValue());
            }
        }



        /// <summary>
        /// Writes a standalone HATCH entity for a figure that carries hatch properties. Figures
        /// that do not implement IvdHatchFigure, polylines without vertices and unsupported figure
        /// types return before anything is written, so no partial HATCH record is produced.
        /// </summary>
        private void addVDEXTRAhatch(vdFigure entity, string owner, bool add67)
        {
            IvdHatchFigure ivdHatch = entity as IvdHatchFigure;

            if (ivdHatch == null) return;

            MiviTro.Geometry.Vector ev = new MiviTro.Geometry.Vector();
            double elev = 0.0;
            gPoint firstpoint = new gPoint();
            Matrix ECSMat = new Matrix();
            figuretype type = GetFigureType(entity);
            switch (type)
            {
                case figuretype.circle:
                    vdCircle mycircle = (entity as vdCircle);
                    ev = mycircle.ExtrusionVector;
                    ECSMat = new MiviTro.Geometry.Matrix();
                    ECSMat.ApplyWCS2ECS(ev);
                    firstpoint = ECSMat.Transform(mycircle.Center);
                    // For circles, arcs and ellipses, the elevation is the Z of the center after
                    // it is mapped into the plane of the figure's own extrusion.
                    elev = firstpoint.z;
                    break;
                case figuretype.arc:
                    vdArc myarc = entity as vdArc;
                    ev = myarc.ExtrusionVector;
                    ECSMat = new MiviTro.Geometry.Matrix();
                    ECSMat.ApplyWCS2ECS(ev);
                    firstpoint = ECSMat.Transform(myarc.Center);
                    elev = firstpoint.z;
                    break;
                case figuretype.ellipse:
                    vdEllipse myellipse = (entity as vdEllipse);
                    ev = myellipse.ExtrusionVector;
                    ECSMat = new Matrix();
                    ECSMat.ApplyWCS2ECS(ev);
                    firstpoint = ECSMat.Transform(myellipse.Center);
                    elev = firstpoint.z;
                    break;
                case figuretype.rect:
                    vdRect myRect = entity as vdRect;
                    gPoints list = myRect.GetSamplePoints(4, 0.0);
                    // For rectangles and polylines, the elevation is the Z of the first point
                    // after applying the inverse of the figure's ECS matrix.
                    elev = myRect.ECSMatrix.GetInvertion().Transform(list[0]).z;
                    ev = myRect.ExtrusionVector;
                    break;
                case figuretype.polyline:
                    vdPolyline mypline = entity as vdPolyline;
                    if (mypline.VertexList.Count == 0)
                        return;
                    Vertexes newlist = new Vertexes(mypline.VertexList);
                    elev = mypline.ECSMatrix.GetInvertion().Transform(newlist[0]).z;
                    ev = mypline.ExtrusionVector;
                    break;
                default:
                    return;
            }

            this.AddRecord(0, "HATCH");
            // The hatch gets a newly created handle instead of the figure's handle, because
            // AddHatchCurves later refers to the figure's handle as the boundary source.
            addhatchcommonproperties(entity, owner, "AcDbHatch", new vdHandle(MainDoc.CreateNewHandle()).ToStringValue(), add67);
            
            // The elevation point keeps X and Y at zero and puts the elevation in Z, next to the
            // extrusion vector that defines the hatch plane.
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(30, elev);
            AddRecord(210, ev.x);
            AddRecord(220, ev.y);
            AddRecord(230, ev.z);
            string name = "";
            // The three solid fill modes all map to the SOLID pattern name. Custom patterns keep
            // their own name, and every other fill mode is written as _USER.
            if (ivdHatch.HatchProperties.FillMode == VdConstFill.vdFillModeSolid || ivdHatch.HatchProperties.FillMode == VdConstFill.vdFillModeSolidFour || ivdHatch.HatchProperties.FillMode == VdConstFill.vdFillModeSolidTwo)
                name = "SOLID";
            else if (ivdHatch.HatchProperties.FillMode == VdConstFill.vdFillModeCustom)
            {

                name = ivdHatch.HatchProperties.HatchPattern.Name;
                // A custom pattern called "solid" in any letter case becomes "SOLID", so the
                // solid-fill flag test below recognises it.
                if (name.ToUpper() == "SOLID")
                    name = "SOLID";
            }
            else
                name = "_USER";
            AddRecord(2, name);
            if (name == "SOLID")
                AddRecord(70, "1");
            else
                AddRecord(70, "0");
            // Code 71 is written as 1 and code 91 as 1, which declares exactly one boundary path.
            // That matches the single path AddHatchCurves writes next, so the two calls must stay
            // in this order.
            AddRecord(71, "1");
            AddRecord(91, "1");

            AddHatchCurves(entity, ev);


            addpattern(name, ivdHatch.HatchProperties);
            // Gradient data is only written for file versions above 2000, and only when a gradient
            // type is set.
            if (ivdHatch.HatchProperties.gradientTypeProp != MiviTro.Render.vdGdiPenStyle.GradientType.None && version >2000)
            {
                addGradientData(ivdHatch.HatchProperties);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);

            //1010 -1020 - 1030 user coordinates
            if (!ivdHatch.HatchProperties.HatchOrigin.x.Equals(0) || !ivdHatch.HatchProperties.HatchOrigin.y.Equals(0) || !ivdHatch.HatchProperties.HatchOrigin.z.Equals(0))
            {
                AddRecord(1001, "ACAD");
                AddRecord(1010, ivdHatch.HatchProperties.HatchOrigin.x);
                AddRecord(1020, ivdHatch.HatchProperties.HatchOrigin.y);
                AddRecord(1030, ivdHatch.HatchProperties.HatchOrigin.z);
            }
            
            // A background fill colour is only written for version 2013, and only when the colour
            // is an explicit value rather than ByBlock or ByLayer.
            if (version == 2013 && !ivdHatch.HatchProperties.FillBkColor.ByBlock && !ivdHatch.HatchProperties.FillBkColor.ByLayer)
            {
                AddRecord(1001, "HATCHBACKGROUNDCOLOR");
                AddRecord(1071, ivdHatch.HatchProperties.FillBkColor.ToInt32().ToString());
            }
            // The VD_TEMPHATCH application name and string are written as the last extended data
            // of every hatch this method emits.
            AddRecord(1001, "VD_TEMPHATCH");
            AddRecord(1000, "VD_TEMPHATCH");
        }

        /// <summary>
        /// Only the first curve is examined, because every branch of the switch returns. The result
        /// is true only when the collection holds exactly one curve and that curve is a polyline or
        /// a rectangle. An empty collection returns false.
        /// </summary>
        private bool HasPolyline(vdCurves curve)
        {
            int curvecount = curve.Count;
            foreach (vdCurve curve2 in curve)
            {
                figuretype ftype = GetFigureType(curve2);
                switch (ftype)
                {
                    case figuretype.polyline:
                        if (curvecount == 1)
                            return true;
                        else
                            return false;
                    case figuretype.rect:
                        if (curvecount == 1)
                            return true;

                        return false;
                    default:
                        return false;
                }

            }
            return false;
        }
        /// <summary>
        /// Returns the Z of the start point of the first curve in the first boundary. If there are
        /// no boundaries, or the first boundary has no curves, it returns 0.
        /// </summary>
        private double getPolyHatchElevation(vdPolyhatch myhatch)
        {
            if (myhatch.PolyCurves.Count == 0) return 0.0;

            if(myhatch.PolyCurves[0].Count == 0)  return 0.0;

            return myhatch.PolyCurves[0][0].getStartPoint().z;
        }
        #endregion
    }
}
