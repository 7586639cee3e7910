/*
 * Writes curve entities as DXF group-code records: ellipses, splines, spline-fit and 3D POLYLINE
 * sequences, multilines and lightweight polylines. AddPolyline is the entry point for polylines
 * and routes each one by its data. Weights, knots or the fitting flag send it to AddSPline, and
 * the quadratic or control-point spline flags send it to AddSPlinePolyline. A varying elevation
 * sends it to Add3DPolyline, and the rest is written as LWPOLYLINE. Each writer emits the entity
 * name with code 0, then the common properties through addcommonproperties, then its geometry, and
 * ends with optional extended properties and URL or tooltip data. POLYLINE writers follow the
 * entity with VERTEX records and a SEQEND, each given a fresh handle from MainDoc and tied back to
 * the polyline's handle through code 330.
 */
using System;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Actions;
using MiviTro.Serialize;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Writes an ELLIPSE entity. The arc's start and end angles become curve parameters in
        /// three steps: get the arc endpoints on an unrotated ellipse at the origin, scale their
        /// coordinates by the axis lengths, and pass the result to GetEllipseAngle. Equal
        /// parameters are read as a full ellipse, and nothing is written when either parameter is
        /// NaN.
        /// </summary>
        private void AddEllipse(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdEllipse ellipse = entity as MiviTro.Professional.vdFigures.vdEllipse;
            //fix ellipse length if necessary.
            ellipse.fixMajorMinorLength();
            MiviTro.Geometry.gPoint insPointOCS = ellipse.Center;
            MiviTro.Geometry.Vector extrusion = ellipse.ExtrusionVector;
            double AngleOfMajorAxis = ellipse.MajorAngle;
            double MajorAxisLength = ellipse.MajorLength;
            double MinorAxisLength = ellipse.MinorLength;

            double startAngle = ellipse.StartAngle;	// Starting angle of the elliptical arc
            double endAngle = ellipse.EndAngle;		// Ending angle of the elliptical arc.

            MiviTro.Geometry.gPoint spoint = new MiviTro.Geometry.gPoint();
            MiviTro.Geometry.gPoint epoint = new MiviTro.Geometry.gPoint();
            // Centre is the origin and rotation zero here, so spoint and epoint are relative to an
            // axis-aligned ellipse; the real centre and rotation reach the output separately
            // through codes 10 and 11.
            getEllipseStarts(new MiviTro.Geometry.gPoint(0, 0, 0), 0, MajorAxisLength, MinorAxisLength, startAngle, endAngle, ref spoint, ref epoint);

            // Each coordinate is multiplied by the opposite axis length (y by the major, x by the
            // minor) before the GetEllipseAngle(Y1, X1) call; the end point below goes through the
            // same steps.
            double X1 = spoint.y * MajorAxisLength;
            double Y1 = spoint.x * MinorAxisLength;
            double CurveStartParameter = GetEllipseAngle(Y1, X1);
            X1 = epoint.y * MajorAxisLength;
            Y1 = epoint.x * MinorAxisLength;
            double CurveEndParameter = GetEllipseAngle(Y1, X1);

            // Start and end landing on the same parameter, within the class's equality tolerance,
            // is treated as a closed ellipse: the end becomes start plus 2π, e.g. a start of 0.5
            // gives an end of about 6.783.
            if (MiviTro.Geometry.Globals.AreEqual(CurveStartParameter, CurveEndParameter, equality))
            {
                CurveEndParameter = (2 * System.Math.PI) + CurveStartParameter;
            }
            // The check comes before the first AddRecord, so an ellipse with an undefined
            // parameter leaves no partial entity in the output.
            if (double.IsNaN(CurveStartParameter) || double.IsNaN(CurveEndParameter)) return;
            AddRecord(0, "ELLIPSE");
            addcommonproperties(ellipse, owner, "AcDbEllipse", add67, "");
            //39-Optional thickness.
            double Thickness = ellipse.Thickness;
            if (!(Thickness.Equals(0.0)))
            {
                AddRecord(39, ellipse.Thickness);
            }
            //10 20 30-Center point (in OCS)
            AddRecord(10, insPointOCS.x);
            AddRecord(20, insPointOCS.y);
            AddRecord(30, insPointOCS.z);

            //11 21 31-Endpoint of major axis (relative to the center)
            MiviTro.Geometry.gPoint pt1 = new MiviTro.Geometry.gPoint(0, 0, 0);
            // Builds the major-axis endpoint in the ellipse's own plane as a point MajorLength
            // away from the origin along MajorAngle, e.g. angle 0 and length 5 give (5,0,0).
            pt1 = pt1.Polar(AngleOfMajorAxis, MajorAxisLength);

            MiviTro.Geometry.Matrix matrix = new MiviTro.Geometry.Matrix();
            // ApplyECS2WCS with the extrusion vector maps that plane point into world axes,
            // because in DXF the ELLIPSE code 11 holds the major-axis endpoint relative to the
            // centre but in WCS, not OCS.
            matrix.ApplyECS2WCS(extrusion);
            pt1 = matrix.Transform(pt1);

            AddRecord(11, pt1.x);
            AddRecord(21, pt1.y);
            AddRecord(31, pt1.z);
            //210 220 230-Normal vector (OCS);
            AddRecord(210, ((MiviTro.Geometry.gPoint)extrusion).x);
            AddRecord(220, ((MiviTro.Geometry.gPoint)extrusion).y);
            AddRecord(230, ((MiviTro.Geometry.gPoint)extrusion).z);
            //40-Ratio of minor axis to major axis
            double ratio = MinorAxisLength / MajorAxisLength;
            AddRecord(40, ratio);
            //41-Start parameter
            AddRecord(41, CurveStartParameter);
            //42-End parameter
            AddRecord(42, CurveEndParameter);
            // Extended properties are written only when the figure has any, and URL/tooltip data
            // only when either string is non-empty; the same trailing sequence closes the other
            // writers here.
            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }
            // The extra parameter block is written only for figures that have hatch properties and
            // also carry a non-zero fill mode, a label or a non-zero pen width.
            if (!(ellipse.HatchProperties == null))
            {
                if (ellipse.HatchProperties.FillMode != 0 || entity.Label != "" || (!entity.PenWidth.Equals(0.0)))
                {
                    AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }

        /// <summary>
        /// Writes a SPLINE entity from the control points, knots, fit tolerances and optional end
        /// tangents returned by getSplineData, and adds the vertex list itself as fit points for
        /// non-quadratic curves. The degree is 2 for the quadratic spline flag and 3 otherwise, and
        /// it decides both the knot count and whether fit points appear.
        /// </summary>
        private void AddSPline(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdPolyline splinepoly = entity as MiviTro.Professional.vdFigures.vdPolyline;

            MiviTro.Geometry.Vector extrusion = splinepoly.ExtrusionVector;
            MiviTro.Geometry.Vertexes vertices = splinepoly.VertexList;
            AddRecord(0, "SPLINE");
            addcommonproperties((splinepoly), owner, "AcDbSpline", add67, "");
            //39-Optional thickness.
            if (!(splinepoly.Thickness == 0.0))
            {
                AddRecord(39, splinepoly.Thickness);
            }
            //210 220 230-Normal vector (OCS);
            if (!(((MiviTro.Geometry.gPoint)extrusion).x == 0.0) || !(((MiviTro.Geometry.gPoint)extrusion).y == 0.0) || !(((MiviTro.Geometry.gPoint)extrusion).z == 1.0))
            {
                AddRecord(210, ((MiviTro.Geometry.gPoint)extrusion).x);
                AddRecord(220, ((MiviTro.Geometry.gPoint)extrusion).y);
                AddRecord(230, ((MiviTro.Geometry.gPoint)extrusion).z);
            }
            //70 Spline flag. Bit coded:
            //  1 = Closed spline
            //  2 = Periodic spline
            //  4 = Rational spline
            //  8 = Planar
            //  16 = Linear (planar bit is also set)
            int flags = splinepoly.Flag.GetHashCode() + 2 + 8;
            AddRecord(70, flags.ToString());
            //71 Degree of the spline curve
            int degree = 3;
            if (splinepoly.SPlineFlag == VdConstSplineFlag.SFlagQUADRATIC)
            {
                degree = 2;
            }
            AddRecord(71, degree.ToString());
            //72 Number of knots
            //73 Number of control points;
            //74 Number of fit points;
            MiviTro.Geometry.gPoints pnts;
            MiviTro.Geometry.DoubleArray Knots, FitTolerances;
            MiviTro.Geometry.Vector StartTangent, EndTangent;
            splinepoly.getSplineData(out pnts, out Knots, out FitTolerances, out StartTangent, out EndTangent);
            // Closed splines use one knot per control point; open ones use control points plus
            // degree plus one, e.g. 5 points at degree 3 give 9 knots.
            int numberOfKnots = 0;
            if (splinepoly.Flag == VdConstPlineFlag.PlFlagCLOSE)
            {
                numberOfKnots = pnts.Count;
            }
            else
            {
                numberOfKnots = pnts.Count + degree + 1;
            }
            AddRecord(72, numberOfKnots.ToString());
            AddRecord(73, pnts.Count.ToString());
            //74
            flags = splinepoly.VertexList.Count;
            if (splinepoly.Flag == VdConstPlineFlag.PlFlagCLOSE && !splinepoly.VertexList.IsClosed())
            {
                flags++;
            }
            AddRecord(74, (degree != 2 ? flags : 0).ToString());
            //42 Knot tolerance
            AddRecord(42, 1e-10);
            //43 Control-point tolerance
            AddRecord(43, 1e-10);
            //44 Fit tolerance
            AddRecord(44, 1e-10);
            // Tangents are optional: codes 12/22/32 and 13/23/33 appear only when getSplineData
            // returned a tangent.
            if (StartTangent != null)
            {
                AddRecord(12, ((MiviTro.Geometry.gPoint)StartTangent).x);
                AddRecord(22, ((MiviTro.Geometry.gPoint)StartTangent).y);
                AddRecord(32, ((MiviTro.Geometry.gPoint)StartTangent).z);
            }
            if (EndTangent != null)
            {
                AddRecord(13, ((MiviTro.Geometry.gPoint)EndTangent).x);
                AddRecord(23, ((MiviTro.Geometry.gPoint)EndTangent).y);
                AddRecord(33, ((MiviTro.Geometry.gPoint)EndTangent).z);
            }
            //40
            int counter = 0;
            foreach (double knot in Knots)
            {
                if (counter < numberOfKnots)
                {
                    AddRecord(40, knot);
                    counter++;
                }
            }

            //41
            foreach (double fittolerance in FitTolerances)
            {
                AddRecord(41, fittolerance);
            }
            //10 20 30
            foreach (MiviTro.Geometry.gPoint gpoint in pnts)
            {
                AddRecord(10, gpoint.x);
                AddRecord(20, gpoint.y);
                AddRecord(30, gpoint.z);
            }
            // Fit points go out only for non-quadratic curves, in step with the 0 written for code
            // 74 above.
            if (degree != 2)
            {
                foreach (MiviTro.Geometry.Vertex p in splinepoly.VertexList)
                {
                    AddRecord(11, ((MiviTro.Geometry.gPoint)p).x);
                    AddRecord(21, ((MiviTro.Geometry.gPoint)p).y);
                    AddRecord(31, ((MiviTro.Geometry.gPoint)p).z);
                }
                // A closed spline whose start point differs from its last vertex gets its first
                // vertex written again, matching the extra fit point counted for code 74.
                if (splinepoly.Flag == VdConstPlineFlag.PlFlagCLOSE && !splinepoly.getStartPoint().AreEqual(splinepoly.VertexList.Last().AsgPoint(), MiviTro.Geometry.Globals.DefaultPointEquality))
                {
                    AddRecord(11, ((MiviTro.Geometry.gPoint)splinepoly.VertexList[0]).x);
                    AddRecord(21, ((MiviTro.Geometry.gPoint)splinepoly.VertexList[0]).y);
                    AddRecord(31, ((MiviTro.Geometry.gPoint)splinepoly.VertexList[0]).z);
                }

            }
            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }
            if (!(splinepoly.HatchProperties == null))
            {
                if (splinepoly.HatchProperties.FillMode != 0 || entity.Label != "" || (!entity.PenWidth.Equals(0.0)))
                {
                    AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }

        /// <summary>
        /// Writes a spline-fit POLYLINE in this order: the control vertices (flag 16), then the
        /// curve points from GetSamplePoints (flag 8), then SEQEND. Every point goes through the
        /// inverse of the ECS matrix, so coordinates are written in the polyline's own coordinate
        /// system.
        /// </summary>
        private void AddSPlinePolyline(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdPolyline splinepoly = entity as MiviTro.Professional.vdFigures.vdPolyline;
            MiviTro.Geometry.Vector extrusion = splinepoly.ExtrusionVector;
            MiviTro.Geometry.Matrix m = new MiviTro.Geometry.Matrix();

            // Inverting the ECS matrix gives the world-to-object mapping used for the elevation
            // and every vertex below; the Matrix created just above is replaced.
            m = splinepoly.ECSMatrix.GetInvertion();

            MiviTro.Geometry.Vertexes vertices = splinepoly.VertexList;

            MiviTro.Geometry.gPoints samplevertices = splinepoly.GetSamplePoints(16, 0.0);

            // The elevation (code 30) is the object-space z of the first sample point, so
            // GetSamplePoints must return at least one point.
            MiviTro.Geometry.Vertex v = new MiviTro.Geometry.Vertex(samplevertices[0]);
            v = m.Transform(v);
            double elevation = ((MiviTro.Geometry.gPoint)v).z;

            AddRecord(0, "POLYLINE");

            addcommonproperties((splinepoly), owner, "AcDb2dPolyline", add67, "");

            // 66 = 1 tells readers that VERTEX entities follow; the 10 and 20 values are fixed,
            // and only 30 carries data, the elevation.
            AddRecord(66, "1");
            AddRecord(10, "1");
            AddRecord(20, "1");

            AddRecord(30, elevation);
            //39
            if (splinepoly.Thickness != 0)
            {
                AddRecord(39, splinepoly.Thickness);
            }
            // 70 = 4 marks that spline-fit vertices were added; closed polylines also set bit 1,
            // giving 5.
            if (splinepoly.Flag == VdConstPlineFlag.PlFlagCLOSE)
            {
                AddRecord(70, "5");
            }
            else
            {
                AddRecord(70, "4");
            }
            // Default start and end widths both take the pen width.
            AddRecord(40, splinepoly.PenWidth);
            AddRecord(41, splinepoly.PenWidth);

            // Code 75 is the curve type: 6 (cubic B-spline) for the control-points flag and 5
            // (quadratic B-spline) otherwise.
            if (splinepoly.SPlineFlag == VdConstSplineFlag.SFlagCONTROLPOINTS)
            {
                AddRecord(75, "6");
            }
            else
            {
                AddRecord(75, "5");
            }
            //210 220 230-Normal vector (OCS);
            if (!(((MiviTro.Geometry.gPoint)extrusion).x == 0.0) || !(((MiviTro.Geometry.gPoint)extrusion).y == 0.0) || !(((MiviTro.Geometry.gPoint)extrusion).z == 1.0))
            {
                AddRecord(210, ((MiviTro.Geometry.gPoint)extrusion).x);
                AddRecord(220, ((MiviTro.Geometry.gPoint)extrusion).y);
                AddRecord(230, ((MiviTro.Geometry.gPoint)extrusion).z);
            }


            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }

            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }


            // Read once so that every VERTEX and the SEQEND point back to the polyline through
            // code 330.
            string ownerhandle = splinepoly.Handle.ToStringValue();
            string layername = splinepoly.Layer.Name;

            for (int i = 0; i < vertices.Count; i++)
            {
                AddRecord(0, "VERTEX");
                // Each vertex needs its own handle, taken fresh from MainDoc; the polyline's
                // handle serves only as the owner.
                AddRecord(5, (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue());
                AddRecord(330, ownerhandle); //owner

                AddRecord(100, "AcDbEntity");
                AddRecord(8, layername);
                // Control vertices write an explicit colour index, or 0 when the pen colour is by
                // layer or by block; the sampled vertices below write no colour at all.
                if (!splinepoly.PenColor.ByLayer && !splinepoly.PenColor.ByBlock)
                {
                    AddRecord(62, splinepoly.PenColor.OldColorIndex.ToString());

                }
                else
                {
                    AddRecord(62, "0");
                }
                AddRecord(100, "AcDbVertex");
                AddRecord(100, "AcDb2dVertex");

                v = new MiviTro.Geometry.Vertex(vertices[i]);
                v = m.Transform(v);

                AddRecord(10, ((MiviTro.Geometry.gPoint)v).x);
                AddRecord(20, ((MiviTro.Geometry.gPoint)v).y); ;
                AddRecord(30, ((MiviTro.Geometry.gPoint)v).z);
                // Flag 16 marks a spline frame control point, which defines the frame rather than
                // the drawn curve.
                AddRecord(70, "16");
            }

            for (int i = 0; i < samplevertices.Count; i++)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue());
                AddRecord(330, ownerhandle); //owner

                AddRecord(100, "AcDbEntity");
                AddRecord(8, layername);
                AddRecord(100, "AcDbVertex");
                AddRecord(100, "AcDb2dVertex");

                v = new MiviTro.Geometry.Vertex(samplevertices[i]);
                v = m.Transform(v);

                AddRecord(10, ((MiviTro.Geometry.gPoint)v).x);
                AddRecord(20, ((MiviTro.Geometry.gPoint)v).y); ;
                AddRecord(30, ((MiviTro.Geometry.gPoint)v).z); ;
                // Flag 8 marks a vertex created by spline fitting; these are the points that trace
                // the curve.
                AddRecord(70, "8");
            }

            // SEQEND closes the vertex run with its own handle and the same owner, and its layer
            // name passes through StringToDXF, unlike the vertex records.
            AddRecord(0, "SEQEND");
            AddRecord(5, (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue());
            AddRecord(330, ownerhandle);

            AddRecord(100, "AcDbEntity");
            AddRecord(8, StringToDXF(layername));

            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }

            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }

            if (!(splinepoly.HatchProperties == null))
            {
                if (splinepoly.HatchProperties.FillMode != 0 || entity.Label != "" || (!entity.PenWidth.Equals(0.0)))
                {
                    AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }

        /// <summary>
        /// Writes a POLYLINE flagged as 3D (70 = 8, or 9 when closed) with one VERTEX of flag 32
        /// per vertex-list entry. Coordinates are taken straight from the vertex list with no ECS
        /// transform. AddPolyline sends figures here when their vertices have differing elevations.
        /// </summary>
        private void Add3DPolyline(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdPolyline polyline = entity as MiviTro.Professional.vdFigures.vdPolyline;
            AddRecord(0, "POLYLINE");

            addcommonproperties((polyline), owner, "AcDb3dPolyline", add67, "");

            // The polyline's own 10/20/30 point is written as zeros; the geometry is carried by
            // the VERTEX records.
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(30, 0.0);
            if (polyline.Flag == VdConstPlineFlag.PlFlagCLOSE)
            {
                AddRecord(70, "9");
            }
            else
            {
                AddRecord(70, "8");
            }

            // Extended properties and URL/tooltip data are emitted here on the POLYLINE and again
            // after the SEQEND below.
            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }

            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }

            MiviTro.Geometry.Vertexes vertices = polyline.VertexList;
            foreach (MiviTro.Geometry.Vertex gpoint in vertices)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue());
                AddRecord(330, polyline.Handle.ToStringValue()); //owner

                AddRecord(100, "AcDbEntity");
                AddRecord(8, polyline.Layer.Name);
                // Each vertex repeats the polyline's line type name and its colour as mapped
                // through fixColor.
                AddRecord(6, GetLineTypeName(entity.LineType));
                AddRecord(62, fixColor(polyline.PenColor));

                AddRecord(100, "AcDbVertex");
                AddRecord(100, "AcDb3dPolylineVertex");
                AddRecord(10, ((MiviTro.Geometry.gPoint)gpoint).x);
                AddRecord(20, ((MiviTro.Geometry.gPoint)gpoint).y);
                AddRecord(30, ((MiviTro.Geometry.gPoint)gpoint).z);
                AddRecord(70, "32");
            }

            AddRecord(0, "SEQEND");
            AddRecord(5, (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue());
            AddRecord(330, polyline.Handle.ToStringValue());

            AddRecord(100, "AcDbEntity");
            AddRecord(8, StringToDXF(polyline.Layer.Name));
            // The SEQEND carries a line type only when the figure's line type is not by layer.
            if (!entity.LineType.IsByLayer())
            {
                AddRecord(6, GetLineTypeName(entity.LineType));
            }

            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }

            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }
            if (!(polyline.HatchProperties == null))
            {
                if (polyline.HatchProperties.FillMode != 0 || entity.Label != "" || (!entity.PenWidth.Equals(0.0)))
                {
                    AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }

        /// <summary>
        /// Writes an MLINE from the multiline's sample points. For each vertex it gives the
        /// direction to the next vertex and a miter direction, and for each style element it writes
        /// a parameter list built from GetJoints. Returns without writing anything if the figure is
        /// not a vdMultiline, has no vertices or has no multiline style.
        /// </summary>
        private void AddMultiline(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdMultiline mline = entity as MiviTro.Professional.vdFigures.vdMultiline;

            if (mline == null) return;

            if (mline.VertexList.Count == 0) return;

            MiviTro.Professional.vdPrimaries.vdMultilineStyle mlineStyle = mline.MultilineStyle;
            if (mlineStyle == null) return;

            AddRecord(0, "MLINE");

            addcommonproperties((mline), owner, "AcDbMline", add67, "");

            AddRecord(2, mlineStyle.Name);
            AddRecord(340, mlineStyle.Handle.ToStringValue());
            AddRecord(40, mline.ScaleFactor);
            // Enum and flag values are written as their underlying integers through GetHashCode;
            // the flags value gets 1 added.
            AddRecord(70, mline.Justification.GetHashCode().ToString());
            AddRecord(71, (mline.Flags.GetHashCode() + 1).ToString());

            // The sample points, not the raw vertex list, set both the vertex count 72 and the 11
            // records, so the count and the loop stay in step. Code 10 repeats the first of these
            // points as the start point.
            MiviTro.Geometry.gPoints vlist = mline.GetSamplePoints(0, 0.0);

            AddRecord(72, vlist.Count.ToString());
            // Code 73 is the number of style elements; the inner loop below writes one parameter
            // group per element for every vertex.
            AddRecord(73, mlineStyle.Elements.Count.ToString());

            AddRecord(10, vlist[0].x);
            AddRecord(20, vlist[0].y);
            AddRecord(30, vlist[0].z);


            MiviTro.Geometry.Vector extrusion = mline.ExtrusionVector;
            AddRecord(210, ((MiviTro.Geometry.gPoint)extrusion).x);
            AddRecord(220, ((MiviTro.Geometry.gPoint)extrusion).y);
            AddRecord(230, ((MiviTro.Geometry.gPoint)extrusion).z);

            int counter = 0;
            foreach (MiviTro.Geometry.gPoint gpoint in vlist)
            {
                AddRecord(11, gpoint.x);
                AddRecord(21, gpoint.y);
                AddRecord(31, gpoint.z);

                MiviTro.Geometry.gPoint nextgpoint;
                MiviTro.Geometry.gPoint prevgpoint;
                MiviTro.Geometry.Vector v;
                // Direction 12 points toward the next vertex. The last vertex reverses its vector
                // toward the previous vertex, so it keeps the direction of the incoming segment. A
                // lone vertex falls back to the x axis.
                if (vlist.Count > counter + 1)
                {
                    nextgpoint = vlist[counter + 1];
                    v = new MiviTro.Geometry.Vector(gpoint, nextgpoint);
                }
                else if (counter > 0)
                {
                    prevgpoint = vlist[counter - 1];
                    v = new MiviTro.Geometry.Vector(gpoint, prevgpoint) * -1;
                }
                else
                    v = new MiviTro.Geometry.Vector(1.0, 0.0, 0.0);

                v.Normalize();
                AddRecord(12, ((MiviTro.Geometry.gPoint)v).x);
                AddRecord(22, ((MiviTro.Geometry.gPoint)v).y);
                AddRecord(32, ((MiviTro.Geometry.gPoint)v).z);

                //find miters..

                MiviTro.Geometry.Vector v1 = new MiviTro.Geometry.Vector();
                MiviTro.Geometry.gPoints segmentpoints = new MiviTro.Geometry.gPoints();
                // GetSegmentPoints for this vertex supplies the miter: whichever of its first two
                // points is not the vertex itself gives the 13 direction. The same list is indexed
                // by element position further down, so it needs one entry per style element.
                segmentpoints = mline.GetSegmentPoints(counter);
                if (MiviTro.Geometry.Globals.AreEqualPoint(gpoint, segmentpoints[0]))
                {
                    v1 = new MiviTro.Geometry.Vector(gpoint, segmentpoints[1]);
                }
                else
                {
                    v1 = new MiviTro.Geometry.Vector(gpoint, segmentpoints[0]);
                }

                v1.Normalize();

                AddRecord(13, ((MiviTro.Geometry.gPoint)v1).x);
                AddRecord(23, ((MiviTro.Geometry.gPoint)v1).y);
                AddRecord(33, ((MiviTro.Geometry.gPoint)v1).z);

                int counter2 = 0;
                foreach (MiviTro.Professional.vdPrimaries.vdMultilineStyleElement mlineelement in mlineStyle.Elements)
                {
                    // GetJoints gives this element's break parameters at the vertex; when it
                    // returns null, a fixed pair of the distance and 0.0 is written instead.
                    MiviTro.Geometry.DoubleArray joints = mline.GetJoints(mlineelement.Offset, gpoint, segmentpoints[counter2]);

                    if (!(joints == null))
                    {
                        // 74 counts the parameters that follow: the distance to the element's
                        // point plus one value per joint.
                        AddRecord(74, joints.Count + 1.0);
                        MiviTro.Geometry.Vector v2 = new MiviTro.Geometry.Vector(gpoint, segmentpoints[counter2]);

                        // The distance is negated only when v2 plus the unit vector v1 has zero
                        // length, that is when v2 equals -v1 exactly. Because v1 is normalized and
                        // v2 is not, the point must lie exactly one unit away against the miter: a
                        // distance of 1 is written as -1, while a distance of 2 in the same
                        // direction stays 2.
                        if (MiviTro.Geometry.Globals.AreEqualLength((v2 + v1).Length, 0.0))
                        {
                            AddRecord(41, (gpoint.Distance2D(segmentpoints[counter2]) * -1.0));
                        }
                        else
                        {
                            AddRecord(41, (gpoint.Distance2D(segmentpoints[counter2])));
                        }
                        foreach (double d in joints)
                        {
                            AddRecord(41, d);
                        }
                    }
                    else
                    {
                        AddRecord(74, 2.0);
                        MiviTro.Geometry.Vector v2 = new MiviTro.Geometry.Vector(gpoint, segmentpoints[counter2]);

                        if (MiviTro.Geometry.Globals.AreEqualLength((v2 + v1).Length, 0.0))
                        {
                            AddRecord(41, (gpoint.Distance2D(segmentpoints[counter2]) * -1.0));
                        }
                        else
                        {
                            AddRecord(41, (gpoint.Distance2D(segmentpoints[counter2])));
                        }
                        AddRecord(41, 0.0);
                    }
                    // 75 = 0 means no area-fill parameters for this element.
                    AddRecord(75, 0.0);
                    counter2++;
                }
                counter++;
            }

            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }

            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }
        }

        /// <summary>
        /// Picks the DXF form for a polyline and writes the LWPOLYLINE case itself. Splines with
        /// weights, knots or the fitting flag go to AddSPline, and quadratic or control-point flags
        /// go to AddSPlinePolyline. Otherwise every vertex is mapped into the extrusion's
        /// coordinate system; if any z differs from the first beyond the equality tolerance, the
        /// figure goes to Add3DPolyline, since LWPOLYLINE holds only one elevation.
        /// </summary>
        private void AddPolyline(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdPolyline polyline = entity as MiviTro.Professional.vdFigures.vdPolyline;

            if (polyline.Weights.Count != 0 || polyline.Knots.Count != 0)
            {
                AddSPline(entity, owner, add67);
                return;
            }
            if (polyline.SPlineFlag == VdConstSplineFlag.SFlagFITTING)
            {
                AddSPline(entity, owner, add67);
                return;
            }

            if (polyline.SPlineFlag == VdConstSplineFlag.SFlagQUADRATIC || polyline.SPlineFlag == VdConstSplineFlag.SFlagCONTROLPOINTS)
            {
                AddSPlinePolyline(entity, owner, add67);
                return;
            }

            MiviTro.Geometry.Matrix transform = new MiviTro.Geometry.Matrix();

            MiviTro.Geometry.Vertexes vertices = polyline.VertexList;

            MiviTro.Geometry.Vector extrusion = polyline.ExtrusionVector;

            // WCS2ECS with the extrusion maps world points into the polyline's plane, so a flat
            // but tilted polyline still shows one shared z there.
            transform.ApplyWCS2ECS(extrusion);

            MiviTro.Geometry.Vertex v;
            // An empty vertex list falls back to a default Vertex, so the elevation comes from it
            // and the loop below does nothing.
            if (vertices.Count > 0)
            {
                v = new MiviTro.Geometry.Vertex(vertices[0]);
                v = transform.Transform(v);
            }
            else v = new MiviTro.Geometry.Vertex();
            double startelevation = ((MiviTro.Geometry.gPoint)v).z;
            double endelevation = 0;
            int counter = 0;
            foreach (MiviTro.Geometry.Vertex vertex in vertices)
            {
                v = new MiviTro.Geometry.Vertex(vertex);
                v = transform.Transform(v);
                endelevation = ((MiviTro.Geometry.gPoint)v).z;
                // The first vertex is skipped because it defines startelevation. For example,
                // object-space z values 2, 2 and 2.5 trip on the third vertex and hand the whole
                // figure to Add3DPolyline before any LWPOLYLINE record is written.
                if (counter > 0)
                {
                    if (!MiviTro.Geometry.Globals.AreEqual(startelevation, endelevation, equality))
                    {
                        Add3DPolyline(entity, owner, add67);
                        return;
                    }
                }
                counter++;
            }

            AddRecord(0, "LWPOLYLINE");

            addcommonproperties((polyline), owner, "AcDbPolyline", add67, "");

            //39
            if (!(polyline.Thickness.Equals(0.0)))
            {
                AddRecord(39, polyline.Thickness);
            }
            // Code 90 is the vertex count; 70 = 1 is written only for closed polylines and left
            // out otherwise.
            int vertcount = vertices.Count;
            AddRecord(90, vertcount.ToString());

            if (polyline.Flag == VdConstPlineFlag.PlFlagCLOSE)
            {
                AddRecord(70, "1");
            }
            // Code 43, the constant width, comes from the pen width.
            AddRecord(43, polyline.PenWidth);

            if (vertices.Count > 0)
            {
                v = new MiviTro.Geometry.Vertex(vertices[0]);
                v = transform.Transform(v);
            }
            else v = new MiviTro.Geometry.Vertex();
            double elevation = ((MiviTro.Geometry.gPoint)v).z;
            double bulge = 0;

            // Code 38 is the first vertex's object-space z, which the loop above has shown all
            // vertices share.
            AddRecord(38, elevation);

            foreach (MiviTro.Geometry.Vertex vertex in vertices)
            {
                v = new MiviTro.Geometry.Vertex(vertex);
                v = transform.Transform(v);

                // Coordinates come from the transformed copy but the bulge from the original
                // vertex; code 42 is written only for a non-zero bulge within tolerance, so
                // straight segments carry no bulge record.
                bulge = vertex.Bulge;
                AddRecord(10, ((MiviTro.Geometry.gPoint)v).x);
                AddRecord(20, ((MiviTro.Geometry.gPoint)v).y);
                if (!MiviTro.Geometry.Globals.AreEqual(bulge, 0, equality))
                {
                    AddRecord(42, bulge);
                }
            }
            //210 220 230-Normal vector (OCS);
            if (!(((MiviTro.Geometry.gPoint)extrusion).x == 0.0) || !(((MiviTro.Geometry.gPoint)extrusion).y == 0.0) || !(((MiviTro.Geometry.gPoint)extrusion).z == 1.0))
            {
                AddRecord(210, ((MiviTro.Geometry.gPoint)extrusion).x);
                AddRecord(220, ((MiviTro.Geometry.gPoint)extrusion).y);
                AddRecord(230, ((MiviTro.Geometry.gPoint)extrusion).z);
            }

            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }

            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }

            if (!(polyline.HatchProperties == null))
            {
                if (polyline.HatchProperties.FillMode != 0 || entity.Label != "" || (!entity.PenWidth.Equals(0.0)))
                {
                    AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }
    }
}
