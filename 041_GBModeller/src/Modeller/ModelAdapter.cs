/*
 * Converts the GUI rack data into the finite-element model and keeps static Guid-keyed
 * dictionaries that link GUI objects to their model counterparts. Init must run first, because it
 * builds model.Cases and the load-case lookup, and Adapt reads both when it attaches beam loads
 * and builds combinations. Adapt builds the model in stages: material, sections, nodes, fixed
 * supports, beams, loads and then combinations. Each stage reads dictionaries that an earlier
 * stage filled. The extension lookups read these dictionaries afterwards, and an Id that was never
 * adapted throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommonT;

using MatrixT;

using FEMModel;
using FEMModelUI;
using UIData;
using GBModelLoad;

using FEMModelAdapter;

using GUIT.Attribute;
using GUIT.Shell;
using GUITAdapter;

using ModelT=FEMModel.Model;
using Joint = FEMModelUI.Joint;
using Beam = FEMModel.Beam;
using Support = FEMModel.Support;
using SupportCondition = FEMModel.SupportCondition;

namespace Modeller
{
	public static class ModelAdapter
	{
		#region private fields
		/// <summary>
		/// Adapt replaces these dictionaries, and Init replaces the load-case one, so lookups
		/// reflect only the latest conversion.
		/// </summary>
		static Dictionary<Guid,         SectionLine     > _sectionDict;
		static Dictionary<Guid,         Node            > _jointDict;
		static Dictionary<Guid,         Joint          > _jointUIDict;
		static Dictionary<Guid,         Beam            > _beamDict;
		static Dictionary<Guid,         Bar            > _barUIDict;
		static Dictionary<Guid,         Support         > _supportDict;
		/// <summary>
		/// Keyed by support Id, which is the same Id as the joint that carries the support.
		/// </summary>
		static Dictionary<Guid,         Foundation      > _foundaUIDict;
		static Dictionary<Guid,         FEMModel.LoadCase        > _loadCaseDict;
		static Dictionary<Guid,         GBModelLoad.CaseComb      > _combUIDict;
		#endregion

		public static FEMModel.LoadCase GetLoadCase(FEMModelUI.LoadCase caseUI)
		{
			return  _loadCaseDict[caseUI.Id];
		}
		public static GBModelLoad.CaseComb GetCaseComb(this FEMModel.CaseComb caseComb)
		{
			return  _combUIDict[caseComb.Id];
		}
		public static Joint GetJointUI(this Support support)
		{
			return  _jointUIDict[support.Node.Id];
		}
		public static Beam GetBeam(this Bar    barUI)
		{
			return  _beamDict[barUI.Id];
		}
		public static Bar GetBar(this Beam beam)
		{
			return  _barUIDict[beam.Id];
		}
		public static Support GetSupport(this Joint joint)
		{
			return  _supportDict[joint.Id];
		}
		/// <summary>
		/// Only nodes that carry a support have an entry, so a free node throws here.
		/// </summary>
		public static Foundation GetFounda(this Node node)
		{
			return  _foundaUIDict[node.Id];
		}
		public static Foundation GetFounda(this Support support)
		{
			return  GetFounda(support.Node);
		}
		public static Foundation GetFounda(this Joint joint)
		{
			// Maps the GUI joint to its model node through _jointDict, then looks up that node's
			// foundation.
			return  GetFounda(_jointDict[joint.Id]);
		}

		//------------------------------------------------------
		// 01. 将GUI数据转换到数值模型
		//------------------------------------------------------
		public static void Adapt(Data data, ModelT model)
		{
			// (11) 截面(Sections)
			// (12) 材料(Materials)
			var steel       = new Material
			{
				Name        = "Steel",
			};
			Modeller.SetSteel(steel, true);	// 设置钢的参数及强度设计值

			// The model has exactly one material, and every section below uses it.
			model.Materials = new Material[]{steel};

			// 构造截面
			model.Sections    = data.SectionList.Select(sectUI => sectUI.ToSection()).ToArray();
			model.Sections.SetMaterial(steel);
			// ToBeam reads this lookup later to resolve each bar's section.
			_sectionDict    = model.Sections.ToDictionary(sect       => sect       .Id);

			//------------------------------------------------------
			// (21) 节点(JointList)
			//------------------------------------------------------
			var rackList = data.RackList;
			// 构造节点
			_jointUIDict    = rackList.SelectMany(rack       => rack       .JointList      ).Distinct().ToDictionary(jointUI   => jointUI   .Id);
			// Distinct drops joints that several racks share, so each joint becomes one node and
			// the dictionaries below do not meet duplicate keys.
			model.Vertexes    = rackList.SelectMany(rack       => rack       .JointList      ).Distinct().Select(joint => joint.ToNode()).ToArray();
			_jointDict      = model.Vertexes                                               .ToDictionary(joint    => joint    .Id);

			//------------------------------------------------------
			// (22) 支座(SupportList)
			//------------------------------------------------------
			var supportCond = new SixTuple<SupportCondition>();
						   supportCond.SetFixedFully();
			// Every support is fully fixed, and its node is looked up by the support's own Id.
			model.Supports    = rackList.SelectMany(rack       => rack.SupportList).Select(supportUI => new Support
			{
				Name        = supportUI.Name,
				Condition   = supportCond,
				Node        = _jointDict	[supportUI.Id],	// 相同Id
			}).ToArray();
			// Keyed by node Id, so GetSupport can find a support from a GUI joint's Id.
			_supportDict    = model.Supports.ToDictionary(support   => support .Node.Id);

			//------------------------------------------------------
			// (23) 梁(BeamList)
			//------------------------------------------------------
			_foundaUIDict   = new Dictionary<Guid, Foundation>();
			// Each support Id maps to its rack's foundation, and a support Id that appears in two
			// racks makes Add throw.
			foreach(var rack in rackList)
				foreach(var supportUI in rack.SupportList)
					_foundaUIDict.Add(supportUI.Id, rack.Foundation);

			// 梁
			_barUIDict      = rackList.SelectMany(rack      => rack.BarList).ToDictionary(barUI     => barUI  .Id);
			model.Beams     = _barUIDict.Values.Select(barUI  => barUI  .ToBeam(_jointDict        ,_sectionDict)).ToArray();
			_beamDict       = model.Beams      .ToDictionary(beam    => beam   .Id);

			//------------------------------------------------------
			// (31) 荷载工况(LoadCaseList)
			//------------------------------------------------------
			// 荷载工况
			model.Cases.ForAll((loadCase) =>
			{
				// Fresh lists discard loads from any earlier Adapt call, so repeated conversions
				// do not pile up loads.
				loadCase.BeamLoadsConc  = new LinkedList<BeamLoadConc>();
				loadCase.BeamLoadsDistr = new LinkedList<BeamLoadDistr>();
			});

			//------------------------------------------------------
			// (32) 荷载(LoadList)
			//          (可多选)
			//------------------------------------------------------
			foreach(var itemUI in data.LoadItemList)
			{
				var barUI = itemUI.Bar    ;
				var caseUI= itemUI.LoadCase;
				var loadUI= itemUI.Load   ;

				// Skips load items that are incomplete or that point at a bar, case or load no
				// longer present in the model or GUI data.
				if(barUI == null || caseUI == null || loadUI == null ||
				  !_beamDict.ContainsKey(barUI.Id)                   ||
				  !_loadCaseDict.ContainsKey(caseUI.Id)              ||
				  !data.LoadList.Contains(loadUI)) continue;

				var loadCase  = GetLoadCase    (caseUI);
				var beam      = GetBeam        (barUI );

				var loadName  = loadUI.Name;
				// ToForce gets 1 for LocalLength positions and otherwise the reciprocal of the
				// beam length, so a beam of length 4 gives 0.25.
				var loadFact  = loadUI.PositionType == LoadPositionType.LocalLength ? 1d : 1d / beam.Length;

				// The casts through object hold because both lists were set to LinkedList
				// instances earlier in this method.
				if(loadUI.DistrMode == LoadDistrMode.Conc)
					((LinkedList<BeamLoadConc> )(object)loadCase.BeamLoadsConc ).AddLast(new BeamLoadConc
					{
						Name    = loadName,
						Beam    = beam    ,
						Load    = loadUI.ForceConc .ToForce(loadFact),
					});
				else
					((LinkedList<BeamLoadDistr>)(object)loadCase.BeamLoadsDistr).AddLast(new BeamLoadDistr
					{
						Name    = loadName,
						Beam    = beam    ,
						Load    = loadUI.ForceDistr.ToForce(loadFact),
					});
			}

			//------------------------------------------------------
			// (33) 荷载组合(CaseCombList)
			//------------------------------------------------------
			{
				var caseCombs     = data.CaseCombList;
				// Combinations resolve their member cases against model.Cases, which Init must
				// have filled.
				model.CaseCombs   = caseCombs.Select(caseCombUI  => ((FEMModelUI.CaseComb)caseCombUI).ToCaseComb(model.Cases)).ToArray();
				// Keyed by the GUI combination's Id, which is the key GetCaseComb uses to map a
				// model combination back to its GUI object.
				_combUIDict     = caseCombs.ToDictionary(caseCombUI  => ((FEMModelUI.CaseComb)caseCombUI).Id);
			}
		}

		//------------------------------------------------------
		// 02. 由GUI数据初始化数值模型的荷载工况
		//------------------------------------------------------
		public static void Init(Data data, ModelT model)
		{
			// (31) 荷载工况(LoadCaseList)
			model.Cases   = data.LoadCaseList.Select(caseUI  => ((FEMModelUI.LoadCase)caseUI).ToLoadCase()).ToArray();
			// Adapt needs this dictionary to match each load item's case.
			_loadCaseDict = model.Cases.ToDictionary(loadCase => loadCase.Id);
		}
	}
}
