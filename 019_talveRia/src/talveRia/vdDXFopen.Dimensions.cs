/*
 * Reads leader, dimension and OLE-frame entities from DXF group-code records and turns them into
 * vdLeader, vdDimension, vdText/vdPolyline and vdImage figures of MainDoc. Each method reads
 * records in a loop until a record with code 0 starts the next entity. Codes that IsCommonProperty
 * accepts are handled there first, and 1001 extended data goes to HasXprops. The rest goes to a
 * per-code switch that only collects values, and the figure is built after the loop. The result is
 * added to the layout named by the 330 value when one matches, otherwise to the given collection.
 * Dimensions whose block is not yet usable are queued in Resolvetypes.
 */
using System;
using MiviTro.Professional.vdFigures;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Render;
using MiviTro.Professional.Constants;
using MiviTro.Generics;
using System.Collections.Generic;
using MiviTro.Serialize;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using vdxFcnv;
using System.Globalization;
using System.Linq;
using System.Drawing.Imaging;
namespace talveRia
{
    public partial class vdDXFopen
    {
        #region "open leaders"
        /// <summary>
        /// Builds a vdLeader from the current entity's records. Vertices, arrowhead flag, path
        /// flag, style, normal and horizontal direction are collected first and turned into a
        /// leader type and vertex list afterwards. It also sets the LeaderMtextHandle and Leader
        /// fields of the reader.
        /// </summary>
        private void AddLeader(vdEntities addto)
        {
            double[] pnt = new double[3];
            gPoint pt;
            Vector n = new Vector();
            Vector horizdir = new Vector(1, 0, 0);
            Vertexes VertexList = new Vertexes();
            vdLeader obj = new vdLeader();
            obj.SetUnRegisterDocument(MainDoc);
            obj.setDocumentDefaults();
            InitFigureValues(obj, addto);
            // Stays true unless code 71 is read with a value other than 1.
            bool hasArrowHead = true;
            // Holds the 330 value, which is later looked up as a layout name. Empty means the
            // leader goes to addto.
            string LayoutHandle = "";
            string StyleName = "";
            int flags = 0;
            int NumVerts = 0;
            // Current is tested after every ReadCurrentRecord call, so the loop relies on it
            // showing the record just read.
            DxfRecord Current = CurrentRecord;
            do
            {
                ReadCurrentRecord();

                #region COMMON PROPERTYS
                // A continue inside a do-while still runs the closing test, so a handled common
                // property never skips the code-0 stop check.
                if (IsCommonProperty(obj, Current, false))
                    continue;
                #endregion
                switch (Current.CodeStr)
                {
                    case 71:
                        // Only the exact value 1 turns the arrowhead on; 0 or any other number
                        // turns it off.
                        hasArrowHead = (int.Parse(Current.ValueStr, NumberStyles.Any) == 1) ? true : false;
                        break;
                    case 72:
                        // The style is resolved here, not at code 3, so only a style name read
                        // before code 72 takes effect. Without one, FindName("") falls back to the
                        // Standard style.
                        flags = int.Parse(Current.ValueStr, NumberStyles.Any);
                        obj.Style = MainDoc.DimStyles.FindName(StyleName);
                        if (obj.Style == null)
                            obj.Style = MainDoc.DimStyles.Standard;
                        // TextOffset comes from the style's TextDist and is used after the loop to
                        // shift the last vertex.
                        obj.TextOffset = obj.Style.TextDist;
                        break;
                    case 3:
                        {
                            StyleName = Current.ValueStr;
                            break;
                        }
                    case 40://Text height from Mtext
                        double TextHeight = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 41:
                        double TextWidth = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 1001://Xrecord detected form mivitro acad
                        // HasXprops is called again for as long as the current record is still
                        // 1001, so several extended-data groups in a row are all consumed.
                        do
                        {
                            pt = new gPoint();
                            HasXprops(obj, pnt, Current, pt);
                        } while (Current.CodeStr == 1001); //to be sure that xrecords are finished								
                        break;
                    //-------Vertices-------//
                    case 76:
                        // Code 76 gives the vertex count. Exactly that many 10/20/30 triples are
                        // then read in order, inside this case.
                        NumVerts = int.Parse(Current.ValueStr, NumberStyles.Any);
                        int z;
                        for (z = 0; z < NumVerts; z++)
                        {
                            pt = new gPoint();
                            ReadCurrentRecord();
                            // A record out of the expected 10/20/30 order ends the vertex reading.
                            // The partly read point is not added, and the record that stopped it
                            // is not passed to the switch.
                            if (Current.CodeStr != 10)
                                break;
                            pt.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            if (Current.CodeStr != 20)
                                break;
                            pt.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            if (Current.CodeStr != 30)
                                break;
                            pt.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                            // Only complete triples reach the list, so VertexList.Count can be
                            // below NumVerts.
                            VertexList.Add(pt);
                        }
                        break;
                    //--------------------------//
                    //-------CommonBlockInfo-----//
                    case 210:
                        n.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 220:
                        n.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 230:
                        n.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    // Codes 211/221/231 replace the (1,0,0) default horizontal direction one
                    // component at a time.
                    case 211:
                        horizdir.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 221:
                        horizdir.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 231:
                        horizdir.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    // The handle is stored as text and matched against layout names after the
                    // loop.
                    case 330:
                        LayoutHandle = Current.ValueStr;
                        break;
                    case 77:
                        //mlineflag
                        int mlineflag = int.Parse(Current.ValueStr, NumberStyles.Any);
                        break;
                    case 340:
                        // Stored on the reader rather than on the leader, so the annotation handle
                        // stays available after this method returns.
                        this.LeaderMtextHandle = Current.ValueStr;
                        break;
                    case 67:
                        {
                            string space = Current.ValueStr.Trim();
                            // Code 67 with value 1 marks paper space. The first layout is used
                            // only when no 330 handle has been read yet; a 330 read later still
                            // overwrites it.
                            if (space == "1" && LayoutHandle == "")
                                LayoutHandle = MainDoc.LayOuts[0].Name;
                            break;
                        }
                }
            } while (Current.CodeStr != 0);
            // Code 72 = 0 selects a spline path, any other value a straight path. Example: 71=1
            // and 72=0 give SplineVert; 71=0 and 72=3 give LineNoVert.
            if (hasArrowHead)
            {
                if (flags == 0)
                    obj.LeaderType = vdLeader.DimLeaderType.SplineVert;
                else
                    obj.LeaderType = vdLeader.DimLeaderType.LineVert;
            }
            else
            {
                if (flags == 0)
                    obj.LeaderType = vdLeader.DimLeaderType.SplineNoVert;
                else
                    obj.LeaderType = vdLeader.DimLeaderType.LineNoVert;
            }
            obj.HorizontalDirection = horizdir;
            obj.ExtrusionVector = n;
            // The end-vertex adjustment runs only for more than two vertices. Two-vertex leaders
            // keep their points unchanged.
            if (VertexList.Count > 2)
            {
                if (obj.LeaderType == vdLeader.DimLeaderType.SplineVert || obj.LeaderType == vdLeader.DimLeaderType.SplineNoVert)
                {
                    // Spline leaders drop their last vertex. The vertex before it then becomes the
                    // one shifted by the text offset below.
                    VertexList.RemoveAt(VertexList.Count - 1);
                }
                else
                {
                    // gPoint is taken with 'as', so it is a reference type, and changing it here
                    // changes the point stored in the list.
                    MiviTro.Geometry.gPoint gPoint = VertexList.Last() as MiviTro.Geometry.gPoint;
                    // Straight leaders pull the last vertex back by the scaled arrow size.
                    // Example: x=10, ArrowSize 0.18, ScaleOverall 1 gives 9.82.
                    gPoint.x -= (obj.ArrowSize * obj.ScaleOverall);
                }
                MiviTro.Geometry.gPoint gPoint1 = VertexList.Last() as MiviTro.Geometry.gPoint;
                // Continuing that example with TextOffset 0.09, x ends at 9.91. When text sits
                // above the line, y is raised by the same offset.
                gPoint1.x += (obj.TextOffset);
                if (obj.TextIsAbove == VdConstDimTextVerJust.vdTextVerJustAbove)
                {
                    gPoint1.y += (obj.TextOffset);
                }
            }
            obj.VertexList = VertexList;
            // Keeps a reference to the last leader read in the reader's Leader field.
            Leader = obj;
            // The layout lookup uses the 330 value or the paper-space layout name. Without a match
            // the leader goes to addto.
            vdLayout LAY = MainDoc.LayOuts.FindName(LayoutHandle);
            if (LAY != null)
                LAY.Entities.AddItem(obj);
            else
                addto.AddItem(obj);
        }
        #endregion


     
        #region "open Dimensions"
        /// <summary>
        /// Builds a vdDimension from the current entity's records. All points and flags are
        /// collected first. Code 70 then chooses how the points map onto the dimension's definition
        /// points. Ordinate types become a separate vdText plus vdPolyline instead of a dimension.
        /// Code 2 can attach or queue a dimension block.
        /// </summary>
        private void AddDim(vdEntities addto)
        {
            // These two are filled only for ordinate types, and only when hasLeader is true are
            // they added instead of obj.
            vdPolyline leaderpoly = null;
            vdText LeaderText = null;
            bool hasLeader = false;

            // Point names follow their group codes: alignpoint 10, midpoint 11, arc2point 12,
            // arc1point 13, def1point 14, def2point 15, centerpoint 16. They are not tied to one
            // meaning across dimension types.
            gPoint alignpoint = new gPoint();
            gPoint arc1point = new gPoint();
            gPoint arc2point = new gPoint();
            gPoint def1point = new gPoint();
            gPoint def2point = new gPoint();
            gPoint centerpoint = new gPoint();
            gPoint midpoint = new gPoint();
            // Defaults to +Z, so without 210/220/230 the ECS transform below leaves points in
            // place.
            Vector extrusion = new Vector(0, 0, 1);
            vdDimension obj = new vdDimension();
            obj.SetUnRegisterDocument(MainDoc);
            obj.setDocumentDefaults();
            InitFigureValues(obj, addto);
            double measurement = 0;
            double horizontalrotation = 0;
            double horizontaldirection = 0;
            string LayoutHandle = "";
            string DimBlockName = "";
            // Holds the raw code-70 value, including its flag bits, which the branches after the
            // loop compare against.
            int dimtype = 0;
            DxfRecord Current = CurrentRecord;

            do
            {
                ReadCurrentRecord();

                #region COMMON PROPERTYS
                if (IsCommonProperty(obj, Current, false))
                    continue;
                #endregion
                switch (Current.CodeStr)
                {
                    case 42://Actual measurlemnt
                        measurement = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        // Also kept in measurement, which becomes the default ordinate text.
                        obj.Measurement = measurement;
                        break;
                    case 330:
                        LayoutHandle = Current.ValueStr;
                        break;
                    case 2:
                        DimBlockName = ConvertString(Current.ValueStr);
                        break;
                    case 3://Dimension style name
                        {
                            // A style name that is not found falls back to Standard, so obj.Style
                            // is never left null by this case.
                            obj.Style = MainDoc.DimStyles.FindName(ConvertString(Current.ValueStr));
                            if (obj.Style == null)
                                obj.Style = MainDoc.DimStyles.Standard;
                            break;
                        }
                    case 10://((((Definition point for linear, angular, and diametric dimensions (in OCS))))
                        alignpoint.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 20:
                        alignpoint.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 30:
                        alignpoint.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 11://((((Mid-point of dimension text (in OCS_))))
                        midpoint.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 21:
                        midpoint.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 31:
                        midpoint.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 12://((((Insertion point for clones (in UCS))))
                        arc2point.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 22:
                        arc2point.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 32:
                        arc2point.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 13://((((Definition point for linear and angular dimensions)))[MIVITRO DEFINE STARTPOINT])
                        arc1point.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 23:
                        arc1point.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 33:
                        arc1point.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 14://((((Definition point for linear and angular dimensions)))[MIVITRO DEFINE ENDPOINT])
                        def1point.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 24:
                        def1point.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 34:
                        def1point.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 15://((((Definition point for diameter, radius, and angular dimensions (in OCS))))
                        def2point.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 25:
                        def2point.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 35:
                        def2point.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 16:
                        centerpoint.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 26:
                        centerpoint.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 36:
                        centerpoint.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 210:
                        extrusion.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 220:
                        extrusion.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 230:
                        extrusion.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 70://((((Dimension type flag (integer value))))
                        dimtype = int.Parse(Current.ValueStr, NumberStyles.Any);
                        break;
                    case 1://Dimension text
                        obj.dimText = ConvertString(Current.ValueStr);
                        break;
                    case 1001://Xrecord detected form mivitro acad
                        {
                            // HasXprops is called again for as long as the current record is still
                            // 1001.
                            do
                            {
                                gPoint pt = new gPoint();
                                double[] pnt = new double[3];
                                HasXprops(obj, pnt, Current, pt);
                            } while (Current.CodeStr == 1001);
                            break;
                        }
                    case 67:
                        {
                            string space = Current.ValueStr.Trim();
                            // Paper space (67=1) picks the first layout only if no 330 handle was
                            // read earlier.
                            if (space == "1" && LayoutHandle == "")
                                LayoutHandle = MainDoc.LayOuts[0].Name;
                            break;
                        }
                    case 54:
                        ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 50://Optional, present only if dimension value has an angle associated with it
                        // Code 50 is kept in degrees and converted to radians only for rotated
                        // linear dimensions.
                        horizontalrotation = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 51:
                        // Code 51 becomes HorizontalRotation for every dimension type after the
                        // loop.
                        horizontaldirection = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                }
            } while (Current.CodeStr != 0);
            // Builds the object-to-world transform from the extrusion. Only midpoint, arc2point
            // and centerpoint pass through it; the other points are kept as read.
            MiviTro.Geometry.Matrix ECS = new MiviTro.Geometry.Matrix();
            ECS.ApplyECS2WCS(extrusion);

            midpoint = ECS.Transform(midpoint);
            arc2point = ECS.Transform(arc2point);
            centerpoint = ECS.Transform(centerpoint);
            obj.TextPosition = midpoint;
            obj.ExtrusionVector = extrusion;
            // Multiplying by π/180 turns degrees into radians; for example 90 becomes about
            // 1.5708.
            obj.HorizontalRotation = horizontaldirection * 0.017453292519943334;

            // Code 70 carries the dimension type in its low values plus flag bits 32 and 128, so
            // each branch lists the base type combined with those bits. Example: 160 = 128 + 32 +
            // 0 is still a rotated linear dimension.
            if (dimtype == //0
                0 || dimtype == //32
                32 || dimtype == //128
                128 || dimtype == //160
                160
                )
            {
                // Rotated linear: codes 13 and 14 are the measured points, code 10 places the
                // dimension line, and code 50 gives its rotation.
                obj.dimType = VdConstDimType.dimRotatedHorVer;
                obj.DefPoint1 = arc1point;
                obj.DefPoint2 = def1point;
                obj.LinePosition = alignpoint;
                obj.Rotation = horizontalrotation * 0.017453292519943334;
            }
            else if (dimtype == //1
                1 || dimtype == //33
                33 || dimtype == //129
                129 || dimtype == //161
                161
                )
            {
                // Aligned: the same point mapping as rotated, without a rotation.
                obj.dimType = VdConstDimType.dimAligned;
                obj.DefPoint1 = arc1point;
                obj.DefPoint2 = def1point;
                obj.LinePosition = alignpoint;
            }
            else if (dimtype == //2
                2 || dimtype == //34
                34 || dimtype == //130
                130 || dimtype == //162
                162
                )
            {
                obj.dimType = VdConstDimType.dimAngular3P;
                double[] ent = new double[4];
                gPoint cpoint = new gPoint();
                // When the intersection call returns 0, the method returns without adding the
                // dimension. The loop before it only reads on if the current record is not already
                // code 0.
                int retval = Globals.IntersectionLL2D(arc1point, def1point, alignpoint, def2point, cpoint);
                if (retval == 0)
                {
                    while (Current.CodeStr != 0)
                        ReadCurrentRecord();
                    return;
                }
                // angm is the direction from the vertex to the arc point, and disml its distance.
                // They choose the sector and the radius of the new definition points.
                double angm = Globals.GetAngle(cpoint, centerpoint);
                double disml = cpoint.Distance3D(centerpoint);
                // ent holds both directions of each line; the second direction of each line is its
                // first plus π.
                ent[0] = Globals.GetAngle(alignpoint, def2point);
                ent[1] = Globals.FixAngle(ent[0] + 3.1415926535898);
                ent[2] = Globals.GetAngle(arc1point, def1point);
                ent[3] = Globals.FixAngle(ent[2] + 3.1415926535898);
                // After sorting, consecutive entries bound the sectors. Example: lines at 0 and
                // 90° give ent = [0, π/2, π, 3π/2].
                Array.Sort(ent);
                bool teeklepoint = false;
                for (int i = 0; i < 3; i++)
                {
                    // Looks for the sector [ent[i], ent[i+1]) containing angm. With the example,
                    // angm = π/4 matches i = 0, so the points are placed at 0 and π/2.
                    if (angm >= ent[i] && angm - ent[i] < (ent[i + 1] - ent[i]))
                    {
                        obj.DefPoint3 = gPoint.Polar(cpoint, ent[i], disml);
                        obj.DefPoint4 = gPoint.Polar(cpoint, ent[i + 1], disml);
                        teeklepoint = true;
                        break;
                    }

                }
                // No match means angm lies in the sector that wraps past 2π, for example 7π/4 in
                // the example, so the sector runs from ent[3] to ent[0].
                if (!teeklepoint)
                {
                    obj.DefPoint3 = gPoint.Polar(cpoint, ent[3], disml);
                    obj.DefPoint4 = gPoint.Polar(cpoint, ent[0], disml);
                }
                obj.LinePosition = centerpoint;

                // The computed vertex becomes DefPoint1. LinePosition takes the arc point so the
                // arc passes through it.
                obj.DefPoint1 = cpoint;
            }
            else if (dimtype == //3
                3 || dimtype == //35
                35 || dimtype == //131
                131 || dimtype == //163
                163
                )
            {
                // Diameter and radius share a mapping: code 10 goes to DefPoint1 and code 15 to
                // LinePosition.
                obj.dimType = VdConstDimType.dimDiameter;
                obj.DefPoint1 = alignpoint;
                obj.LinePosition = def2point;
            }
            else if (dimtype == //4
                4 || dimtype == //36
                36 || dimtype == //132
                132 || dimtype == //164
                164
                )
            {
                obj.dimType = VdConstDimType.dimRadial;
                obj.DefPoint1 = alignpoint;
                obj.LinePosition = def2point;
            }
            else if (dimtype == //5
                5 || dimtype == //37
                37 || dimtype == //133
                133 || dimtype == //165
                165
                )
            {
                // Three-point angular: code 15 is the vertex and codes 13 and 14 the two end
                // points.
                obj.dimType = VdConstDimType.dimAngular3P;
                obj.DefPoint1 = def2point;
                obj.DefPoint3 = arc1point;
                obj.DefPoint4 = def1point;
                obj.LinePosition = alignpoint;
            }
            else if (
                dimtype == //6
                6 || dimtype == //38
                38 || dimtype == //70
                70 || dimtype == //102
                102 || dimtype == //134
                134 || dimtype == //166
                166
                )
            {
                // Ordinate types (base 6, also with bits 32, 64 and 128 in the listed
                // combinations) are drawn as a text and a four-point polyline rather than as a
                // vdDimension.
                hasLeader = true;
                MiviTro.Professional.vdPrimaries.vdDimstyle Style = obj.Style;
                double arrowSize = Style.ArrowSize;
                short decprec = Style.DecimalPrecision;
                #region "Leader"
                // The polyline and text are only linked to MainDoc here. They enter a collection
                // only at the end of the method, and only if no dimension block clears hasLeader.
                leaderpoly = new vdPolyline();
                leaderpoly.SetUnRegisterDocument(MainDoc);
                leaderpoly.setDocumentDefaults();
                LeaderText = new vdText();
                LeaderText.SetUnRegisterDocument(MainDoc);
                LeaderText.setDocumentDefaults();
                LeaderText.Style = MainDoc.TextStyles.FindName(obj.TextStyle.Name);
                // Starts from the measurement formatted with the current culture. Explicit
                // dimension text replaces it below.
                LeaderText.TextString = measurement.ToString();
                LeaderText.InsertionPoint = midpoint;
                LeaderText.Height = obj.TextHeight;
                LeaderText.PenColor.OldColorIndex = obj.TextColor.OldColorIndex;
                MiviTro.Geometry.Matrix dimscalemat = new MiviTro.Geometry.Matrix();
                // Scales x and y by the dimension's ScaleFactor and leaves z unchanged, so the
                // text size follows the dimension scale.
                dimscalemat.ScaleMatrix(obj.ScaleFactor, obj.ScaleFactor, 1.0);
                LeaderText.Transformby(dimscalemat);
                string tstr = obj.dimText;
                if (tstr != "")
                    LeaderText.TextString = tstr;
                else
                {
                    // Uses a comma as the decimal separator and truncates to the style's
                    // DecimalPrecision. Example: 12.34567 with precision 2 becomes "12,34567", the
                    // comma is at index 2, and 2+1+2=5 < 8 gives "12,34".
                    LeaderText.TextString = LeaderText.TextString.Replace('.', ',');
                    int index = LeaderText.TextString.IndexOf(',');
                    // Numbers without a separator, or with no more digits than the precision, are
                    // kept whole.
                    if (index != -1)
                        if ((index + 1 + decprec) < LeaderText.TextString.Length)
                            LeaderText.TextString = LeaderText.TextString.Substring(0, index + 1 + decprec);
                }
                LeaderText.Layer = MainDoc.Layers.FindName(obj.Layer.Name);
                LeaderText.HorJustify = VdConstHorJust.vdTextHorCenter;
                LeaderText.VerJustify = VdConstVerJust.vdTextBottom;
                gPoint textminpoint = new gPoint();
                gPoint textmaxpoint = new gPoint();
                // The text box corners are moved into world space so the width is measured as
                // drawn.
                gPoints VertexList = new gPoints();
                VertexList.AddRange(LeaderText.TextBox);
                LeaderText.ECSMatrix.Transform(VertexList);
                // txtwd is the distance between the first two text-box corners. The leader's last
                // point is extended by it so the line runs under the text.
                double txtwd = VertexList[0].Distance2D(VertexList[1]);
                // Bit 64 draws the leader along Y and turns the text π/2 (90°). Otherwise the
                // leader bends along X.
                if ((dimtype & 64) == 64)//Vertical
                {
                    LeaderText.Rotation = 1.5707963267949;
                    // Comparing the two y values picks the direction of the bend. In either case
                    // the two middle points sit 4 and 2 arrow sizes short of def1point along the
                    // leader axis.
                    if (arc1point.y < def1point.y)
                    {
                        textminpoint.x = arc1point.x;
                        textminpoint.y = def1point.y - (arrowSize * 4);
                        textmaxpoint.x = def1point.x;
                        textmaxpoint.y = def1point.y - (arrowSize * 2);
                        def1point.y += txtwd;
                    }
                    else
                    {
                        textminpoint.x = arc1point.x;
                        textminpoint.y = def1point.y + (arrowSize * 4);
                        textmaxpoint.x = def1point.x;
                        textmaxpoint.y = def1point.y + (arrowSize * 2);
                        def1point.y -= txtwd;
                    }
                }
                else
                {
                    if (arc1point.y < def1point.y)
                    {
                        // Example: arc1 (0,0), def1 (10,5), arrow 0.18, txtwd 2 gives the points
                        // (0,0), (9.28,0), (9.64,5), (12,5).
                        textminpoint.x = def1point.x - (arrowSize * 4);
                        textminpoint.y = arc1point.y;
                        textmaxpoint.x = def1point.x - (arrowSize * 2);
                        textmaxpoint.y = def1point.y;
                        def1point.x += txtwd;
                    }
                    else
                    {
                        textminpoint.x = def1point.x + (arrowSize * 4);
                        textminpoint.y = arc1point.y;
                        textmaxpoint.x = def1point.x + (arrowSize * 2);
                        textmaxpoint.y = def1point.y;
                        def1point.x -= txtwd;
                    }
                }
                leaderpoly.Layer = MainDoc.Layers.FindName(obj.Layer.Name);
                // Vertex order is feature point, first bend, second bend, text end.
                leaderpoly.VertexList.Add(arc1point);
                leaderpoly.VertexList.Add(textminpoint);
                leaderpoly.VertexList.Add(textmaxpoint);
                leaderpoly.VertexList.Add(def1point);
                leaderpoly.PenColor.OldColorIndex = obj.ExtLineColor.OldColorIndex;
                hasLeader = true;
                #endregion
            }
            // Values above 127 have the 128 flag set, which here means a user-placed text position
            // that moves without a leader.
            if (dimtype > 127)
            {
                obj.UsingDefaultTextPosition = false;
                obj.TextMovement = VdConstDimTextMovement.vdMoveTextWithoutLeader;
            }
            // A code-2 block name either becomes the dimension's user block now or is queued in
            // Resolvetypes until blocks can be matched.
            if (DimBlockName != "")
            {
                string name = "";
                // Anonymous names starting with '*' are stored under a VD_ANONYM_ prefix. Example:
                // "*D12" becomes "VD_ANONYM_D12".
                if (DimBlockName.StartsWith("*"))
                {
                    name = "VD_ANONYM_" + DimBlockName.Substring(1, DimBlockName.Length - 1);
                }
                else
                {
                    name = DimBlockName;
                }
                if (name == null)
                {
                    name = "";
                }
                // bkname is a second candidate from the block list, searched under the prefixed
                // name.
                string bkname = blockslist.SearchList(checkBlocksorLayout.DXFBlock, name, "m_handle", "m_name");
                vdBlock Hatchblock = null;
                // Lookup order is prefixed name, then the block-list result, then the raw DXF
                // name; the first block found wins.
                if (name != null)
                {
                    Hatchblock = MainDoc.Blocks.FindName(name);
                }
                if (bkname != null && Hatchblock == null)
                {
                    Hatchblock = MainDoc.Blocks.FindName(bkname);
                }
                if (DimBlockName != null && Hatchblock == null)
                {
                    Hatchblock = MainDoc.Blocks.FindName(DimBlockName);
                }
                //This section will figure out if it exists in the Document or will need to resolve it from the import!
                if (Hatchblock != null)
                {
                    // A block that has entities is taken out of the block table and its figures
                    // are moved into place, so they belong to this dimension only.
                    if (Hatchblock.Entities.Count > 0)
                    {
                        MainDoc.Blocks.RemoveItem(Hatchblock);
                        //then transform it
                        MiviTro.Geometry.Matrix matrix = new MiviTro.Geometry.Matrix();
                        matrix.ApplyWCS2ECS(extrusion);
                        matrix.Transform(alignpoint);
                        // IdentityMatrix resets the matrix, so only the move by arc2point, already
                        // in world coordinates, is applied to the figures.
                        matrix.IdentityMatrix();
                        matrix.TranslateMatrix(arc2point.x, arc2point.y, arc2point.z);
                        foreach (vdFigure figure in Hatchblock.Entities)
                        {
                            figure.Transformby(matrix);
                        }
                        // A user block replaces the drawn geometry and clears hasLeader, so even
                        // an ordinate dimension is added as a vdDimension.
                        obj.UserBlock = Hatchblock;//set the user specified block
                        hasLeader = false;
                    }
                    else if (FinishedBlocks == false)
                    {
                        //no object at all!
                        //Probably the name of a block is before its definition, so we need to resolve it after we finished 
                        //the whole document (we have to wait for the blocks to finish!)
                        MiviTro.Geometry.Matrix matrix = new MiviTro.Geometry.Matrix();
                        // The block's elevation is taken from the z of alignpoint in object
                        // coordinates.
                        matrix.ApplyWCS2ECS(extrusion);
                        gPoint usepnt = matrix.Transform(alignpoint);
                        matrix.IdentityMatrix();
                        matrix.TranslateMatrix(0, 0, usepnt.z);
                        foreach (vdFigure item in Hatchblock.Entities)
                        {
                            item.Transformby(matrix);
                            item.PenColor.ByBlock = true;
                        }
                        // Queues the dimension handle and block name. The block is attached once
                        // all blocks have been read. An empty block found after blocks are
                        // finished is neither attached nor queued.
                        Resolvetypes.AddItem(new DXFResolve(checkResolve.DimensionBlock, obj.Handle.ToStringValue(), Hatchblock.Name, -1));
                    }
                }
                else
                {
                    //well just add it again as resolve map
                    Resolvetypes.AddItem(new DXFResolve(checkResolve.DimensionBlock, obj.Handle.ToStringValue(), name, -1));
                }
            }
            {
                // The dimension and the leader pair are mutually exclusive: either obj or the text
                // and polyline are added, to the matching layout or else to addto.
                if (hasLeader == false)
                {
                    vdLayout LAY = MainDoc.LayOuts.FindName(LayoutHandle);
                    if (LAY != null)
                        LAY.Entities.AddItem(obj);
                    else
                        addto.AddItem(obj);
                }
                else
                {
                    vdLayout LAY = MainDoc.LayOuts.FindName(LayoutHandle);
                    if (LAY != null)
                    {
                        LAY.Entities.AddItem(LeaderText);
                        LAY.Entities.AddItem(leaderpoly);
                    }
                    else
                    {
                        addto.AddItem(LeaderText);
                        addto.AddItem(leaderpoly);
                    }
                }
            }
        }
        #endregion


