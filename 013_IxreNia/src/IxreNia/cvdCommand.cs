/*
 * Adapts a COM command interface onto an engine vdCommandAction: each command method converts its
 * COM variant arguments with ConvertParameter and forwards them, returning the action's result.
 * ConvertParameter turns wrapped COM objects into their engine objects, arrays into points, point
 * lists or typed arrays, and scalars into doubles, integers or booleans, choosing by the
 * ParameterType the caller passes. Strings, null and the "user" marker for an omitted argument
 * pass through untouched. Parse failures surface as an exception with the message "Wrong input
 * value."
 */
using System;
using System.Runtime.InteropServices;
using vec2d		= System.Collections.Generic.List<MiviTro.Geometry.gPoly>;
using dblArray	= System.Collections.Generic.List<System.Double>;

using VDrawI5;

using MiviTro.Geometry;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Serialize;
namespace IxreNia
{
	/// <summary>
	/// Summary description for cvdCommand.
	/// </summary>
	[ComVisible(true)]
	[Guid("2E554AFB-DAD1-4a40-826D-5BB86F6944AF")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdCommand))]
	public class cvdCommand : VDrawI5.vdCommand
	{
		#region Parameter Type Definition
		/// <summary>
		/// Tells ConvertParameter which conversion a caller expects; ArrayDefault and DoubleValue
		/// both turn arrays into points, the Array* typed members act only on one-dimensional
		/// arrays, and the scalar members act only on non-array values.
		/// </summary>
		private enum ParameterType
		{
			ArrayDefault,
			ArrayDoubles,
			ArrayIntergers,
			ArrayStrings,
			DoubleValue,
			IntegerValue,
			BooleanValue
		}
		#endregion

		/// <summary>
		/// The engine object that performs every command; set by the constructor and exposed
		/// through WrapperObject.
		/// </summary>
		MiviTro.Professional.ActionUtilities.vdCommandAction mCommandAction;

		#region Constructors
		public cvdCommand(MiviTro.Professional.ActionUtilities.vdCommandAction CommandAction)
		{
			mCommandAction = CommandAction;
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// Checks if parameter object is "user" which means the parameter is omitted.
		/// </summary>
		/// <param name="obj">Parameter to be checked</param>
		/// <returns>true if parameter object is "user"</returns>
		private bool IsObjectUser(object obj) { return obj == null || (obj is string && string.Compare((string)obj, "user", true) == 0); }

		/// <summary>
		/// Converts parameter to a format suitable for C# processing engine.
		/// </summary>
		/// <param name="parameter">object parameter</param>
		/// <returns>converted parameter</returns>
		private object ConvertParameter(object parameter) { return ConvertParameter(parameter, ParameterType.ArrayDefault); }

		/// <summary>
		/// Recognises a two-element array whose first item is a COM object and whose second is a
		/// one-dimensional array of 2 or 3 items, pairing an object with a 2D or 3D coordinate.
		/// </summary>
		private bool isFigPointArray(object parameter)
		{
			if (parameter is Array)
			{
				Array ary = (Array)parameter;
				if (ary.Length != 2) return false;
				if (ary.GetValue(0) is VDrawI5.vdObject && ary.GetValue(1) is Array)
				{
					Array txtpnt = (Array)ary.GetValue(1);
					if (txtpnt.Rank == 1 && (txtpnt.Length == 2 || txtpnt.Length == 3))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Converts parameter to a format suitable for C# processing engine.
		/// </summary>
		/// <param name="parameter">object parameter</param>
		/// <param name="ptype">ParameterType enum type member</param>
		/// <returns>converted parameter</returns>
		private object ConvertParameter(object parameter, ParameterType ptype)
		{
			if (IsObjectUser(parameter)) return parameter;
			if (parameter is string) return parameter;
			// COM wrappers are replaced by the engine object they hold, so the action receives
			// engine types.
			if (parameter is VDrawI5.vdObject) return ((VDrawI5.vdObject)parameter).WrapperObject;
			Type type = parameter.GetType();
			if (type.IsArray)
			{
				// The object/coordinate pair is rebuilt as a new two-element array holding the
				// engine object and a gPoint.
				if (isFigPointArray(parameter))
				{
					object[] objarray = ((object[])parameter);
					object[] nobj = new object[2];
					nobj[0] = ((VDrawI5.vdObject)objarray[0]).WrapperObject;
					nobj[1] = Variants.Variant2GPoint(objarray[1]);
					return nobj;
				}
				
				#region Array
				Array ary = (Array)parameter;
				// DoubleValue shares this branch, so an argument tagged as a distance but given as
				// an array still becomes a point.
				if(ptype==ParameterType.ArrayDefault || ptype==ParameterType.DoubleValue)
				{
					// An empty array gives null rather than a point.
					if (ary.Length == 0) return null;
					if (ary.Rank == 1)
					{
						// The first element decides the shape: {1, 2, 0} is one flat coordinate
						// and becomes a single gPoint, while {{0,0},{5,5}} is an array of arrays
						// and becomes a point list; a two-dimensional array is always read as a
						// point list.
						object el = ary.GetValue(0);
						if (el is Array)
						{
							return Variants.Variant2GPoints(parameter);
						}
						return Variants.Variant2GPoint(parameter);
					}
					if (ary.Rank == 2)
					{
						return Variants.Variant2GPoints(parameter);
					}
		
				}
				else
				{
					// Typed conversions apply only to one-dimensional arrays; any other rank or
					// type combination reaches the final return and passes the array through
					// unchanged.
					if (ptype == ParameterType.ArrayDoubles && ary.Rank == 1)
						return Variants.Variant2Doubles(parameter);
					if (ptype == ParameterType.ArrayIntergers && ary.Rank == 1)
						return Variants.Variant2Int32Array(parameter);
					if (ptype == ParameterType.ArrayStrings && ary.Rank == 1)
						return Variants.Variant2StringsArray(parameter);
				}
                #endregion
			}
			else
			{
				try 
				{
					switch (ptype)
					{
						case ParameterType.DoubleValue:
							// Doubles and floats are written out and parsed back with the engine's
							// number format, so the value passes through its string form in that
							// format; other scalars, such as an int 3, are parsed from their
							// ToString() text, giving 3.0.
							if (parameter is double)	return double.Parse(((double)parameter).ToString(MiviTro.Serialize.Activator.GetNumberFormat()), MiviTro.Serialize.Activator.GetNumberFormat());
							if (parameter is float)		return double.Parse(((float)parameter).ToString(MiviTro.Serialize.Activator.GetNumberFormat()), MiviTro.Serialize.Activator.GetNumberFormat());
							return double.Parse(parameter.ToString(), MiviTro.Serialize.Activator.GetNumberFormat());
						
						case ParameterType.IntegerValue:
							// Integer parsing rejects fractional text: a double 2.5 fails and ends
							// in the "Wrong input value." exception, while a double 3.0 prints as
							// "3" and gives 3.
							return Int32.Parse(parameter.ToString(), System.Globalization.NumberStyles.Integer, MiviTro.Serialize.Activator.GetNumberFormat());
						
						case ParameterType.BooleanValue:
							// bool.Parse accepts only the words true or false in any letter case,
							// so a numeric value such as -1 ends in the "Wrong input value."
							// exception.
							return bool.Parse(parameter.ToString());

						default:
							return parameter;
					}
				}
				catch
				{
					// Every parse error is replaced by a generic exception, so the caller sees
					// only this message and not the original exception.
					throw (new Exception("Wrong input value."));
				}
			}
			
			return parameter;
		}
		#endregion

		#region vdCommands
		public void Cancel()
		{
			mCommandAction.Cancel();
		}
		public void Cancel1()
		{
			mCommandAction.Cancel1();
		}
		/// <summary>
		/// Mesh sizes are parsed as integers and the vertex list goes through the default array
		/// conversion into points.
		/// </summary>
		public bool Cmd3DMesh(object Msize, object Nsize, object VertexList)
		{
			return mCommandAction.Cmd3DMesh(ConvertParameter(Msize, ParameterType.IntegerValue), ConvertParameter(Nsize, ParameterType.IntegerValue), ConvertParameter(VertexList));
		}
		public bool Cmd3dFace(object VeretxArray)
		{
			return mCommandAction.Cmd3dFace(ConvertParameter(VeretxArray));
		}
		public bool CmdArc(object CenterPoint, object Radius, object StartAngle, object EndAngle)
		{
			return mCommandAction.CmdArc(ConvertParameter(CenterPoint), ConvertParameter(Radius, ParameterType.DoubleValue), ConvertParameter(StartAngle, ParameterType.DoubleValue), ConvertParameter(EndAngle, ParameterType.DoubleValue));
		}
		public bool CmdArrayPolar(object SelSet, object CenterPoint, object NumOfItems, object FillAngle, object RotateObjects)
		{
			// Item count is parsed as an integer and fill angle as a double; RotateObjects gets
			// only the default conversion, so a scalar flag reaches the action unparsed.
			return mCommandAction.CmdArrayPolar(ConvertParameter(SelSet), ConvertParameter(CenterPoint), ConvertParameter(NumOfItems, ParameterType.IntegerValue), ConvertParameter(FillAngle, ParameterType.DoubleValue), ConvertParameter(RotateObjects));
		}
		public bool CmdArrayRectangular(object SelSet, object NumberofRows, object NumberofColumns, object RowsDist, object ColumnsDist)
		{
			return mCommandAction.CmdArrayRectangular(ConvertParameter(SelSet), ConvertParameter(NumberofRows, ParameterType.IntegerValue), ConvertParameter(NumberofColumns, ParameterType.IntegerValue), ConvertParameter(RowsDist, ParameterType.DoubleValue), ConvertParameter(ColumnsDist, ParameterType.DoubleValue));
		}
		public bool CmdBox3d(object InsertionPoint, object Length, object Width, object Height, object RotationAngle)
		{
			return mCommandAction.CmdBox3d(ConvertParameter(InsertionPoint), ConvertParameter(Length, ParameterType.DoubleValue), ConvertParameter(Width, ParameterType.DoubleValue), ConvertParameter(Height, ParameterType.DoubleValue), ConvertParameter(RotationAngle, ParameterType.DoubleValue));
		}
		public bool CmdBreak(object entity, object FirstPoint, object SecondPoint)
		{
			return mCommandAction.CmdBreak(ConvertParameter(entity), ConvertParameter(FirstPoint), ConvertParameter(SecondPoint));
		}
		public bool CmdCircle(object CenterPoint, object Radius)
		{
			return mCommandAction.CmdCircle(ConvertParameter(CenterPoint), ConvertParameter(Radius, ParameterType.DoubleValue));
		}
		public bool CmdClipCopy(object SelectionSet)
		{
			return mCommandAction.CmdClipCopy(ConvertParameter(SelectionSet));
		}
		public bool CmdClipCut(object SelectionSet)
		{
			return mCommandAction.CmdClipCut(ConvertParameter(SelectionSet));
		}
		public bool CmdClipPaste(object InsertionPoint)
		{
			return mCommandAction.CmdClipPaste(ConvertParameter(InsertionPoint));
		}
		public bool CmdCone(object CenterPoint, object BaseRadius, object TopRadius, object Height, object NumSegments)
		{
			return mCommandAction.CmdCone(ConvertParameter(CenterPoint), ConvertParameter(BaseRadius, ParameterType.DoubleValue), ConvertParameter(TopRadius, ParameterType.DoubleValue), ConvertParameter(Height, ParameterType.DoubleValue), ConvertParameter(NumSegments, ParameterType.IntegerValue));
		}
		public bool CmdCopy(object SelSet, object FromPoint, object ToPoint)
		{
			return mCommandAction.CmdCopy(ConvertParameter(SelSet), ConvertParameter(FromPoint), ConvertParameter(ToPoint));
		}
		public bool CmdDim(VDrawI5.VdConstDimType Type, object DefPoints, object Position, Double Rotation)
		{
			// Type and Rotation arrive already typed through the COM interface, so only the point
			// arguments are converted.
			return mCommandAction.CmdDim(Type, ConvertParameter(DefPoints), ConvertParameter(Position), Rotation);
		}
		public bool CmdDimStyleDialog()
		{
			return mCommandAction.CmdDimStyleDialog();
		}
		public bool CmdEllipse(object CenterPoint, object Axis1Pos, object Axis2Len)
		{
			return mCommandAction.CmdEllipse(ConvertParameter(CenterPoint), ConvertParameter(Axis1Pos), ConvertParameter(Axis2Len, ParameterType.DoubleValue));
		}
		public bool CmdErase(object SelSet)
		{
			return mCommandAction.CmdErase(ConvertParameter(SelSet));
		}
		public bool CmdExplode(object SelSet)
		{
			return mCommandAction.CmdExplode(ConvertParameter(SelSet));
		}
		public bool CmdExtend(object BoundEntities, object ObjectToExtend)
		{
			return mCommandAction.CmdExtend(ConvertParameter(BoundEntities), ConvertParameter(ObjectToExtend));
		}
		public bool CmdFillet(object EntityObject1, object EntityObject2)
		{
			return mCommandAction.CmdFillet(ConvertParameter(EntityObject1), ConvertParameter(EntityObject2));
		}
		public bool CmdImage(string FileName, object InsertionPoint)
		{
			return mCommandAction.CmdImage(FileName, ConvertParameter(InsertionPoint));
		}
		public bool CmdInsert(object BlockName, object InsertionPoint, object ScaleX, object ScaleY, object angle)
		{
			// BlockName goes through the default conversion, which leaves a string unchanged.
			return mCommandAction.CmdInsert(ConvertParameter(BlockName), ConvertParameter(InsertionPoint), ConvertParameter(ScaleX, ParameterType.DoubleValue), ConvertParameter(ScaleY, ParameterType.DoubleValue), ConvertParameter(angle, ParameterType.DoubleValue));
		}
		public bool CmdInsertBlockDialog()
		{
			return mCommandAction.CmdInsertBlockDialog();
		}
		public bool CmdLine(object ParamList)
		{
			return mCommandAction.CmdLine(ConvertParameter(ParamList));
		}
		public bool CmdMakeBlock(object BlockName, object InsertionPoint, object SelectionSet)
		{
			return mCommandAction.CmdMakeBlock(ConvertParameter(BlockName), ConvertParameter(InsertionPoint), ConvertParameter(SelectionSet));
		}
		public bool CmdMirror(object SelSet, object MirrorLinePoint1, object MirrorLinePoint2, object keepSourceObjects)
		{
			// keepSourceObjects is not parsed as a boolean; it reaches the action as the COM
			// client sent it, unless it is a wrapped object or an array.
			return mCommandAction.CmdMirror(ConvertParameter(SelSet), ConvertParameter(MirrorLinePoint1), ConvertParameter(MirrorLinePoint2), ConvertParameter(keepSourceObjects));
		}
		public bool CmdMove(object SelSet, object FromPoint, object ToPoint)
		{
			return mCommandAction.CmdMove(ConvertParameter(SelSet), ConvertParameter(FromPoint), ConvertParameter(ToPoint));
		}
		public bool CmdOffset(object entity, object dist, object side)
		{
			return mCommandAction.CmdOffset(ConvertParameter(entity), ConvertParameter(dist, ParameterType.DoubleValue), ConvertParameter(side));
		}
		public bool CmdPlineToMesh(object PlineEntity, object Thickness, object EdgeVisibility)
		{
			// EdgeVisibility bypasses ConvertParameter and is forwarded untouched.
			return mCommandAction.CmdPlineToMesh(ConvertParameter(PlineEntity), ConvertParameter(Thickness, ParameterType.DoubleValue), EdgeVisibility);
		}
		public bool CmdPoint(object point)
		{
			return mCommandAction.CmdPoint(ConvertParameter(point));
		}
		public bool CmdPointStyleDlg()
		{
			return mCommandAction.CmdPointStyleDlg();
		}
		public bool CmdPolyLine(object ParamList)
		{
			return mCommandAction.CmdPolyLine(ConvertParameter(ParamList));
		}
		public bool CmdPrintDialog(object WindowPoints, object Scale)
		{
			// Window points become a flat double array rather than points, and Scale is parsed as
			// a double.
			return mCommandAction.CmdPrintDialog(ConvertParameter(WindowPoints, ParameterType.ArrayDoubles), ConvertParameter(Scale, ParameterType.DoubleValue));
		}
		public bool CmdRect(object Point1, object Point2)
		{
			return mCommandAction.CmdRect(ConvertParameter(Point1), ConvertParameter(Point2));
		}
		public bool CmdRotate(object SelSet, object BasePoint, object Rotation)
		{
			return mCommandAction.CmdRotate(ConvertParameter(SelSet), ConvertParameter(BasePoint), ConvertParameter(Rotation, ParameterType.DoubleValue));
		}
		public bool CmdRotate3d(object RotAxis, object SelSet, object AxisPoints, object RotationAngle)
		{
			return mCommandAction.CmdRotate3d(ConvertParameter(RotAxis), ConvertParameter(SelSet), ConvertParameter(AxisPoints), ConvertParameter(RotationAngle, ParameterType.DoubleValue));
		}
		public bool CmdScale(object SelSet, object BasePoint, object ScaleFactor)
		{
			return mCommandAction.CmdScale(ConvertParameter(SelSet), ConvertParameter(BasePoint), ConvertParameter(ScaleFactor, ParameterType.DoubleValue));
		}
		public bool CmdSelect(object SelectMode)
		{
			return mCommandAction.CmdSelect(ConvertParameter(SelectMode));
		}
		public bool CmdSphere(object Center, object Radius, object longitudinalsegs, object latitudinalsegs)
		{
			return mCommandAction.CmdSphere(ConvertParameter(Center), ConvertParameter(Radius, ParameterType.DoubleValue), ConvertParameter(longitudinalsegs, ParameterType.IntegerValue), ConvertParameter(latitudinalsegs, ParameterType.IntegerValue));
		}
		public bool CmdStretch(object SelSet, object WindowPoint1, object WindowPoint2, object FromPoint, object ToPoint)
		{
			return mCommandAction.CmdStretch(ConvertParameter(SelSet), ConvertParameter(WindowPoint1), ConvertParameter(WindowPoint2), ConvertParameter(FromPoint), ConvertParameter(ToPoint));
		}
		public bool CmdText(object TextString, object InsertionPoint, object RotationAngle)
		{
			// TextString is forwarded without conversion; only the point and angle are converted.
			return mCommandAction.CmdText(TextString, ConvertParameter(InsertionPoint), ConvertParameter(RotationAngle, ParameterType.DoubleValue));
		}
		public bool CmdTextStyle(object StyleName, object FontFileName, object Height, object Width)
		{
			// Style name and font file are forwarded raw; only height and width are parsed as
			// doubles.
			return mCommandAction.CmdTextStyle(StyleName, FontFileName, ConvertParameter(Height, ParameterType.DoubleValue), ConvertParameter(Width, ParameterType.DoubleValue));
		}
		public bool CmdTrim(object BoundEntities, object ObjectToTrim)
		{
			return mCommandAction.CmdTrim(ConvertParameter(BoundEntities), ConvertParameter(ObjectToTrim));
		}
		public bool CmdWriteBlock(object SelSetOrBlockName, object OriginPoint, object FileName)
		{
			// FileName is forwarded without conversion, while the first argument may be a
			// selection or a name and is unwrapped only if it is a COM object.
			return mCommandAction.CmdWriteBlock(ConvertParameter(SelSetOrBlockName), ConvertParameter(OriginPoint), FileName);
		}
		public bool CmdXref(string CommandOption, string XrefName, double InsertionX, double InsertionY, 	double InsertionZ, double Xscale, double Yscale, double Zscale, double RotationAngle, short ToBack) 
		{ 
			// Takes plain scalars, so no conversion is needed; the insertion coordinates and the
			// three scale factors are packed into a gPoint and a double array.
			return mCommandAction.CmdXref(CommandOption, XrefName, new gPoint(InsertionX, InsertionY, InsertionZ), new double[] { Xscale, Yscale, Zscale }, RotationAngle, ToBack);
		}
		public int DoDragDrop(object SelSet, VdDropEffect DropEffect, object BasePoint, int ImageWidth, int ImageHeight, int Flag)
		{
			// The drop effect, image size and flag are typed COM values forwarded as they are.
			return mCommandAction.DoDragDrop(ConvertParameter(SelSet), DropEffect, ConvertParameter(BasePoint), ImageWidth, ImageHeight, Flag);
		}
		public void EditAttrib(object EntityObject)
		{
			mCommandAction.EditAttrib(ConvertParameter(EntityObject));
		}
		public void InitUserGetString(VdConstCodePage codepage, string localeString, string acceptedString)
		{
			mCommandAction.InitUserGetString(codepage, localeString, acceptedString);
		}
		public void LayerControl()
		{
			mCommandAction.LayerControl();
		}
		public bool LookAt(object cameraPosition, object targetPosition)
		{
			return mCommandAction.LookAt(ConvertParameter(cameraPosition), ConvertParameter(targetPosition));
		}
		public int OpenLoops
		{
			get
			{
				return mCommandAction.OpenLoops;
			}
		}
		public void Pan()
		{
			mCommandAction.Pan();
		}
		public void Redo()
		{
			mCommandAction.Redo();
		}
		/// <summary>
		/// Regenerates all objects on all layers(on current viewport) 
		/// </summary>
		public void RegenAll()
		{
			mCommandAction.RegenAll();
		}
		public bool UCS(object org, object px, object py)
		{
			return mCommandAction.UCS(ConvertParameter(org), ConvertParameter(px), ConvertParameter(py));
		}
		public bool UCSWorld()
		{
			return mCommandAction.UCSWorld();
		}
		public bool Undo(string Option)
		{
			return mCommandAction.Undo(Option);
		}
		public bool View3D(object Arguments)
		{
			// Arguments are forwarded without any conversion.
			return mCommandAction.View3D(Arguments);
		}
		public void Zoom(object Type, object FirstCorner, object OtherCorner)
		{
			// Type is forwarded raw; the corners are tagged DoubleValue, so an array corner
			// becomes a gPoint and a numeric corner becomes a double.
			mCommandAction.Zoom(Type, ConvertParameter(FirstCorner, ParameterType.DoubleValue), ConvertParameter(OtherCorner, ParameterType.DoubleValue));
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Returns the engine action itself, not a wrapper.
		/// </summary>
		public object WrapperObject
		{
			get
			{
				return this.mCommandAction;
			}
		}

		public int objectptr
		{
			get
			{
				// Uses the IUnknown pointer of the engine action when one is held, otherwise this
				// object's own vdCommand interface pointer, and returns it as a 32-bit integer.
				IntPtr UnKPtr = IntPtr.Zero;
				if (this.mCommandAction != null)
					UnKPtr = Marshal.GetIUnknownForObject(this.mCommandAction);
				else
					UnKPtr = Marshal.GetComInterfaceForObject(this, typeof(VDrawI5.vdCommand));
				return UnKPtr.ToInt32();
			}
		}
		#endregion

		public void AddAttribute()
		{
			this.mCommandAction.AddAttribute();
		}
		public void bHatch()
		{
			this.mCommandAction.bHatch();
		}
	}
}
