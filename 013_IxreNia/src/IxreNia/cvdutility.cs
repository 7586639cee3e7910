using System;
using System.Runtime.InteropServices;
using VDrawI5;
using MiviTro.Geometry;
using MiviTro.Actions;
using MiviTro.Render;
using MiviTro.Professional.Serialize;

namespace IxreNia
{
    /// <summary>
    /// Summary description for cvdUtility.
    /// </summary>
	[ClassInterface(ClassInterfaceType.None), Guid("AFA50EF7-8ACC-436d-9B99-A73FA23658D3"), ComVisible(true), ComDefaultInterface(typeof(vdUtility))]
    public class cvdUtility : vdUtility
    {
		public event PropertyChangedEventHandler PropertyChanged;

		private VdConstCoordMode mCoordMode;

		/// <summary>
		/// Document may be null. Methods that need it then return null, false or their default
		/// argument before doing any work.
		/// </summary>
		MiviTro.Professional.vdObjects.vdDocument Document;
		public cvdUtility(MiviTro.Professional.vdObjects.vdDocument document)
		{
			Document = document;
		}
		/// <summary>
		/// Switches the document every later call works on, and the mode in CoordMode is kept.
		/// </summary>
		public void SelectDocument(MiviTro.Professional.vdObjects.vdDocument document)
		{
			Document=document;
		}
		/// <summary>
		/// Gets the current coordinated mode
		/// </summary>
		public VdConstCoordMode CoordMode
		{
			get
			{
				return mCoordMode;
			}
			set
			{
				mCoordMode = value;
				// Subscribers are notified on every assignment, even when the value does not
				// change.
				if (PropertyChanged!=null)
					PropertyChanged(this);
			}
		}
		/// <summary>
		/// A line from referencePoint is shown and the user should input a 
		/// second point. If ReferencePoint is null the user is asked to 
		/// input a second point after asking for a first point.
		/// </summary>
		/// <param name="referencePoint"></param>
		public object GetLine(object referencePoint)
		{
			if (Document==null)
				return null;
			// A string answer, such as a typed keyword, is returned unchanged and a gPoint is
			// converted to a variant. Any other type gives null.
			object value = Document.ActionUtility.getUserRefPoint(Variants.Variant2GPoint(referencePoint));
			if (value==null)
				return null;
			if (value is string)
				return value;
			else if (value is gPoint)
				return Variants.GPoint2Variant((gPoint)value);

			return null;
		}
		/// <summary>
		/// Captures a world point
		/// </summary>
		public object GetPoint()
		{
			if (Document==null)
				return null;
			object value = Document.ActionUtility.getUserPoint();
			if (value==null)
				return null;
			if (value is string)
				return value;
			else if (value is gPoint)
				return Variants.GPoint2Variant((gPoint)value);

			return null;
		}
		/// <summary>
		/// Captures a point in device or client coordinates
		/// </summary>
		/// <returns></returns>
		public object GetPointScreen()
		{
			if (Document==null)
				return null;

			gPoint ponit;
			// Only a Success status yields a point; every other status returns null.
			StatusCode status = Document.ActionUtility.getUserPointDCS(out ponit);
			if (status!=StatusCode.Success)
				return null;
			return Variants.GPoint2Variant(ponit);
		}
		/// <summary>
		/// A rubber band(rectangle) will follows the cursor in the referenced point
		/// until user select another point which defines the corner of the rectangle.
		/// The corner can not be less or equal to the reference point.
		/// The return value will define the corner of the rectangle.
		/// The X value defines the width and the Y value defines the height of the rectangle.
		/// </summary>
		/// <param name="referencePoint">The reference point in device or client coordinates.
		/// If referencePoint==NULL, the user is first asked to input the referenced point.</param>
		/// <returns></returns>
		public object GetCornerScreen(object referencePoint)
		{
			if (Document==null)
				return null;
            // With no reference point the user is prompted through GetPointScreen. A cancelled
            // prompt yields null, which the next check turns into a null result.
            if (referencePoint == null)
                referencePoint = this.GetPointScreen();

            if (referencePoint == null)
                return null;



			ActionGetRectFromPointDCS action = new ActionGetRectFromPointDCS();
			// The reference point arrives in device or client coordinates. It is passed through
			// View2WorldMatrix before the action gets it, and the action's result is returned
			// without the reverse transform.
			action.ReferencePoint = Document.View2WorldMatrix.Transform(Variants.Variant2GPoint(referencePoint));
            Document.ActiveLayOut.ActionAdd(action);
			StatusCode exitCode = action.WaitToFinish();
			if (exitCode!= StatusCode.Success || !(action.Value is gPoint))
				return null;

			return Variants.GPoint2Variant(action.Value as gPoint);
		}
		/// <summary>
		/// A rectangle will follows cursor and the user is asked to define the corners
		/// of the rectangle. This will happen after user selects the reference point.
		/// If referencePoint is null the user is asked to input a reference point.
		/// </summary>
		/// <param name="referencePoint"></param>
		/// <returns></returns>
		public object GetCorner(object referencePoint)
		{
			if (Document==null)
				return null;

			// A caller-supplied point is used as given. Otherwise the user is prompted, and a
			// non-gPoint answer becomes null through "as" and ends the call.
			gPoint point = referencePoint != null ? Variants.Variant2GPoint(referencePoint) : Document.ActionUtility.getUserPoint() as gPoint;
            if (point == null)
                return null;
            
			object value = Document.ActionUtility.getUserRect(point);
			if (value==null)
				return null;
			
