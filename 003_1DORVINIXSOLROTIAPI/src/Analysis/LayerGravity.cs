/*
 * Splits the rack's bar self-weight into base, first-layer and second-layer totals. Each bar's
 * weight is halved onto its two end joints. Each joint's total then goes to a bin according to its
 * Z against midpoint elevations.
 */
using System;
using System.Collections.Generic;
using FEMModelUI;
using UIData;

namespace Analysis {
	public class LayerGravity {
		public double GrBase;
		public double GrLayer1;
		public double GrLayer2;
		public LayerGravity(Rack rack, Data data) {
			GrBase = 0.0;
			GrLayer1 = 0.0;
			GrLayer2 = 0.0;
			var grDict = new Dictionary<Joint, double>();
			// Adds a joint on first sight, so a joint shared by several bars collects all of their
			// halves.
			Action<Joint, double> action = (joint, gr) => {
				if(!grDict.ContainsKey(joint)) {
					grDict.Add(joint, 0);
				}
				grDict[joint] += gr;
			};
			foreach(Bar bar in rack.BarList) {
				double gr = 0.5 * GetGr(bar);
				action(bar.Start, gr);
				action(bar.End, gr);
			}
			var layerList = data.LayerInfoList;
			// Index 1 is read even for a single layer, so the list needs at least two entries.
			double e1 = layerList[0].ELBeam;
			double e2 = layerList[1].ELBeam;
			bool is2Layers = data.Is2Layers;
			// Example with e1=6 and e2=4: for two layers, b1=2 and b2=5, so joints below 2 go to
			// base, those from 2 up to 5 go to layer 2, and the rest go to layer 1; for one layer,
			// b1=3 and layer 2 stays zero.
			double b1 = 0.5 * (is2Layers ? e2 : e1);
			double b2 = e2 + 0.5 * (e1 - e2);
			foreach(var pair in grDict) {
				double z = pair.Key.Position.Z;
				double gr = pair.Value;
				if(z < b1) {
					GrBase += gr;
				} else if(is2Layers && z < b2) {
					GrLayer2 += gr;
				} else {
					GrLayer1 += gr;
				}
			}
		}
		private static double GetGr(Bar bar) {
			return 76930 * bar.Section.Area * bar.Length();
		}
	}
}
