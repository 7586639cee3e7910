/*
 * Converts UI shape objects from GeometryUI.Shape into their counterparts in Geometry.Shape by
 * copying each dimension into the matching geometry constructor. Each UI type has its own
 * extension overload. The general Shape overload checks the runtime type and passes the shape on
 * to the matching overload.
 */
using System;
using G = Geometry.Shape;
using GU = GeometryUI.Shape;

namespace GeometryAdapter
{
	public static class Adapter
	{
		/// <summary>
		/// Returns a new geometry object on each call, so later changes to the UI shape do not
		/// reach it.
		/// </summary>
		public static G.HShape Convert(this GU.HShape shapeUI)
		{
			return new G.HShape(shapeUI.B, shapeUI.H, shapeUI.Tw, shapeUI.Tf);
		}
		public static G.CShape Convert(this GU.CShape shapeUI)
		{
			return new G.CShape(shapeUI.B, shapeUI.H, shapeUI.Tw, shapeUI.Tf, shapeUI.X0);
		}
		public static G.TShape Convert(this GU.TShape shapeUI)
		{
			return new G.TShape(shapeUI.B, shapeUI.H, shapeUI.Tw, shapeUI.Tf, shapeUI.Cx);
		}
		public static G.Circle Convert(this GU.Circle shapeUI)
		{
			return new G.Circle(shapeUI.R);
		}
		public static G.Ring Convert(this GU.Ring shapeUI)
		{
			return new G.Ring(shapeUI.R, shapeUI.T);
		}
		public static G.Quad Convert(this GU.Rect shapeUI)
		{
			return new G.Quad(shapeUI.B, shapeUI.B);
		}
		public static G.SquareLoop Convert(this GU.SquareLoop shapeUI)
		{
			return new G.SquareLoop(shapeUI.B, shapeUI.T);
		}
		public static G.LShape Convert(this GU.LShape shapeUI)
		{
			return new G.LShape(shapeUI.B, shapeUI.b, shapeUI.T, shapeUI.X0, shapeUI.Y0);
		}
		public static G.LEqShape Convert(this GU.LEqShape shapeUI)
		{
			return new G.LEqShape(shapeUI.B, shapeUI.T, shapeUI.Y0);
		}
		public static G.Box Convert(this GU.Box shapeUI)
		{
			// Unlike the other converters, this one passes H ahead of B, so the argument order
			// must follow G.Box's constructor.
			return new G.Box(shapeUI.H, shapeUI.B, shapeUI.T1, shapeUI.T2, shapeUI.Tw);
		}

		public static G.Shape Convert(this GU.Shape shapeUI)
		{
			// Each cast is passed to a specific overload chosen at compile time, so this does not
			// recurse. The first matching test wins. A null input or an unlisted UI type falls
			// through and yields null.
			if (shapeUI is GU.HShape)
				return Convert(shapeUI as GU.HShape);
			else if (shapeUI is GU.CShape)
				return Convert(shapeUI as GU.CShape);
			else if (shapeUI is GU.TShape)
				return Convert(shapeUI as GU.TShape);
			else if (shapeUI is GU.Circle)
				return Convert(shapeUI as GU.Circle);
			else if (shapeUI is GU.Ring)
				return Convert(shapeUI as GU.Ring);
			else if (shapeUI is GU.Rect)
				return Convert(shapeUI as GU.Rect);
			else if (shapeUI is GU.SquareLoop)
				return Convert(shapeUI as GU.SquareLoop);
			else if (shapeUI is GU.LShape)
				return Convert(shapeUI as GU.LShape);
			else if (shapeUI is GU.LEqShape)
				return Convert(shapeUI as GU.LEqShape);
			else if (shapeUI is GU.Box)
				return Convert(shapeUI as GU.Box);
			else
				return null;
		}
	}
}