			// Only a Vector is turned into a corner. Any other non-null answer from getUserRect,
			// such as a typed string, is handed back to the caller unchanged.
			Vector size = value as Vector;
			if (size==null)
				return value;

			// getUserRect's Vector is read as angle in x, width in y and height in z. The corner
			// is reached by stepping y along that angle, then z at a right angle to it. Example:
			// reference (0,0) and size (0, 4, 3) give (4,0) after this step and (4,3) after the
			// next.
			point = point.Polar(size.x,size.y);
			point = point.Polar(size.x + Math.PI/2.0,size.z);
			
			return Variants.GPoint2Variant(point);
		}
		/// <summary>
		/// Angle will rotate with the cursor and the user is asked to input a second point.
		/// If referencePoint is null the user is asked to input first the reference point.
		/// </summary>
		/// <param name="referencePoint"></param>
		/// <returns></returns>
		public object GetAngle(object referencePoint)
		{
			if (Document==null)
				return null;
			object value = Document.ActionUtility.getUserAngle(Variants.Variant2GPoint(referencePoint));
			if (value==null)
				return null;
			// Typed distances or angles come back as double and keywords as string, so both pass
			// through unchanged.
			if (value is string || value is double)
				return value;
			
			if (value is gPoint)
				return Variants.GPoint2Variant((gPoint)value);

			return null;
		}
		/// <param name="referencePoint"></param>
		/// <returns></returns>
		public object GetDist(object referencePoint)
		{
			if (Document==null)
				return null;
			// A null reference point is passed as null, not converted, so getUserDist gets no base
			// point.
			object value = Document.ActionUtility.getUserDist(referencePoint!=null?Variants.Variant2GPoint(referencePoint):null);
			if (value==null)
				return null;
			if (value is string || value is double)
				return value;
			if (value is gPoint)
				return Variants.GPoint2Variant((gPoint)value);

			return null;
		}
		/// <summary>
		/// Returns an entity from screen
		/// </summary>
		/// <param name="PickPoint"></param>
		/// <returns>
		/// Entity selected or nothing if entity failed to return
		/// </returns>
		public vdFigure GetEntity(ref object PickPoint)
		{
			MiviTro.Professional.vdPrimaries.vdFigure entity;
			gPoint point;
			if (Document==null)
				return null;
			// PickPoint is only replaced when getUserEntity succeeds. On failure the caller's
			// value is kept.
			StatusCode Code =  Document.ActionUtility.getUserEntity(out entity,out point);
			if (Code!=StatusCode.Success)
				return null;

			//convert picked point to user variant
			PickPoint = Variants.GPoint2Variant(point);
				
			return (vdFigure)cvdFigure.Create(entity);
		}
		/// <param name="FileName"></param>
		/// <returns>
		/// Image object
		/// </returns>
		public object GetFilePicture(string FileName)
		{
			if (Document==null)
				return null;
			System.Drawing.Image image = Document.GetImageFromFile(FileName);
			if (image==null) return null;

			System.Drawing.Bitmap bitmap = null;
			// Non-bitmap images are redrawn at full size into a Bitmap through GetThumbnailImage.
			// Any exception there is swallowed and leaves bitmap null.
			if(!(image is System.Drawing.Bitmap))
			{
				try
				{
					bitmap = (System.Drawing.Bitmap)image.GetThumbnailImage(image.Width, image.Height, null, System.IntPtr.Zero);
				}
				catch{}
			}
			else
				bitmap = (System.Drawing.Bitmap)image;
			object dispObject = STDOLE.Utilities.BitmapToIPictureDisp(bitmap);
			return dispObject;
		}
		/// <param name="DefExt"></param>
		/// <param name="FileName"></param>
		/// <param name="MultiSelect"></param>
		/// <returns></returns>
		public object GetOpenFileName(short DefExt, string FileName, short MultiSelect)
		{
			if (Document==null)
				return null;

