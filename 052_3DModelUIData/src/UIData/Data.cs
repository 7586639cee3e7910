/*
 * Holds the whole editable model of a pipe rack project as one serializable object that raises
 * property-change notifications. It covers the layers, pipes, racks, foundations, load cases and
 * combinations, the settings, and the result lists for bars and foundations. The default
 * constructor builds a starting model with two layers, two pipes, one rack tied to one foundation
 * and nine load cases, then fills the combinations through SetCombList. Saving goes through
 * GetObjectData and loading through the protected constructor, which share key names and a
 * "Version" entry. The rack list's CollectionChanged handler is attached after default
 * construction and again after loading, and it re-raises BarList.
 */
using System;
using GUIT;
using FENVORIX;
using FEMModelUI;
using GBLoadCBS;
using GBModelLoad;
using System.Windows;
using GBSeismicDB;
using GBSteelS;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Collections.Specialized;
using System.Windows.Data;
using LoadCase = GBModelLoad.LoadCase;
using CaseComb = GBModelLoad.CaseComb;

namespace UIData
{
    /// <summary>
    /// Derives from BusinessBase, which supplies the NotifyPropertyChanged, CheckVersion and base
    /// GetObjectData members used below. Every property setter follows the same pattern: it assigns
    /// and notifies only when the new value differs from the stored one.
    /// </summary>
    [Serializable]
    public class Data : BusinessBase
    {
        /// <summary>
        /// Written under the "Version" key on save. On load, the value read back decides whether
        /// _ratingSlendernessRatioYList is read, so a stream saved with version 0 leaves that list
        /// empty.
        /// </summary>
        const int _version = 1;
        #region Constructor
        #region Constructor
        /// <summary>
        /// The order of steps matters here. _rackList must exist before BindRackCollcectionChanged,
        /// _layerInfoList must be filled before the rack receives it, and _caseCombList must exist
        /// before SetCombList runs.
        /// </summary>
        public Data()
        {
            _earthquake = new Earthquake();

            _wind = new Wind();
            // New models start with wind load switched on. The earthquake object keeps whatever
            // its own constructor sets.
            _wind.HasWind = true;

            _layerInfoList = new LayerInfoList();
            _sectionList = new BusinessCollection<Section>();

            _pipeList = new BusinessCollection<Pipe>();
            _rackList = new RackList();
            // The handler is attached before the first rack is added, so adding r1 already raises
            // a BarList change.
            BindRackCollcectionChanged();

            // The value 2 matches the two LayerInfo entries added below. Is2Layers and
            // CheckPipeActive both rely on _layerInfoList holding a second entry whenever this
            // count is 2.
            _countLayers = 2;                   // 管架层数
            LayerInfo ly1 = new LayerInfo();
            ly1.Name = "上层";                  // 管架层名称-中文
            ly1.ELPipe = 6.0;                  // 管架层管级高程
            ly1.ELBeam = 5.2;                  // 管架层梁高程
            _layerInfoList.Add(ly1);
            LayerInfo ly2 = new LayerInfo();
            ly2.Name = "下层";                  // 管架层名称-中文
            ly2.ELPipe = 4.5;                  // 管架层管级高程
            ly2.ELBeam = 4.2;                  // 管架层梁高程
            _layerInfoList.Add(ly2);
            // The overall top and bottom elevations are set apart from the per-layer elevations
            // above. Nothing here relates them to ELPipe or ELBeam.
            _ELTop = 5.5;
            _ELBottom = 0.0;

            // Each pipe gets a layer reference from the two LayerInfo objects built above. G-1
            // goes on the first layer and G-2 on the second.
            Pipe pp1 = new Pipe("G-1");
            pp1.Layer = ly1;                     // 上层
            _pipeList.Add(pp1);
            Pipe pp2 = new Pipe("G-2");
            pp2.Layer = ly2;                     // 下层
            _pipeList.Add(pp2);
            // 管道按层赋值
            _pipeActive = pp1;
            // Each layer's PipeMain is set so that CheckPipeActive returns true for a fresh model.
            // That check needs _pipeActive and both PipeMain entries to be non-null.
            ly1.PipeMain = pp1;
            ly2.PipeMain = pp2;

            _foundationList = new BusinessCollection<Foundation>();
            // One foundation is created and shared with the only rack. The rack gets the same
            // list, layer count and layer list objects this class holds.
            Foundation ff3 = new Foundation("JC-1");
            _foundationList.Add(ff3);
            Rack r1 = new Rack("J-1");
            r1.OwnerList = _rackList;
            r1.CountLayers = _countLayers;
            r1.LayerInfoList = _layerInfoList;
            // _typeRack has not been assigned yet at this point, so the rack receives the enum's
            // default value, which is the value 0.
            r1.TypeRack = _typeRack;
            r1.Foundation = ff3;
            _rackList.Add(r1);

            _loadList = new BusinessCollection<BarLoad>();
            _loadItemList = new BusinessCollection<BarLoadItem>();
            _loadCaseList = new BusinessCollection<LoadCase>();
            // Nine cases are added in a fixed order: three Permanent, then three Temporary, then
            // three Seismic. Their positions in the list follow this order.
            _loadCaseList.Add(new LoadCase("梁自重,管材及保温层重", ActionMode.Permanent));
            _loadCaseList.Add(new LoadCase("介质重", ActionMode.Permanent));
            _loadCaseList.Add(new LoadCase("试压水重", ActionMode.Permanent));
            _loadCaseList.Add(new LoadCase("梁上活荷载", ActionMode.Temporary));
            _loadCaseList.Add(new LoadCase("管道水平荷载", ActionMode.Temporary));
            _loadCaseList.Add(new LoadCase("风荷载", ActionMode.Temporary));
            _loadCaseList.Add(new LoadCase("x方向地震荷载", ActionMode.Seismic));
            _loadCaseList.Add(new LoadCase("y方向地震荷载", ActionMode.Seismic));
            _loadCaseList.Add(new LoadCase("z方向地震荷载", ActionMode.Seismic));
            _caseCombList = new BusinessCollection<CaseComb>();
            // This runs only in the default constructor. A loaded model keeps the combinations it
            // was saved with.
            SetCombList();

            _setting = new Setting();
        }

