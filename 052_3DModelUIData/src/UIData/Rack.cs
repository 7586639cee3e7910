/*
 * Models one rack of the structure as a change-notifying business object: type, layer count and
 * heights, stiffness, column and brace options, dimensions, pipe loads, beams, foundation,
 * sections, and lists of joints, supports and bars. A new rack starts with default lengths, two
 * pipe-load entries and six beams that point back to it. IsFirstInList, CanHasBraceCol and Spacing
 * depend on the rack's place in its owning RackList, so setters and NotifyOwnerListChanged
 * re-raise them when their inputs change. Layer height changes reach the beams through
 * BindELBeamChanged. That hook is wired when LayerInfoList is assigned and again after
 * deserialization.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using GUIT;
using FENVORIX;
using FEMModelUI;
using CommonT;

namespace UIData
{
    [Serializable]
    public class Rack: BusinessBase
    {
        #region Licycle

        /// <summary>
        /// Every collection except the layer info list is created here. The layer info, owner list,
        /// sections and foundation stay null, so IsFirstInList, Spacing and the beams' layer EL
        /// values need those set before they are read.
        /// </summary>
        public Rack()
        {
            _forceHorPipeList = new BusinessCollection<double>();
            _jointList = new BusinessCollection<Joint>();
            _supportList = new BusinessCollection<Joint>();
            _barList = new BusinessCollection<Bar>();
            _barLayer1List = new BusinessCollection<Bar>();
            _barLayer2List = new BusinessCollection<Bar>();

            _beamList = new BeamList();
            _name = "J";
            _lengthLong = 2.0;
            _lengthTrans = 3.0;
            _forceHorPipeList.Add(150.0);
            _forceHorPipeList.Add(150.0);
            // InitBeamList must run after _beamList is created, because it adds the default beams
            // into it.
            InitBeamList();
        }
        /// <summary>
        /// Builds pipe, longitudinal and transverse beams at Layer1 and Layer2 each, giving six
        /// beams in a fixed order, with upper beams at Layer1 and lower ones at Layer2. Postion is
        /// set through the property, so each beam raises notifications that have no listeners yet.
        /// </summary>
        private void InitBeamList()
        {
            Beam beamP1 = new Beam(this, "GL-1", BeamClass.PipeBeam);
            beamP1.Postion = BeamPostion.Layer1;
            beamP1.Message = "上层管道梁";
            _beamList.Add(beamP1);
            Beam beamP2 = new Beam(this, "GL-2", BeamClass.PipeBeam);
            beamP2.Postion = BeamPostion.Layer2;
            beamP2.Message = "下层管道梁";
            _beamList.Add(beamP2);

            Beam beamL1 = new Beam(this, "ZL-1", BeamClass.LongBeam);
            beamL1.Postion = BeamPostion.Layer1;
            beamL1.Message = "上层纵梁";
            _beamList.Add(beamL1);
            Beam beamL2 = new Beam(this, "ZL-2", BeamClass.LongBeam);
            beamL2.Postion = BeamPostion.Layer2;
            beamL2.Message = "下层纵梁";
            _beamList.Add(beamL2);

            Beam beamT1 = new Beam(this, "HL-1", BeamClass.TransBeam);
            beamT1.Postion = BeamPostion.Layer1;
            beamT1.Message = "上层横梁";
            _beamList.Add(beamT1);
            Beam beamT2 = new Beam(this, "HL-2", BeamClass.TransBeam);
            beamT2.Postion = BeamPostion.Layer2;
            beamT2.Message = "下层横梁";
            _beamList.Add(beamT2);
        }
        /// <summary>
        /// Chains to the default constructor first, so the collections and six default beams exist
        /// before the name is replaced.
        /// </summary>
        public Rack(String name)
            : this()
        {
            _name = name;
        }
        #endregion
        #region serialization
        //序列化对象中不要引用static变量，不要对基类进行版本控制…… … 类似操作
        private const int _version = 0;
        /// <summary>
        /// Every field is rebuilt from the key GetObjectData writes. Lookups are by name, so the
        /// differing order (for example _stiffness read before _countLayers) does not matter. Each
        /// placeholder created before a GetValue call only supplies a type and is replaced by the
        /// stored value.
        /// </summary>
        protected Rack(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            _name = string.Empty;
            _name = (string)info.GetValue("_name", _name.GetType());

            _ownerList = new RackList();
            _ownerList = (RackList)info.GetValue("_ownerList", _ownerList.GetType());

            _stiffness = (RackStiffness)info.GetValue("_stiffness", _stiffness.GetType());
            _countLayers = (int)info.GetValue("_countLayers", _countLayers.GetType());
            _layerInfoList = new LayerInfoList();
            _layerInfoList = (LayerInfoList)info.GetValue("_layerInfoList", _layerInfoList.GetType());

            _typeRack = (RackType)info.GetValue("_typeRack", _typeRack.GetType());
            _countCol = (ColCount)info.GetValue("_countCol", _countCol.GetType());
            _hasBraceCol = (bool)info.GetValue("_hasBraceCol", _hasBraceCol.GetType());

            _lengthLong = (double)info.GetValue("_lengthLong", _lengthLong.GetType());
            _lengthTrans = (double)info.GetValue("_lengthTrans", _lengthTrans.GetType());
            _spacing = (double)info.GetValue("_spacing", _spacing.GetType());

            _forceHorPipeList = new BusinessCollection<double>();
            _forceHorPipeList = (BusinessCollection<double>)info.GetValue("_forceHorPipeList", _forceHorPipeList.GetType());

            _beamList = new BeamList();
            _beamList = (BeamList)info.GetValue("_beamList", _beamList.GetType());

            _foundation = new Foundation();
            _foundation = (Foundation)info.GetValue("_foundation", _foundation.GetType());

            // typeof is used for the sections because these fields are still null here and GetType
            // on them would throw.
            _sectionCol = (Section)info.GetValue("_sectionCol", typeof(Section));
            _sectionBrace = (Section)info.GetValue("_sectionBrace", typeof(Section));

            _jointList = new BusinessCollection<Joint>();
            _jointList = (BusinessCollection<Joint>)info.GetValue("_jointList", _jointList.GetType());
            _supportList = new BusinessCollection<Joint>();
            _supportList = (BusinessCollection<Joint>)info.GetValue("_supportList", _supportList.GetType());
            _barList = new BusinessCollection<Bar>();
            _barList = (BusinessCollection<Bar>)info.GetValue("_barList", _barList.GetType());
            _barLayer1List = new BusinessCollection<Bar>();
            _barLayer1List = (BusinessCollection<Bar>)info.GetValue("_barLayer1List", _barLayer1List.GetType());
            _barLayer2List = new BusinessCollection<Bar>();
            _barLayer2List = (BusinessCollection<Bar>)info.GetValue("_barLayer2List", _barLayer2List.GetType());
        }

        /// <summary>
        /// Runs once deserialization has finished and connects the beam list to the layer info's
        /// height-change event, as the LayerInfoList setter does. Both _layerInfoList and _beamList
        /// must be non-null in the stored data.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            BindELBeamChanged();
        }

        /// <summary>This member must be public due to restrictions in Silverlight</summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //移动属性包和，ObjectState、IsFrozen等
            base.GetObjectData(info, context);
            // Each value goes under the key the deserialization constructor reads; renaming a key
            // on only one side breaks loading.
            info.AddValue("Version", _version);

            info.AddValue("_name", _name);
            info.AddValue("_ownerList", _ownerList);
            info.AddValue("_countLayers", _countLayers);
            info.AddValue("_layerInfoList", _layerInfoList);

            info.AddValue("_typeRack", _typeRack);
            info.AddValue("_stiffness", _stiffness);
            info.AddValue("_countCol", _countCol);
            info.AddValue("_hasBraceCol", _hasBraceCol);

            info.AddValue("_lengthLong", _lengthLong);
            info.AddValue("_lengthTrans", _lengthTrans);
            info.AddValue("_spacing", _spacing);
            info.AddValue("_forceHorPipeList", _forceHorPipeList);
            info.AddValue("_beamList", _beamList);
            info.AddValue("_foundation", _foundation);

            info.AddValue("_sectionCol", _sectionCol);
            info.AddValue("_sectionBrace", _sectionBrace);

            info.AddValue("_jointList", _jointList);
            info.AddValue("_supportList", _supportList);
            info.AddValue("_barList", _barList);
            info.AddValue("_barLayer1List", _barLayer1List);
            info.AddValue("_barLayer2List", _barLayer2List);
        }

        #endregion
        /// <summary>
        /// MemberwiseClone shares every reference field, so only the pipe load list and beam list
        /// get fresh copies. Joints, supports, bars, layer info, foundation, sections and the owner
        /// list stay shared, and the copied beams still name the original rack as OwnerRack.
        /// </summary>
        public Rack CopeDeep()
        {
            Rack result = (Rack)this.MemberwiseClone();
            result._forceHorPipeList = new BusinessCollection<double>();
            // Doubles are value types, so each added item is an independent entry in the new list.
            foreach(double item in _forceHorPipeList)
            {
                double forcehor = (double)item;
                result._forceHorPipeList.Add(forcehor);
            }
            result._beamList = _beamList.CopeDeep();
            return result;
        }
        #region Fields
        /// <summary>架子名称</summary>
        private String _name;
        public String Name
        {
            get { return _name; }
            set
            {
                //值的改变伴随着许多检测、通知、事件触发
                if (value == null) value = string.Empty;
                if (!value.Equals(_name))
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        private RackList _ownerList;
        /// <summary>
        /// 货架集合，主要用于在货架改动中，Design层高
        /// 也用于设计斜撑时，查找上一榀架子，同时也说明货架之间的高度关系
        /// 主料使用了每榀架子的高度信息，需要绑定每个架子的层高信息
        /// 只能被 RackList 对象修改，向上查找方便得到荷料
        /// </summary>
        public RackList OwnerList
        {
            get { return _ownerList; }
            set
            {
                if (value != _ownerList)
                {
                    // The rack's place in the new list decides the first-in-list and brace flags,
                    // so they are re-raised too.
                    _ownerList = value;
                    NotifyPropertyChanged("OwnerList");
                    NotifyPropertyChanged("IsFirstInList");
                    NotifyPropertyChanged("IsNotFirstInList");
                    NotifyPropertyChanged("CanHasBraceCol");//斜撑数量
                }
            }
        }
        /// <summary>
        /// 改变当前货架的所在货架集合的改变
        /// </summary>
        public void NotifyOwnerListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The signature fits NotifyCollectionChangedEventHandler, so this can be attached to a
            // collection's CollectionChanged. Spacing is included because a first rack reports
            // 0.0, so reordering can change it.
            NotifyPropertyChanged("OwnerList");
            NotifyPropertyChanged("IsFirstInList");
            NotifyPropertyChanged("IsNotFirstInList");
            NotifyPropertyChanged("CanHasBraceCol");//斜撑数量
            NotifyPropertyChanged("Spacing");
        }
        #region 架子集合
        /// <summary>
        /// 若是在架子集合中的第一个，就为true
        /// </summary>
        public bool IsFirstInList
        {
            get
            {
                // Needs _ownerList set and non-empty: a null list throws, and First throws on an
                // empty sequence. For a list [A, B], A gives true and B false.
                return _ownerList.First() == this;
            }
        }
        /// <summary>
        /// 若是在架子集合中的第二个或者更后，就为true 
        /// </summary>
        public bool IsNotFirstInList
        {
            get
            {
                return !IsFirstInList;
            }
        }
        #endregion
        /// <summary>
        /// 架子的类型：管道架、纵梁架、横梁架
        /// 以 RackType 为类型防止 非法的 RackType 值
        /// </summary>
        RackType _typeRack;
        public RackType TypeRack
        {
            get { return _typeRack; }
            set
            {
                // IsLongBeamRack and both brace flags depend on the type, so they are re-raised
                // with it.
                if(value != _typeRack)
                {
                    _typeRack = value;
                    NotifyPropertyChanged("TypeRack");
                    NotifyPropertyChanged("IsLongBeamRack");
                    NotifyPropertyChanged("CanHasBraceCol");
                    NotifyPropertyChanged("IsValidBraceCol");
                }
            }
        }
        /// <summary>
        /// 是否是纵梁
        /// </summary>
        public bool IsLongBeamRack
        {
            get { return _typeRack == RackType.LongBeam; }
        }

        /// <summary>
        /// 表示该货架是单层或者是双层
        /// </summary>
        int _countLayers;
        public int CountLayers
        {
            get { return _countLayers; }
            set
            {
                // Is2Layers is true only for exactly 2, so a count of 1 or any other value reads
                // as not two-layer.
                if(value != _countLayers)
                {
                    _countLayers = value;
                    NotifyPropertyChanged("CountLayers");
                    NotifyPropertyChanged("Is2Layers");
                }
            }
        }
        LayerInfoList _layerInfoList;
        public LayerInfoList LayerInfoList
        {
            get { return _layerInfoList; }
            set
            {
                // After storing the new list, BindELBeamChanged hooks its ELBeamChanged event so
                // each beam re-raises EL when layer heights change. Both value and _beamList must
                // be non-null at this point.
                if(value != _layerInfoList)
                {
                    _layerInfoList = value;
                    NotifyPropertyChanged("LayerInfoList");
                    BindELBeamChanged();
                }
            }
        }

        public bool Is2Layers
        {
            get { return CountLayers == 2; }
        }

        /// <summary> 双排侧向刚度类型 </summary>
        RackStiffness _stiffness;
        public RackStiffness Stiffness
        {
            get { return _stiffness; }
            set
            {
                if (value != _stiffness)
                {
                    // Is4Cols depends on stiffness as well as column count, so both setters
                    // re-raise it.
                    _stiffness = value;
                    //层面结构需要重新生成高度信息
                    NotifyPropertyChanged("Stiffness");
                    NotifyPropertyChanged("IsFixedStiffness");
                    NotifyPropertyChanged("Is4Cols");

                }
            }
        }
        public bool IsFixedStiffness
        {
            get { return _stiffness == RackStiffness.FixedFootings; }
        }

        //单个货架双排时，双排连接刚度
        //2代表增加连接刚度3个斜撑
        ColCount _countCol;
        public ColCount CountCol
        {
            get { return _countCol; }
            set
            {
                if (value != _countCol)
                {
                    _countCol = value;
                    //层面结构需要重新生成高度信息
                    NotifyPropertyChanged("CountCol");
                    NotifyPropertyChanged("Is4Cols");
                }
            }
        }
        public bool Is4Cols
        {
            // Four columns count only with fixed footings: FixedFootings with Col4 gives true,
            // while Col4 with any other stiffness gives false.
            get { return IsFixedStiffness && _countCol == ColCount.Col4; }
        }
        private bool _hasBraceCol;
        public bool HasBraceCol
        {
            get { return _hasBraceCol; }
		    set
            {
                if(value != _hasBraceCol)
                {
                    _hasBraceCol = value;
                    NotifyPropertyChanged("HasBraceCol");
                    NotifyPropertyChanged("IsValidBraceCol");
                }
            }
        }
        /// <summary>
        /// 可以设置斜撑，只有主场架且不是第一个架子
        /// </summary>
        public bool CanHasBraceCol
        {
            // A LongBeam rack first in its list gives false, and the same rack in second place
            // gives true; the TypeRack and OwnerList setters re-raise this flag.
            get { return IsLongBeamRack && IsNotFirstInList; }
        }
        /// <summary>
        /// 设置斜撑且真否设置
        /// </summary>
        public bool IsValidBraceCol
        {
            // A requested brace on a first rack still gives false. The stored flag is kept, so
            // moving the rack later in the list can make it valid.
            get { return CanHasBraceCol && _hasBraceCol; }
        }
        #region 尺寸设置
        /// <summary>
        /// 纵向长
        /// </summary>
        double _lengthLong;
        public double LengthLong
        {
            get { return _lengthLong; }
            set
            {
                if (value != _lengthLong)
                {
                    _lengthLong = value;
                    NotifyPropertyChanged("LengthLong");
                }
            }
        }
        /// <summary>
        /// 横向长
        /// </summary>
        double _lengthTrans;
        public double LengthTrans
        {
            get { return _lengthTrans; }
            set
            {
                if (value != _lengthTrans)
                {
                    _lengthTrans = value;
                    NotifyPropertyChanged("LengthTrans");
                }
            }
        }
        /// <summary>
        /// 架间距
        /// </summary>
        double _spacing;
        public double Spacing
        {
            get
            {
                // A first rack always reports 0.0 but keeps its stored _spacing, which shows again
                // if the rack moves later. The setter compares with the stored field, so setting a
                // first rack's spacing notifies while the getter still returns 0.0.
                if (IsFirstInList)
                    return 0.0;
                return _spacing;
            }
            set
            {
                if (value != _spacing)
                {
                    _spacing = value;
                    NotifyPropertyChanged("Spacing");
                }
            }
        }
        #endregion
        /// <summary>管道水平设计荷载</summary>
        BusinessCollection<double> _forceHorPipeList;
        public BusinessCollection<double> ForceHorPipeList
        {
            get { return _forceHorPipeList; }
            set
            {
                if(value != _forceHorPipeList)
                {
                    _forceHorPipeList = value;
                    NotifyPropertyChanged("ForceHorPipeList");
                }
            }
        }
        /// <summary>
        /// 管道梁*2,横梁*2,纵梁*2
        /// </summary>
        BeamList _beamList;
        public BeamList BeamList
        {
            get { return _beamList; }
            set
            {
                if(value != _beamList)
                {
                    _beamList = value;
                    NotifyPropertyChanged("BeamList");
                }
            }
        }
        Foundation _foundation;
        public Foundation Foundation
        {
            get { return _foundation; }
            set
            {
                if(value != _foundation)
                {
                    _foundation = value;
                    NotifyPropertyChanged("Foundation");
                }
            }
        }
        Section _sectionCol;
        public Section SectionCol
        {
            get { return _sectionCol; }
            set
            {
                if(value != _sectionCol)
                {
                    _sectionCol = value;
                    NotifyPropertyChanged("SectionCol");
                }
            }
        }
        Section _sectionBrace;
        public Section SectionBrace
        {
            get { return _sectionBrace; }
            set
            {
                if(value != _sectionBrace)
                {
                    _sectionBrace = value;
                    NotifyPropertyChanged("SectionBrace");
                }
            }
        }
        BusinessCollection<Joint> _jointList;
        public BusinessCollection<Joint> JointList
        {
            get { return _jointList; }
            set
            {
                if (value != _jointList)
                {
                    _jointList = value;
                    NotifyPropertyChanged("JointList");
                }
            }
        }
        BusinessCollection<Joint> _supportList;
        public BusinessCollection<Joint> SupportList
        {
            get { return _supportList; }
            set
            {
                if (value != _supportList)
                {
                    _supportList = value;
                    NotifyPropertyChanged("SupportList");
                }
            }
        }
        BusinessCollection<Bar> _barList;
        public BusinessCollection<Bar> BarList
        {
            get { return _barList; }
            set
            {
                if (value != _barList)
                {
                    _barList = value;
                    NotifyPropertyChanged("BarList");
                }
            }
        }
        BusinessCollection<Bar> _barLayer1List;
        public BusinessCollection<Bar> BarLayer1List
        {
            get { return _barLayer1List; }
            set
            {
                if (value != _barLayer1List)
                {
                    _barLayer1List = value;
                    NotifyPropertyChanged("BarLayer1List");
                }
            }
        }
        BusinessCollection<Bar> _barLayer2List;
        public BusinessCollection<Bar> BarLayer2List
        {
            get { return _barLayer2List; }
            set
            {
                if (value != _barLayer2List)
                {
                    _barLayer2List = value;
                    NotifyPropertyChanged("BarLayer2List");
                }
            }
        }
        #endregion

        
        /// <summary>
        /// Each call adds the handler with +=, and the method group binds to the beam list object
        /// held at the moment of the call.
        /// </summary>
        private void BindELBeamChanged()
        {
            _layerInfoList.ELBeamChanged += _beamList.NotifyELChanged;
        }

        /// <summary>
        /// LINQ Contains uses Foundation's default equality, so the result follows its Equals
        /// (reference identity unless overridden); a null foundations argument throws
        /// ArgumentNullException.
        /// </summary>
        public bool CheckFoundation(IEnumerable<Foundation> foundations)
        {
           return foundations.Contains(_foundation);
        }





    }
}