			return Document.GetOpenFileNameDlg(DefExt, FileName, MultiSelect);
		}
		/// <summary>
		/// Converts a world point to User UCS
		/// </summary>
		/// <param name="PointOrObject"></param>
		public void WorldToCCS(ref object PointOrObject)
		{
			if (Document==null)
				return;
			Matrix m = Document.World2UserMatrix;
			// A vdFigure is transformed in place through its wrapped entity, and the ref argument
			// keeps the same object. Anything else is read as a point and replaced with a new
			// variant.
			if (PointOrObject is vdFigure) 
			{
				MiviTro.Professional.vdPrimaries.vdFigure ent = ((vdFigure)PointOrObject).WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure;
				if (ent!=null)
					ent.Transformby(m);

			}
			else // GPoint
			{
				gPoint ptWCS = Variants.Variant2GPoint(PointOrObject);
				ptWCS = m.Transform(ptWCS);
				PointOrObject = Variants.GPoint2Variant(ptWCS);
			}
		}
		/// <summary>
		/// Converts a User UCS/Object to world coordinates
		/// </summary>
		/// <param name="PointOrObject"></param>
		public void CCSToWorld(ref object PointOrObject)
		{
			if (Document==null)
				return;
			Matrix m = Document.User2WorldMatrix;
			// Same rule as WorldToCCS with the inverse matrix: figures change in place and points
			// are replaced.
			if (PointOrObject is vdFigure) 
			{
				MiviTro.Professional.vdPrimaries.vdFigure ent = ((vdFigure)PointOrObject).WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure;
				if (ent!=null)
					ent.Transformby(m);

			}
			else // GPoint
			{
				gPoint ptUCS = Variants.Variant2GPoint(PointOrObject);
				ptUCS = m.Transform(ptUCS);
				PointOrObject = Variants.GPoint2Variant(ptUCS);
			}
		}
		/// <summary>
		/// Asks user to insert a string. 
		/// </summary>
		/// <param name="String"></param>
		/// <returns></returns>
		public bool GetString(ref string String)
		{
			if (Document==null)
				return false;

			// A null string stands for no input. String is set to null and false is returned.
			String = Document.ActionUtility.getUserString();

			return String != null;
		}
		/// <summary>
		/// Asks users to insert an integer value
		/// </summary>
		/// <param name="IntValue"></param>
		/// <returns></returns>
		public bool GetInt(ref int IntValue)
		{
			if (Document==null)
				return false;
			
			// IntValue is an out argument of getUserInt, so the caller's value is overwritten even
			// when false is returned.
			StatusCode Code = Document.ActionUtility.getUserInt(out IntValue);
			if (Code!=StatusCode.Success)
				return false;
			return true;
		}
		/// <summary>
		/// Asks user to insert a real value
		/// </summary>
		/// <param name="RealValue"></param>
		/// <returns></returns>
		public bool GetReal(ref double RealValue)
		{
			if (Document==null)
				return false;

			// As with GetInt, RealValue is overwritten even on failure.
			StatusCode Code = Document.ActionUtility.getUserDouble(out RealValue);
			if (Code!=StatusCode.Success)
				return false;

			return true;		

		}
		public object geomInters(short Option, object p1, object p2, object p3, object p4)
		{
            gPoint p11 = Variants.Variant2GPoint(p1);
            gPoint p22 = Variants.Variant2GPoint(p2);
            gPoint p33 = Variants.Variant2GPoint(p3);
            gPoint p44 = Variants.Variant2GPoint(p4);
			gPoint res = new gPoint();
			// IntersectionLL3D writes into res and returns 0 when it finds no intersection. In
			// that case no Option is checked.
			int code = MiviTro.Geometry.Globals.IntersectionLL3D(p11, p22, p33, p44, res);
			if (code==0)
				return null;
			object val = Variants.GPoint2Variant(res);
			// Option 0 and any unlisted value, including 2 and 3, return the point unchecked.
			// Option 1 requires PointOnLine3d to pass for both p1-p2 and p3-p4, 4 only for p1-p2,
			// and 5 only for p3-p4.
			switch(Option)
			{
				case 0://vdIntersGenuis
					return val;
				case 1://vdIntersExtend
					if (MiviTro.Geometry.Globals.PointOnLine3d(p33,p44,res) && 
						MiviTro.Geometry.Globals.PointOnLine3d(p11,p22,res))
						return val;break;
				case 4://vdIntersExtendLine1
					if (MiviTro.Geometry.Globals.PointOnLine3d(p11,p22,res))
                    return val; break;
				case 5://vdIntersExtendLine2
					if (MiviTro.Geometry.Globals.PointOnLine3d(p33,p44,res))
						return val;break;
				default:
					return val;
			}
			// Reached through break when the PointOnLine3d check for the chosen option fails.
			return null;
		}
		public object geomPolar(object p1, double angle, double distance)
		{
			return Variants.GPoint2Variant(gPoint.Polar(Variants.Variant2GPoint(p1),angle,distance));
		}
		public double geomDistance(object p1, object p2)
		{
			return gPoint.Distance3D(Variants.Variant2GPoint(p1),Variants.Variant2GPoint(p2));
		}
		public double geomAngle(object p1, object p2)
		{
			return MiviTro.Geometry.Globals.GetAngle(Variants.Variant2GPoint(p1),Variants.Variant2GPoint(p2));
		}
		public object geomDivide(vdFigure entity, int NumSegments)
		{
			MiviTro.Professional.vdFigures.vdCurve curve = entity.WrapperObject as MiviTro.Professional.vdFigures.vdCurve;
			// Entities that are not curves give null rather than throwing.
			if (curve==null)
				return null;
			return Variants.GPoints2Variant(curve.Divide(NumSegments));
		}
        public object geomMeasure(vdFigure entity, double Length)
        {
            MiviTro.Professional.vdFigures.vdCurve curve = entity.WrapperObject as MiviTro.Professional.vdFigures.vdCurve;
            if (curve == null)
                return null;
            return Variants.GPoints2Variant(curve.geomMeasure(Length));
        }
        

	
		public double geomAreaFromPoints(object PointArray)
		{
			gPoints points = Variants.Variant2GPoints(PointArray);
			return points.Area();
		}
		public bool PointOnLine(object point, object LineP1, object LineP2)
		{
			gPoint p1 = Variants.Variant2GPoint(LineP1);
			gPoint p2 = Variants.Variant2GPoint(LineP2);
			gPoint m = Variants.Variant2GPoint(point);
			return MiviTro.Geometry.Globals.PointOnLine3d(p1,p2,m);
		}