        /// <summary>
        /// Each value is read by the key name that GetObjectData writes, and a missing key makes
        /// GetValue throw. Each reference field is first given a fresh instance only so that
        /// GetType() has an object to call on, since calling it on null would throw. The stored
        /// value then replaces that instance. The CollectionChanged handler is not attached here;
        /// OnDeserialized does that.
        /// </summary>
        protected Data(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This returns the version number used to gate the one key that was added later. It is
            // read before any field.
            int version = CheckVersion(info, "Version", _version);
            // Value-type fields call GetType() on their current default. For example, _countLayers
            // is still 0 here, which yields typeof(int).
            _countLayers = (int)info.GetValue("_countLayers", _countLayers.GetType());
            _deformationPipe = (double)info.GetValue("_deformationPipe", _deformationPipe.GetType());
            _coefVibrant = (double)info.GetValue("_coefVibrant", _coefVibrant.GetType());
            _bearingPipe = (PipeBearing)info.GetValue("_bearingPipe", _bearingPipe.GetType());
            _pipeActive = new Pipe();
            _pipeActive = (Pipe)info.GetValue("_pipeActive", _pipeActive.GetType());
            _earthquake = new Earthquake();
            _earthquake = (Earthquake)info.GetValue("_earthquake", _earthquake.GetType());
            _wind = new Wind();
            _wind = (Wind)info.GetValue("_wind", _wind.GetType());
            _layerInfoList = new LayerInfoList();
            _layerInfoList = (LayerInfoList)info.GetValue("_layerInfoList", _layerInfoList.GetType());
            _typeRack = (RackType)info.GetValue("_typeRack", _typeRack.GetType());
            _steelMain = (SteelDesignation)info.GetValue("_steelMain", _steelMain.GetType());
            _steelBrace = (SteelDesignation)info.GetValue("_steelBrace", _steelBrace.GetType());
            _ELTop = (double)info.GetValue("_ELTop", _ELTop.GetType());
            _ELBottom = (double)info.GetValue("_ELBottom", _ELBottom.GetType());
            _sectionList = new BusinessCollection<Section>();
            _sectionList = (BusinessCollection<Section>)info.GetValue("_sectionList", _sectionList.GetType());
            _pipeList = new BusinessCollection<Pipe>();
            _pipeList = (BusinessCollection<Pipe>)info.GetValue("_pipeList", _pipeList.GetType());
            _rackList = new RackList();
            _rackList = (RackList)info.GetValue("_rackList", _rackList.GetType());
            _foundationList = new BusinessCollection<Foundation>();
            _foundationList = (BusinessCollection<Foundation>)info.GetValue("_foundationList", _foundationList.GetType());
            _loadList = new BusinessCollection<BarLoad>();
            _loadList = (BusinessCollection<BarLoad>)info.GetValue("_loadList", _loadList.GetType());
            _loadItemList = new BusinessCollection<BarLoadItem>();
            _loadItemList = (BusinessCollection<BarLoadItem>)info.GetValue("_loadItemList", _loadItemList.GetType());
            _loadCaseList = new BusinessCollection<LoadCase>();
            _loadCaseList = (BusinessCollection<LoadCase>)info.GetValue("_loadCaseList", _loadCaseList.GetType());
            _caseCombList = new BusinessCollection<CaseComb>();
            _caseCombList = (BusinessCollection<CaseComb>)info.GetValue("_caseCombList", _caseCombList.GetType());
            _setting = new Setting();
            _setting = (Setting)info.GetValue("_setting", _setting.GetType());

            _ratingStrengthList = new BusinessCollection<BarRating>();
            _ratingStrengthList = (BusinessCollection<BarRating>)info.GetValue("_ratingStrengthList", _ratingStrengthList.GetType());
            _ratingSlendernessRatioList = new BusinessCollection<BarRating>();
            _ratingSlendernessRatioList = (BusinessCollection<BarRating>)info.GetValue("_ratingSlendernessRatioList", _ratingSlendernessRatioList.GetType());
            _ratingSlendernessRatioYList = new BusinessCollection<BarRating>();
            // Only streams whose version is above 0 carry this key. For version 0 the list stays
            // as the empty collection created just above.
            if (version > 0)
            {
                _ratingSlendernessRatioYList = (BusinessCollection<BarRating>)info.GetValue("_ratingSlendernessRatioYList", _ratingSlendernessRatioYList.GetType());
            }
            _ratingStabilityXList = new BusinessCollection<BarRating>();
            _ratingStabilityXList = (BusinessCollection<BarRating>)info.GetValue("_ratingStabilityXList", _ratingStabilityXList.GetType());
            _ratingStabilityYList = new BusinessCollection<BarRating>();
            _ratingStabilityYList = (BusinessCollection<BarRating>)info.GetValue("_ratingStabilityYList", _ratingStabilityYList.GetType());
            _ratingPminList = new BusinessCollection<FoundationRating>();
            _ratingPminList = (BusinessCollection<FoundationRating>)info.GetValue("_ratingPminList", _ratingPminList.GetType());
            _ratingPmaxList = new BusinessCollection<FoundationRating>();
            _ratingPmaxList = (BusinessCollection<FoundationRating>)info.GetValue("_ratingPmaxList", _ratingPmaxList.GetType());
            _ratingPunchingXList = new BusinessCollection<FoundationRating>();
            _ratingPunchingXList = (BusinessCollection<FoundationRating>)info.GetValue("_ratingPunchingXList", _ratingPunchingXList.GetType());
            _ratingPunchingYList = new BusinessCollection<FoundationRating>();
            _ratingPunchingYList = (BusinessCollection<FoundationRating>)info.GetValue("_ratingPunchingYList", _ratingPunchingYList.GetType());
            _ratingShearXList = new BusinessCollection<FoundationRating>();
            _ratingShearXList = (BusinessCollection<FoundationRating>)info.GetValue("_ratingShearXList", _ratingShearXList.GetType());
            _ratingShearYList = new BusinessCollection<FoundationRating>();
            _ratingShearYList = (BusinessCollection<FoundationRating>)info.GetValue("_ratingShearYList", _ratingShearYList.GetType());
            _ratingLocalCompressionList = new BusinessCollection<FoundationRating>();
            _ratingLocalCompressionList = (BusinessCollection<FoundationRating>)info.GetValue("_ratingLocalCompressionList", _ratingLocalCompressionList.GetType());
            _resultFlexuralXList = new BusinessCollection<FoundationAs>();
            _resultFlexuralXList = (BusinessCollection<FoundationAs>)info.GetValue("_resultFlexuralXList", _resultFlexuralXList.GetType());
            _resultFlexuralYList = new BusinessCollection<FoundationAs>();
            _resultFlexuralYList = (BusinessCollection<FoundationAs>)info.GetValue("_resultFlexuralYList", _resultFlexuralYList.GetType());
        }
        #endregion
        #region OnDeserialized
        /// <summary>
        /// This runs after the object graph has been loaded. It attaches the BarList notification
        /// to the loaded _rackList, which the serialization constructor never does.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            BindRackCollcectionChanged();
        }
        #endregion
        #region Method: GetObjectData
        /// <summary>
        /// Implement custom serialization.
        /// </summary>
        /// <param name="info">Container for serialization data.</param>
        /// <param name="context">Used to specify source and destination context for serialization.</param>
        [SecurityPermission(SecurityAction.Demand,
            SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info,
                        StreamingContext context)
        {
            // The base data is written first. Keys are matched by name, not by order, so a renamed
            // key here must be renamed in the serialization constructor too.
            base.GetObjectData(info, context);
            // The current _version is always written, so anything saved by this code is read back
            // with the version-gated key included.
            info.AddValue("Version", _version);
            info.AddValue("_countLayers", _countLayers);
            info.AddValue("_deformationPipe", _deformationPipe);
            info.AddValue("_coefVibrant", _coefVibrant);
            info.AddValue("_bearingPipe", _bearingPipe);
            info.AddValue("_pipeActive", _pipeActive);
            info.AddValue("_earthquake", _earthquake);
            info.AddValue("_wind", _wind);
            info.AddValue("_layerInfoList", _layerInfoList);
            info.AddValue("_typeRack", _typeRack);
            info.AddValue("_steelMain", _steelMain);
            info.AddValue("_steelBrace", _steelBrace);
            info.AddValue("_ELTop", _ELTop);
            info.AddValue("_ELBottom", _ELBottom);
            info.AddValue("_sectionList", _sectionList);
            info.AddValue("_pipeList", _pipeList);
            info.AddValue("_rackList", _rackList);
            info.AddValue("_foundationList", _foundationList);
            info.AddValue("_loadList", _loadList);
            info.AddValue("_loadItemList", _loadItemList);
            info.AddValue("_loadCaseList", _loadCaseList);
            info.AddValue("_caseCombList", _caseCombList);
            info.AddValue("_setting", _setting);
            info.AddValue("_ratingStrengthList", _ratingStrengthList);
            info.AddValue("_ratingSlendernessRatioList", _ratingSlendernessRatioList);
            // This key is the one the loader reads only when the stored version is above 0.
            info.AddValue("_ratingSlendernessRatioYList", _ratingSlendernessRatioYList);
            info.AddValue("_ratingStabilityXList", _ratingStabilityXList);
            info.AddValue("_ratingStabilityYList", _ratingStabilityYList);
            info.AddValue("_ratingPminList", _ratingPminList);
            info.AddValue("_ratingPmaxList", _ratingPmaxList);
            info.AddValue("_ratingPunchingXList", _ratingPunchingXList);
            info.AddValue("_ratingPunchingYList", _ratingPunchingYList);
            info.AddValue("_ratingShearXList", _ratingShearXList);
            info.AddValue("_ratingShearYList", _ratingShearYList);
            info.AddValue("_ratingLocalCompressionList", _ratingLocalCompressionList);
            info.AddValue("_resultFlexuralXList", _resultFlexuralXList);
            info.AddValue("_resultFlexuralYList", _resultFlexuralYList);
        }
        #endregion
        #endregion  // Constructor
        #region Properties
        /// <summary>
        /// This is the number of rack layers. It is expected to be 1 or 2, because only 2 counts as
        /// two layers and only 1 triggers the pipe reassignment.
        /// </summary>
        int _countLayers;
        public int CountLayers
        {
            get { return _countLayers; }
            set
            {
                // When the count changes, the new value is pushed to every rack through
                // RackList.SetCountLayers. Is2Layers is also notified because it is derived from
                // the count. For example, going from 2 to 1 updates the racks, raises two
                // notifications and moves every pipe onto _layerInfoList[0]; assigning 1 again
                // does nothing.
                if (value != _countLayers)
                {
                    _countLayers = value;
                    _rackList.SetCountLayers(value);
                    NotifyPropertyChanged("CountLayers");
                    NotifyPropertyChanged("Is2Layers");
                    // This needs at least one entry in _layerInfoList. Going back from 1 to 2 does
                    // not move any pipe back to the second layer.
                    if (_countLayers == 1) Pipe.SetLayer(_pipeList, _layerInfoList[0]);   // 单层管架，所有管道全部置为下层
                }
            }
        }
        public bool Is2Layers
        {
            // Only the value 2 gives true; 1, 0 or 3 all give false.
            get { return CountLayers == 2; }
        }

        /// <summary>
        /// The default constructor never sets this field, so a new model starts at 0.0.
        /// </summary>
        double _deformationPipe;
        public double DeformationPipe
        {
            get { return _deformationPipe; }
            set
            {
                // If NaN is assigned, the != test is always true, so repeating a NaN assignment
                // still raises the notification.
                if (value != _deformationPipe)
                {
                    _deformationPipe = value;
                    NotifyPropertyChanged("DeformationPipe");
                }
            }
        }
        /// <summary>
        /// This is left at 0.0 by the default constructor and changes only through the setter or on
        /// load.
        /// </summary>
        double _coefVibrant;
        public double CoefVibrant
        {
            get { return _coefVibrant; }
            set
            {
                if (value != _coefVibrant)
                {
                    _coefVibrant = value;
                    NotifyPropertyChanged("CoefVibrant");
                }
            }
        }
        /// <summary>
        /// This is left at the enum's zero value by the default constructor.
        /// </summary>
        PipeBearing _bearingPipe;
        public PipeBearing BearingPipe
        {
            get { return _bearingPipe; }
            set
            {
                if (value != _bearingPipe)
                {
                    _bearingPipe = value;
                    NotifyPropertyChanged("BearingPipe");
                }
            }
        }
        /// <summary>
        /// The initializer is overwritten by both constructors. Null here makes CheckPipeActive
        /// return false.
        /// </summary>
        Pipe _pipeActive = null;
        public Pipe PipeActive
        {
            get { return _pipeActive; }
            set
            {
                if (value != _pipeActive)
                {
                    _pipeActive = value;
                    NotifyPropertyChanged("PipeActive");
                }
            }
        }
        /// <summary>
        /// Both constructors replace this null with an instance, and the setter accepts null.
        /// </summary>
        Earthquake _earthquake = null;
        public Earthquake Earthquake
        {
            get { return _earthquake; }
            set
            {
                if (value != _earthquake)
                {
                    _earthquake = value;
                    NotifyPropertyChanged("Earthquake");
                }
            }
        }
        /// <summary>
        /// Both constructors replace this null with an instance. The default one also turns HasWind
        /// on.
        /// </summary>
        Wind _wind = null;
        public Wind Wind
        {
            get { return _wind; }
            set
            {
                if (value != _wind)
                {
                    _wind = value;
                    NotifyPropertyChanged("Wind");
                }
            }
        }
        /// <summary>
        /// The list of per-layer data. Index 0 and, for two layers, index 1 are read directly by
        /// CountLayers and CheckPipeActive.
        /// </summary>
        LayerInfoList _layerInfoList;
        public LayerInfoList LayerInfoList
        {
            // Racks receive this list when they are created. The setter itself only swaps this
            // reference and notifies.
            get { return _layerInfoList; }
            set
            {
                if (value != _layerInfoList)
                {
                    _layerInfoList = value;
                    NotifyPropertyChanged("LayerInfoList");
                }
            }
        }

        RackType _typeRack;
        public RackType TypeRack
        {
            get { return _typeRack; }
            set
            {
                // When the type changes, it is pushed to every rack through RackList.SetTypeRack.
                // IsLongBeamRack is also notified because it is derived from this value.
                if (value != _typeRack)
                {
                    _typeRack = value;
                    _rackList.SetTypeRack(value);
                    NotifyPropertyChanged("TypeRack");
                    NotifyPropertyChanged("IsLongBeamRack");
                }
            }
        }
        public bool IsLongBeamRack
        {
            // This is true only for RackType.LongBeam; every other rack type gives false.
            get { return _typeRack == RackType.LongBeam; }
        }
        /// <summary>
        /// The main steel grade, left at the enum's zero value by the default constructor.
        /// </summary>
        private SteelDesignation _steelMain;
        public SteelDesignation SteelMain
        {
            get { return _steelMain; }
            set
            {
                if (value != _steelMain)
                {
                    _steelMain = value;
                    NotifyPropertyChanged("SteelMain");
                }
            }
        }
        /// <summary>
        /// The bracing steel grade, also left at the enum's zero value by default.
        /// </summary>
        private SteelDesignation _steelBrace;
        public SteelDesignation SteelBrace
        {
            get { return _steelBrace; }
            set
            {
                if (value != _steelBrace)
                {
                    _steelBrace = value;
                    NotifyPropertyChanged("SteelBrace");
                }
            }
        }
        /// <summary>
        /// The default is 5.5, set in the constructor. The setter does not check it against
        /// ELBottom.
        /// </summary>
        double _ELTop;
        public double ELTop
        {
            get { return _ELTop; }
            set
            {
                if (value != _ELTop)
                {
                    _ELTop = value;
                    NotifyPropertyChanged("ELTop");
                }
            }
        }
        /// <summary>
        /// The default is 0.0. No ordering against ELTop is enforced here.
        /// </summary>
        double _ELBottom;
        public double ELBottom
        {
            get { return _ELBottom; }
            set
            {
                if (value != _ELBottom)
                {
                    _ELBottom = value;
                    NotifyPropertyChanged("ELBottom");
                }
            }
        }
        /// <summary>
        /// This starts as an empty collection; the default constructor adds no sections.
        /// </summary>
        BusinessCollection<Section> _sectionList;
        public BusinessCollection<Section> SectionList
        {
            get { return _sectionList; }
            set
            {
                // Replacing the list with the same reference raises nothing. Items added to or
                // removed from it raise nothing from this class either.
                if (value != _sectionList)
                {
                    _sectionList = value;
                    NotifyPropertyChanged("SectionList");
                }
            }
        }
        /// <summary>
        /// Pipes reference their layer through Pipe.Layer. CountLayers reassigns every pipe in this
        /// list when the count drops to 1.
        /// </summary>
        BusinessCollection<Pipe> _pipeList;
        public BusinessCollection<Pipe> PipeList
        {
            get { return _pipeList; }
            set
            {
                if (value != _pipeList)
                {
                    _pipeList = value;
                    NotifyPropertyChanged("PipeList");
                }
            }
        }
        /// <summary>
        /// BarList builds its containers from this list, and the handler bound at construction or
        /// load watches it for added and removed racks.
        /// </summary>
        RackList _rackList;
        public RackList RackList
        {
            get { return _rackList; }
            set
            {
                if (value != _rackList)
                {
                    _rackList = value;
                    NotifyPropertyChanged("RackList");
                }
            }
        }
        /// <summary>
        /// The default model holds one foundation, JC-1, which is shared with rack J-1 through
        /// Rack.Foundation.
        /// </summary>
        BusinessCollection<Foundation> _foundationList;
        public BusinessCollection<Foundation> FoundationList
        {
            get { return _foundationList; }
            set
            {
                if (value != _foundationList)
                {
                    _foundationList = value;
                    NotifyPropertyChanged("FoundationList");
                }
            }
        }
        /// <summary>
        /// This starts empty in a new model.
        /// </summary>
        BusinessCollection<BarLoad> _loadList;
        public BusinessCollection<BarLoad> LoadList
        {
            get { return _loadList; }
            set
            {
                if (value != _loadList)
                {
                    _loadList = value;
                    NotifyPropertyChanged("LoadList");
                }
            }
        }
        /// <summary>
        /// This starts empty in a new model.
        /// </summary>
        BusinessCollection<BarLoadItem> _loadItemList;
        public BusinessCollection<BarLoadItem> LoadItemList
        {
            get { return _loadItemList; }
            set
            {
                if (value != _loadItemList)
                {
                    _loadItemList = value;
                    NotifyPropertyChanged("LoadItemList");
                }
            }
        }
        /// <summary>
        /// The default model fills this with nine cases, each tagged with an ActionMode.
        /// </summary>
        BusinessCollection<LoadCase> _loadCaseList;
        public BusinessCollection<LoadCase> LoadCaseList
        {
            get { return _loadCaseList; }
            set
            {
                if (value != _loadCaseList)
                {
                    _loadCaseList = value;
                    NotifyPropertyChanged("LoadCaseList");
                }
            }
        }
        /// <summary>
        /// The default constructor fills this through SetCombList. After a load, it holds the
        /// stored combinations.
        /// </summary>
        BusinessCollection<CaseComb> _caseCombList;
        public BusinessCollection<CaseComb> CaseCombList
        {
            get { return _caseCombList; }
            set
            {
                if (value != _caseCombList)
                {
                    _caseCombList = value;
                    NotifyPropertyChanged("CaseCombList");
                }
            }
        }
        /// <summary>
        /// The initializer is overwritten by both constructors.
        /// </summary>
        Setting _setting = null;
        public Setting Setting
        {
            get { return _setting; }
            set
            {
                if (value != _setting)
                {
                    _setting = value;
                    NotifyPropertyChanged("Setting");
                }
            }
        }
        /// <summary>
        /// This result list and the ones below it are never created by the default constructor, so
        /// they stay null until assigned or loaded. GetObjectData then writes them as null values.
        /// </summary>
        BusinessCollection<BarRating> _ratingStrengthList;
        public BusinessCollection<BarRating> RatingStrengthList
        {
            get { return _ratingStrengthList; }
            set
            {
                if (value != _ratingStrengthList)
                {
                    _ratingStrengthList = value;
                    NotifyPropertyChanged("RatingStrengthList");
                }
            }
        }
        BusinessCollection<BarRating> _ratingSlendernessRatioList;
        public BusinessCollection<BarRating> RatingSlendernessRatioList
        {
            get { return _ratingSlendernessRatioList; }
            set
            {
                if (value != _ratingSlendernessRatioList)
                {
                    _ratingSlendernessRatioList = value;
                    NotifyPropertyChanged("RatingSlendernessRatioList");
                }
            }
        }
        /// <summary>
        /// The comparison operands are swapped relative to the other setters; the result is the
        /// same.
        /// </summary>
        BusinessCollection<BarRating> _ratingSlendernessRatioYList;
        public BusinessCollection<BarRating> RatingSlendernessRatioYList
        {
            get { return _ratingSlendernessRatioYList; }
            set
            {
                if (_ratingSlendernessRatioYList != value)
                {
                    _ratingSlendernessRatioYList = value;
                    NotifyPropertyChanged("RatingSlendernessRatioYList");
                }
            }
        }

        BusinessCollection<BarRating> _ratingStabilityXList;
        public BusinessCollection<BarRating> RatingStabilityXList
        {
            get { return _ratingStabilityXList; }
            set
            {
                if (value != _ratingStabilityXList)
                {
                    _ratingStabilityXList = value;
                    NotifyPropertyChanged("RatingStabilityXList");
                }
            }
        }
        BusinessCollection<BarRating> _ratingStabilityYList;
        public BusinessCollection<BarRating> RatingStabilityYList
        {
            get { return _ratingStabilityYList; }
            set
            {
                if (value != _ratingStabilityYList)
                {
                    _ratingStabilityYList = value;
                    NotifyPropertyChanged("RatingStabilityYList");
                }
            }
        }
        /// <summary>
        /// The foundation result lists use FoundationRating, while the bar lists above use
        /// BarRating.
        /// </summary>
        BusinessCollection<FoundationRating> _ratingPminList;
        public BusinessCollection<FoundationRating> RatingPminList
        {
            get { return _ratingPminList; }
            set
            {
                if (value != _ratingPminList)
                {
                    _ratingPminList = value;
                    NotifyPropertyChanged("RatingPminList");
                }
            }
        }
        BusinessCollection<FoundationRating> _ratingPmaxList;
        public BusinessCollection<FoundationRating> RatingPmaxList
        {
            get { return _ratingPmaxList; }
            set
            {
                if (value != _ratingPmaxList)
                {
                    _ratingPmaxList = value;
                    NotifyPropertyChanged("RatingPmaxList");
                }
            }
        }
        BusinessCollection<FoundationRating> _ratingPunchingXList;
        public BusinessCollection<FoundationRating> RatingPunchingXList
        {
            get { return _ratingPunchingXList; }
            set
            {
                if (value != _ratingPunchingXList)
                {
                    _ratingPunchingXList = value;
                    NotifyPropertyChanged("RatingPunchingXList");
                }
            }
        }
        BusinessCollection<FoundationRating> _ratingPunchingYList;
        public BusinessCollection<FoundationRating> RatingPunchingYList
        {
            get { return _ratingPunchingYList; }
            set
            {
                if (value != _ratingPunchingYList)
                {
                    _ratingPunchingYList = value;
                    NotifyPropertyChanged("RatingPunchingYList");
                }
            }
        }
        BusinessCollection<FoundationRating> _ratingShearXList;
        public BusinessCollection<FoundationRating> RatingShearXList
        {
            get { return _ratingShearXList; }
            set
            {
                if (value != _ratingShearXList)
                {
                    _ratingShearXList = value;
                    NotifyPropertyChanged("RatingShearXList");
                }
            }
        }
        BusinessCollection<FoundationRating> _ratingShearYList;
        public BusinessCollection<FoundationRating> RatingShearYList
        {
            get { return _ratingShearYList; }
            set
            {
                if (value != _ratingShearYList)
                {
                    _ratingShearYList = value;
                    NotifyPropertyChanged("RatingShearYList");
                }
            }
        }
        BusinessCollection<FoundationRating> _ratingLocalCompressionList;
        public BusinessCollection<FoundationRating> RatingLocalCompressionList
        {
            get { return _ratingLocalCompressionList; }
            set
            {
                if (value != _ratingLocalCompressionList)
                {
                    _ratingLocalCompressionList = value;
                    NotifyPropertyChanged("RatingLocalCompressionList");
                }
            }
        }
        /// <summary>
        /// The two flexural result lists hold FoundationAs items rather than FoundationRating.
        /// </summary>
        BusinessCollection<FoundationAs> _resultFlexuralXList;
        public BusinessCollection<FoundationAs> ResultFlexuralXList
        {
            get { return _resultFlexuralXList; }
            set
            {
                if (value != _resultFlexuralXList)
                {
                    _resultFlexuralXList = value;
                    NotifyPropertyChanged("ResultFlexuralXList");
                }
            }
        }
        BusinessCollection<FoundationAs> _resultFlexuralYList;
        public BusinessCollection<FoundationAs> ResultFlexuralYList
        {
            get { return _resultFlexuralYList; }
            set
            {
                if (value != _resultFlexuralYList)
                {
                    _resultFlexuralYList = value;
                    NotifyPropertyChanged("ResultFlexuralYList");
                }
            }
        }
        /// <summary>
        /// A new CompositeCollection is built on every read, with one CollectionContainer per rack.
        /// Each container's Collection is bound to that rack's BarList property rather than copied.
        /// For example, two racks yield two containers. Because the result is rebuilt on every
        /// read, UI bound here picks up added or removed racks only after a BarList notification.
        /// </summary>
        public CompositeCollection BarList
        {
            get
            {
                CompositeCollection cc = new CompositeCollection();
                foreach (Rack r in _rackList)
                {
                    CollectionContainer cd = new CollectionContainer();
                    BindingOperations.SetBinding(cd, CollectionContainer.CollectionProperty,
                        new Binding() { Source = r, Path = new PropertyPath("BarList") });
                    cc.Add(cd);
                }
                return cc;
            }
        }
        /// <summary>
        /// The signature matches NotifyCollectionChangedEventHandler. The event arguments are
        /// ignored, so any add, remove, move or reset on the rack list raises BarList.
        /// </summary>
        public void NotifyBarListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged("BarList");
        }
        /// <summary>
        /// Each call adds another subscription to the same list, so this runs exactly once on each
        /// construction path: the default constructor and OnDeserialized.
        /// </summary>
        private void BindRackCollcectionChanged()
        {
            _rackList.CollectionChanged += new NotifyCollectionChangedEventHandler(NotifyBarListChanged);
        }
        #endregion
        // 设置组合
        public void SetCombList()
        {
            // This passes the current combination list to CombCoef.SetCombList. It runs in the
            // default constructor after _caseCombList has been created, and may be called again
            // later.
            CombCoef.SetCombList(_caseCombList);
        }

