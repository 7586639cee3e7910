/*
 * Holds one project's whole model: the solve switches, the main and brace steel grades, the
 * earthquake and wind settings, the pipe routes, the sections, frames and racks, the load cases,
 * combinations and loads, the foundations, and the result collections for bar and foundation
 * checks. Each setter raises PropertyChanged only when the value really changes: flags and steel
 * grades are compared with !=, and objects and collections by reference. GetObjectData writes
 * every field under its own field name, plus a "Version" entry, and the protected deserialization
 * constructor reads the same keys back. For version 0 streams it skips one key. The public
 * constructor creates the empty collections, seeds nine load cases into _loadCases, and then hands
 * _caseCombs to CombCoef.SetCombList.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Runtime.Serialization;
using FENVORIX;
using FEMModelUI;
using GUIT;
using HdbkBoilerRm;
using CommonT;
using GBSteelS;
using GBConcreteS;
using GBSeismicDB;
using GBModelLoad;
using System.Diagnostics.CodeAnalysis;
using GBLoadCBS;

namespace ModelData {
	using LoadItem = LoadItem<FEMModelUI.Joint, JointLoad>;
	using BarLoadItem = LoadItem<FEMModelUI.Bar, BarLoad>;
	using LoadCase = GBModelLoad.LoadCase;
	using CaseComb = GBModelLoad.CaseComb;

	[Serializable]
	public class Model : BusinessBase {
		/// <summary>
		/// GetObjectData writes this number as "Version", and the deserialization constructor
		/// compares it through CheckVersion. Streams written at version 0 lack the
		/// "_ratingSlendernessRatioYs" key, so any later key added to GetObjectData needs a higher
		/// number here and a matching version guard on read.
		/// </summary>
		[NonSerialized]
		private const int _version = 1;

		#region Property
		/// <summary>
		/// Each key written here must match, character for character, the key read in the
		/// deserialization constructor. A renamed or missing key on one side makes old or new files
		/// fail to load or lose data.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			// 安全 GetObjectData(info, context)
			base.GetObjectData(info, context);

			// The version goes in before any field so the reader can decide which keys exist
			// before it reads them.
			info.AddValue("Version", _version);

			// Only the three backing flags are stored; IsSolveWindLoad is derived from the first
			// two and needs no key of its own.
			info.AddValue("_isSolvePipe", _isSolvePipe);
			info.AddValue("_isSolveLoad", _isSolveLoad);
			info.AddValue("_isSolveFoundation", _isSolveFoundation);

			// The steel grades are stored as whatever SteelDesignation serializes to, so that type
			// must stay serializable for saved models to reload.
			info.AddValue("_steelMain", _steelMain);
			info.AddValue("_steelBrace", _steelBrace);

			// The whole Earthquake and Wind objects are stored, not single values, so every field
			// those types serialize travels with the model.
			info.AddValue("_earthquake", _earthquake);
			info.AddValue("_wind", _wind);

			// 管道明细
			info.AddValue("_routes", _routes);
			// The route, pipe and pipeline collections are written as whole objects, so each
			// element type must itself be serializable.
			info.AddValue("_pipes", _pipes);
			info.AddValue("_pipelines", _pipelines);

			// 截面，构件，支吊架
			info.AddValue("_sections", _sections);
			// Sections, frames and racks follow the same whole-collection pattern as the pipe data
			// above.
			info.AddValue("_frames", _frames);
			info.AddValue("_racks", _racks);
			
			// 荷载
			info.AddValue("_loadCases", _loadCases);
			// The combinations are written as a collection of their own, separate from the load
			// cases written just above.
			info.AddValue("_caseCombs", _caseCombs);
			info.AddValue("_jointLoads", _jointLoads);
			info.AddValue("_barLoads", _barLoads);
			// These two hold the generic LoadItem types bound through the aliases at the top of
			// the namespace: joints with JointLoad, and bars with BarLoad.
			info.AddValue("_jointLoadItems", _jointLoadItems);
			info.AddValue("_barLoadItems", _barLoadItems);
			
			// 基础
			info.AddValue("_foundations", _foundations);
			
			// 验算
			info.AddValue("_ratingStrengths", _ratingStrengths);
			// The bar-check collections can still be null when this runs, because neither field
			// initializers nor the public constructor create them. A null is then stored under the
			// key and read back as null.
			info.AddValue("_ratingSlendernessRatios", _ratingSlendernessRatios);
			info.AddValue("_ratingSlendernessRatioYs", _ratingSlendernessRatioYs);
			info.AddValue("_ratingStabilityXs", _ratingStabilityXs);
			info.AddValue("_ratingStabilityYs", _ratingStabilityYs);
			// The foundation-check collections are created in the public constructor, so a freshly
			// built model writes empty collections here rather than nulls.
			info.AddValue("_ratingPmins", _ratingPmins);
			info.AddValue("_ratingPmaxs", _ratingPmaxs);
			info.AddValue("_ratingPunchingXs", _ratingPunchingXs);
			info.AddValue("_ratingPunchingYs", _ratingPunchingYs);
			info.AddValue("_ratingShearXs", _ratingShearXs);
			info.AddValue("_ratingShearYs", _ratingShearYs);
			info.AddValue("_ratingLocalCompressions", _ratingLocalCompressions);
			info.AddValue("_resultFlexuralXs", _resultFlexuralXs);
			info.AddValue("_resultFlexuralYs", _resultFlexuralYs);
		}

		private bool _isSolvePipe;
		/// <summary>
		/// Changing this flag also raises IsSolveWindLoad, because that property is computed from
		/// this field; the UI would otherwise keep showing the stale wind state.
		/// </summary>
		public bool IsSolvePipe {
			get { return _isSolvePipe; }
			set {
				if(_isSolvePipe != value) {
					_isSolvePipe = value;
					NotifyPropertyChanged("IsSolvePipe");
					NotifyPropertyChanged("IsSolveWindLoad");
				}
			}
		}

		private bool _isSolveLoad;
		/// <summary>
		/// Like IsSolvePipe, this setter raises a second notification for the derived
		/// IsSolveWindLoad.
		/// </summary>
		public bool IsSolveLoad {
			get { return _isSolveLoad; }
			set {
				if(_isSolveLoad != value) {
					_isSolveLoad = value;
					NotifyPropertyChanged("IsSolveLoad");
					NotifyPropertyChanged("IsSolveWindLoad");
				}
			}
		}

		/// <summary>
		/// True when either pipe or load solving is on; for example, IsSolvePipe false and
		/// IsSolveLoad true gives true. It has no setter, so its only notifications come from the
		/// two setters above.
		/// </summary>
		public bool IsSolveWindLoad {
			get { return _isSolvePipe || _isSolveLoad; }
		}

		private bool _isSolveFoundation;
		/// <summary>
		/// This flag has no dependent property, so it raises only its own change notification.
		/// </summary>
		public bool IsSolveFoundation {
			get { return _isSolveFoundation; }
			set {
				if(_isSolveFoundation != value) {
					_isSolveFoundation = value;
					NotifyPropertyChanged("IsSolveFoundation");
				}
			}
		}

		private SteelDesignation _steelMain;
		public SteelDesignation SteelMain {
			get { return _steelMain; }
			set {
				if(value != _steelMain) {
					_steelMain = value;
					NotifyPropertyChanged("SteelMain");
				}
			}
		}

		private SteelDesignation _steelBrace;
		public SteelDesignation SteelBrace {
			get { return _steelBrace; }
			set {
				if(value != _steelBrace) {
					_steelBrace = value;
					NotifyPropertyChanged("SteelBrace");
				}
			}
		}

		/// <summary>
		/// A new Earthquake instance is created for every model, including one being deserialized,
		/// and the stream's copy then replaces it. The setter compares references, so changing
		/// fields inside the same instance raises no "Earthquake" notification here.
		/// </summary>
		private Earthquake _earthquake = new Earthquake();
		public Earthquake Earthquake {
			get { return _earthquake; }
			set {
				if(!object.ReferenceEquals(_earthquake, value)) {
					_earthquake = value;
					NotifyPropertyChanged("Earthquake");
				}
			}
		}

		/// <summary>
		/// Same pattern as Earthquake: a default instance, reference comparison, and no
		/// notification for edits inside the object.
		/// </summary>
		private Wind _wind = new Wind();
		public Wind Wind {
			get { return _wind; }
			set {
				if(!object.ReferenceEquals(_wind, value)) {
					_wind = value;
					NotifyPropertyChanged("Wind");
				}
			}
		}

		/// <summary>
		/// Collection properties notify only when the whole collection is swapped. Adding or
		/// removing routes inside it raises nothing at the model level.
		/// </summary>
		private BusinessCollection<Route> _routes = new BusinessCollection<Route>();
		public BusinessCollection<Route> Routes {
			get { return _routes; }
			set {
				if(!object.ReferenceEquals(value, _routes)) {
					_routes = value;
					NotifyPropertyChanged("Routes");
				}
			}
		}

		private BusinessCollection<Pipe> _pipes = new BusinessCollection<Pipe>();
		public BusinessCollection<Pipe> Pipes {
			get { return _pipes; }
			set {
				if(!object.ReferenceEquals(value, _pipes)) {
					_pipes = value;
					NotifyPropertyChanged("Pipes");
				}
			}
		}

		private BusinessCollection<Pipeline> _pipelines = new BusinessCollection<Pipeline>();
		public BusinessCollection<Pipeline> Pipelines {
			get { return _pipelines; }
			set {
				if(!object.ReferenceEquals(value, _pipelines)) {
					_pipelines = value;
					NotifyPropertyChanged("Pipelines");
				}
			}
		}

		private BusinessCollection<Section> _sections = new BusinessCollection<Section>();
		public BusinessCollection<Section> Sections {
			get { return _sections; }
			set {
				if(!object.ReferenceEquals(value, _sections)) {
					_sections = value;
					NotifyPropertyChanged("Sections");
				}
			}
		}

		private BusinessCollection<Frame> _frames = new BusinessCollection<Frame>();
		public BusinessCollection<Frame> Frames {
			get { return _frames; }
			set {
				if(!object.ReferenceEquals(value, _frames)) {
					_frames = value;
					NotifyPropertyChanged("Frames");
				}
			}
		}

		private BusinessCollection<Rack> _racks = new BusinessCollection<Rack>();
		public BusinessCollection<Rack> Racks {
			get { return _racks; }
			set {
				if(!object.ReferenceEquals(_racks, value)) {
					_racks = value;
					NotifyPropertyChanged("Racks");
				}
			}
		}

		/// <summary>
		/// Filled by SetLoadCases in the public constructor, so a new model starts with nine cases.
		/// A deserialized model gets only what the stream holds.
		/// </summary>
		private BusinessCollection<LoadCase> _loadCases = new BusinessCollection<LoadCase>();
		public BusinessCollection<LoadCase> LoadCases {
			get { return _loadCases; }
			set {
				if(!object.ReferenceEquals(_loadCases, value)) {
					_loadCases = value;
					NotifyPropertyChanged("LoadCases");
				}
			}
		}

		/// <summary>
		/// This instance is passed to CombCoef.SetCombList in the public constructor. Replacing it
		/// through the setter later does not repeat that call.
		/// </summary>
		private BusinessCollection<CaseComb> _caseCombs = new BusinessCollection<CaseComb>();
		public BusinessCollection<CaseComb> CaseCombs {
			get { return _caseCombs; }
			set {
				if(!object.ReferenceEquals(_caseCombs, value)) {
					_caseCombs = value;
					NotifyPropertyChanged("CaseCombs");
				}
			}
		}

		private BusinessCollection<JointLoad> _jointLoads = new BusinessCollection<JointLoad>();
		public BusinessCollection<JointLoad> JointLoads {
			get { return _jointLoads; }
			set {
				if(!object.ReferenceEquals(_jointLoads, value)) {
					_jointLoads = value;
					NotifyPropertyChanged("JointLoads");
				}
			}
		}

		private BusinessCollection<BarLoad> _barLoads = new BusinessCollection<BarLoad>();
		public BusinessCollection<BarLoad> BarLoads {
			get { return _barLoads; }
			set {
				if(!object.ReferenceEquals(_barLoads, value)) {
					_barLoads = value;
					NotifyPropertyChanged("BarLoads");
				}
			}
		}

		/// <summary>
		/// LoadItem here is the alias LoadItem&lt;FEMModelUI.Joint, JointLoad&gt;, so each entry
		/// pairs a joint with a joint load.
		/// </summary>
		private BusinessCollection<LoadItem> _jointLoadItems = new BusinessCollection<LoadItem>();
		public BusinessCollection<LoadItem> JointLoadItems {
			get { return _jointLoadItems; }
			set {
				if(!object.ReferenceEquals(_jointLoadItems, value)) {
					_jointLoadItems = value;
					NotifyPropertyChanged("JointLoadItems");
				}
			}
		}

		/// <summary>
		/// BarLoadItem is the alias LoadItem&lt;FEMModelUI.Bar, BarLoad&gt;, so each entry pairs a
		/// bar with a bar load.
		/// </summary>
		private BusinessCollection<BarLoadItem> _barLoadItems = new BusinessCollection<BarLoadItem>();
		public BusinessCollection<BarLoadItem> BarLoadItems {
			get { return _barLoadItems; }
			set {
				if(!object.ReferenceEquals(_barLoadItems, value)) {
					_barLoadItems = value;
					NotifyPropertyChanged("BarLoadItems");
				}
			}
		}

		private BusinessCollection<Foundation> _foundations = new BusinessCollection<Foundation>();
		public BusinessCollection<Foundation> Foundations {
			get { return _foundations; }
			set {
				if(!object.ReferenceEquals(_foundations, value)) {
					_foundations = value;
					NotifyPropertyChanged("Foundations");
				}
			}
		}

		/// <summary>
		/// This field and the four bar-check collections after it start as null. Callers must
		/// assign them, or load them from a stream, before they use them.
		/// </summary>
		private BusinessCollection<BarRating> _ratingStrengths;
		public BusinessCollection<BarRating> RatingStrengths {
			get { return _ratingStrengths; }
			set {
				if(!object.ReferenceEquals(_ratingStrengths, value)) {
					_ratingStrengths = value;
					NotifyPropertyChanged("RatingStrengths");
				}
			}
		}

		/// <summary>
		/// These collections have no initializer, so a new model gets null here. The getter can
		/// therefore return null until a collection is assigned or loaded.
		/// </summary>
		private BusinessCollection<BarRating> _ratingSlendernessRatios;
		public BusinessCollection<BarRating> RatingSlendernessRatios {
			get { return _ratingSlendernessRatios; }
			set {
				if(!object.ReferenceEquals(_ratingSlendernessRatios, value)) {
					_ratingSlendernessRatios = value;
					NotifyPropertyChanged("RatingSlendernessRatios");
				}
			}
		}

		private BusinessCollection<BarRating> _ratingSlendernessRatioYs;
		public BusinessCollection<BarRating> RatingSlendernessRatioYs {
			get { return _ratingSlendernessRatioYs; }
			set {
				if(!object.ReferenceEquals(_ratingSlendernessRatioYs, value)) {
					_ratingSlendernessRatioYs = value;
					NotifyPropertyChanged("RatingSlendernessRatioYs");
				}
			}
		}

		private BusinessCollection<BarRating> _ratingStabilityXs;
		public BusinessCollection<BarRating> RatingStabilityXs {
			get { return _ratingStabilityXs; }
			set {
				if(!object.ReferenceEquals(_ratingStabilityXs, value)) {
					_ratingStabilityXs = value;
					NotifyPropertyChanged("RatingStabilityXs");
				}
			}
		}

		private BusinessCollection<BarRating> _ratingStabilityYs;
		public BusinessCollection<BarRating> RatingStabilityYs {
			get { return _ratingStabilityYs; }
			set {
				if(!object.ReferenceEquals(_ratingStabilityYs, value)) {
					_ratingStabilityYs = value;
					NotifyPropertyChanged("RatingStabilityYs");
				}
			}
		}

		/// <summary>
		/// The foundation-check collections get no field initializer; the public constructor
		/// creates them instead. A deserialized model takes them from the stream.
		/// </summary>
		private BusinessCollection<FoundationRating> _ratingPmins;
		public BusinessCollection<FoundationRating> RatingPmins {
			get { return _ratingPmins; }
			set {
				if(!object.ReferenceEquals(value, _ratingPmins)) {
					_ratingPmins = value;
					NotifyPropertyChanged("RatingPmins");
				}
			}
		}

		private BusinessCollection<FoundationRating> _ratingPmaxs;
		public BusinessCollection<FoundationRating> RatingPmaxs {
			get { return _ratingPmaxs; }
			set {
				if(!object.ReferenceEquals(value, _ratingPmaxs)) {
					_ratingPmaxs = value;
					NotifyPropertyChanged("RatingPmaxs");
				}
			}
		}

		private BusinessCollection<FoundationRating> _ratingPunchingXs;
		public BusinessCollection<FoundationRating> RatingPunchingXs {
			get { return _ratingPunchingXs; }
			set {
				if(!object.ReferenceEquals(value, _ratingPunchingXs)) {
					_ratingPunchingXs = value;
					NotifyPropertyChanged("RatingPunchingXs");
				}
			}
		}

		private BusinessCollection<FoundationRating> _ratingPunchingYs;
		public BusinessCollection<FoundationRating> RatingPunchingYs {
			get { return _ratingPunchingYs; }
			set {
				if(!object.ReferenceEquals(value, _ratingPunchingYs)) {
					_ratingPunchingYs = value;
					NotifyPropertyChanged("RatingPunchingYs");
				}
			}
		}

		private BusinessCollection<FoundationRating> _ratingShearXs;
		public BusinessCollection<FoundationRating> RatingShearXs {
			get { return _ratingShearXs; }
			set {
				if(!object.ReferenceEquals(value, _ratingShearXs)) {
					_ratingShearXs = value;
					NotifyPropertyChanged("RatingShearXs");
				}
			}
		}

		private BusinessCollection<FoundationRating> _ratingShearYs;
		public BusinessCollection<FoundationRating> RatingShearYs {
			get { return _ratingShearYs; }
			set {
				if(!object.ReferenceEquals(value, _ratingShearYs)) {
					_ratingShearYs = value;
					NotifyPropertyChanged("RatingShearYs");
				}
			}
		}

		private BusinessCollection<FoundationRating> _ratingLocalCompressions;
		public BusinessCollection<FoundationRating> RatingLocalCompressions {
			get { return _ratingLocalCompressions; }
			set {
				if(!object.ReferenceEquals(_ratingLocalCompressions, value)) {
					_ratingLocalCompressions = value;
					NotifyPropertyChanged("RatingLocalCompressions");
				}
			}
		}

		/// <summary>
		/// ResultFlexuralXs and ResultFlexuralYs hold FoundationAs items rather than
		/// FoundationRating items, but they follow the same constructor and serialization pattern.
		/// </summary>
		private BusinessCollection<FoundationAs> _resultFlexuralXs;
		public BusinessCollection<FoundationAs> ResultFlexuralXs {
			get { return _resultFlexuralXs; }
			set {
				if(!object.ReferenceEquals(value, _resultFlexuralXs)) {
					_resultFlexuralXs = value;
					NotifyPropertyChanged("ResultFlexuralXs");
				}
			}
		}

		private BusinessCollection<FoundationAs> _resultFlexuralYs;
		public BusinessCollection<FoundationAs> ResultFlexuralYs {
			get { return _resultFlexuralYs; }
			set {
				if(!object.ReferenceEquals(value, _resultFlexuralYs)) {
					_resultFlexuralYs = value;
					NotifyPropertyChanged("ResultFlexuralYs");
				}
			}
		}
		#endregion // Property

		#region Constructor
		/// <summary>
		/// Field initializers run before this body, so _loadCases and _caseCombs already exist when
		/// SetLoadCases and CombCoef.SetCombList receive them.
		/// </summary>
		public Model() {
			_ratingPmaxs = new BusinessCollection<FoundationRating>();
			_ratingPmins = new BusinessCollection<FoundationRating>();
			_ratingPunchingXs = new BusinessCollection<FoundationRating>();
			_ratingPunchingYs = new BusinessCollection<FoundationRating>();
			_ratingLocalCompressions = new BusinessCollection<FoundationRating>();
			_ratingShearXs = new BusinessCollection<FoundationRating>();
			_ratingShearYs = new BusinessCollection<FoundationRating>();
			_resultFlexuralXs = new BusinessCollection<FoundationAs>();
			_resultFlexuralYs = new BusinessCollection<FoundationAs>();

			// 荷载
			SetLoadCases(_loadCases);
			// Runs after the load cases are seeded, so anything SetCombList does with the current
			// cases sees all nine.
			CombCoef.SetCombList(_caseCombs);
		}

		/// <summary>OnDeserialized</summary>
		protected Model(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			// 兼容性 检查版本号
			int version = BusinessBase.CheckVersion(info, "Version", _version);

			// C# field initializers run before this constructor too, so default collections and
			// objects are built first and then replaced by the values read here.
			info.GetValue("_isSolvePipe", ref _isSolvePipe);
			info.GetValue("_isSolveLoad", ref _isSolveLoad);
			info.GetValue("_isSolveFoundation", ref _isSolveFoundation);

			info.GetValue("_steelMain", ref _steelMain);
			info.GetValue("_steelBrace", ref _steelBrace);

			info.GetValue("_earthquake", ref _earthquake);
			info.GetValue("_wind", ref _wind);

			// 管道明细
			info.GetValue("_routes", ref _routes);
			info.GetValue("_pipes", ref _pipes);
			info.GetValue("_pipelines", ref _pipelines);

			// 截面，构件，支吊架
			info.GetValue("_sections", ref _sections);
			info.GetValue("_frames", ref _frames);
			info.GetValue("_racks", ref _racks);
			
			// 荷载
			info.GetValue("_loadCases", ref _loadCases);
			info.GetValue("_caseCombs", ref _caseCombs);
			info.GetValue("_jointLoads", ref _jointLoads);
			info.GetValue("_barLoads", ref _barLoads);
			info.GetValue("_jointLoadItems", ref _jointLoadItems);
			info.GetValue("_barLoadItems", ref _barLoadItems);
			
			// 基础
			info.GetValue("_foundations", ref _foundations);
			
			// 验算
			info.GetValue("_ratingStrengths", ref _ratingStrengths);
			info.GetValue("_ratingSlendernessRatios", ref _ratingSlendernessRatios);
			// CheckVersion returns the stream's version number. A model saved at version 0 never
			// wrote "_ratingSlendernessRatioYs", so the field is set to null instead of being
			// read; a version 1 stream reads the collection normally.
			if (version > 0) {
				info.GetValue("_ratingSlendernessRatioYs", ref _ratingSlendernessRatioYs);
			} else {
				_ratingSlendernessRatioYs = null; 
			}
			info.GetValue("_ratingStabilityXs", ref _ratingStabilityXs);
			info.GetValue("_ratingStabilityYs", ref _ratingStabilityYs);
			// Values read from the stream replace the collections that the public constructor
			// would create, because this constructor does not create them.
			info.GetValue("_ratingPmins", ref _ratingPmins);
			info.GetValue("_ratingPmaxs", ref _ratingPmaxs);
			info.GetValue("_ratingPunchingXs", ref _ratingPunchingXs);
			info.GetValue("_ratingPunchingYs", ref _ratingPunchingYs);
			info.GetValue("_ratingShearXs", ref _ratingShearXs);
			info.GetValue("_ratingShearYs", ref _ratingShearYs);
			info.GetValue("_ratingLocalCompressions", ref _ratingLocalCompressions);
			info.GetValue("_resultFlexuralXs", ref _resultFlexuralXs);
			info.GetValue("_resultFlexuralYs", ref _resultFlexuralYs);
		}
		/// <summary>
		/// Appends nine cases in a fixed order: three Permanent, then three Variable, then three
		/// Earthquake. It appends without checking, so a second call on the same collection would
		/// add duplicates; only the public constructor calls it.
		/// </summary>
		private void SetLoadCases(ICollection<LoadCase> loadCases) {
			loadCases.Add(new LoadCase("梁自重,管材及保温层重", ActionMode.Permanent));
			loadCases.Add(new LoadCase("介质重", ActionMode.Permanent));
			loadCases.Add(new LoadCase("试压水重", ActionMode.Permanent));

			loadCases.Add(new LoadCase("梁上活荷载", ActionMode.Variable));
			loadCases.Add(new LoadCase("管道水平荷载", ActionMode.Variable));
			loadCases.Add(new LoadCase("风荷载", ActionMode.Variable));

			// The three Earthquake cases come last, after all the permanent and variable cases.
			loadCases.Add(new LoadCase("x方向地震荷载", ActionMode.Earthquake));
			loadCases.Add(new LoadCase("y方向地震荷载", ActionMode.Earthquake));
			loadCases.Add(new LoadCase("z方向地震荷载", ActionMode.Earthquake));
		}
		#endregion Constructor
	}
}