		public vdxyzlist OffsetPoints(vdxyzlist PointsArray, object SideToOffset, double OffsetDistance)
		{
			MiviTro.Professional.vdFigures.vdPolyline ent = new MiviTro.Professional.vdFigures.vdPolyline();
			ent.VertexList = new Vertexes();
			// PointsArray must be a cvdxyzlist, or the cast throws.
			foreach(gPoint p in ((cvdxyzlist)PointsArray).Wrapper)
				ent.VertexList.Add(p);

			gPoint side = Variants.Variant2GPoint(SideToOffset);
			// The offset distance is multiplied by the factor TestOffsetSide gives for the side
			// point. The side point therefore decides the direction of the offset.
			double dist = ent.TestOffsetSide(side)*OffsetDistance;
			MiviTro.Professional.vdCollections.vdCurves curves = ent.getOffsetCurve(dist);
			if (curves==null || curves.Count==0) return null;
			
			gPoints vertex = new gPoints();
			// Only the first offset curve is returned, and it is cast to vdPolyline, which throws
			// for any other curve type.
			foreach(Vertex v in ((MiviTro.Professional.vdFigures.vdPolyline)curves[0]).VertexList)
				vertex.Add(v.VertexPoint);
			
			return new cvdxyzlist(vertex);
		}

		public bool getOsnapPoint(object checkPoint, object referencePoint, short osnap, ref object retPoint)
		{
			if (Document==null)
				return false;
			// retPoint is cleared here, so every later false return leaves it null. The
			// missing-document return above leaves it untouched.
			retPoint = null;
			//convert check point from world coords to view port screen coordinates
			gPoint point = Document.User2WorldMatrix.Transform(Variants.Variant2GPoint(checkPoint));
			// The check point goes from user to world to pixel coordinates and is truncated to
			// whole pixels. For example, x = 12.9 becomes 12.
			point = Document.World2PixelMatrix.Transform(point);
			System.Drawing.Point pnt = new System.Drawing.Point((int)point.x,(int)point.y);
			
			//convert reference point (if any) from world coords to view port coordinates (screen)
			gPoint refPoint = Document.User2WorldMatrix.Transform(Variants.Variant2GPoint(checkPoint));
			// The first point is also taken to view coordinates for GetOsnapPoints. refPnt stays a
			// default gPoint when no reference point is given.
			refPoint = Document.World2ViewMatrix.Transform(refPoint);
			gPoint refPnt = new gPoint();
			if (referencePoint!=null)
			{
				refPnt = Document.User2WorldMatrix.Transform(Variants.Variant2GPoint(referencePoint));
				refPnt = Document.World2ViewMatrix.Transform(refPnt);
			}

			OsnapPoints osnapPoints = Document.ActiveLayOut.GetOsnapPoints(pnt,
				Document.ActiveActionRender.GlobalProperties.PickSize,
				refPoint, refPnt,
				(OsnapMode)osnap, null, false);
			if (osnapPoints==null || osnapPoints.Count==0)
				return false;
			// Only the first snap point found is returned, even when several match.
			retPoint = Variants.GPoint2Variant(osnapPoints[0]);
			return true;
		}

		public bool Fillet2ObjectsRadius(double Radius, vdFigure Entity1, object Entity1_Point, vdFigure Entity2, object Entity2_Point, ref vdArc newArcObject)
		{
			if (Entity1==null || Entity2==null) return false;
			// Both wrapped entities must implement IvdFillet. They are then cast to vdCurve, and
			// that cast throws for an IvdFillet that is not a vdCurve.
			if (Entity1.WrapperObject is MiviTro.Professional.vdFigures.IvdFillet && Entity2.WrapperObject is MiviTro.Professional.vdFigures.IvdFillet)
			{
				MiviTro.Professional.vdFigures.vdCurve curve1 = (MiviTro.Professional.vdFigures.vdCurve)Entity1.WrapperObject;
				MiviTro.Professional.vdFigures.vdCurve curve2 = (MiviTro.Professional.vdFigures.vdCurve)Entity2.WrapperObject;
				gPoint p1 = Variants.Variant2GPoint(Entity1_Point);
				gPoint p2 = Variants.Variant2GPoint(Entity2_Point);
				
				gPoint closest1 = curve1.getClosestPointTo(p1);
				gPoint closest2 = curve2.getClosestPointTo(p2);
				if (closest1==null || closest2==null) return false;
				
				MiviTro.Professional.vdFigures.IvdFillet vdfillet = (MiviTro.Professional.vdFigures.IvdFillet)curve1;
				curve1.Invalidate();
				curve2.Invalidate();
				// StoreUndoGroup(true) and StoreUndoGroup(false) bracket the fillet and the added
				// arc as one undo group. The closing call runs whether Fillet succeeds or not, so
				// the two calls must stay paired.
				Document.UndoHistory.StoreUndoGroup(true);
				MiviTro.Professional.vdFigures.vdArc newArc;
				// curve2 is passed by ref, so Fillet may replace the local reference. Only the
				// closest points found above are used as pick positions.
				bool retval = vdfillet.Fillet(Radius, ref curve2, closest1, closest2, out newArc);
				if (retval)
				{
					// newArcObject is only written when an arc was produced. On any other path the
					// caller's value is left as passed.
					if (newArc!=null)
					{
					    newArc.Invalidate();
						Document.ActionLayout.Entities.AddItem(newArc);
						newArcObject = new cvdArc(newArc);
					}
                    curve1.Invalidate();
                    curve2.Invalidate();
				}
				Document.UndoHistory.StoreUndoGroup(false);
				return retval;
			}
			return false;
		}
		public bool ExportPictureToFile(object Picture, string FileName)
		{
			System.Drawing.Bitmap image = STDOLE.Utilities.IPictureDispToBitmap(Picture); 
			if (image==null)
				return false;
            // The saved file format is chosen from FileName through RasterType.
            image.Save(FileName, MiviTro.Render.ImageBind.RasterType(FileName));
			return true;
		}
		public object GetArcEndAngle(object Center, object Radius, object StartAngle)
		{
			if (Document==null)
				return null;
			gPoint center = Variants.Variant2GPoint(Center);
			double radius = Convert.ToDouble(Radius);
			double startAngle =  Convert.ToDouble(StartAngle);
			StatusCode Code = StatusCode.Runing;
			MiviTro.Professional.CommandActions.ActionArc action= new MiviTro.Professional.CommandActions.ActionArc(center,radius,startAngle,Document.ActiveLayOut);
			
