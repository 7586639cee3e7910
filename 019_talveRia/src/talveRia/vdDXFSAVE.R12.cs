/*
 * Part of the DXF writer that emits R12 output. SaveDXF12 writes the header, the tables, the
 * blocks, the model entities, a comment record and the end marker in a fixed order. For polylines,
 * a solid-filled shape with 3 or 4 vertices becomes a SOLID, quadratic or control-point splines
 * become a spline-fit POLYLINE, and everything else becomes a POLYLINE with VERTEX records
 * converted to the entity's own coordinate system. MText and dimensions are exploded and written
 * as the simpler entities Explode returns. Every VERTEX and SEQEND gets a new handle from MainDoc.
 * The class also holds the writer's shared state fields and the figure-kind enumeration.
 */
namespace talveRia
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using MiviTro.Geometry;
    using MiviTro.Serialize;
    using MiviTro.Generics;
    using MiviTro.Professional;
    using MiviTro.Professional.vdCollections;
    using MiviTro.Professional.vdObjects;
    using MiviTro.Professional.vdFigures;
    using MiviTro.Professional.vdPrimaries;
    using MiviTro.Professional.Constants;

    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Writes nothing unless the polyline has exactly 3 or 4 vertices. Corners are written in
        /// DXF's crossed SOLID order: four vertices v0, v1, v2, v3 go out as v0, v1, v3, v2, and
        /// with three vertices v2 fills both the third and fourth corner to form a triangle.
        /// </summary>
        private void AddSolid12(vdFigure entity, string owner, bool add67)
        {
            vdPolyline pl = entity as vdPolyline;
            Vector dir = pl.ExtrusionVector;
            Vertexes l_verts = pl.VertexList;
            if (l_verts.Count != 3 && l_verts.Count != 4)
                return;
            AddRecord(0, "SOLID");
            addhatchcommonproperties12(pl, owner, add67);
            // Thickness is written only when it is exactly non-zero.
            if (!pl.Thickness.Equals(0))
                AddRecord(39, pl.Thickness);
            AddRecord(10, l_verts[0].x);
            AddRecord(20, l_verts[0].y);
            AddRecord(30, l_verts[0].z);
            AddRecord(11, l_verts[1].x);
            AddRecord(21, l_verts[1].y);
            AddRecord(31, l_verts[1].z);
            if (l_verts.Count == 3)
            {
                AddRecord(12, l_verts[2].x);
                AddRecord(22, l_verts[2].y);
                AddRecord(32, l_verts[2].z);
            }
            else
            {
                AddRecord(12, l_verts[3].x);
                AddRecord(22, l_verts[3].y);
                AddRecord(32, l_verts[3].z);
            }
            AddRecord(13, l_verts[2].x);
            AddRecord(23, l_verts[2].y);
            AddRecord(33, l_verts[2].z);
            // The extrusion direction is written only when it differs exactly from the default (0,
            // 0, 1).
            if (!(dir.x.Equals(0) && dir.y.Equals(0) && dir.z.Equals(1)))
            {
                AddRecord(210, dir.x);
                AddRecord(220, dir.y);
                AddRecord(230, dir.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "") 
                AddURLTool(entity);
            if (pl.HatchProperties != null)
            {
                // Extra parameters are written when there is any fill mode, a label, or a non-zero
                // pen width.
                if (pl.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0))
                    AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
        /// <summary>
        /// Writes a spline as a POLYLINE whose vertices are all converted from world to entity
        /// coordinates by the matrix built from the extrusion vector. The elevation is the
        /// converted z of the first of the 32 sample points.
        /// </summary>
        private void AddSPlinePolyline12(vdFigure entity, string owner, bool add67)
        {
            vdPolyline pl = entity as vdPolyline; //spline polyline
            Vector dir = pl.ExtrusionVector;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(dir);
            Vertexes list = pl.VertexList;
            gPoints fcPnts = pl.GetSamplePoints(32, 0);
            Vertex vertex = new Vertex(fcPnts[0]);
            vertex = matrix.Transform(vertex);
            double elevation = vertex.z;
            AddRecord(0, "POLYLINE");
            addcommonproperties12(pl, owner, add67);
            // Group 66 set to 1 marks that VERTEX records follow the POLYLINE.
            AddRecord(66, "1");
            AddRecord(10, "1");
            AddRecord(20, "1");
            AddRecord(30, elevation);
            if (pl.Thickness != 0)
                AddRecord(39, pl.Thickness);
            // In the polyline flag, bit 1 means closed and bit 4 means spline-fit, so a closed
            // spline gets 5 and an open one gets 4.
            if (pl.Flag == VdConstPlineFlag.PlFlagCLOSE) AddRecord(70, "5");
            else AddRecord(70, "4");
            // Unlike AddPolyline12, the start and end widths are always written here, even when
            // the pen width is 0.
            AddRecord(40, pl.PenWidth);
            AddRecord(41, pl.PenWidth);
            // Curve type 5 is a quadratic B-spline and 6 a cubic B-spline.
            if (pl.SPlineFlag == VdConstSplineFlag.SFlagQUADRATIC) AddRecord(75, "5");
            else AddRecord(75, "6");
            if (!(dir.x.Equals(0) && dir.y.Equals(0) && dir.z.Equals(1)))
            {
                AddRecord(210, dir.x);
                AddRecord(220, dir.y);
                AddRecord(230, dir.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "") AddURLTool(entity);
            if (pl.HatchProperties != null)
            {
                if (pl.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0))
                    AddVDEXTRAPARAM(entity, owner, add67);
            }
            string ownerhandle = pl.Handle.ToStringValue();
            string layername = pl.Layer.Name;
            
            // Control points go first with vertex flag 16 (spline frame control point), then the
            // sample points with flag 8 (vertex added by spline fitting).
            for (int i = 0; i < list.Count; i++)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, layername);
                vertex = new Vertex(list[i]);
                vertex = matrix.Transform(vertex);
                AddRecord(10, vertex.x);
                AddRecord(20, vertex.y);
                AddRecord(30, vertex.z);
                AddRecord(70, "16");
            }
            for (int i = 0; i < fcPnts.Count; i++)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, layername);
                vertex = new Vertex(fcPnts[i]);
                vertex = matrix.Transform(vertex);

                AddRecord(10, vertex.x);
                AddRecord(20, vertex.y);
                AddRecord(30, vertex.z);
                AddRecord(70, "8");
            }
            // SEQEND ends the vertex list and gets its own new handle and the polyline's layer.
            AddRecord(0, "SEQEND");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(8, layername);
            

        }

        /// <summary>
        /// Chooses the R12 form for a polyline. A fitted spline is written as a plain polyline
        /// through its 32 sample points, quadratic or control-point splines are handed to
        /// AddSPlinePolyline12, and all others use their own vertex list.
        /// </summary>
        private void AddPolyline12(vdFigure entity, string owner, bool add67)
        {
            vdPolyline pl = entity as vdPolyline;
            Vertexes l_verts = new Vertexes();
            if (pl.SPlineFlag == VdConstSplineFlag.SFlagFITTING)
            {
                l_verts.AddRange(pl.GetSamplePoints(32, 0));
            }
            else if(pl.SPlineFlag == VdConstSplineFlag.SFlagQUADRATIC || pl.SPlineFlag==VdConstSplineFlag.SFlagCONTROLPOINTS)
            {
                AddSPlinePolyline12(entity, owner, add67);
                return;
            }
	        else
                l_verts = pl.VertexList;
            // A polyline with no vertices is not written at all.
            if (l_verts.Count == 0)
                return;
            // A solid fill with 3 or 4 vertices goes out as a SOLID entity instead of a POLYLINE.
            if (pl.HatchProperties != null && pl.HatchProperties.FillMode == VdConstFill.VdFillModeSolid)
            {
                if (l_verts.Count == 3 || l_verts.Count == 4)
                {
                    AddSolid12(entity, owner, add67);
                    return;
                }
            }
            Vector dir = pl.ExtrusionVector;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(dir);

            // The elevation is the z of the first vertex after conversion to entity coordinates.
            Vertex vertex = new Vertex(l_verts[0]);
            vertex = matrix.Transform(vertex);
            double elevation = vertex.z;
            AddRecord(0, "POLYLINE");
            addcommonproperties12(pl, owner, add67);
            // Group 70 is written only for closed polylines; an open polyline has no flag record.
            if (pl.Flag == VdConstPlineFlag.PlFlagCLOSE) AddRecord(70, "1");
            AddRecord(66, "1");
            AddRecord(10, "1");
            AddRecord(20, "1");
            AddRecord(30, elevation);
            // Widths are skipped when the pen width is within equality (1e-06) of zero.
            if (!Globals.AreEqual(pl.PenWidth, 0, equality))
            {
                AddRecord(40, pl.PenWidth);
                AddRecord(41, pl.PenWidth);
            }
            if (!(dir.x.Equals(0) && dir.y.Equals(0) && dir.z.Equals(1)))
            {
                AddRecord(210, dir.x);
                AddRecord(220, dir.y);
                AddRecord(230, dir.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "") 
                AddURLTool(entity);
            if (pl.HatchProperties != null)
            {
                if (pl.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0))
                    AddVDEXTRAPARAM(entity, owner, add67);
            }
            foreach (Vertex pnt in l_verts)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, pl.Layer.Name);
                vertex = new Vertex(pnt);
                vertex = matrix.Transform(vertex);
                AddRecord(10, vertex.x);
                AddRecord(20, vertex.y);
                AddRecord(30, vertex.z);
                // A bulge is written only for standard polylines and only when it is non-zero;
                // fitted sample points never get a bulge record.
                if (pl.SPlineFlag == VdConstSplineFlag.SFlagSTANDARD && !pnt.Bulge.Equals(0))
                    AddRecord(42, pnt.Bulge);
            }
            AddRecord(0, "SEQEND");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(8, pl.Layer.Name);
        }
        private void AddMtext12(vdFigure entity, string owner, bool add67)
        {
            vdMText ment = entity as vdMText;
            // The exploded parts are written through the block-entity writer under the same owner.
            addblkentities12(ment.Explode(), owner, add67);
        }

        private void AddDimension12(vdFigure entity, string owner, bool add67)
        {
            vdDimension mDim = entity as vdDimension;
            addblkentities12(mDim.Explode(), owner, add67);
        }
        /// <summary>
        /// Each step appends to the same output, so the calls must stay in this order for the
        /// sections to follow each other correctly. The method always returns true.
        /// </summary>
        private bool SaveDXF12()
        {
            AddHeader();
            StartTables();
            Addvport12();
            AddLinetypes12();
            AddLayers12();
            AddTextStyles12();
            AddView_UCS12();
            AddAPPID12();
            AddDimStyles12();
            EndTables();
            AddBlocks12();
            addentities12(MainDoc.Model.Entities, generalhandle, true, true); 
            System.Reflection.Assembly assembly = this.GetType().Assembly;
            AssemblyName name = new AssemblyName(assembly.FullName);
            // Group 999 is a DXF comment record; here it carries the assembly's version number.
            AddRecord(999, "Created By MiviTro :" + name.Version.ToString());
            EndFile();
            return true;
        }

        /// <summary>
        /// Custom .NET format with eight fixed decimals, so 1.5 formats as "1.50000000".
        /// </summary>
        private string doubleformat = "0.00000000";
        private RecordList BlockHandles = new RecordList();
        private RecordList viewporthandles = new RecordList();
        private ImageRecordList imagedefarray = new ImageRecordList();
        /// <summary>
        /// Tolerance used when deciding whether a polyline's pen width counts as zero.
        /// </summary>
        private double equality = 1e-06;
        private int version = 2004;
        private string m_plothandle = "";
        private string generalhandle = "";
        private vdArray<string> LeaderMtextHandles = new vdArray<string>();
        private Dictionary<vdDimension, vdBlock> dimsDict = new Dictionary<vdDimension, vdBlock>();
        private vdArray<vdDimension> dims = new vdArray<vdDimension>();
        private StringArray shxfonts = new StringArray();
        private StringArray ttffonts = new StringArray();

        private static int base10 = 10;
        /// <summary>
        /// cHexa and iHexaNumeric line up index by index, so 'C' at index 2 pairs with 12;
        /// iHexaIndices lists those shared indices 0 to 5.
        /// </summary>
        private static char[] cHexa = new char[] { 'A', 'B', 'C', 'D', 'E', 'F' };
        private static int[] iHexaNumeric = new int[] { 10, 11, 12, 13, 14, 15 };
        private static int[] iHexaIndices = new int[] { 0, 1, 2, 3, 4, 5 };

        /// <summary>
        /// One value per kind of figure, numbered 0 to 22, with unknown as the last value.
        /// </summary>
        public enum figuretype
        {
            Leader = 0,
            Infinity = 1,
            line = 2,
            circle = 3,
            arc = 4,
            ellipse = 5,
            polyline = 6,
            text = 7,
            Mtext = 8,
            dimension = 9,
            insert = 10,
            attrib = 11,
            attdef = 12,
            polyhatch = 13,
            image = 14,
            rect = 15,
            point = 16,
            vd3dface = 17,
            polyface = 18,
            viewport = 19,
            Proxy = 20,
            multiline = 21,
            unknown = 22,
        }
    }
}
