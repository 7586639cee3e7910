/*
 * Computes pipe support factors and equivalent gravity loads per layer for racks, using the
 * project data. The whole-data constructors repeat the per-layer calculation or sum the per-rack
 * results.
 */
using System;
using System.Linq;
using UIData;
using GUIT;
using FEMModel;
using CommonT;
namespace Analysis
{
    public class PipeFactor
    {
        public double LengthRatio;
        public int PipeCount;
        public double Value;
        public PipeFactor(LayerInfo layer, Data data)
        {
            var pipes = Tool.GetPipesOn(layer, data.PipeList);
            var la = Tool.GetGkUnitLength(layer.PipeMain);
            var ln = Tool.GetGkUnitLength(pipes);
            // The ratio of the main pipe's unit length to that of all pipes on the layer; together
            // with the pipe count it feeds SupportFactor.Solve.
            LengthRatio = la / ln;
            PipeCount = pipes.Count();

            Solve();
        }
        public PipeFactor(Data data)
        {
            var pipes = data.PipeList;
            var ln = Tool.GetGkUnitLength(pipes);
            var ln1 = Tool.GetGkUnitLength(data.PipeActive);
            // In the whole-data form the ratio is the active pipe length over the length of all
            // pipes.
            LengthRatio = ln1 / ln;
            PipeCount = pipes.Count();
            Solve();
        }
        private void Solve()
        {
            Value = FENVORIX.SupportFactor.Solve(LengthRatio, PipeCount);
        }
    }
    public class EquivalentLoad
    {
        public double Layer1Load;
        public double Layer2Load;
        public double Value;
        public EquivalentLoad(Rack rack, Data data)
        {
            Layer1Load = 0;
            Layer2Load = 0;
            Value = 0.0;
            {
                var gr = new LayerGravity(rack, data);
                // Each layer starts with a quarter of that layer's gravity from LayerGravity.
                Layer1Load += 0.25 * gr.GrLayer1;
                Layer2Load += 0.25 * gr.GrLayer2;
            }
            var ld = Tool.Getld(rack);
            {
                var layers = data.LayerInfoList;
                var l = Tool.GetGkUnitLength(from pipe in data.PipeList
                                             where pipe.Layer == layers[0]
                                             select pipe);
                // Then adds the unit length of the pipes on that layer times the rack's Getld
                // value.
                Layer1Load += l * ld;

                // With two layers the second layer gets its own pipe length; otherwise its total
                // is reset to zero, dropping the gravity quarter added above.
                if (data.Is2Layers)
                {
                    var m = Tool.GetGkUnitLength(from pipe in data.PipeList
                                                 where pipe.Layer == layers[1]
                                                 select pipe);
                    Layer2Load += m * ld;
                }
                else Layer2Load = 0;
            }
            Value = Layer1Load + Layer2Load;
        }
        /// <summary>
        /// Sums the layer loads and totals of every rack; with no racks, all stay zero.
        /// </summary>
        public EquivalentLoad(Data data)
        {
            Value = 0;
            Layer1Load = 0.0;
            Layer2Load = 0.0;
            EquivalentLoad geq;
            foreach (var r in data.RackList)
            {
                geq = new EquivalentLoad(r, data);
                Layer1Load += geq.Layer1Load;
                Layer2Load += geq.Layer2Load;
                Value += geq.Value;
            }
        }
    }
}