        #region "open OLE2FRAMES"

        /// <summary>
        /// Builds a vdImage for an OLE frame. It reads the two corner points and the hex data
        /// chunks, converts the OLE bytes into an image definition, and adds the image only if that
        /// conversion returns a definition.
        /// </summary>
        private void AddOLE(vdEntities addto)
        {
            vdImage OLE = new vdImage();
            OLE.SetUnRegisterDocument(MainDoc);
            OLE.setDocumentDefaults();
            InitFigureValues(OLE, addto);
            // Default corners (0,1) and (1,0) give a unit square when codes 10 and 11 are missing.
            gPoint pt1 = new gPoint(0, 1);
            gPoint pt2 = new gPoint(1, 0);
            string LayoutHandle = "";
            double[] pnt = new double[3];
            // Collects the decoded hex chunks of the binary data as they are read.
            ByteArray BiArray = new ByteArray();
            DxfRecord Current = CurrentRecord;
            int x;
            do
            {
                ReadCurrentRecord();

                #region COMMON PROPERTYS
                // A handled common property still reaches the code-0 test at the end of the
                // do-while.
                if (IsCommonProperty(OLE, Current, false))
                    continue;
                #endregion
                switch (Current.CodeStr)
                {
                    case 10:
                        pt1.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 20:
                        pt1.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 30:
                        pt1.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 11:
                        pt2.x = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 21:
                        pt2.y = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 31:
                        pt2.z = ReadDouble(Current.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
                    case 330:
                        LayoutHandle = Current.ValueStr;
                        break;
                    case 1001://Xrecord detected form mivitro acad
                        do
                        {
                            gPoint pt = new gPoint();
                            // HasXprops is called again for as long as the current record is still
                            // 1001. A VD_IMAGEDEF_NAME property added here is used after the loop.
                            HasXprops(OLE, pnt, Current, pt);
                        } while (Current.CodeStr == 1001); //to be sure that xrecords are finished
                        break;
                    case 67:
                        {
                            string space = Current.ValueStr.Trim();
                            if (space == "1" && LayoutHandle == "")
                                LayoutHandle = MainDoc.LayOuts[0].Name;
                            break;
                        }
                    case 70:
                        string OLEType = Current.ValueStr;
                        break;
                    case 71:
                        int OLETmode = int.Parse(Current.ValueStr, NumberStyles.Any);
                        break;
                    case 90:
                        // Code 90 opens the binary block, which must continue with a 310 record.
                        // Any other code makes the method return without adding an image.
                        long BinLength = long.Parse(Current.ValueStr);
                        ReadCurrentRecord();
                        if (Current.CodeStr != 310) return;
                        x = 0;
                        // Hex records are read until a code-1 record ends the binary data. x
                        // counts them from 1, so the first four are passed over and the fifth and
                        // later are appended.
                        while (Current.CodeStr != 1)
                        {
                            x = x + 1;
                            if (x > 4)
                            {
                                BiArray.AddHexString(Current.ValueStr);
                            }
                            ReadCurrentRecord();
                        }
                        break;
                }
            } while (Current.CodeStr != 0);
            {
                // Box spans the two corners, and its height-to-width ratio sizes the rendered
                // image.
                Box box = new Box(pt1, pt2);
                double maxX = 1024;
                // Keeps the frame's aspect ratio at a fixed width of 1024. Example: a 20 by 10
                // frame gives maxY 512.
                double maxY = maxX * box.Height / box.Width;
                vdImageDef imgdef = ConversionUtilities.OleBytesToImageBytes(MainDoc, BiArray, maxX, maxY);
                // A null image definition means the OLE bytes could not be converted. The frame is
                // then not added anywhere.
                if (imgdef != null)
                {
                    // The named xproperty makes frames that share one picture reuse a single image
                    // definition.
                    var xprop = OLE.XProperties.FindName("VD_IMAGEDEF_NAME");
                    if (xprop != null)
                    {
                        string resimname = xprop.PropValue as string;
                        MiviTro.Professional.vdPrimaries.vdImageDef orjresim = MainDoc.Images.FindName(resimname);
                        // The new definition is added under the stored name only when no image of
                        // that name exists yet. Otherwise the existing one is used and the new one
                        // is dropped.
                        if (orjresim == null)
                        {
                            imgdef.Name = resimname;
                            MainDoc.Images.AddItem(imgdef);
                            OLE.ImageDefinition = imgdef;
                        }
                        else
                        {
                            OLE.ImageDefinition = orjresim;
                        }
                        // Removed after use, so the naming property does not stay on the image.
                        OLE.XProperties.RemoveItem(xprop);
                    }
                    else
                    {
                        // Without a name the definition is added as converted, so each such frame
                        // gets its own image.
                        MainDoc.Images.AddItem(imgdef);
                        OLE.ImageDefinition = imgdef;
                    }
                    // Takes x from pt1 and y from pt2 and forces z to 0. With the default corners
                    // this is the lower-left corner (0,0).
                    OLE.InsertionPoint = new gPoint(pt1.x, pt2.y, 0);
                    // Absolute differences keep width and height positive whichever corner comes
                    // first.
                    OLE.Width = Math.Abs(pt1.x - pt2.x);
                    OLE.Height = Math.Abs(pt1.y - pt2.y);
                    // Added to the layout named by the 330 value, or by the paper-space rule of
                    // code 67, otherwise to addto.
                    var LAY = MainDoc.LayOuts.FindName(LayoutHandle);
                    if (LAY != null)
                        LAY.Entities.AddItem(OLE);
                    else
                        addto.AddItem(OLE);
                }
            }
        }
        #endregion
    }
}