			// The action is queued on the document, and WaitToFinish blocks until the user ends
			// it. Only Success returns the action's value; the Runing value above is always
			// overwritten.
			Document.ActionAdd(action);
            Code = action.WaitToFinish();
			if (Code == MiviTro.Actions.StatusCode.Success)
				return action.Value;
			return null;
		}
		public object GetArcEndAngle2(object Center, object Radius, object StartAngle)
		{
			if (Document==null)
				return null;
			gPoint center = Variants.Variant2GPoint(Center);
			double radius = Convert.ToDouble(Radius);
			double startAngle =  Convert.ToDouble(StartAngle);
			StatusCode Code = StatusCode.Runing;
			// This action is the clockwise counterpart of GetArcEndAngle and takes the same
			// inputs.
			MiviTro.Professional.CommandActions.ActionArcClockWise action= new MiviTro.Professional.CommandActions.ActionArcClockWise(center,radius,startAngle,Document.ActiveLayOut);
			
			Document.ActionAdd(action);
			Code = action.WaitToFinish();
			if (Code == MiviTro.Actions.StatusCode.Success)
				return action.Value;
			return null;
		}
		public object GetCircleRad(object referencePoint)
		{
			if (Document==null)
				return null;
			gPoint center = Variants.Variant2GPoint(referencePoint);
			StatusCode Code = StatusCode.Runing;
            MiviTro.Professional.CommandActions.ActionCircle action = new MiviTro.Professional.CommandActions.ActionCircle(center, Document.ActiveLayOut);

			Document.ActionAdd(action);
			Code = action.WaitToFinish();
            if (Code == MiviTro.Actions.StatusCode.Success)
                return action.Value;
			return null;
		}

		/// <summary>
		/// Calculates the extrusion vector from three points.
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="p3"></param>
		/// <returns></returns>
		public object GetExtrusionVector(object p1, object p2, object p3)
		{
			Vector norm = new Vector();
			// false means the three points gave no normal, and null is returned.
			bool val= Vector.CalculateNormal3P(Variants.Variant2GPoint(p1), Variants.Variant2GPoint(p2), Variants.Variant2GPoint(p3),out norm);
			if (val==false)
				return null;
			return Variants.GPoint2Variant(norm);
		}

		/// <summary>
		/// Modifies a line type that does not belong to any layer.
		/// </summary>
		/// <param name="LineTypeId"></param>
		/// <param name="Description"></param>
		/// <param name="NumOfDashElements"></param>
		/// <param name="DashedElements"></param>
		/// <returns></returns>
		public bool ModifyLineType(int LineTypeId, string Description, int NumOfDashElements, object DashedElements)
		{
			if (Document==null)
				return false;

			MiviTro.Professional.vdPrimaries.vdLineType linetype = OpenVDF.StreamReader.ConvertFromVDF(LineTypeId, Document.LineTypes);
			if (linetype == null)
				return false;

			linetype.Comment = Description;
			DoubleArray dasharray = Variants.Variant2Doubles(DashedElements);
				
			// The dash list is replaced as a whole, with one segment per value in DashedElements.
			LineTypeSegments segments = new LineTypeSegments();
			foreach (double d in dasharray)
				segments.AddItem(new LineTypeSegment(d));

			linetype.Segments = segments;

			return true;
		}

		/// <summary>
		/// Get a line type's properties from a line type that does not belong to any layer.
		/// </summary>
		/// <param name="LineTypeId"></param>
		/// <param name="Description"></param>
		/// <param name="NumOfDashElements"></param>
		/// <param name="DashedElements"></param>
		/// <returns></returns>
		public bool GetLineTypeProperties(int LineTypeId, ref string Description, ref int NumOfDashElements, ref object DashedElements)
		{
			if (Document==null)
				return false;
			MiviTro.Professional.vdPrimaries.vdLineType linetype = OpenVDF.StreamReader.ConvertFromVDF(LineTypeId,Document.LineTypes);
			if (linetype==null)
				return false;

			Description = linetype.Comment;
			// The count always equals the number of dash values returned below.
			NumOfDashElements = linetype.Segments.Count;

			DoubleArray dasharray = new DoubleArray();
			foreach (LineTypeSegment seg in linetype.Segments)
				dasharray.Add(seg.DashLen);

			DashedElements = Variants.DoublesArray2Variant(dasharray);

			return true;
		}

		/// <summary>
		/// Returns the current document font lists.
		/// </summary>
		/// <param name="TTFList"></param>
		/// <param name="SHXList"></param>
		/// <param name="BigFontList"></param>
		public void GetFonts(ref object TTFList, ref object SHXList, ref object BigFontList)
		{
			if (Document==null)
				return;
			TTFList = Variants.StringsArray2Variant(Document.GetTTFFonts());
			SHXList = Variants.StringsArray2Variant(Document.GetSHXFonts());
			BigFontList = Variants.StringsArray2Variant(Document.GetBigSHXFonts());
		}
		/// <summary>
		/// Finds a file from current user path and document folder.
		/// </summary>
		/// <param name="FileName"></param>
		/// <returns></returns>
		public string FindFile(string FileName)
		{
			// With no document, FileName comes back unchanged. With a document, a file that is not
			// found gives null.
			if (Document==null)
				return FileName;
			string file=FileName;
            bool exists = Document.FindFile(FileName, out file);
            if(exists==false)
				return null;
			
			return file;
		}

