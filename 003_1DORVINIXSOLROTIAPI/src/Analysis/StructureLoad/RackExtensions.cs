/*
 * Builds a rack's horizontal seismic load. GE is gathered story by story, including pipe loads. It
 * is combined with a frame stiffness from Modeller.SolveK into a period, and with the earthquake
 * data into a coefficient. The resulting force is placed as a joint load on the top joint story. A
 * vertical force from the same GE is also available through GetFEvk.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using GBLoadCBS;
using GUIT;
using MatrixT;
using ModelData;
using Bar = FEMModelUI.Bar;
using Joint = FEMModelUI.Joint;

namespace Analysis.StructureLoad {
	internal static class RackExtensions {
		private static double GetGE(this Rack rack, Model data, IEnumerable<LoadItem<Bar, BarLoad>> itemsPipe) {
			// Frame.GE is given a per-story delegate, so each story adds its own structural and
			// pipe gravity.
			return rack.Frame.GE(story => story.GetGE(rack, data, itemsPipe));
		}

		private static EquivalentCoefficient GetT(this Rack rack, Model data, double GE) {
			return new EquivalentCoefficient(GE, 1000 * Modeller.Modeller.SolveK(data, rack.Frame)); // kN/m → N/m(GE 以 N 计)
		}

		private static alpha1 GetAlpha(this Rack rack, Model data, double GE) {
			return new alpha1(GetT(rack, data, GE), data.Earthquake);
		}

		private static SeismicForce GetFEK(this Rack rack, Model data, IEnumerable<LoadItem<Bar, BarLoad>> itemsPipe) {
			double GE = GetGE(rack, data, itemsPipe);
			return new SeismicForce(GetAlpha(rack, data, GE), GE);
		}

		private static double GetFEvk(this Rack rack, Model data, IEnumerable<LoadItem<Bar, BarLoad>> itemsPipe) {
			// Vertical force is the intensity-based coefficient times GE; GetLoadFEK does not use
			// it.
			return alphaVert.GetAlphaVert(data.Earthquake.Intensity) * GetGE(rack, data, itemsPipe);
		}

		public static Tuple<JointLoad, LoadItem<Joint, JointLoad>> GetLoadFEK(this Rack rack, Model data, IEnumerable<LoadItem<Bar, BarLoad>> itemsPipe) {
			var force = new GUIT.SixTuple<double>();
			// Scales the force by 0.001 and applies it along X only, e.g. 12000 becomes 12.
			force.Axial.X = 0.001 * rack.GetFEK(data, itemsPipe).Value;
			var jLoad = new JointLoad(string.Format("{0}地震荷载", rack.Name)) {
				Forces = { force },
				Direction = JointLoadDirection.All
			};
			var jItem = new LoadItem<Joint, JointLoad> {
				Rack = rack,
				Member = rack.Frame.JointStories.Last().First(), 
				LoadCase = data.LoadCases[7], 
				Load = jLoad 
			};
			return Tuple.Create<JointLoad, LoadItem<Joint, JointLoad>>(jLoad, jItem);
		}
	}
}
