/*
 * Reads one hatch entity from a stream of DXF group-code records into a vdPolyhatch. AddHatch
 * loops over records until group code 0 and hands code 91 to AddBoundaryPath, code 78 to
 * AddPatternData and code 450 to AddGradientData. All four methods share this.CurrentRecord and
 * advance it with ReadCurrentRecord. Each helper leaves the first record it did not use as the
 * current one, and AddHatch's loop then reads past it. Once all records are read, AddHatch picks
 * the fill mode and applies elevation. It then either copies the hatch properties onto a single
 * associated figure or adds the hatch to a layout or to the given entities.
 */
using System;
using System.Linq;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Components;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.DrawElements;
using MiviTro.Serialize;
using MiviTro.Professional.Interfaces;
using MiviTro.Render;
using vdxFcnv;
using Activator = MiviTro.Serialize.Activator;
using ClippingOperation = MiviTro.Geometry.GpcWrapper.ClippingOperation;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// A rounded value of pi. Every degree-to-radian conversion and every 2π reflection in this
        /// file uses it, so all angles read here share the same scale.
        /// </summary>
        private const double HatchPI = 3.1415926535898;

       /// <summary>
       /// Entered when the current record is code 91, whose value is the number of boundary paths.
       /// Each path is read either as a polyline form or as a list of edges and stored as a
       /// vdCurves with a clipping operation. Returns false as soon as a required group code is
       /// missing, and AddHatch then drops the whole hatch. The code 97 count of the last path is
       /// written to hatchentities, and the last code 330 handle is written to hatchedhandle.
       /// </summary>
       private bool AddBoundaryPath(vdPolyhatch myhatch, ref int hatchentities, ref string hatchedhandle )
		{
			// rec is read again after each ReadCurrentRecord without being reassigned, so this
			// method relies on CurrentRecord being refilled in place.
			DxfRecord rec = this.CurrentRecord;
			int boundarynum = System.Int32.Parse( rec.ValueStr , System.Globalization.NumberStyles.Any );
            int boundaryIndex = 0;
			int NumEdges;
            int myIsSolid = 0;

			// Moves onto the first path's code 92 flag record. Each loop pass expects rec to be on
			// a 92 record at its start, and the read at the end of each pass positions it there
			// for the next one.
			ReadCurrentRecord();
            while (boundaryIndex < boundarynum)
            {
                vdCurves boundary = new vdCurves();
                int flag = 0;
                if (rec.CodeStr != 92)
                    return false;
                boundaryIndex++;
                flag = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                // Bit 0x10 and bit 0x8 decide the path's clipping operation after it is read, and
                // bit 2 selects the polyline form. For example, flag 18 (0x12) is read as an
                // external polyline path.
                bool isExternal = (flag & 0x10) == 0x10;
                bool isDerivedBoundary = ((flag & 0x8) == 0x8);

                //Version 4 polyline boundary
                if ((flag & 2) == 2) 
                {
                    vdPolyline pl = new vdPolyline();
                    bool isBulgeFlag; 
                    int numpoints = 1;
                    ReadCurrentRecord();
                    if (rec.CodeStr != 72)
                        return false;
                    // A code 72 value of 1 means each vertex is followed by a bulge record, so
                    // every vertex consumes three records instead of two.
                    isBulgeFlag = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 1;
                    ReadCurrentRecord(); //isClosed
                    if (rec.CodeStr != 73)
                        return false;
                    if (System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 1)
                        pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
                    ReadCurrentRecord();
                    if (rec.CodeStr != 93)
                        return false;
                    numpoints = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                    // A count of zero is raised to one, so one x/y pair is still consumed and the
                    // polyline never ends up empty.
                    if (numpoints == 0)
                        numpoints = 1;
                    for (int i = 0; i < numpoints; i++)
                    {
                        Vertex vertex = new Vertex();
                        // The x, y and bulge records are taken in that order without checking
                        // their group codes.
                        ReadCurrentRecord();
                        vertex.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        ReadCurrentRecord();
                        vertex.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        vertex.z = 0;
                        if (isBulgeFlag == true)
                        {
                            ReadCurrentRecord();
                            vertex.Bulge = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        }
                        pl.VertexList.Add(vertex);
                    }
                    boundary.AddItem(pl);
                }
                else  //Version 5 edges based boundary
                {
                    // Edge form: code 93 gives the number of edges, and each edge starts with a
                    // code 72 record that gives its type.
                    gPoint p1;
                    double ang1, ang2, tmpang;
                    vdEllipse elp;
                    ReadCurrentRecord();
                    if (rec.CodeStr != 93)
                        return false;
                    int edgenum = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                    for (int i = 0; i < edgenum; i++)
                    {
                        // After a line, arc or ellipse edge, rec still sits on that edge's last
                        // field, so the next 72 must be read. A spline edge ends having already
                        // read one record ahead, which may be that 72, so reading again would skip
                        // it.
                        if (rec.CodeStr != 72)
                            ReadCurrentRecord();
                        if (rec.CodeStr != 72)
                            return false;
                        NumEdges = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                        DoubleArray knotArray = new DoubleArray();
                        DoubleArray weights = new DoubleArray();
                        // NumEdges holds the edge type from code 72, not a count: 1 line, 2
                        // circular arc, 3 ellipse, 4 spline. Any other value aborts the hatch.
                        switch (NumEdges)
                        {
                            case 1:// Line type record
                                vdLine line = new vdLine();
                                ReadCurrentRecord();
                                if (rec.CodeStr != 10)
                                    return false;
                                line.StartPoint.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                ReadCurrentRecord();
                                if (rec.CodeStr != 20)
                                    return false;
                                line.StartPoint.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                line.StartPoint.z = 0;
                                ReadCurrentRecord();
                                if (rec.CodeStr != 11)
                                    return false;
                                line.EndPoint.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                ReadCurrentRecord();
                                if (rec.CodeStr != 21)
                                    return false;
                                line.EndPoint.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                line.EndPoint.z = 0;
                                boundary.AddItem(line);
                                break;
                            case 2: //Circular arc
                                vdArc arc = new vdArc();
                                p1 = new gPoint();
                                ReadCurrentRecord();
                                if (rec.CodeStr != 10)
                                    return false;
                                p1.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                ReadCurrentRecord();
                                if (rec.CodeStr != 20)
                                    return false;
                                p1.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                p1.z = 0;
                                arc.Center = p1;
                                ReadCurrentRecord();
                                if (rec.CodeStr != 40)
                                    return false;
                                arc.Radius = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());

                                ReadCurrentRecord();
                                if (rec.CodeStr != 50)
                                    return false;
                                // Start and end angles arrive in degrees and are converted to
                                // radians.
                                ang1 = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()) * (HatchPI / 180.0);
                                ReadCurrentRecord();
                                if (rec.CodeStr != 51)
                                    return false;
                                ang2 = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()) * (HatchPI / 180.0);
                                ReadCurrentRecord();
                                if (rec.CodeStr != 73)
                                    return false;
                                bool isCounterClockWise = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 1; //isccw
                                // A clockwise arc is mirrored into a counter-clockwise one: the
                                // start becomes 2π minus the old end and the end becomes 2π minus
                                // the old start. For example, 30° to 90° clockwise becomes 270° to
                                // 330°.
                                if (isCounterClockWise == false)
                                {
                                    double w = 2 * HatchPI - ang2;
                                    ang2 = 2 * HatchPI - ang1;
                                    ang1 = w;
                                }
                                arc.StartAngle = Globals.FixAngle(ang1);
                                arc.EndAngle = Globals.FixAngle(ang2);
                                boundary.AddItem(arc);
                                break;
                            case 3://Ellipse
                                elp = new vdEllipse();
                                p1 = new gPoint();
                                ReadCurrentRecord();
                                if (rec.CodeStr != 10)
                                    return false;
                                p1.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                ReadCurrentRecord();
                                if (rec.CodeStr != 20)
                                    return false;
                                p1.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                p1.z = 0;
                                elp.Center = p1;

                                // Codes 11/21 give the end of the major axis relative to the
                                // centre, so the vector is measured from the origin.
                                gPoint major = new gPoint();
                                ReadCurrentRecord();
                                if (rec.CodeStr != 11)
                                    return false;
                                major.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                ReadCurrentRecord();
                                if (rec.CodeStr != 21)
                                    return false;
                                major.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                major.z = 0;

                                ReadCurrentRecord();
                                if (rec.CodeStr != 40)
                                    return false;
                                double ratio = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                // The axis angle and length come from the vector alone. For
                                // example, a major vector of (3,4) gives a MajorLength of 5.
                                elp.MajorAngle = Globals.GetAngle(new gPoint(0, 0, 0), major);
                                elp.MinorLength = 0;
                                elp.MajorLength = new gPoint(0, 0, 0).Distance3D(major);
                                // The minor length is ratio times the major length, capped at the
                                // major length. With a major length of 5, a ratio of 0.5 gives 2.5
                                // and a ratio of 1.2 gives 5. A zero-length axis gives a minor
                                // length of 0.
                                if (ratio * elp.MajorLength > elp.MajorLength)
                                    elp.MinorLength = elp.MajorLength;
                                else
                                    elp.MinorLength = ratio * elp.MajorLength;
                                ReadCurrentRecord();
                                if (rec.CodeStr != 50)
                                    return false;
                                ang1 = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()) * HatchPI / 180.0;
                                ReadCurrentRecord();
                                if (rec.CodeStr != 51)
                                    return false;
                                ang2 = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()) * HatchPI / 180.0;
                                ReadCurrentRecord();
                                if (rec.CodeStr != 73)
                                    return false;
                                bool isccw = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 1; //isccw
                                // Same clockwise-to-counter-clockwise reflection as for circular
                                // arcs, using a temporary to keep the old start.
                                if (isccw == false)
                                {
                                    tmpang = ang1;
                                    ang1 = 2 * HatchPI - ang2;
                                    ang2 = 2 * HatchPI - tmpang;
                                }
                                elp.StartAngle = Globals.FixAngle(ang1);
                                elp.EndAngle = Globals.FixAngle(ang2);
                                boundary.AddItem(elp);

                                break;
                            case 4://spline
                                    // The spline header must arrive in the order 94, 73, 74, 95,
                                    // 96. If any header code is out of place, the hatch is
                                    // abandoned.
                                    ReadCurrentRecord();
                                    if (rec.CodeStr != 94)
                                        return false;
                                    int degree = System.Int32.Parse(rec.ValueStr,System.Globalization.NumberStyles.Any);
                                    ReadCurrentRecord();
                                    if (rec.CodeStr != 73)
                                        return false;
                                    int isrational = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                                    ReadCurrentRecord();
                                    if (rec.CodeStr != 74)
                                        return false;
                                    int isperiodic = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                                    ReadCurrentRecord();
                                    if (rec.CodeStr != 95)
                                        return false;
                                    int numknots = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                                    ReadCurrentRecord();
                                    if (rec.CodeStr != 96)
                                        return false;
                                    int numcontrolpoints = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                                    // Knot values are read in sequence without checking their
                                    // group codes; numknots records are consumed.
                                    for (int l = 0; l < numknots; l++)
                                    {
                                        ReadCurrentRecord();
                                        knotArray.Add(ReadDouble(rec.ValueStr, Activator.GetNumberFormat()));
                                    }
                                    vdPolyline spline = new vdPolyline();
                                    Vertexes vertices = new Vertexes();
                                    Vertex vertex = null;
                                    // One record is read ahead before the loop, so each pass
                                    // expects rec to be on the code 10 x value. A pass ends on the
                                    // record after the y value, or after the code 42 weight when
                                    // one is present. As a result, rec leaves the loop on the
                                    // first record past the control points.
                                    ReadCurrentRecord();
                                    for (int l = 0; l < numcontrolpoints; l++)
                                    {
                                        vertex = new Vertex();
                                        // If the record is not code 10 or 20, that coordinate
                                        // keeps its default value, but the record is still
                                        // consumed.
                                        if (rec.CodeStr == 10)
                                        {
                                            vertex.x = ReadDouble( rec.ValueStr, Activator.GetNumberFormat());
                                        }
                                        
                                        ReadCurrentRecord();
                                        if (rec.CodeStr == 20)
                                        {
                                            vertex.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                        }

                                        ReadCurrentRecord();
                                        if (rec.CodeStr == 42)
                                        {
                                            weights.Add(ReadDouble(rec.ValueStr, Activator.GetNumberFormat()));
                                            ReadCurrentRecord();
                                        }
                                        vertex.z = 0;
                                        vertices.Add(vertex);
                                    }
                                    // The spline is stored as a polyline flagged as a NURBS curve
                                    // that carries the knots and weights. The weights list holds
                                    // only the 42 records actually found, so it can be shorter
                                    // than the vertex list.
                                    spline.VertexList = vertices;
                                    spline.SPlineFlag = VdConstSplineFlag.NurbCurve;
                                    spline.Knots = knotArray;
                                    spline.Weights = weights;
                                    boundary.AddItem(spline);

                                

                                
                                break;
                            default:
                                return false;
                        }
                    }

                }
                // Reads the record after the path. Code 97 gives a count of source objects, and it
                // is followed by any number of 330 handle records. Only the last handle is kept.
                // The loop exits with rec on the next record, normally the next path's 92.
                ReadCurrentRecord(); //boundary object or border object or degenarate
                if (rec.CodeStr == 97)
                {
                    // hatchentities is overwritten for each path, so the caller sees the count of
                    // the last path that had a 97 record.
                    hatchentities = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any );
                    ReadCurrentRecord();
                    while (rec.CodeStr == 330)
                    {
                        hatchedhandle = rec.ValueStr;
                        ReadCurrentRecord();
                    }
                    //		Number of entities in this boundary path (only if boundary is not a polyline)
                }

                // External and derived paths are unioned. Any other path gets XOR and is
                // repositioned in PolyCurves by ChangeOrder.
                myhatch.PolyCurves.AddItem(boundary);
                if (isExternal == true)
                    boundary.Operation = ClippingOperation.OpUnion;
                else
                     if (isDerivedBoundary == true)
                         boundary.Operation = ClippingOperation.OpUnion;
                     else
                     {
                         boundary.Operation = ClippingOperation.OpXor;
                         myhatch.PolyCurves.ChangeOrder(boundary, true);
                     }
            } // while num boundaries;

            // Runs once, after every path has been added and given its operation.
            myhatch.PolyCurves.MakeHatchValid();

            // The style record can follow the last path directly. It has to be read here because
            // AddHatch reads a new record before dispatching, so it would never see this one.
            if (rec.CodeStr == 75) //  (Only if pattern fill flag is 1) Hatch style
            {
                myIsSolid = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
            }
            

            // With no style record, myIsSolid stays 0 and normal style applies: every non-union
            // path becomes a difference. Style 2 turns non-union paths into XOR, and style 1
            // leaves the operations as they were set above.
            if (myIsSolid == 0)// 0 = Normal style; 1 = Outer style; 2 = Ignore style
            {
                foreach (vdCurves crvla in myhatch.PolyCurves)
                    if (crvla.Operation != ClippingOperation.OpUnion)
                        crvla.Operation = ClippingOperation.OpDiff;
            }
            else
                if (myIsSolid == 2)// 0 = Normal style; 1 = Outer style; 2 = Ignore style
                {
                    foreach (vdCurves crvla in myhatch.PolyCurves)
                        if (crvla.Operation != ClippingOperation.OpUnion)
                            crvla.Operation = ClippingOperation.OpXor;
                }
            // Switches to DirectGpc hatching only when the curve set still fails IsHatchValid
            // after the style adjustment.
            if ( myhatch.HatchProperties != null && myhatch.PolyCurves.IsHatchValid() == false )
                 myhatch.HatchProperties.HatchMode = vdRender.HatchingMethod.DirectGpc;
			return true;
		

        }

        /// <summary>
        /// Entered on code 78, whose value is the number of pattern lines. Each line is read as 53
        /// angle, 43/44 base point, 45/46 offset and 79 dash count, followed by the dash lengths.
        /// Reading stops at the first unexpected group code, and that record stays current. Every
        /// path through the method returns true.
        /// </summary>
        private bool AddPatternData(vdPolyhatch myhatch, string name)
		{
            DxfRecord rec = this.CurrentRecord;
			int numlines = System.Int32.Parse(rec.ValueStr , System.Globalization.NumberStyles.Any );
            double lineangle;
			double basedx,basedy,deltax,deltay;
			int numberofdashs;
			int i;
            for ( i = 0 ; i < numlines;i++)
			{
				ReadCurrentRecord();
				if ( rec.CodeStr != 53 )
					break;
                // Pattern line angles arrive in degrees and are stored in radians.
                lineangle = ReadDouble( rec.ValueStr, Activator.GetNumberFormat()) * (HatchPI/180);
				ReadCurrentRecord();
				if ( rec.CodeStr != 43 )
					break;
                basedx = ReadDouble( rec.ValueStr, Activator.GetNumberFormat());
				ReadCurrentRecord();
				if ( rec.CodeStr != 44 )
					break;
                basedy = ReadDouble( rec.ValueStr, Activator.GetNumberFormat());
				ReadCurrentRecord();
				if ( rec.CodeStr != 45 )
					break;
                deltax = ReadDouble( rec.ValueStr, Activator.GetNumberFormat());
				ReadCurrentRecord();
				if ( rec.CodeStr != 46 )
					break;
                        deltay = ReadDouble( rec.ValueStr, Activator.GetNumberFormat());
				ReadCurrentRecord();
				if ( rec.CodeStr != 79 )
					break;
				numberofdashs = System.Int32.Parse(rec.ValueStr , System.Globalization.NumberStyles.Any );
				// With a dash count of 0 the array is empty, no dash records are read, and the
				// line is still added.
				double[] a = new double[numberofdashs ];
				for ( int j = 0 ;j < numberofdashs;j++)
				{
					ReadCurrentRecord();
					a[j] = ReadDouble( rec.ValueStr, Activator.GetNumberFormat());
				}
                // Lines are appended to the hatch pattern in file order; a line cut short by a
                // break is not added.
                myhatch.HatchProperties.HatchPattern.PatternLines.AddItem(new grPatternLine(lineangle, basedx, basedy, 
																			 deltax , deltay , a, false )); 
			}
			return true;
		}

        /// <summary>
        /// Reads one hatch entity, starting from its entity-type record. When hatchedfig is given,
        /// anything other than a HATCH record returns at once without reading further. The loop
        /// stops on the next code 0 record and leaves it current for the caller.
        /// </summary>
        private void AddHatch(vdEntities addto, vdFigure hatchedfig)
		{
			DxfRecord rec = this.CurrentRecord;
			if ( hatchedfig != null )
				if ( rec.ValueStr != "HATCH" )
					return;
            

            string hatchedhandle = "";
			vdPolyhatch myhatch = new vdPolyhatch();
            // The hatch and its new properties are both tied to MainDoc before defaults and the
            // common figure values are applied.
            myhatch.SetUnRegisterDocument(this.MainDoc);
			myhatch.setDocumentDefaults();
			myhatch.HatchProperties = new vdHatchProperties();
            myhatch.HatchProperties.SetUnRegisterDocument(this.MainDoc);
            InitFigureValues(myhatch, addto);
			// Fill and background colours start ByBlock, with pattern fill and no drawn boundary.
			// Later records or the gradient branch can override these.
			myhatch.HatchProperties.FillBkColor.ByBlock = true;
			myhatch.HatchProperties.FillColor.ByBlock = true;
            myhatch.HatchProperties.FillMode = VdConstFill.VdFillModePattern;
            myhatch.HatchProperties.DrawBoundary = false;
			
            // The extrusion defaults to +Z, and elevation defaults to 0 until codes 210/220/230
            // and 30 arrive.
            Vector extrusionvector = new Vector(0.0,0.0,1.0);
            string layoutname = "";
			string patternname = "";
            int isSolid = 0;
			double elevation = 0;
            bool isgradient = false; 
            int boundaryobjects = 0;
			do
			{
                ReadCurrentRecord();
                // Records that IsCommonProperty handles never reach the switch below.
                if (IsCommonProperty(myhatch, rec, true) == false)
                {
                switch (rec.CodeStr)
				{
					// The value is kept as a layout name and later looked up with
					// LayOuts.FindName. A 330 inside a boundary path is consumed by
					// AddBoundaryPath and never arrives here.
					case 330:
						layoutname = rec.ValueStr;
						break;
					case 30:
						elevation = ReadDouble( rec.ValueStr, Activator.GetNumberFormat());
						break;
					case 210:
                            extrusionvector.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
						break;
					case 220:
                            extrusionvector.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
						break;
					case 230:
                            extrusionvector.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
						break;
					case 2:
						patternname = rec.ValueStr;
						break;
					case 52:
                            // Hatch angle in degrees is stored in radians; the _USER branch below
                            // converts it back for its comparison.
                            myhatch.HatchProperties.HatchAngle = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()) * (HatchPI / 180);
						break;
					case 41:
                            myhatch.HatchProperties.HatchScale = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
						break;
                    case 77:
                            isSolid = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                            break;
                    case 1001:
							// HasXprops fills four values. Any nonzero value among the first three
							// sets the hatch origin, and a nonzero fourth sets the background
							// colour. The loop repeats while the current record is still 1001.
							do
							{
                                double[] xprops = new double[4];
                                HasXprops(myhatch, xprops, rec, new gPoint());
                                if (( xprops[0] != 0 )||
                                    ( xprops[1] != 0 )||
                                    ( xprops[2] != 0 ))
                                    {
                                        myhatch.HatchProperties.HatchOrigin.x = xprops[0];
                                        myhatch.HatchProperties.HatchOrigin.y = xprops[1];
                                        myhatch.HatchProperties.HatchOrigin.z = xprops[2];
                                    }
                                if (xprops[3] != 0)
                                {
                                    int myc = (int)xprops[3];
                                    myhatch.HatchProperties.FillBkColor.FromInt32(myc);
                                }

                            } while (rec.CodeStr == 1001);
							break;
					case 67:
							// A value of 1 selects the first layout only if no layout name has
							// been read yet. A later 330 still overwrites it.
							if ( (rec.ValueStr.Trim() == "1") && (layoutname == ""))
								layoutname = MainDoc.LayOuts[0].Name;
							break;
					case 78:
							if ( AddPatternData(myhatch,patternname) == false )
								return;
							break;
                    case 91:
							// A false result abandons the hatch entirely, so a malformed boundary
							// means nothing is added. boundaryobjects receives the count from the
							// paths' 97 records.
							if ( AddBoundaryPath(myhatch, ref boundaryobjects , ref hatchedhandle) == false )
								return;
							break;
                    case 75:
                        int t = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                            break;
                    case 450:
                            // Only a value of 1 reads gradient data. AddGradientData returns on
                            // its 470 record, and the loop then continues from the next record.
                            isgradient = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 1;
                            if (isgradient == true)
                                AddGradientData(myhatch);
							break;
					case 97:
                            // A top-level 97 also sets boundaryobjects, which decides below
                            // whether the hatch is merged into a single source figure.
                            boundaryobjects = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
						break;			

				}
                }

			} while ( rec.CodeStr != 0);
            // A plain hatch takes its fill colour from the pen colour. A gradient keeps the
            // colours AddGradientData set and is forced to the SOLID pattern, so its fill mode
            // becomes solid.
            if (isgradient == false)
                myhatch.HatchProperties.FillColor = myhatch.PenColor;
            else
            {
                patternname = "SOLID";
            }

            // Pattern names are compared in upper case. _USER with no pattern lines becomes dot
            // fill unless code 77 was 1; otherwise the fill mode is chosen from the hatch angle in
            // degrees. For example, 45.005 falls within 0.01 of 45 and gives Hatch45, while 30
            // gives the user-defined mode.
            if (patternname.ToUpper().Equals("SOLID"))
                myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
            else if (patternname.ToUpper().Equals("_USER") && (myhatch.HatchProperties.HatchPattern.PatternLines.Count == 0))
            {

                if (isSolid != 1)
                    myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeDot;
                else
                {
                    double angle = Globals.RadiansToDegrees(myhatch.HatchProperties.HatchAngle);
                    if (myhatch.HatchProperties.HatchPattern.PatternLines.Count > 0)
                        angle = Globals.RadiansToDegrees(myhatch.HatchProperties.HatchPattern.PatternLines[0].Angle);
                    if (Globals.AreEqualAngle(angle, 0, 0.01))
                        myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatch;
                    else if (Globals.AreEqualAngle(angle, 45, 0.01))
                        myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatch45;
                    else
                        myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchUserDefined;
                }
            }
			myhatch.HatchProperties.HatchPattern.Name = patternname;
            // Elevation is applied as a translation along Z before the extrusion vector is
            // assigned. For example, an elevation of 2.5 moves the hatch by (0,0,2.5).
            Matrix extang = new Matrix();
            extang.TranslateMatrix(0, 0, elevation);
			myhatch.Transformby(extang) ;
			myhatch.ExtrusionVector = extrusionvector ;
            

			// A handle collected from a boundary path replaces the hatchedfig argument. If the
			// lookup finds no vdFigure, hatchedfig becomes null and the hatch is added normally.
			if ( hatchedhandle !="")
                hatchedfig = MainDoc.FindFromHandle(new vdHandle(hatchedhandle), typeof(MiviTro.Professional.vdPrimaries.vdFigure)) as vdFigure;
            // The hatch is merged only when there is exactly one source object, and that object is
            // an IvdHatchFigure on the same layer with the same line type. Its properties are
            // replaced by this hatch's, the boundary is turned on, and the transparency read from
            // this hatch is written back after CopyFrom. The new hatch itself is then discarded.
            if (hatchedfig != null && boundaryobjects == 1)
            {
                var modifyhatch = hatchedfig as IvdHatchFigure;
                if (modifyhatch != null && hatchedfig.Layer.Equals(myhatch.Layer) && hatchedfig.LineType.Equals(myhatch.LineType))
                {
                    if (modifyhatch.HatchProperties == null)
                        modifyhatch.HatchProperties = new vdHatchProperties();
                    byte oldtransparency = (byte)255;
                    if (myhatch.HatchProperties != null)
                        oldtransparency = myhatch.HatchProperties.Solid2dTransparency;
                    modifyhatch.HatchProperties.CopyFrom(myhatch.HatchProperties);
                    modifyhatch.HatchProperties.DrawBoundary = true;
                    modifyhatch.HatchProperties.Solid2dTransparency = oldtransparency;
                    return;
                }

            }

			// A hatch that was not merged goes into the entities of the layout named by layoutname
			// when one is found, otherwise into addto.
			vdLayout findit = MainDoc.LayOuts.FindName(layoutname);
			if ( findit != null )
			{
				findit.Entities.AddItem(myhatch);
				
			}
			else 
			{
				addto.AddItem(myhatch);
				
			}
		
		}


        /// <summary>
        /// Entered on code 450; its value becomes nameflag. Records are read until a code 470
        /// record has been processed, so the method returns with rec on that record. Colours fill
        /// FillColor first and gradientColor2 second.
        /// </summary>
        private void AddGradientData(vdPolyhatch myhatch)
        {
            DxfRecord rec = this.CurrentRecord;
            int nameflag = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
            if (null == myhatch.HatchProperties)
            {
                myhatch.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid);
            }

            myhatch.HatchProperties.DrawBoundary = false;
            // Separate first-use flags for index colours (63) and true colours (421) let each
            // sequence fill FillColor and then gradientColor2 on its own.
            bool first = true;
            bool fitrs = true;

            string nametag = "";
            do
            {

                ReadCurrentRecord();
                switch (rec.CodeStr)
                {
                    case 452: //reserved
                        System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any); //bicolor 0 or 1
                        break;
                    case 460:
                        // The gradient angle is stored as read, with no degree-to-radian
                        // conversion.
                        myhatch.HatchProperties.gradientAngle = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 470:
                        // Gradient names are matched in upper case. CYLINDER and any unknown name
                        // map to linear, and CURVED and INVCURVED map to the hemispherical types.
                        nametag = rec.ValueStr.ToUpper();
                        if (nametag == "LINEAR")
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientLinear;
                        else if (nametag == "SPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientSpherical;
                        else if (nametag == "INVSPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientInvSpherical;
                        else if (nametag == "HEMISPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientHemishperical;
                        else if (nametag == "INVHEMISPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientInvHemishperical;
                        else if (nametag == "CYLINDER")
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientLinear; 
                        else if (nametag == "INVCYLINDER")
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientInvCylinder; 
                        else if (nametag == "CURVED")
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientHemishperical;
                        else if (nametag == "INVCURVED")
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientInvHemishperical;
                        else
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientLinear;

                        // A nameflag of 0 overrides whatever type the name selected and sets
                        // GradientNone.
                        if (nameflag == 0)
                            myhatch.HatchProperties.gradientTypeProp = MiviTro.Render.vdGdiPenStyle.GradientType.GradientNone;


                        break;

                    case 63:
                        if (first == true)
                        {
                            // The colour index is parsed as Int16 and passed through fixcolor. The
                            // first 63 goes to FillColor and every later one to gradientColor2.
                            myhatch.HatchProperties.FillColor.OldColorIndex = fixcolor(Int16.Parse( rec.ValueStr ));
                            first = false;
                        }
                        else
                            myhatch.HatchProperties.gradientColor2.OldColorIndex = fixcolor(Int16.Parse( rec.ValueStr ));
                            break;

                    case 421:
                        // The value is split into three bytes, red in bits 16–23, green in 8–15
                        // and blue in 0–7. For example, 16744448 (0xFF8000) gives 255, 128, 0. The
                        // same flag value is set on both colours before their channels are
                        // written.
                        int rgb = System.Int32.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                            if ( fitrs == true )
                            {
                                myhatch.HatchProperties.FillColor.ColorFlag = (MiviTro.Professional.vdObjects.vdColor.ColorType)(128 + 64 + 2);
                                myhatch.HatchProperties.FillColor.Red	= (byte)((rgb >> 16) & 255);
                                myhatch.HatchProperties.FillColor.Green	= (byte)((rgb >> 8) & 255);
	                            myhatch.HatchProperties.FillColor.Blue	= (byte)(rgb & 255);
                                fitrs = false;
	                        }
                            else
                            {
                                myhatch.HatchProperties.gradientColor2.ColorFlag = (MiviTro.Professional.vdObjects.vdColor.ColorType)(128 + 64 + 2);
                                myhatch.HatchProperties.gradientColor2.Red	= (byte)((rgb >> 16) & 255);
                                myhatch.HatchProperties.gradientColor2.Green= (byte)((rgb >> 8) & 255);
                                myhatch.HatchProperties.gradientColor2.Blue	= (byte)(rgb & 255) ;
                            }
                        break;

                }


            } while (rec.CodeStr != 470);
        }


    
    }
}
