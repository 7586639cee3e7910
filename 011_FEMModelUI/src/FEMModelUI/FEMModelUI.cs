/*
 * Defines the serializable objects of a finite-element model: supports, joints, sections,
 * coordinate systems, load polygons, load items and case combinations, plus a label converter and
 * joint geometry helpers. Each class derives from BusinessBase, and its property setters skip
 * unchanged values before calling NotifyPropertyChanged. Persistence follows the ISerializable
 * pattern: GetObjectData writes a version entry and named fields, and a protected constructor
 * checks that version with CheckVersion and reads the same keys back. The two load-polygon classes
 * also expose ValueChanged, forwarding each handler to their force collection and moving it when
 * that collection is replaced.
 */
using System;
using System.Linq;
using CommonT;
using MatrixT;
using System.Runtime.Serialization;
using System.Security.Permissions;
using GeometryUI.Shape;

namespace FEMModelUI
{
    using GUIT;
    /// <summary>
    /// A support attached to one Joint, with a six-component tuple of SupportCondition values, a
    /// display number and a Guid identity.
    /// </summary>
    [Serializable]
    public class Support :
        BusinessBase,
        ICloneDeep<Support>, INumber
    {
        /// <summary>
        /// Schema version written under "Version" by GetObjectData and passed to CheckVersion when
        /// reading, so both directions always agree on this one constant.
        /// </summary>
        private const int _version = 0;

        Guid _id;
        string _name;
        int _number;
        Joint _joint;
        SixTuple<SupportCondition> _condition;

        public Support()
        {
            // Only the Id is assigned here; _name, _joint and _condition stay null and _number
            // stays 0 until set, and Clone needs _condition set because it calls
            // _condition.Clone().
            _id = Guid.NewGuid();
        }

        // Required constructor
        protected Support(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The version is checked before any field is read; every key read below matches a key
            // written in GetObjectData, so the two lists have to change together.
            CheckVersion(info, "Version", _version);

            info.GetValue("_id", ref _id);
            info.GetValue("_name", ref _name);
            info.GetValue("_number", ref _number);
            info.GetValue("_joint", ref _joint);
            info.GetValue("_condition", ref _condition);
        }

        /// <summary>
        /// Callers of GetObjectData must hold the serialization-formatter permission demanded by
        /// this attribute.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize anything from GUIT.Business base like if it manages type information
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_id", _id);
            info.AddValue("_name", _name);
            info.AddValue("_number", _number);
            info.AddValue("_joint", _joint);
            info.AddValue("_condition", _condition);
        }

        public Support Clone()
        {
            // MemberwiseClone copies every field, so the copy keeps the same name, number and the
            // same Joint instance; only the Id and the condition tuple are replaced below.
            Support item = (Support)MemberwiseClone();
            // A fresh Guid keeps the clone from sharing identity with the original.
            item._id = Guid.NewGuid();
            // Cloning the tuple means editing the copy's conditions leaves the original untouched;
            // with a null _condition this line throws NullReferenceException.
            item._condition = _condition.Clone();
            return item;
        }

        public override string ToString()
        {
            // Number comes first, then name, joint, condition and Id, each rendered by its own
            // ToString.
            return string.Format("{0}, {1}, {2}, {3}, {4}",
                _number,
                _name,
                _joint,
                _condition,
                _id);
        }

