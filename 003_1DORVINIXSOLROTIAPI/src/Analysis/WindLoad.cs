/*
 * Computes the wind load on the pipes of one rack layer. It collects the layer's pipes, takes the
 * height factor at the layer's pipe elevation, the reference pressure times 1000 and the length
 * from Tool.Getld, then chooses a diameter and pipe count by mode and passes them to
 * FENVORIX.DynamicLoad for the shape factor and value. Max mode builds one instance for each of
 * the other two modes and copies the result of the larger.
 */
using FENVORIX;
using System.Linq;
using GBLoadCBS;
using System;
using UIData;
using Wind = GBLoadCBS.Wind;

namespace Analysis
{
    public class WindLoad
    {
        public enum SolveMode
        {
            /// <summary>
            /// 最大管径
            /// </summary>
            dMax,
            /// <summary>
            /// 平均管径
            /// </summary>
            AvgDiameter,
            /// <summary>
            /// 取两种方式中的较大值
            /// </summary>
            Max,
        }

        public double SpanFactor;
        public double HeightFactor;
        public double BasePressure;
        public double Diameter;
        public double Length;
        public int PipeCount;

        public double Value;

        public WindLoad(Rack rack, LayerInfo layer, SolveMode mode,Data data)
        {
            var pipes = Tool.GetPipesOn(layer, data.PipeList);
            // With no pipes Value is 0 and every other field keeps its default, because the method
            // returns before any wind data is read.
            if (pipes.Count() == 0)
            {
                this.Value = 0.0;
                return;
            }
            var wind = data.Wind;
            HeightFactor = GBLoadCBS.WindHeightFactors.Solve(layer.ELPipe, wind.TerrainRoughness);
            // For example a reference pressure of 0.45 becomes 450.
            BasePressure = wind.PressureReference * 1000.0;
            Length = Tool.Getld(rack);
            // Diameters are converted from millimetres to metres, e.g. 300 becomes 0.3.
            double mm2m = 0.001;
            switch (mode)
            {
                case SolveMode.dMax:
                    // With pipes of 200 and 400, dMax gives 0.4 with one pipe and AvgDiameter
                    // gives 0.3 with two.
                    Diameter = mm2m * pipes.Max(pipe => pipe.GetDiamWithInsulating());
                    PipeCount = 1;
                    break;
                case SolveMode.AvgDiameter:
                    Diameter = mm2m * pipes.Average(pipe => pipe.GetDiamWithInsulating());
                    PipeCount = pipes.Count();
                    break;
                case SolveMode.Max:
                    var wn1 = new WindLoad(rack, layer, SolveMode.dMax, data);
                    var wn2 = new WindLoad(rack, layer, SolveMode.AvgDiameter, data);
                    // On a tie the AvgDiameter result is taken; height factor, pressure and length
                    // were already set on this instance, so only the remaining fields are copied.
                    var wn = wn1.Value > wn2.Value ? wn1 : wn2;
                    SpanFactor = wn.SpanFactor;
                    Diameter = wn.Diameter;
                    PipeCount = wn.PipeCount;
                    Value = wn.Value;
                    break;
                default:
                    break;
            }
            // Max mode already has its Value from the two inner results, so only the other modes
            // call DynamicLoad.
            if (mode != SolveMode.Max)
            {
                var wnx = new FENVORIX.DynamicLoad(HeightFactor, BasePressure, Diameter, Length, PipeCount);
                SpanFactor = wnx.ShapeFactor;
                Value = wnx.Value;
            }
        }
    }
}
