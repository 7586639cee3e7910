/*
 * Extension methods on Model that add automatic loads: section self weights, wind loads on columns
 * and seismic joint loads per rack, each appended to the model's load and load item collections.
 * The seismic step takes the pipe load items made earlier, so the pipe loads on members must exist
 * before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Analysis.PipeLoad;
using CommonT;
using FEMModelUI;
using GBLoadCBS;
using GBModelLoad;
using GUIT;
using ModelData;
using Model = ModelData.Model;
using BarLoad = ModelData.BarLoad;

namespace Analysis.StructureLoad
{

    /// <summary>
    /// ModelData 类型的扩展。
    /// </summary>
    static class ModelDataExtensions
    {
        #region 荷载组合
        /// <summary>
        /// 统一设置构件自重
        /// </summary>
        public static void AppendAutoLoadsSelf(this Model data)
        {
            //梁的自重
            var sectDict = data.Sections.ToDictionary(section => section, section => section.SelfWeightLoad());
            // One self weight load is made per section and all of them are added, even for
            // sections no bar uses; ToDictionary throws if data.Sections holds the same section
            // twice.
            var loads = data.BarLoads;
            sectDict.ForAll(pair => loads.Add(pair.Value));//构件荷载
            //梁的自重组合到DL
            var loadCase = data.LoadCases.First();
            //梁截面自重，应用到钢结构模型。
            var loadItems = data.BarLoadItems;            
            // Bars without a section are skipped, bars that share a section share the same load
            // object, and a bar whose section is not in data.Sections makes the dictionary lookup
            // throw.
            data.Racks.SelectMany(rack => rack.Frame.Bars, (rack, bar) => new { rack, bar })
                      .Select(a => new { a.rack, a.bar, sect = a.bar.Section })
                      .Where(a => a.sect != null)
                      .Select(a =>
                          new ModelData.LoadItem<Bar, BarLoad>
                          {
                              Rack = a.rack,
                              Member = a.bar,
                              LoadCase = loadCase,
                              Load = sectDict[a.sect],
                          }).ForAll(loadItem => loadItems.Add(loadItem));
        }

        /// <summary>
        /// 统一设置风荷载。
        /// </summary>
        /// <param name="data"></param>
        public static void AppendAutoLoadsWind(this Model data)
        {
            var loadCases = data.LoadCases;
            var wind = data.Wind;
            // Only the columns of each story get wind; each column yields one load and item pair.
            var items = data.Racks.SelectMany(rack => rack.Frame.Stories, (rack, story) => new { rack, story })
                .SelectMany(a => a.story.Columns, (a, column) => BarExtensions.GetWindLoad(column, a.rack, loadCases, wind))
                .ToArray();
            data.Append(items);
        }

        /// <summary>
        /// 统一设置地震作用。需要先设置起集中力/管架自重
        /// </summary>
        /// <param name="data"></param>
        /// <param name="itemsPipe">计算管系统等效集中荷载后，用管荷载加载到构件后的物体。</param>
        public static void AppendAutoLoadsSeismic(this Model data, IEnumerable<ModelData.LoadItem<Bar, BarLoad>> itemsPipe)
        {
            var loadCases = data.LoadCases;
            var wind = data.Wind;
            //计算管系统等效集中荷载后，用管荷载加载到构件后
            var items = data.Racks.Select(rack => rack.GetLoadFEK(data, itemsPipe)).ToArray();
            //载入数据到 ModelData 对象。
            data.Append(items);
        }

        /// <summary>
        /// 载入荷载。
        /// </summary>
        /// <param name="data"></param>
        public static void Append(this Model data, IEnumerable<Tuple<JointLoad, ModelData.LoadItem<Joint, JointLoad>>> items)
        {
            var loads = data.JointLoads;
            var loadItems = data.JointLoadItems;
            // The load and its item are added together, so every item added here has its load in
            // JointLoads as well.
            items.ForAll(item =>
                 {
                     loads.Add(item.Item1);
                     loadItems.Add(item.Item2);
                 });
        }


        #endregion




    }
}
