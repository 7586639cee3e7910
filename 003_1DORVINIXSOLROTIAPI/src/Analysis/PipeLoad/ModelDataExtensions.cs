/*
 * Builds an analysis model for each pipeline against the racks, then adds their support reactions,
 * plus wind reactions, to the model's bar loads and load items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FEMModelUI;
using ModelData;
using GUIT;
using CommonT;

namespace Analysis.PipeLoad
{
    static class ModelDataExtensions
    {
        public static IEnumerable<ModelData.LoadItem<Bar, ModelData.BarLoad>> AppendAutoLoadsPipe(this ModelData.Model data)
        {
            var racks = data.Racks;
            var loadCases = data.LoadCases;

            var models = data.Pipelines
                .Select(pipeline => pipeline.GetModel(racks))
                .ToArray();

            // Reactions are collected into an array once, so they are added and returned from the
            // same set.
            var reactions = models
                .SelectMany(model => model.GetReactions(loadCases),
                    (model, item) => item)
                .ToArray();

            data.Append(reactions);

            data.Append(models.GetReactionsWind(racks, loadCases, data.Wind));

            // Returns only the load items of the non-wind reactions. The caller passes these on to
            // the seismic load step.
            return reactions.Select(item => item.Item2).ToArray();
        }

        /// <summary>
        /// Adds each pair's load and item in the same step, so every item's load is in BarLoads.
        /// </summary>
        public static void Append(this ModelData.Model data, IEnumerable<Tuple<ModelData.BarLoad, ModelData.LoadItem<Bar, ModelData.BarLoad>>> items)
        {
            var loads = data.BarLoads;
            var loadItems = data.BarLoadItems;

            items.ForAll(item =>
            {
                loads.Add(item.Item1);
                loadItems.Add(item.Item2);
            });
        }
    }
}
