using System;
using System.Collections.Generic;
using System.Linq;
using FEMModel;
using FEMModelUI;
using MatrixT;
using ModelData;
using StructureGeomModel;
using Joint = FEMModelUI.Joint;

namespace GeomModelAdapter
{
    public static class Adapter
	{
		public static void Adapt(this ModelData.Model modelUI, GeomModel.Model model)
		{
			// Fills the geometric model from the UI model.
			model.Routes = modelUI.Routes.Select(routeUI => Converter.Convert(routeUI)).ToArray();
			// Pipelines without a route are skipped, so the output array can be shorter than the
			// input.
			model.Pipelines = modelUI.Pipelines.Where(pipeUI => pipeUI.Route != null).Select(pipeUI => Converter.Convert(pipeUI)).ToArray();
			model.Racks = modelUI.Racks.Select(rackUI => Converter.Convert(rackUI)).ToArray();
		}

		/// <summary>
		///  IGenericPrimitiveProvider = bar load or force arrow.
		/// </summary>
		public static IEnumerable<IGenericPrimitiveProvider> GetLoads(this ModelData.Model modelUI, object loadCase, double scaleLoad)
		{
			// Load cases are matched by reference equality, since loadCase is typed as object.
			var jointLoadItemsUI = modelUI.JointLoadItems.Where(loadUI => loadUI.LoadCase == loadCase).ToArray();
			var barLoadItemsUI = modelUI.BarLoadItems.Where(loadUI => loadUI.LoadCase == loadCase).ToArray();
			// One axial and one rotary scale cover all loads of the case, so joint and bar arrows
			// stay comparable in size.
			var scaleLoads = Tool.GetScaleLoad(jointLoadItemsUI, barLoadItemsUI);
			var scaleAxial = scaleLoad * scaleLoads.Item1;
			var scaleRotary = scaleLoad * scaleLoads.Item2;

			//the reason for 2 steps to construct loads(that mean all the converted loads for one model will be constructed before any can be added to some model): add loads to model will add helper item into model e.g. point for force in node will be added to model, this can cause error if the load on the node need other parameter in model e.g. force may load on rigid body node need rigid body to calculate application position, if this is only node in rigid body, rigid body will not be created if the point is added to model.
			return
				barLoadItemsUI
					.SelectMany(
					loadUI => Converter.Convert(loadUI, scaleAxial, scaleRotary),
					(loadUI, load) => load)
					.Concat(
				jointLoadItemsUI
					.SelectMany(
					loadUI => Converter.Convert(loadUI, scaleAxial, scaleRotary),
					(loadUI, load) => load)
					)
					.ToArray();
		}

		/// <summary>
		///  BarIntForceDiagram is transparent geometry, this allow internal force diagram can be provider.
		/// </summary>
		public static IEnumerable<BarIntForceDiagram> GetIntForceDiagrams(this IEnumerable<FEMModel.Model> modelsFEM, Guid idCase, SixTupleComponent component, double scaleLoad)
		{
			// With no models, the minimum below is never taken.
			if (modelsFEM.Count() == 0)
			{
				return new BarIntForceDiagram[0];
			}
			// The smallest per-model scale is used for every model, so the largest diagram fits.
			// If no model has the case, DefaultIfEmpty yields 0 and the scale becomes 0.
			scaleLoad *= modelsFEM
					.Select(model => new { model = model, loadCase = model.GetCase(idCase) })
					.Where(f => f.loadCase != null)
					.Select(f => Tool.GetScaleIntForce(f.model.Elements, f.loadCase, component))
					.DefaultIfEmpty()
					.Min();
			return modelsFEM
					.Select(model => new { model = model, loadCase = model.GetCase(idCase) })
					.Where(f => f.loadCase != null)
					.SelectMany(
						f => FEMGeomModelAdapter.Tool.GetIntForceDiagrams(f.model, f.loadCase, component, scaleLoad),
						(f, diagram) => diagram)
					.ToArray();
		}
    }
}
