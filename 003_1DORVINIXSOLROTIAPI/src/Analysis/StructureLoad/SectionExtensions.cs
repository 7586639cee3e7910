/*
 * Section helpers: weight per unit length from a density of 7850 times g times area, a uniform
 * self-weight bar load, and the section width.
 */
using FEMModelUI;
using GUIT;
using GUITAdapter;
using MatrixT;
using ModelData;
using BarLoad = ModelData.BarLoad;

namespace Analysis.StructureLoad {
	internal static class SectionExtensions {
		public const double Gravity = 9.81;
		public static double WeightUnitLength(this Section section) {
			return 7850 * Gravity * section.Area;
		}

		public static BarLoad SelfWeightLoad(this Section section) {
			var f1 = new ForceConcLine(0);
			// Negative Z points down, and 0.001 scales it; area 0.01 gives 7850*9.81*0.01 =
			// 770.085, so the value becomes about -0.770.
			f1.Force.Axial.Z = -0.001 * section.WeightUnitLength();
			// The second point at 1 reuses f1's force, so the trapezium has equal ends and acts as
			// a uniform load.
			var f2 = new ForceConcLine(1, f1.Force);
			return new BarLoad(string.Format("{0}截面自重", section.Name)) {
				Forces = new BusinessCollection<ForceConcLine>() { f1, f2 },
				Direction = BarLoadDirection.Axial,
				DistrMode = LoadDistrMode.Trapezium,
				PositionType = LoadPositionType.Both
			};
		}

		public static double Width(this Section section) {
			// Width of the bounding box around the section's vertices.
			return section.VertexList.ToPointArray().GetAABB().Width;
		}
	}
}