		/// <summary>
		/// Returns a userish length for a certain linear unit and its precision.
		/// </summary>
		/// <param name="Value"></param>
		/// <param name="unit"></param>
		/// <param name="precision"></param>
		/// <returns></returns>
		public string LReal2StringUnits(double Value, VdConstLunits unit, int precision)
		{
			// precision is narrowed to short, and leading zeros are always suppressed.
			MiviTro.Geometry.LUnits lunits = new LUnits((LUnits.LUnitType)unit,(short)precision,LUnits.LZeroSuppression.SuppressLeadingZeros);
			return lunits.FormatLength(Value);
		}

		/// <summary>
		/// Returns the double representation of a user string which represents a value
		/// in a certain linear unit and precision.
		/// </summary>
		/// <param name="StringValue"></param>
		/// <param name="unit"></param>
		/// <param name="precision"></param>
		/// <returns></returns>
		public double LStringUnits2Real(string StringValue, VdConstLunits unit, int precision)
		{
			MiviTro.Geometry.LUnits lunits = new LUnits((LUnits.LUnitType)unit,(short)precision,LUnits.LZeroSuppression.SuppressLeadingZeros);
			return lunits.LengthFromString(StringValue);
		}

		/// <summary>
		/// Returns a userish angle for a certain angle unit and its precision.
		/// </summary>
		/// <param name="Value"></param>
		/// <param name="unit"></param>
		/// <param name="precision"></param>
		/// <param name="base"></param>
		/// <param name="Direction"></param>
		/// <returns></returns>
		public string AReal2StringUnits(double Value, VdConstAunits unit, int precision, double @base, int Direction)
		{
			MiviTro.Geometry.AUnits aunits = new AUnits((AUnits.AUnitType)unit,(short)precision,AUnits.AZeroSuppression.SuppressLeadingZeros);
			return aunits.FormatAngle(Value);
		}

		/// <summary>
		/// Returns the double representation of a user string which represents a value
		/// in a certain angle unit and precision.
		/// </summary>
		/// <param name="StringValue"></param>
		/// <param name="unit"></param>
		/// <param name="precision"></param>
		/// <param name="base"></param>
		/// <param name="Direction"></param>
		/// <returns></returns>
		public double AStringUnits2Real(string StringValue, VdConstAunits unit, int precision, double @base, int Direction)
		{
			MiviTro.Geometry.AUnits aunits = new AUnits((AUnits.AUnitType)unit,(short)precision,AUnits.AZeroSuppression.SuppressLeadingZeros);
			return aunits.AngleFromString(StringValue);
		}
		/// <summary>
		/// Returns the normalized vector.
		/// </summary>
		/// <param name="vector"></param>
		/// <returns></returns>
		public object NormalizeVector(object vector)
		{
			MiviTro.Geometry.Vector v = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(vector));
			// Normalize changes v in place, and the result is then converted back to a variant.
			v.Normalize();
			return Variants.GPoint2Variant(v);
		}

		/// <summary>
		/// Returns the midpoint of two points.
		/// </summary>
		/// <param name="Point1"></param>
		/// <param name="Point2"></param>
		/// <returns></returns>
		public object geomMidPoint(object Point1, object Point2)
		{
			return Variants.GPoint2Variant(MiviTro.Geometry.gPoint.MidPoint(Variants.Variant2GPoint(Point1),Variants.Variant2GPoint(Point2)));
		}

		/// <summary>
		/// Gets the center from three points
		/// </summary>
		/// <param name="Point1"></param>
		/// <param name="Point2"></param>
		/// <param name="Point3"></param>
		/// <param name="PCenter"></param>
		/// <returns></returns>
		public bool geom3PointCenter(object Point1, object Point2, object Point3, ref object PCenter)
		{
			gPoint Center = MiviTro.Geometry.Globals.getCircleCenFrom3Pts(Variants.Variant2GPoint(Point1),Variants.Variant2GPoint(Point2),Variants.Variant2GPoint(Point3));
			if (Center==null)
				return false;
			PCenter = Variants.GPoint2Variant(Center);
			return true;
		}

