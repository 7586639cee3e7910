/*
 * Computes one story's GE. Beam weight is added to half of this story's columns and half of the
 * next story's columns, and that sum is scaled by 0.25. Pipe loads on this story's beams from the
 * first two load cases are then added. RackExtensions sums this over the frame.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GBLoadCBS;
using GBModelLoad;
using ModelData;
using Bar = FEMModelUI.Bar;

namespace Analysis.StructureLoad {
	internal static class StoryExtensions {
		private static double GetGE(this LoadItem<Bar, BarLoad> item) {
			// Pipe forces are stored as negative Z; -1000 turns -2.5 into 2500.
			return item.Load.Forces.Sum(force => -1000 * force.Force.Axial.Z);
		}

		private static double GetGEPipe(this Story story, Rack rack, IEnumerable<LoadItem<Bar, BarLoad>> itemsPipe, IEnumerable<GBModelLoad.LoadCase> loadCases) {
			var beams = story.Beams;
			// Keeps only items on this rack, in the given load cases, whose member is one of this
			// story's beams.
			var items = itemsPipe.Where(item => item.Rack == rack && loadCases.Contains(item.LoadCase) && beams.Contains(item.Member));
			return items.Sum(item => item.GetGE());
		}

		private static double GetGEPipe(this Story story, Rack rack, Model data, IEnumerable<LoadItem<Bar, BarLoad>> itemsPipe) {
			var loadCases = data.LoadCases;
			return story.GetGEPipe(rack, itemsPipe, new[] { loadCases[0], loadCases[1] });
		}

		private static double GEStructural(this Story story, Frame frame) {
			const double s = 0.5;
			// Example: beams 10, own columns 8, next story's columns 6 give (10+4+3)*0.25 = 4.25;
			// the top story has no next story and adds only its own half.
			double ge = story.Beams.Sum(bar => bar.GetGr());
			ge += s * story.Columns.Sum(bar => bar.GetGr());
			var stories = frame.Stories;
			int i = stories.IndexOf(story) + 1;
			if(i < stories.Count()) {
				ge += s * stories[i].Columns.Sum(bar => bar.GetGr());
			}

			return ge * 0.25;
		}

		public static double GetGE(this Story story, Rack rack, Model data, IEnumerable<LoadItem<Bar, BarLoad>> itemsPipe) {
			double ge = story.GEStructural(rack.Frame);
			// A null itemsPipe gives the structural part only.
			if(itemsPipe != null) {
				ge += story.GetGEPipe(rack, data, itemsPipe);
			}

			return ge;
		}
	}
}
