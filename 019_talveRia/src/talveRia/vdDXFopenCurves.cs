/*
 * Reads three DXF entity kinds into figures: POLYLINE with its VERTEX records and SEQEND, SPLINE,
 * and 3DFACE. Each reader creates the figure, applies document defaults and InitFigureValues, then
 * reads group-code records up to the next code 0. It offers each record to IsCommonProperty first
 * and handles the rest by code. The loops rely on ReadCurrentRecord refilling the record object
 * captured as rec. A value from code 330, or the first layout's name for code 67 = 1, is looked up
 * as a layout name. A match receives the figure; otherwise it goes to addto.
 */
using System;
using System.Globalization;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.Constants;
using Activator = MiviTro.Serialize.Activator;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Reads a POLYLINE with its VERTEX records up to SEQEND: a 2D polyline (in its object coordinate system, with
        /// bulges), a spline-fit polyline (its control points), a 3D polyline, or a polyface mesh.
        /// </summary>
        private void Add2D3DPolyline(vdEntities addto)
        {
            vdPolyline pline = new vdPolyline();
            pline.SetUnRegisterDocument(MainDoc);
            pline.setDocumentDefaults();
            this.InitFigureValues((vdFigure)pline, addto);
            // Polyline flags (70), the curve type (75) and the elevation (30) are kept aside
            // because they are applied only after all vertices are read.
            int flag = 0;
            int curvetype = 0;
            double elevation = 0;
            string trace = "";
            DxfRecord rec = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                // continue in a do-while jumps to the condition, so a common property on code 0
                // still ends the loop.
                if (IsCommonProperty(pline, rec))
                    continue;
                switch (rec.CodeStr)
                {
                    case 70:
                        flag = int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    case 75:
                        curvetype = int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    case 30:
                        elevation = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 39:
                        pline.Thickness = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 40:
                        pline.PenWidth = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 210:
                        pline.ExtrusionVector.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        pline.ExtrusionVector.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        pline.ExtrusionVector.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 330:
                        trace = rec.ValueStr;
                        break;
                    case 67:
                        // Paper space with no owner read yet picks the first layout; a later 330
                        // record overrides it.
                        if (rec.ValueStr.Trim() == "1" && trace == "")
                            trace = MainDoc.LayOuts[0].Name;
                        break;
                    case 1001:
                        // Repeats while the current record is still 1001, so consecutive
                        // extended-data groups are all taken.
                        do
                        {
                            HasXprops((vdFigure)pline, new double[3], rec, new gPoint());
                        } while (rec.CodeStr == 1001);
                        break;
                }
            } while (rec.CodeStr != 0);

            // The header loop ended on a code 0 record: the first VERTEX, or whatever ends the
            // polyline.
            Vertexes verts = new Vertexes();
            Int32Array faces = new Int32Array();
            while (rec.CodeStr == 0 && rec.ValueStr == "VERTEX")
            {
                Vertex vert = new Vertex();
                int vflag = 0;
                // Holds the vertex indices from codes 71–74 and, in slot 4, the colour, which
                // stays -1 when no 62 record appears. A face with 71 = 1, 72 = 2, 73 = -3 becomes
                // {1, 2, -3, 0, -1}.
                int[] face = new int[] { 0, 0, 0, 0, -1 };
                do
                {
                    ReadCurrentRecord();
                    switch (rec.CodeStr)
                    {
                        case 10:
                            vert.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 20:
                            vert.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 30:
                            vert.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 42:
                            vert.Bulge = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 62:
                            face[4] = fixcolor(short.Parse(rec.ValueStr)) - 1;
                            break;
                        case 70:
                            vflag = int.Parse(rec.ValueStr, NumberStyles.Any);
                            break;
                        case 71:
                        case 72:
                        case 73:
                        case 74:
                            // Code 71 fills slot 0 and code 74 fills slot 3.
                            face[rec.CodeStr - 71] = int.Parse(rec.ValueStr, NumberStyles.Any);
                            break;
                    }
                } while (rec.CodeStr != 0);
                // Polyline bit 64 marks a polyface mesh. There, a vertex with bit 128 and without
                // bit 64 is a face record, and any other vertex is a position. For a spline-fit
                // polyline (bit 4), only frame control points (vertex bit 16) are kept. For other
                // polylines those control points are dropped and the rest kept. Example: flag 4
                // with vertex flags 16, 16, 8, 8 keeps two vertices.
                if ((flag & 64) == 64)
                {
                    if ((vflag & 128) == 128 && (vflag & 64) == 0)
                        faces.AddRange(face);
                    else
                        verts.Add(vert);
                }
                else if ((flag & 4) == 4)
                {
                    if ((vflag & 16) == 16)
                        verts.Add(vert);
                }
                else if ((vflag & 16) == 0)
                    verts.Add(vert);
            }
            // SEQEND's own records are read through, so the next reader starts at the following
            // entity's code 0.
            if (rec.CodeStr == 0 && rec.ValueStr == "SEQEND")
            {
                do
                {
                    ReadCurrentRecord();
                } while (rec.CodeStr != 0);
            }

            vdFigure result = pline;
            // A polyface mesh is returned as a vdPolyface that copies the polyline's properties.
            // When the polyline got a nonzero handle, the polyface is registered under that
            // handle.
            if ((flag & 64) == 64)
            {
                vdPolyface face = new vdPolyface();
                face.SetUnRegisterDocument(MainDoc);
                face.setDocumentDefaults();
                face.MatchProperties(pline, MainDoc);
                if (pline.Handle.Value != 0)
                    MainDoc.RegisterObjectHandle(face, pline.Handle);
                face.VertexList = verts.GetPoints();
                face.FaceList = faces;
                result = face;
            }
            else
            {
                // Bit 1 closes the polyline.
                if ((flag & 1) == 1)
                    pline.Flag = VdConstPlineFlag.PlFlagCLOSE;
                // Curve type 5 means quadratic; any other value means control points.
                if ((flag & 4) == 4)
                    pline.SPlineFlag = curvetype == 5 ? VdConstSplineFlag.SFlagQUADRATIC : VdConstSplineFlag.SFlagCONTROLPOINTS;
                // Neither a 3D polyline (8) nor a polygon mesh (16), so the vertices are 2D points
                // in the object coordinate system. Each takes the elevation as z and is moved to
                // world coordinates by the matrix built from the extrusion vector. Only x, y and z
                // are replaced, so bulges stay as read.
                if ((flag & (8 | 16)) == 0)
                {
                    Matrix m = new Matrix();
                    m.ApplyECS2WCS(pline.ExtrusionVector);
                    foreach (Vertex vx in verts)
                    {
                        vx.z = elevation;
                        Vertex pt = m.Transform(vx);
                        vx.x = pt.x; vx.y = pt.y; vx.z = pt.z;
                    }
                }
                // With fewer than two vertices the polyline is dropped and nothing is added; the
                // polyface path has no such check.
                if (verts.Count < 2)
                    return;
                pline.VertexList = verts;
            }
            vdLayout found = MainDoc.LayOuts.FindName(trace);
            if (found != null)
                found.Entities.AddItem(result);
            else
                addto.AddItem(result);
        }

        /// <summary>
        /// Reads a SPLINE into a spline polyline: its fit points when it has them, else its control points, with the
        /// knots and weights.
        /// </summary>
        private void AddSPline(vdEntities addto)
        {
            vdPolyline spline = new vdPolyline();
            spline.SetUnRegisterDocument(MainDoc);
            spline.setDocumentDefaults();
            this.InitFigureValues((vdFigure)spline, addto);
            Vertexes control = new Vertexes();
            Vertexes fit = new Vertexes();
            DoubleArray knots = new DoubleArray();
            DoubleArray weights = new DoubleArray();
            // Degree 3 unless code 71 says otherwise; only 2 changes the result.
            int degree = 3;
            string trace = "";
            DxfRecord rec = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                if (IsCommonProperty(spline, rec))
                    continue;
                switch (rec.CodeStr)
                {
                    case 70:
                        // Bit 1 closes the spline; other bits are not used.
                        if ((int.Parse(rec.ValueStr, NumberStyles.Any) & 1) == 1)
                            spline.Flag = VdConstPlineFlag.PlFlagCLOSE;
                        break;
                    case 71:
                        degree = int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    case 39:
                        spline.Thickness = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 40:
                        knots.Add(ReadDouble(rec.ValueStr, Activator.GetNumberFormat()));
                        break;
                    case 41:
                        weights.Add(ReadDouble(rec.ValueStr, Activator.GetNumberFormat()));
                        break;
                    case 10:
                        // Code 10 starts a new control point, and codes 20 and 30 fill the last
                        // one started, so each point's x must come before its y and z. Fit points
                        // (11, 21, 31) work the same way.
                        control.Add(new Vertex(ReadDouble(rec.ValueStr, Activator.GetNumberFormat()), 0, 0));
                        break;
                    case 20:
                        control[control.Count - 1].y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        control[control.Count - 1].z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 11:
                        fit.Add(new Vertex(ReadDouble(rec.ValueStr, Activator.GetNumberFormat()), 0, 0));
                        break;
                    case 21:
                        fit[fit.Count - 1].y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 31:
                        fit[fit.Count - 1].z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 210:
                        spline.ExtrusionVector.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        spline.ExtrusionVector.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        spline.ExtrusionVector.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 330:
                        trace = rec.ValueStr;
                        break;
                    case 67:
                        if (rec.ValueStr.Trim() == "1" && trace == "")
                            trace = MainDoc.LayOuts[0].Name;
                        break;
                    case 1001:
                        do
                        {
                            HasXprops((vdFigure)spline, new double[3], rec, new gPoint());
                        } while (rec.CodeStr == 1001);
                        break;
                }
            } while (rec.CodeStr != 0);
            // Fit points win when there are at least two, and knots and weights are then not used.
            // Example: 4 fit points and 7 control points give a fitted spline through the 4.
            if (fit.Count > 1)
            {
                spline.SPlineFlag = VdConstSplineFlag.SFlagFITTING;
                spline.VertexList = fit;
            }
            else
            {
                // Degree 2 gives a quadratic spline; any other degree uses control points.
                spline.SPlineFlag = degree == 2 ? VdConstSplineFlag.SFlagQUADRATIC : VdConstSplineFlag.SFlagCONTROLPOINTS;
                spline.VertexList = control;
                spline.Knots = knots;
                spline.Weights = weights;
            }
            // Under two vertices the spline is dropped and nothing is added.
            if (spline.VertexList.Count < 2)
                return;
            vdLayout found = MainDoc.LayOuts.FindName(trace);
            if (found != null)
                found.Entities.AddItem(spline);
            else
                addto.AddItem(spline);
        }

        /// <summary>
        /// Reads a 3DFACE: its four corners (world coordinates) and the flags of its invisible edges.
        /// </summary>
        private void Add3dface(vdEntities addto)
        {
            vd3DFace face = new vd3DFace();
            face.SetUnRegisterDocument(MainDoc);
            face.setDocumentDefaults();
            this.InitFigureValues((vdFigure)face, addto);
            // Writes to corners go straight into the face. Indexing 0–3 relies on a new vd3DFace
            // already holding four points.
            gPoints corners = face.VertexList;
            string trace = "";
            DxfRecord rec = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                if (IsCommonProperty(face, rec))
                    continue;
                switch (rec.CodeStr)
                {
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                        // Codes 10–13 set the x of corners 0–3, so code 12 sets corner 2.
                        corners[rec.CodeStr - 10].x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                        corners[rec.CodeStr - 20].y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                    case 31:
                    case 32:
                    case 33:
                        corners[rec.CodeStr - 30].z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 70:
                        // The invisible-edge bit flags are stored unchanged.
                        face.visibility = int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    case 330:
                        trace = rec.ValueStr;
                        break;
                    case 67:
                        if (rec.ValueStr.Trim() == "1" && trace == "")
                            trace = MainDoc.LayOuts[0].Name;
                        break;
                    case 1001:
                        do
                        {
                            HasXprops((vdFigure)face, new double[3], rec, new gPoint());
                        } while (rec.CodeStr == 1001);
                        break;
                }
            } while (rec.CodeStr != 0);
            // There is no vertex check here, so the face is always added.
            vdLayout found = MainDoc.LayOuts.FindName(trace);
            if (found != null)
                found.Entities.AddItem(face);
            else
                addto.AddItem(face);
        }
    }
}