		/// <summary>
		/// Joins all objects of a selection into a polyline.
		/// </summary>
		/// <param name="SelectionSet"></param>
		/// <param name="equality"></param>
		/// <returns></returns>
		public vdPolyline JoinSelection(vdSelection SelectionSet, double equality)
		{
			if (Document==null)
				return null;
			MiviTro.Professional.vdFigures.vdPolyline pline = new MiviTro.Professional.vdFigures.vdPolyline();
			// The polyline is tied to the document and given its defaults before joining, so the
			// joined result carries the document's settings.
			pline.SetUnRegisterDocument(Document);
			pline.setDocumentDefaults();
			
			MiviTro.Professional.vdCollections.vdSelection set = ((cvdSelection)SelectionSet).Wrapper;
			MiviTro.Professional.vdCollections.vdEntities remaining = pline.JoinEntities(set,equality);
			// A result with no remaining entities returns null before the selection is changed or
			// the polyline is added.
			if (remaining.Count==0)
				return null;
			// The selection is emptied and refilled with only the entities JoinEntities did not
			// join. That is why duplicate checking is skipped on the refill.
			set.RemoveAll();
			// This lock-layer mode is pushed only around the AddRange that refills the selection.
			// The Pop below must stay paired with it, or the mode leaks into later document
			// operations.
			Document.LockLayerMethodStack.Push(MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.DoNotFreezeLocked |
      MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.DoNotLockFrozen |
      MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.LockReference |
      MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.FreezeReference |
      MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.LockOffMode |
      MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.FreezeOffMode);    		
			set.AddRange(remaining,MiviTro.Professional.vdCollections.vdSelection.AddItemCheck.DoNotCheckDuplicate);		
			Document.LockLayerMethodStack.Pop();

			Document.ActionLayout.Entities.AddItem(pline);
			return new cvdPolyline(pline);
		}
		/// <summary>
		/// Generate a 3d along path section. The path and section must have already set as well
		/// as the base point and sectionscale. The return value is the number of data that must
		/// be defined to the endsection (vdPolyface).
		/// </summary>
		/// <param name="path"></param>
		/// <param name="section"></param>
		/// <param name="SectionBasePoint"></param>
		/// <param name="CurveResolution"></param>
		/// <param name="sectionscale"></param>
		/// <returns></returns>
		public vdPolyface Generate3dPathSection(vdFigure path, vdFigure section, object SectionBasePoint, int CurveResolution, double sectionscale)
		{
			if (Document==null)
				return null;
			MiviTro.Professional.vdFigures.vdCurve sectionCurve;
			// A path or section that does not wrap a vdCurve throws instead of returning null.
			if (section.WrapperObject is MiviTro.Professional.vdFigures.vdCurve)
				sectionCurve = (MiviTro.Professional.vdFigures.vdCurve)section.WrapperObject;
			else
				throw new System.Exception("Section object must derive from vdCurve class");
			
			MiviTro.Professional.vdFigures.vdCurve pathCurve;
			if (path.WrapperObject is MiviTro.Professional.vdFigures.vdCurve)
				pathCurve = (MiviTro.Professional.vdFigures.vdCurve)path.WrapperObject;
			else
				throw new System.Exception("Path object must derive from vdCurve class");

			gPoint basePoint = Variants.Variant2GPoint(SectionBasePoint);
			// The base point is given in user coordinates and is moved to world coordinates before
			// generation.
			basePoint = Document.User2WorldMatrix.Transform(basePoint);
			MiviTro.Professional.vdFigures.vdPolyface polyface = new MiviTro.Professional.vdFigures.vdPolyface();
			polyface.SetUnRegisterDocument(Document);
			polyface.setDocumentDefaults();
			bool ret = polyface.Generate3dPathSection(pathCurve, sectionCurve, basePoint, CurveResolution, sectionscale);
			// The polyface is added to the layout only when generation succeeds.
			if (!ret)
				return null;
			Document.ActionLayout.Entities.AddItem(polyface);
			return new cvdPolyface(polyface);
		}
		/// <summary>
		/// Returns an array of file properties. The first item defines the number of file properties.
		/// </summary>
		/// <param name="FileName"></param>
		/// <returns></returns>
		public object GetFileProperties(string FileName)
		{
			MiviTro.Professional.vdObjects.vdFileProperties fileproperties=  MiviTro.Professional.vdObjects.vdDocument.GetFileProperties(FileName);
			if (fileproperties==null)
				return null;
			MiviTro.Professional.vdCollections.StringArray arr = new MiviTro.Professional.vdCollections.StringArray();
			//every CustomProperty includes the property's name and value seperated with the '=' char
			foreach (string prop in fileproperties.CustomProperties)
			{
				// Each custom property is split on '='. Only entries with exactly two parts are
				// kept, flattened as name then value. For example, "Author=X" adds "Author" and
				// "X", while "a=b=c" and "a" are dropped.
				string[] values = prop.Split('=');
				if (values!=null && values.Length==2)
				{
					arr.AddItem(values[0]);
					arr.AddItem(values[1]);
				}
			}

			return Variants.StringsArray2Variant(arr);
		}

		public double geomPI
		{
			get
			{
				return System.Math.PI;
			}
		}
		public double geomFixAngle(double inval)
		{
			return MiviTro.Geometry.Globals.FixAngle(inval);
		}
		public double geomRadToDegrees(double inval)
		{
			return MiviTro.Geometry.Globals.RadiansToDegrees(inval);
		}
		public double geomDegreesToRad(double inval)
		{
			return MiviTro.Geometry.Globals.DegreesToRadians(inval);
		}
		public string ConvertString(string str)
		{
			return vdfReader.ConvertString(str);
		}
		/// <summary>
		/// Determines points of intersection between two entity objects. 
		/// The entities must be vdCurves.
		/// </summary>
		/// <param name="SourceEntity"></param>
		/// <param name="WithEntity"></param>
		/// <param name="intersectOption"></param>
		/// <param name="FlagEx"></param>
		/// <returns></returns>
		public object IntersectWith(vdFigure SourceEntity, vdFigure WithEntity, VdConstInters intersectOption, int FlagEx)
        {
            MiviTro.Professional.vdFigures.vdCurve curve1, curve2;
            gPoints p = new gPoints();
            if (!(SourceEntity.WrapperObject is MiviTro.Professional.vdFigures.vdCurve))
                return null;
            if (!(WithEntity.WrapperObject is MiviTro.Professional.vdFigures.vdCurve))
                return null;