        public Guid Id
        {
            get
            {
                return _id;
            }

            set
            {
                // Assigning the value already held returns here without raising a notification;
                // the other setters in this document follow the same early-return rule.
                if (value == _id)
                    return;
                _id = value;
                NotifyPropertyChanged("Id");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (value == _name)
                    return;
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public int Number
        {
            get
            {
                return _number;
            }

            set
            {
                if (value == _number)
                    return;
                _number = value;
                NotifyPropertyChanged("Number");
            }
        }

        public Joint Joint
        {
            get
            {
                return _joint;
            }

            set
            {
                if (_joint == value)
                    return;
                _joint = value;
                NotifyPropertyChanged("Joint");
            }
        }
        

        public SixTuple<SupportCondition> Condition
        {
            get
            {
                return _condition;
            }

            set
            {
                if (_condition == value)
                    return;
                _condition = value;
                NotifyPropertyChanged("Condition");
            }
        }
    }  

    /// <summary>
    /// Supplies six fixed labels for SixTupleComponent values to EnumConverterBase through
    /// GetNames.
    /// </summary>
    public class OrientationToForceIntComponentConverter : EnumConverterBase<SixTupleComponent>
    {
        /// <summary>
        /// Position in this array is the order GetNames returns; GetNamesSorted lists the same six
        /// strings in a different order.
        /// </summary>
        static readonly string[] _names = new[]
        {
             "N", "Vy", "Vx", "T", "My", "Mx"
        };       

        /// <summary>
        /// Names and GetNames both return this single static array rather than a copy, so a caller
        /// writing into it changes the labels every other caller sees.
        /// </summary>
        public static string[] Names { get { return _names; } }

        public static string[] GetNamesSorted()
        {           
            // A new array is built on each call, so callers may modify the result without
            // affecting _names.
            return new[] { "N", "Vx", "Vy", "Mx", "My", "T" };

        }
        public override string[] GetNames()
        {           
            return _names;
        }        
    }
     

    public static class JointExtensions
    {
        /// <summary>
        /// Центр между узлами.
        /// </summary>
        public static Joint Center(this Joint joint1, Joint joint2, string name)
        {          
            // The result is a new Joint built from the two positions via Average; through the
            // Joint constructor it gets a fresh Guid, and its Number stays 0.
            return new Joint(name, joint1.Position.Average(joint2.Position));
        }

        /// <summary>
        /// Расстояние между узлами
        /// </summary>
        public static double Distance(this Joint joint1, Joint joint2)
        {
            var pos1 = joint1.Position;
            var pos2 = joint2.Position;

           // Euclidean distance in three dimensions: for (0,0,0) and (3,4,12) the squares are
           // 9+16+144=169, giving 13; the order of the two joints does not matter and equal
           // positions give 0.
           return Math.Sqrt(Math.Pow(pos1.X - pos2.X, 2) + Math.Pow(pos1.Y - pos2.Y, 2) + Math.Pow(pos1.Z - pos2.Z, 2));

        }
    }
       

    /// <summary>
    /// A line load described by the ForceConcLine at its start and the one at its end.
    /// </summary>
    [Serializable]
    public class ForceDistrLine : BusinessBase
    {
        private const int _version = 0;

        ForceConcLine _start;
        ForceConcLine _end;

        public ForceDistrLine()
        {
            // Both ends are created up front, so Start and End are non-null after default
            // construction; the deserializing constructor takes them from the stream instead.
            _start = new ForceConcLine(); _end = new ForceConcLine();
        }

        // Required constructor
        protected ForceDistrLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_start", ref _start);
            info.GetValue("_end", ref _end);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize anything from GUIT.Business base like if it manages type information
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_start", _start);
            info.AddValue("_end", _end);
        }

        public ForceConcLine Start { get { return _start; } set { if (value != _start) { _start = value; NotifyPropertyChanged("Start"); } } }
        public ForceConcLine End { get { return _end; } set { if (value != _end) { _end = value; NotifyPropertyChanged("End"); } } }
    }

