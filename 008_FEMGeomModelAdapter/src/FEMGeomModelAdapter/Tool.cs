/*
 * Builds internal-force diagrams for every beam element of a model under one load case. The public
 * method goes through each beam, picks a display direction for the chosen component, scales it by
 * scaleLoad, and reads each element's force effect; only its first and last entries become the
 * diagram's end values.
 */
using FEMModel;
using MatrixT;
using StructureGeomModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace FEMGeomModelAdapter
{
	public static class Tool
	{
		static Vector3D GetOrientation(this Beam beam, SixTupleComponent component)
		{
			switch (component)
			{
				// Nx and Mzy share the normalized bisector of the beam's Y and Z axes.
				case SixTupleComponent.Nx:
				case SixTupleComponent.Mzy:
					var mzy = beam.YAxis + beam.ZAxis;
					mzy.Normalize();
					return mzy;
				case SixTupleComponent.Qy:
					return beam.YAxis;
				case SixTupleComponent.Qz:
					return beam.ZAxis;
				case SixTupleComponent.Msx:
					return beam.ZAxis;
				case SixTupleComponent.Mty:
					return -beam.YAxis;
				// Any other component throws ArgumentException.
				default:
					throw new ArgumentException();
			}
		}
		static BarIntForceDiagram GetIntForceDiagram(this ElementLine element, ICase loadCase, SixTupleComponent component, Vector3D orientation)
		{
			var diagram = element.ForceInt.GetEffect(loadCase);
			return new BarIntForceDiagram()
			{
				Start = element.Start.Position,
				End = element.End.Position,
				Orientation = orientation,
				StartValue = diagram.First().GetComponent(component),
				EndValue = diagram.Last().GetComponent(component)
			};
		}
		static IEnumerable<BarIntForceDiagram> GetIntForceDiagrams(this Beam beam, ICase loadCase, SixTupleComponent component, double scaleLoad)
		{
			// The orientation is recomputed for each element, and ToArray runs the Select at once.
			return beam.Elements.Select(element => element.GetIntForceDiagram(loadCase, component, scaleLoad * beam.GetOrientation(component))).ToArray();
		}
		public static IEnumerable<BarIntForceDiagram> GetIntForceDiagrams(this Model model, ICase loadCase, SixTupleComponent component, double scaleLoad)
		{
			// The result is one flat array, ordered by beam and then by element.
			return model.Beams.SelectMany(beam => beam.GetIntForceDiagrams(loadCase, component, scaleLoad), (beam, diagram) => diagram).ToArray();
		}
	}
}