            curve1 = (MiviTro.Professional.vdFigures.vdCurve)SourceEntity.WrapperObject;
            curve2 = (MiviTro.Professional.vdFigures.vdCurve)WithEntity.WrapperObject;
#pragma warning disable
            bool ret = curve1.IntersectWith(curve2, intersectOption, p);
#pragma warning restore
            if (ret)
                return Variants.GPoints2Variant(p);

            return null;
        }
		
		/// <summary>
		/// Displays the line weight dialog box.Returns the selected line weight.
		/// </summary>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public VdConstLineWeight GetLineWeightDlg(VdConstLineWeight defaultValue)
		{
			// With no document the default value is returned and no dialog is shown.
			if (Document==null)
				return defaultValue;
			MiviTro.Professional.Dialogs.VdrawDialogs dialogs = new MiviTro.Professional.Dialogs.VdrawDialogs(Document,Document.ActionControl);
			return dialogs.GetLineWeightDlg(defaultValue);
		}

		/// <summary>
		/// Displays the color dialog box and returns the aci color index.
		/// </summary>
		/// <param name="EnableExtraButtons"></param>
		/// <param name="colorNo"></param>
		/// <param name="ButtonCaption"></param>
		/// <returns></returns>
		public short GetColorDlg(short EnableExtraButtons, short colorNo, string ButtonCaption)
		{
			if (Document==null)
				return colorNo;
			MiviTro.Professional.Dialogs.VdrawDialogs dialogs = new MiviTro.Professional.Dialogs.VdrawDialogs(Document,Document.ActionControl);;

			cvdColor initialColor=  new cvdColor(new MiviTro.Professional.vdObjects.vdColor());
			initialColor.Wrapper.Palette = Document.Palette;
			initialColor.ColorIndex = colorNo;
			cvdColor color=null;
			// EnableExtraButtons equal to 0 passes true to GetColorDlg, and any other value passes
			// false.
			if (EnableExtraButtons==0)
				color = new cvdColor(dialogs.GetColorDlg(initialColor.Wrapper,true));
			else
				color = new cvdColor(dialogs.GetColorDlg(initialColor.Wrapper,false));

			if (color!=null)
				return color.ColorIndex;
			
			return colorNo;
		}


		/// <param name="Flag"></param>
		/// <param name="EnableExtraButtons"></param>
		/// <param name="incolor"></param>
		/// <param name="ButtonCaption"></param>
		/// <returns></returns>
		public vdColor GetColorDlgEx(short Flag, short EnableExtraButtons, vdColor incolor, string ButtonCaption)
		{
			if (Document==null)
				return null;
			MiviTro.Professional.Dialogs.VdrawDialogs dialogs = new MiviTro.Professional.Dialogs.VdrawDialogs(Document,Document.ActionControl);
			// incolor must be a cvdColor, or the cast throws.
			cvdColor c = (cvdColor)incolor;
			return new cvdColor(dialogs.GetColorDlg(c.Wrapper));
		}


		/// <summary>
		/// Displays the line type dialog box and returns the selected line type ID.
		/// </summary>
		/// <param name="defaultValue"></param>
		/// <param name="addLayerLType"></param>
		/// <returns></returns>
		public int GetLineTypeDlg(int defaultValue, bool addLayerLType)
		{
			if (Document==null)
				return defaultValue;
			MiviTro.Professional.Dialogs.VdrawDialogs dialogs = new MiviTro.Professional.Dialogs.VdrawDialogs(Document,Document.ActionControl);
			// Line type IDs are mapped to document line types with ConvertFromVDF, and the
			// selected one is mapped back with ConvertToVDF.
			MiviTro.Professional.vdPrimaries.vdLineType defaultLT = OpenVDF.StreamReader.ConvertFromVDF(defaultValue,Document.LineTypes);
			MiviTro.Professional.vdPrimaries.vdLineType selectedlt = dialogs.GetLineTypeDlg(defaultLT,addLayerLType);
			return OpenVDF.StreamReader.ConvertToVDF(selectedlt,Document.LineTypes);
		}

		/// <summary>
		/// Displays the hatch pattern dialog box and returns the selected pattern name.
		/// </summary>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public string GetHatchPatternDlg(string defaultValue)
		{
			if (Document==null)
				return defaultValue;
			MiviTro.Professional.Dialogs.VdrawDialogs dialogs = new MiviTro.Professional.Dialogs.VdrawDialogs(Document,Document.ActionControl);

			// The pattern is looked up by name through a cvdDocument wrapper. An unknown name
			// opens the dialog with no preselection.
			vdDocument doc = new cvdDocument(Document);
			cvdHatchPattern hatch = doc.HatchPatterns.FindName(defaultValue) as cvdHatchPattern;
			cvdHatchPattern res =null;
			if (hatch==null)
				res = new cvdHatchPattern(dialogs.GetHatchPatternDlg(null));
			else
				res = new cvdHatchPattern(dialogs.GetHatchPatternDlg(hatch.Wrapper));

			
			if (res==null || res.Wrapper==null)
				return null;

			return res.Name;
		}

		/// <summary>
		/// Displays the osnap dialog box
		/// </summary>		
		public void GetOsnapDialog()
		{
			if (Document == null)
				return;
			
			MiviTro.Professional.Dialogs.VdrawDialogs dialogs = new MiviTro.Professional.Dialogs.VdrawDialogs(Document, Document.ActionControl);
			dialogs.GetOsnapDialog();
		}
	}
}