        // 检查管道是否设置
        public bool CheckPipeActive()
        {
            // This returns false when no pipe is active, when the first layer has no main pipe,
            // or, with two layers, when the second has none. _layerInfoList must hold one entry,
            // or two when Is2Layers is true, or the indexing throws. A fresh model returns true.
            if (_pipeActive == null) return false;
            if (_layerInfoList[0].PipeMain == null) return false;
            if (Is2Layers && _layerInfoList[1].PipeMain == null) return false;
            return true;
        }
    }

    /// <summary>
    /// The underlying values are RackBeam 0, PipeBeam 1, LongBeam 2 and TransBeam 3. The three
    /// alias names reuse existing values rather than adding new ones.
    /// </summary>
    public enum BeamClass
    {
        /// <summary>
        /// 管架一般梁
        /// </summary>
        RackBeam,
        /// <summary>
        /// 管道帮助梁
        /// </summary>
        PipeBeam,
        /// <summary>
        /// 管架纵向辅助梁
        /// </summary>
        LongBeam,
        /// <summary>
        /// 横梁辅助梁
        /// </summary>
        TransBeam,

        /// <summary>
        /// 别名
        /// </summary>
        Beam = PipeBeam,
        /// <summary>
        /// Because the aliases share values, Beam == PipeBeam is true, and a switch cannot list
        /// both names as separate cases. ToString on such a value may return either name.
        /// </summary>
        BeamLong = LongBeam,
        BeamTrans = TransBeam,
    }
    /// <summary>
    /// The underlying values are EL 0, Layer1 1 and Layer2 2, so a default-initialized field means
    /// EL.
    /// </summary>
    public enum BeamPostion
    {
        /// <summary>
        /// 指定高程
        /// </summary>
        EL,
        /// <summary>
        /// 第一层
        /// </summary>
        Layer1,
        /// <summary>
        /// 第二层
        /// </summary>
        Layer2
    }
    /// <summary>
    /// The numeric values are Col2 0 and Col4 1, so casting to int does not give the column count.
    /// </summary>
    public enum ColCount
    {
        Col2, Col4
    }
}