    /// <summary>
    /// A named GUIT.Matrix that can be serialized and deep-cloned; unlike Support and Joint it
    /// carries no Guid.
    /// </summary>
    [Serializable]
    public class CS :
        BusinessBase,
        ICloneDeep<CS>
    {
        private const int _version = 0;
        
        string _name;
        GUIT.Matrix _matrix;

        public CS()
        {          
            // Only the matrix is created; _name stays null until set.
            _matrix = new GUIT.Matrix();
        }

        // Required constructor
        protected CS(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_name", ref _name);
            info.GetValue("_matrix", ref _matrix);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize anything from GUIT.Business base like if it manages type information
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_name", _name);
            info.AddValue("_matrix", _matrix);
        }


        public CS Clone()
        {
            // The copy shares the name string and gets its own matrix below, so edits to the
            // clone's matrix do not reach the original.
            CS item = (CS)MemberwiseClone();           
            item._matrix = _matrix.Clone();
            return item;
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}",
                _name,
                _matrix);
        }    
        
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (value == _name)
                    return;
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public GUIT.Matrix Matrix
        {
            get
            {
                return _matrix;
            }

            set
            {
                if (_matrix == value)
                    return;
                _matrix = value;
                NotifyPropertyChanged("Matrix");
            }
        } 

    }


    /// <summary>
    /// Links one Bar to one LoadCase and one BarLoad; it has neither ValueChanged nor Clone, unlike
    /// the generic LoadItem.
    /// </summary>
    [Serializable]
    public class BarLoadItem :
        BusinessBase
    {
        private const int _version = 0;

        
        Bar _bar;
        LoadCase _loadCase;
        BarLoad _load;

        /// <summary>
        /// All three references stay null after this constructor.
        /// </summary>
        public BarLoadItem()
        {
           
        }

        /// <summary>
        /// The three arguments are stored as given, so the item refers to the caller's instances.
        /// </summary>
        public BarLoadItem(Bar bar, LoadCase loadCase, BarLoad load)
        {
            _bar = bar;
            _loadCase = loadCase;
            _load = load;
        }

        // Required constructor
        protected BarLoadItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_bar", ref _bar);
            info.GetValue("_loadCase", ref _loadCase);
            info.GetValue("_load", ref _load);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize anything from GUIT.Business base like if it manages type information
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_bar", _bar);
            info.AddValue("_loadCase", _loadCase);
            info.AddValue("_load", _load);
        }

        public Bar Bar
        {
            get
            {
                return _bar;
            }

            set
            {
                if (_bar == value)
                    return;
                _bar = value;
                NotifyPropertyChanged("Bar");
            }
        }

        public LoadCase LoadCase
        {
            get
            {
                return _loadCase;
            }

            set
            {
                if (_loadCase == value)
                    return;
                _loadCase = value;
                NotifyPropertyChanged("LoadCase");
            }
        }

        public BarLoad Load
        {
            get
            {
                return _load;
            }

            set
            {
                if (_load == value)
                    return;
                _load = value;
                NotifyPropertyChanged("Load");
            }
        }
             
    }
     

    /// <summary>
    /// A named list of six-component force tuples that reports its own edits and edits inside the
    /// list through ValueChanged.
    /// </summary>
    [Serializable]
    public class NodeLoadPoly :
        BusinessBase,
        IValueChanged
    {
        private const int _version = 0;
        
        string _name;       
        BusinessCollection<SixTuple<double>> _forces;

        /// <summary>
        /// Each handler goes into _valueChanged and is also registered deeply on _forces, so it
        /// fires for Name and Forces changes here and for whatever the collection reports; _forces
        /// must be non-null at subscribe and unsubscribe time.
        /// </summary>
        public event Action ValueChanged
        {
            add
            {
                _valueChanged += value;
                _forces.SubscribeValueChangedDeepHandler(value);
            }
            remove
            {
                _valueChanged -= value;
                _forces.UnsubscribeValueChangedDeepHandler(value);
            }
        }
        /// <summary>
        /// Backing delegate for the custom event; MoveDeepHandlers reads its invocation list to
        /// know which handlers to move to a new collection.
        /// </summary>
        event Action _valueChanged;
        /// <summary>
        /// Raises only the handlers stored here; the collection notifies its deep subscribers on
        /// its own.
        /// </summary>
        protected void HandleValueChanged()
        {
            if (_valueChanged != null)
                _valueChanged();
        }

        public NodeLoadPoly(string name)
        {
            _name = name;
            _forces = new BusinessCollection<SixTuple<double>>();
        }


        // Required constructor
        protected NodeLoadPoly(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This class uses the key "NodeLoadPolyVersion" instead of "Version", and
            // GetObjectData writes the same key. Handlers are not part of the stream because only
            // the keys below are written, so subscribers have to attach again after
            // deserialization.
            CheckVersion(info, "NodeLoadPolyVersion", _version);

            info.GetValue("_name", ref _name);
            info.GetValue("_forces", ref _forces);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize anything from GUIT.Business base like if it manages type information
            base.GetObjectData(info, context);

            info.AddValue("NodeLoadPolyVersion", _version);

            info.AddValue("_name", _name);
            info.AddValue("_forces", _forces);
        }
        
        public NodeLoadPoly Clone()
        {
            NodeLoadPoly item = (NodeLoadPoly)this.MemberwiseClone();
            // The force collection is deep-copied, so changing tuples in the clone leaves the
            // original list unchanged.
            item._forces = _forces.CloneDeep();
            return item;
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}",
                _name, 
                _forces);
        }

        /// <summary>
        /// A name change raises both the property notification and ValueChanged.
        /// </summary>
        public string Name { get { return _name; } set { if (value != _name) { _name = value; NotifyPropertyChanged("Name"); HandleValueChanged(); } } }
        /// <summary>
        /// MoveDeepHandlers runs before the assignment because it reads _forces as the old
        /// collection; ValueChanged is raised after it, so handlers already see the new list.
        /// </summary>
        public BusinessCollection<SixTuple<double>> Forces { get { return _forces; } set { if (value != _forces) { MoveDeepHandlers(value); _forces = value; NotifyPropertyChanged("Forces"); HandleValueChanged(); } } }

        /// <summary>
        /// Each subscribed handler is detached from the current collection and attached to the
        /// target, so with handlers A and B both leave the old list and join the new one; a null on
        /// either side is skipped, so setting Forces to null only detaches.
        /// </summary>
        private void MoveDeepHandlers(BusinessCollection<SixTuple<double>> target)
        {
            if (_valueChanged == null)
                return;
            foreach (Action handler in _valueChanged.GetInvocationList())
            {
                if (_forces != null)
                    _forces.UnsubscribeValueChangedDeepHandler(handler);
                if (target != null)
                    target.SubscribeValueChangedDeepHandler(handler);
            }
        }

    }

    /// <summary>
    /// A named combination holding a list of double coefficients and a Guid identity.
    /// </summary>
    [Serializable]
    public class CaseComb :
        BusinessBase
    {
        private const int _version = 0;

        Guid _id;
        string _name;
        BusinessCollection<double> _coefList;

        public CaseComb(string name, BusinessCollection<double> coefList)
        {
            _id = Guid.NewGuid();
            _name = name;
            // The list is stored by reference, so later changes the caller makes to it show up
            // here.
            _coefList = coefList;
        }

        /// <summary>
        /// With only a name, the combination starts with an empty coefficient list.
        /// </summary>
        public CaseComb(string name):
            this(name, new BusinessCollection<double>())
        {
        }


        // Required constructor
        protected CaseComb(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_id", ref _id);
            info.GetValue("_name", ref _name);
            info.GetValue("_coefList", ref _coefList);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize anything from GUIT.Business base like if it manages type information
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_id", _id);
            info.AddValue("_name", _name);
            info.AddValue("_coefList", _coefList);
        }

        public Guid Id
        {
            get
            {
                return _id;
            }

            set
            {
                if (value == _id)
                    return;
                _id = value;
                NotifyPropertyChanged("Id");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (value == _name)
                    return;
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public BusinessCollection<double> CoefList
        {
            get
            {
                return _coefList;
            }

            set
            {
                if (_coefList == value)
                    return;
                _coefList = value;
                NotifyPropertyChanged("CoefList");
            }
        }
    }

    /// <summary>
    /// A named record holding a model string, a message, six double values, a list of two-component
    /// vertices and a Shape, all written to and read from the stream.
    /// </summary>
    [Serializable]
    public class Section :
        BusinessBase
    {
        private const int _version = 0;

        Guid _id;
        string _name;
        string _model;
        string _message;
        double _Area, _Ix, _Iy, _J, _Asx, _Asy;
        BusinessCollection<TwoTuple<double>> _vertexList;

        GeometryUI.Shape.Shape _shape;

        public Section(string name)     
        {
            _id = Guid.NewGuid();
            // Everything else keeps its default: _model and _message are null, the six doubles are
            // 0, and _vertexList and _shape are null until set.
            _name = name;                  
        }

        // Required constructor
        protected Section(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_id", ref _id);
            info.GetValue("_name", ref _name);
            info.GetValue("_model", ref _model);
            info.GetValue("_message", ref _message);
            info.GetValue("_Area", ref _Area);
            info.GetValue("_Ix", ref _Ix);
            info.GetValue("_Iy", ref _Iy);
            info.GetValue("_J", ref _J);
            info.GetValue("_Asx", ref _Asx);
            info.GetValue("_Asy", ref _Asy);
            info.GetValue("_vertexList", ref _vertexList);
            info.GetValue("_shape", ref _shape);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize anything from GUIT.Business base like if it manages type information
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_id", _id);
            info.AddValue("_name", _name);
            info.AddValue("_model", _model);
            info.AddValue("_message", _message);
            info.AddValue("_Area", _Area);
            info.AddValue("_Ix", _Ix);
            info.AddValue("_Iy", _Iy);
            info.AddValue("_J", _J);
            info.AddValue("_Asx", _Asx);
            info.AddValue("_Asy", _Asy);
            info.AddValue("_vertexList", _vertexList);
            info.AddValue("_shape", _shape);
        }

        public Guid Id
        {
            get
            {
                return _id;
            }

            set
            {
                if (value == _id)
                    return;
                _id = value;
                NotifyPropertyChanged("Id");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (value == _name)
                    return;
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public string Model
        {
            get
            {
                return _model;
            }

            set
            {
                if (value == _model)
                    return;
                _model = value;
                NotifyPropertyChanged("Model");
            }
        }

        public string Message
        {
            get
            {
                return _message;
            }

            set
            {
                if (value == _message)
                    return;
                _message = value;
                NotifyPropertyChanged("Message");
            }
        }

        public double Area
        {
            get
            {
                return _Area;
            }

            set
            {
                // Doubles are compared with ==, and NaN never equals itself, so assigning NaN
                // always counts as a change and notifies again; the other double setters behave
                // the same way.
                if (value == _Area)
                    return;
                _Area = value;
                NotifyPropertyChanged("Area");
            }
        }

        public double Ix
        {
            get
            {
                return _Ix;
            }

            set
            {
                if (value == _Ix)
                    return;
                _Ix = value;
                NotifyPropertyChanged("Ix");
            }
        }

        public double Iy
        {
            get
            {
                return _Iy;
            }

            set
            {
                if (value == _Iy)
                    return;
                _Iy = value;
                NotifyPropertyChanged("Iy");
            }
        }

        public double J
        {
            get
            {
                return _J;
            }

            set
            {
                if (value == _J)
                    return;
                _J = value;
                NotifyPropertyChanged("J");
            }
        }

        public double Asx
        {
            get
            {
                return _Asx;
            }

            set
            {
                if (value == _Asx)
                    return;
                _Asx = value;
                NotifyPropertyChanged("Asx");
            }
        }

        public double Asy
        {
            get
            {
                return _Asy;
            }

            set
            {
                if (value == _Asy)
                    return;
                _Asy = value;
                NotifyPropertyChanged("Asy");
            }
        }

        public BusinessCollection<TwoTuple<double>> VertexList
        {
            get
            {
                return _vertexList;
            }

            set
            {
                if (_vertexList == value)
                    return;
                _vertexList = value;
                NotifyPropertyChanged("VertexList");
            }
        }

        /// <summary>
        /// Shape here is the type imported from GeometryUI.Shape, the same type as the _shape
        /// field.
        /// </summary>
        public Shape Shape
        {
            get
            {
                return _shape;
            }

            set
            {
                if (_shape == value)
                    return;
                _shape = value;
                NotifyPropertyChanged("Shape");
            }
        }
       
    }

    /// <summary>
    /// A named list of ForceConcLine values with a distribution mode and a position type; it
    /// reports edits through ValueChanged by the same mechanism as NodeLoadPoly.
    /// </summary>
    [Serializable]
    public class BarLoadPoly :
        BusinessBase,
        IValueChanged
    {
        private const int _version = 0;
        
        string _name;
        LoadDistrMode _distrMode;
        LoadPositionType _positionType;
        BusinessCollection<ForceConcLine> _forces;
        
        /// <summary>
        /// Subscribing also registers the handler deeply on _forces, so that collection must be
        /// non-null whenever handlers are added or removed.
        /// </summary>
        public event Action ValueChanged
        {
            add
            {
                _valueChanged += value;
                _forces.SubscribeValueChangedDeepHandler(value);
            }
            remove
            {
                _valueChanged -= value;
                _forces.UnsubscribeValueChangedDeepHandler(value);
            }
        }
        event Action _valueChanged;
        protected void HandleValueChanged()
        {
            if (_valueChanged != null)
                _valueChanged();
        }

        public BarLoadPoly(string name)     
        {            
            _name = name;            
            // _distrMode and _positionType keep their enum defaults until set.
            _forces = new BusinessCollection<ForceConcLine>();
        }


        // Required constructor
        protected BarLoadPoly(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The version key "BarLoadPolyVersion" must stay identical to the one written in
            // GetObjectData.
            CheckVersion(info, "BarLoadPolyVersion", _version);

            info.GetValue("_name", ref _name);
            info.GetValue("_distrMode", ref _distrMode);
            info.GetValue("_positionType", ref _positionType);
            info.GetValue("_forces", ref _forces);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize anything from GUIT.Business base like if it manages type information
            base.GetObjectData(info, context);

            info.AddValue("BarLoadPolyVersion", _version);

            info.AddValue("_name", _name);
            info.AddValue("_distrMode", _distrMode);
            info.AddValue("_positionType", _positionType);
            info.AddValue("_forces", _forces);
        }

        public BarLoadPoly Clone()
        {
            BarLoadPoly item = (BarLoadPoly)this.MemberwiseClone();
            // Deep copy of the forces, so the clone's ForceConcLine items can be edited without
            // touching the original's.
            item._forces = _forces.CloneDeep();
            return item;
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}",
                _name,
                _distrMode, 
                _positionType, 
                _forces);
        }
       
        public string Name { get { return _name; } set { if (value != _name) { _name = value; NotifyPropertyChanged("Name"); HandleValueChanged(); } } }
        /// <summary>
        /// IsConcentrated and IsDistributed are derived from _distrMode and have no setters, so
        /// this setter announces them too; switching from Concentrated to Distributed flips both
        /// flags.
        /// </summary>
        public LoadDistrMode DistrMode { get { return _distrMode; } set { if (value != _distrMode) { _distrMode = value; NotifyPropertyChanged("DistrMode"); NotifyPropertyChanged("IsConcentrated"); NotifyPropertyChanged("IsDistributed"); HandleValueChanged(); } } }
        /// <summary>
        /// Each flag is true only for its own mode, so any other mode value makes both false.
        /// </summary>
        public bool IsConcentrated { get { return _distrMode == LoadDistrMode.Concentrated; } }
        public bool IsDistributed { get { return _distrMode == LoadDistrMode.Distributed; } }
        public LoadPositionType PositionType { get { return _positionType; } set { if (value != _positionType) { _positionType = value; NotifyPropertyChanged("PositionType"); HandleValueChanged(); } } }
        /// <summary>
        /// The same order holds as in NodeLoadPoly: handlers move to the new list before _forces is
        /// replaced, then ValueChanged fires.
        /// </summary>
        public BusinessCollection<ForceConcLine> Forces { get { return _forces; } set { if (value != _forces) { MoveDeepHandlers(value); _forces = value; NotifyPropertyChanged("Forces"); HandleValueChanged(); } } }

        private void MoveDeepHandlers(BusinessCollection<ForceConcLine> target)
        {
            if (_valueChanged == null)
                return;
            foreach (Action handler in _valueChanged.GetInvocationList())
            {
                if (_forces != null)
                    _forces.UnsubscribeValueChangedDeepHandler(handler);
                if (target != null)
                    target.SubscribeValueChangedDeepHandler(handler);
            }
        }
    }



    /// <summary>
    /// Binds a member of any type to a LoadCase and a load of any type and raises ValueChanged when
    /// any of the three is replaced; the type parameters carry no constraints.
    /// </summary>
    [Serializable]
    public class LoadItem<TMember, TLoad> :
        BusinessBase, IValueChanged        
    {
        private const int _version = 0;

        TMember _member;
        LoadCase _loadCase;
        TLoad _load;

        public LoadItem()
        {
        }

        // Required constructor
        protected LoadItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Read under "LoadItemVersion", the key GetObjectData writes.
            CheckVersion(info, "LoadItemVersion", _version);

            info.GetValue("_member", ref _member);
            info.GetValue("_loadCase", ref _loadCase);
            info.GetValue("_load", ref _load);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize anything from GUIT.Business base like if it manages type information
            base.GetObjectData(info, context);

            info.AddValue("LoadItemVersion", _version);

            info.AddValue("_member", _member);
            info.AddValue("_loadCase", _loadCase);
            info.AddValue("_load", _load);
        }


        public LoadItem<TMember, TLoad> Clone()
        {
            // Shallow copy only: the clone refers to the same member, load case and load objects
            // as the original.
            LoadItem<TMember, TLoad> item = (LoadItem<TMember, TLoad>)this.MemberwiseClone();            
            return item;
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}",
                _member,
                _loadCase,
                _load);
        }
        
        /// <summary>
        /// ReferenceEquals is used because the unconstrained type parameters offer no ==. For a
        /// value-type TMember both sides are boxed separately, so the test never finds them equal
        /// and every assignment notifies; the Load setter works the same way.
        /// </summary>
        public TMember Member { get { return _member; } set { if (!object.ReferenceEquals(_member, value)) { _member = value; NotifyPropertyChanged("Member"); HandleValueChanged(); } } }
        public LoadCase LoadCase { get { return _loadCase; } set { if (value != _loadCase) { _loadCase = value; NotifyPropertyChanged("LoadCase"); HandleValueChanged(); } } }
        public TLoad Load { get { return _load; } set { if (!object.ReferenceEquals(_load, value)) { _load = value; NotifyPropertyChanged("Load"); HandleValueChanged(); } } }

        /// <summary>
        /// A field-like event with no deep forwarding; it fires only when Member, LoadCase or Load
        /// is replaced, and it is not written by GetObjectData.
        /// </summary>
        public event Action ValueChanged;
        protected void HandleValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged();
        }

        public virtual bool IsValid()
        {
            // True only when all three are non-null; for a value-type parameter the null test on
            // that field always passes.
            return _member != null && _loadCase != null && _load != null;
        }      
    }

    /// <summary>
    /// Joint (node) with number.
    /// Узел с номером.
    /// </summary>
    [Serializable]
    public class Joint : 
        BusinessBase,
        ICloneDeep<Joint>
    {
        private const int _version = 0;

        Guid _id;
        string _name;
        int _number;
        /// <summary>
        /// Position tuple of the joint; Center and Distance read it through Position.
        /// </summary>
        ThreeTuple<double> _position;

        public Joint(string name, ThreeTuple<double> position)
        {
            _id = Guid.NewGuid();
            _name = name;
            // The position tuple is stored as passed, not copied, so a caller still holding it can
            // change this joint's coordinates.
            _position = position;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Joint(): 
            this (string.Empty, new ThreeTuple<double>())
        {
        }
        
       /// <summary>
        /// Required constructor
        /// </summary>
        protected Joint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_id", ref _id);
            info.GetValue("_name", ref _name);
            info.GetValue("_number", ref _number);
            info.GetValue("_position", ref _position);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]      
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize anything from GUIT.Business base like if it manages type information
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_id", _id);
            info.AddValue("_name", _name);
            info.AddValue("_number", _number);
            info.AddValue("_position", _position);
        }

        public Joint Clone()
        {
            // The copy keeps the name and number, gets a new Id below and its own position tuple,
            // so moving the clone leaves the original in place.
            Joint item = (Joint)MemberwiseClone();
            item._id = Guid.NewGuid();
            item._position = _position.Clone();
            return item;
        }

        public override string ToString()
        {
            // Number first, then name, the position in parentheses and the Id.
            return string.Format("{0}, {1}, ({2}), {3}",
                _number,
                _name,
                _position, 
                _id);
        }     
        
        public Guid Id { get { return _id; } set { if (value != _id) { _id = value; NotifyPropertyChanged("Id"); } } }
        public string Name { get { return _name; } set { if (value != _name) { _name = value; NotifyPropertyChanged("Name"); } } }
        public int Number { get { return _number; } set { if (value != _number) { _number = value; NotifyPropertyChanged("Number"); } } } 
        /// <summary>
        /// Only replacing the whole tuple goes through this setter; changing components of the
        /// existing tuple in place raises no "Position" notification here.
        /// </summary>
        public ThreeTuple<double> Position { get { return _position; } set { if (value != _position) { _position = value; NotifyPropertyChanged("Position"); } } }

    }
}
