/*
 * Exposes a document layer to COM by wrapping the library layer held in the inherited mObj. Name,
 * pen color, line type, frozen, lock and line weight are forwarded to that layer, converting
 * values where the two interfaces use different shapes.
 */
using System.Runtime.InteropServices;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Components;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.ErrorHandling;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using OpenVDF;
using MiviTro.Professional.Constants;
using MiviTro.Geometry;
using VDrawI5;

namespace IxreNia
{

	[Guid("9A533B91-88AD-4002-95A6-EFC8E5B3B3F5")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdLayer))]
	[ComVisible(true)]
	public class cvdLayer : cvdPrimary, VDrawI5.vdLayer
	{
		#region VDrawI.vdLayer Members
		internal MiviTro.Professional.vdPrimaries.vdLayer Wrapper
		{
			get
			{
				return (MiviTro.Professional.vdPrimaries.vdLayer)mObj;
			}
		}
		internal cvdLayer(MiviTro.Professional.vdPrimaries.vdLayer wrapObj)
		{
			mObj = wrapObj;
		}
		public string LayerName
		{
			get
			{
				return Wrapper.Name;
			}
			set
			{
				// A new name equal to the current one ignoring case returns with no change, so
				// renaming only by case, such as "Walls" to "WALLS", leaves the stored name as it
				// was.
				if (string.Compare(value, this.Wrapper.Name, true) == 0)
					return;
				// Any layer already found under the new name rejects the rename with an exception
				// before anything is changed.
				if (Wrapper.Document.Layers.FindName(value) != null)
					throw new System.Exception("Name already exists.");
				Wrapper.Name = value;
			}
		}

		public VDrawI5.vdColor PenColor
		{
			get
			{
				return new cvdColor(Wrapper.PenColor);
			}
		}

		public VDrawI5.VdConstPen PenStyle
		{
			get
			{
				int pregVal = 0;
				pregVal = StreamReader.ConvertToVDF(Wrapper.LineType, Wrapper.Document.LineTypes);
				// Negative VDF codes are shifted into the enumeration's range, so -1 becomes 999
				// and -2 becomes 998. The setter maps 999 and 998 back to -1 and -2 before
				// converting to a line type.
				if (pregVal < 0)
					pregVal = 1000 + pregVal;
				return (VDrawI5.VdConstPen)pregVal;
			}
			set
			{
				int pregVal = 0;
				if ((int)value == 999)
					pregVal = -1;
				else if ((int)value == 998)
					pregVal = -2;
				else
					pregVal = (int)value;
				Wrapper.LineType = StreamReader.ConvertFromVDF(pregVal, Wrapper.Document.LineTypes);
			}
		}


		public bool Frozen
		{
			get
			{
				return Wrapper.Frozen;
			}
			set
			{
				Wrapper.Frozen = value;
			}
		}

		public bool Lock
		{
			get
			{
				return Wrapper.Lock;
			}
			set
			{
				Wrapper.Lock = value;
			}
		}

		public VDrawI5.VdConstLineWeight LineWeight
		{
			get
			{
				return (VDrawI5.VdConstLineWeight)Wrapper.LineWeight;
			}
			set
			{
				// The two line weight enumerations are converted by their underlying integer
				// value.
				Wrapper.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)value;
			}
		}
		#endregion
	}
}
