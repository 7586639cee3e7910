using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using FEMModel;
using GUIT;
using GUITAdapter;
using MatrixT;
using ModelData;
using StructureGeomModel;
using FEMModelUI;
using Bar = FEMModelUI.Bar;
using BarLoad = ModelData.BarLoad;
using Joint = FEMModelUI.Joint;

namespace GeomModelAdapter
{
	public static class Tool
	{
		/// <summary>
		/// Axis mark placed at the rack's coordinate system, with the axes reordered by XYZToXnZY.
		/// </summary>
		public static AxisMark GetAxisMark(this Rack rackUI)
		{
			var matrixRackWCSUI = rackUI.CS.Matrix.ToMatrix();
			var offsetWCSUI = matrixRackWCSUI.GetOffset();
			//XYZ_To_Xn_Z_Y!!!
			matrixRackWCSUI.Prepend(MatrixT.UnitMatrix.XYZToXnZY);
			//这是放置坐标系的原点，图名标志必须使用变换后的方向.
			MatrixT.MatrixExtensions.SetOffset(ref matrixRackWCSUI, offsetWCSUI);
			return new AxisMark { OToWCS = matrixRackWCSUI, Length = 2, Radius = 0.4, Name = rackUI.Name};
		}

		/// <summary>
		/// Joint loads contribute their Forces directly, and bar loads contribute the Force of each
		/// entry. Items whose Load is null are skipped. Null is returned only when both lists are
		/// empty.
		/// </summary>
		private static Tuple<double, double> GetMaxAbsComponent(this IEnumerable<ModelData.LoadItem<Joint, JointLoad>> jointLoadItemsUI, IEnumerable<ModelData.LoadItem<Bar, BarLoad>> barLoadItemsUI)
		{
			IEnumerable<GUIT.SixTuple<double>> forces = null;
			if (jointLoadItemsUI.Count() != 0)
			{
				forces =
					jointLoadItemsUI
						.Select(loadItemUI => new { loadItemUI = loadItemUI, load = loadItemUI.Load })
						.Where(f => f.load != null)
						.SelectMany(f => f.load.Forces, (f, forceUI) => forceUI);
			}
			IEnumerable<GUIT.SixTuple<double>> momentsOrConcentration = null;
			if (barLoadItemsUI.Count() != 0)
			{
				momentsOrConcentration = 
					barLoadItemsUI
						.Select(loadItemUI => new { loadItemUI = loadItemUI, load = loadItemUI.Load })
						.Where(f => f.load != null)
						.SelectMany(f => f.load.Forces, (f, forceUI) => forceUI.Force);
			}
			if (forces == null && momentsOrConcentration == null)
			{
				return null;// no load, independ whether have load case.
			}
			IEnumerable<GUIT.SixTuple<double>> all;
			if (forces != null && momentsOrConcentration != null)
			{
				// Both sources are combined, so one maximum covers joint and bar loads together.
				all = forces.Concat(momentsOrConcentration);
			}
			else
			{
				all = forces ?? momentsOrConcentration;
			}
			return all.MaxAbsComponent2Tuple();
		}

		/// <summary>
		/// A zero maximum gives scale 0 rather than a division by zero. Example: a maximum of 8
		/// with base 1.6 gives 0.2, so the largest arrow is drawn 1.6 long.
		/// </summary>
		private static double GetScale(this double maxComponent, double lengthBase)
		{
			return maxComponent == 0 ? 0 : lengthBase / maxComponent;
		}

		/// <summary>
		/// When group graph primitive to design load, the ideal situation is different provider have different proper scaleLoad but in fact it have only one scaleLoad to convert, then all of them should have proper value to avoid too big or too small to see. another better sulution is, in combination, use the minimum length of different providers as scaleLoad.
		/// </summary>
		/// <returns>axial force, etc</returns>
		public static Tuple<double, double> GetScaleLoad(this IEnumerable<ModelData.LoadItem<Joint, JointLoad>> jointLoadItemsUI, IEnumerable<ModelData.LoadItem<Bar, BarLoad>> barLoadItemsUI)
		{
			var maxComponent = GetMaxAbsComponent(jointLoadItemsUI, barLoadItemsUI);
			if (maxComponent == null)
			{
				return Tuple.Create(0.0, 0.0);
			}
			// Axial loads scale to a length of 1.6, rotary loads to 0.5. With no loads at all,
			// both scales are 0.
			return Tuple.Create(GetScale(maxComponent.Item1, 1.6), GetScale(maxComponent.Item2, 0.5));
		}

		public static double GetScaleIntForce(this IEnumerable<ElementLine> elements, ICase loadCase, SixTupleComponent component)
		{
			// Extremes at both bar ends are merged first. The chosen component is then scaled to a
			// length of 1.2.
			var maxAbsForceAndMomentAtTwoEnds = elements.IntForceExtremeComponent(loadCase);
			var maxAbs = MatrixT.SixDouble.MixMaxAbsComponent(maxAbsForceAndMomentAtTwoEnds.Item1, maxAbsForceAndMomentAtTwoEnds.Item2);
			return maxAbs.GetComponent(component).GetScale(1.2);
		}
    }
}
