/*
 * Collects pipe-support reactions for racks. Plain reactions come from every support of a model.
 * Wind reactions are built for each rack story. They use the pipelines on that story's beams,
 * their average insulated diameter and their count, and the first support of the widest pipeline.
 * Results are materialized with ToArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonT;
using GBLoadCBS;
using GBModelLoad;
using ModelData;
using Bar = FEMModelUI.Bar;

namespace Analysis.PipeLoad {
	internal static class ModelExtensions {
		/// <summary>
		/// 得到模型反力
		/// </summary>
		/// <param name="model"></param>
		/// <param name="loadCases">组合以获取反力</param>
		/// <returns></returns>
		public static IEnumerable<Tuple<BarLoad, LoadItem<Bar, BarLoad>>> GetReactions(this Model model, IList<GBModelLoad.LoadCase> loadCases) {
			var pipe = model.Pipeline.Pipe;
			// Flattens each support's reactions, computed with the model's pipe, into one array.
			return model.Supports.SelectMany(support => support.GetReactions(loadCases, pipe), (support,item) => item).ToArray();
		}

		public static IEnumerable<Pipeline> GetPipeLinesOn(this IEnumerable<Model> models, Rack rack) {
			// A model is yielded once per matching support, so a pipeline with two supports on the
			// rack appears twice.
			return (from support in models.SelectMany(model => model.Supports, (model, support) => new { model, support })
					where support.support.Rack == rack select support.model.Pipeline).ToArray();
		}

		public static IEnumerable<Pipeline> GetPipeLinesOn(this IEnumerable<Model> models, Rack rack, Story story) {
			var beams = story.Beams;
			return (from support in models.SelectMany(model => model.Supports, (model, support) => new { model, support })
					where support.support.Rack == rack && beams.Contains(support.support.Beam) select support.model.Pipeline).ToArray();
		}

		public static IEnumerable<Support> GetSupports(this IEnumerable<Model> models, Pipeline pipeline, Rack rack, Story story) {
			var beams = story.Beams;
			return (from support in models.Where(model => model.Pipeline == pipeline).SelectMany(model => model.Supports, (model, support) => new { model, support })
					where support.support.Rack == rack && beams.Contains(support.support.Beam) select support.support).ToArray();
		}

		/// <summary>
		/// Returns null when no support on this story's beams carries a pipeline; GetReactionsWind
		/// drops those nulls. Example: pipes of 0.2 m and 0.4 m give d=0.3 and count=2, and the 0.4
		/// m pipeline's first support on the story supplies the reaction.
		/// </summary>
		private static Tuple<BarLoad, LoadItem<Bar, BarLoad>> GetReactionWind(this IEnumerable<Model> models, Rack rack, Story story, IList<GBModelLoad.LoadCase> loadCases, Wind wind) {
			var pipelineProper = models.GetPipeLinesOn(rack, story);
			int count = pipelineProper.Count();
			if(count == 0) {
				return null;
			}

			double d = pipelineProper.Average(pipeline => pipeline.Pipe.DiamWithInsulating());
			// Item1 of the MaxItem result is the pipeline with the largest insulated diameter.
			var specifyPipeline = pipelineProper.MaxItem(pipeline => pipeline.Pipe.DiamWithInsulating());
			var specifyPipe = specifyPipeline.Item1;
			// First() finds a support because that pipeline was selected through a support on this
			// rack and story.
			var specifySupport = models.GetSupports(specifyPipe, rack, story).First();

			return specifySupport.GetReactionWind(loadCases, specifyPipe.Pipe, d, count, wind);
		}

		public static IEnumerable<Tuple<BarLoad, LoadItem<Bar, BarLoad>>> GetReactionsWind(this IEnumerable<Model> models, IEnumerable<Rack> racks, IList<GBModelLoad.LoadCase> loadCases, Wind wind) {
			// Pairs every rack with every story of its frame and yields one wind reaction for each
			// pair that has pipelines.
			return (from a in racks.SelectMany(rack => rack.Frame.Stories, (rack, story) => new { rack, story })
					let load = models.GetReactionWind(a.rack, a.story, loadCases, wind)
					where load != null
					select load).ToArray();
		}
	}
}
