/*
 * Extension methods on Bar that place a bar in world coordinates, give its self weight and build a
 * wind load on it as a bar load with its load item. The public GetWindLoad turns the bar into a
 * world ray with the rack's coordinate matrix, evaluates wind pressure at the heights of its two
 * ends, and packs the two values as line forces at relative positions 0 and 1 along the rack's
 * local X direction. The load item ties that load to the rack, the bar and the sixth load case.
 */
using CommonT;
using FEMModelUI;
using GBLoadCBS;
using GBModelLoad;
using GUIT;
using GUITAdapter;
using MatrixT.Graphics;
using ModelData;
using FENVORIX;
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using Wind = GBLoadCBS.Wind;
using LoadCase = GBModelLoad.LoadCase;
using BarLoad = ModelData.BarLoad;

namespace Analysis.StructureLoad
{
    /// <summary>
    /// Bar 类型的扩展。
    /// </summary>
    static class BarExtensions
    {
        /// <summary>
        /// 获取在世界坐标系的 <see cref="Ray"/>。
        /// </summary>
        /// <param name="bar"></param>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public static Ray GetRay(this Bar bar, Matrix3D matrix)
        {
            // The ray runs from the start to the end position and is then transformed by the
            // matrix, so its Z values are world heights.
            var ray = Ray.CraeteRay(bar.Start.Position.ToPoint3D(), bar.End.Position.ToPoint3D());
            matrix.Transform(ray);
            return ray;
        }

        /// <summary>
        /// 构件重量。
        /// </summary>
        /// <param name="bar"></param>
        /// <returns></returns>
        public static double GetGr(this Bar bar)
        {
            // Weight per unit length of the section times the bar length; for example 0.5 over 4.0
            // gives 2.0.
            var gr = bar.Section.WeightUnitLength() * bar.Length();
            return gr;
        }

        /// <summary>
        /// Gets the height factor from height h and terrain roughness, then the pressure from it,
        /// the reference pressure and the section width; only Axial.X is set, so the other five
        /// components keep their defaults.
        /// </summary>
        static SixTuple<double> GetWindLoad(this Bar bar, double h, Wind wind)
        {
            var muz = GBLoadCBS.WindHeightFactors.Solve(h, wind.TerrainRoughness);
            var wk = FENVORIX.WindLoad.Solve(muz, wind.PressureReference, bar.Section.Width());
            var windX = new SixTuple<double>();
            windX.Axial.X = wk;
            return windX;
        }

        static BusinessCollection<ForceConcLine> GetWindLoad(this Bar bar,
            Matrix3D matrix, Wind wind)
        {
            var ray = bar.GetRay(matrix);
            var items = new BusinessCollection<ForceConcLine>();
            // Position 0 uses the height of the ray's origin and position 1 that of origin plus
            // delta, so the force can vary from one end to the other.
            items.Add(new ForceConcLine(0, GetWindLoad(bar, ray.Origin.Z, wind)));
            items.Add(new ForceConcLine(1, GetWindLoad(bar, (ray.Origin + ray.Delta).Z, wind)));
            return items;

        }

        public static Tuple<BarLoad, ModelData.LoadItem<Bar, BarLoad>> GetWindLoad(this Bar bar, Rack rack, IList<GBModelLoad.LoadCase> loadCases, Wind wind)
        {
            var loadBar = new BarLoad(string.Format("{0}-{1}风荷载",
                rack.Name, bar.Number))
            {
                Direction = BarLoadDirection.CSX,
                CS = rack.CS,
                DistrMode = LoadDistrMode.Poly, //风荷载,局部坐标分布
                PositionType = LoadPositionType.None,
                Forces = bar.GetWindLoad(rack.CS.Matrix.ToMatrix(), wind),
            };
            // Indexing loadCases[5] needs at least six load cases in the list.
            var item = new ModelData.LoadItem<Bar, BarLoad>
            {
                Rack = rack,
                Member = bar,
                LoadCase = loadCases[5],
                Load = loadBar,
            };
            return Tuple.Create(loadBar, item);
        }
    }
}
