/*
 * Holds the serializable UI data objects for racks, layers, pipes, foundations, mesh settings and
 * check results. Two collections derive from BusinessCollection and act on every item they hold,
 * and the item classes derive from BusinessBase. Every class writes its fields with GetObjectData
 * and reads them back with a protected serialization constructor under the same keys, and each
 * class stores its own version number. Property setters raise NotifyPropertyChanged only when the
 * new value differs from the stored one, and setters that feed a derived property raise its name
 * too. Results form a chain: Result holds validity and an actual value, Rating adds a permitted
 * value and a pass flag, and the concrete results keep references to the checked objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Collections;

using FEMModelUI;

using MiveTia;
using GBConcreteS;
using GBModelLoad;
using HdbkBoilerRm;
using GUIT;
using FENVORIX;
using CommonT;

namespace UIData
{   
    #region LayerInfoList
    /// <summary>
    /// Collection of LayerInfo items that can forward one beam-elevation handler to all of its
    /// layers at once.
    /// </summary>
    [Serializable]
    public class LayerInfoList : BusinessCollection<LayerInfo>
    {
        public LayerInfoList()
            : base()
        {
        }

        protected LayerInfoList(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Subscribing or unsubscribing here attaches or detaches the handler on each layer held at
        /// that moment. Layers added afterwards do not get handlers attached earlier, and on an
        /// empty list both accessors do nothing. To remove a handler, call -= while the same layers
        /// are still in the list.
        /// </summary>
        public event Action ELBeamChanged
        {
            add
            {
                foreach (var data in this)
                {
                    data.ELBeamChanged += value;
                }
            }
            remove
            {
                foreach (var data in this)
                {
                    data.ELBeamChanged -= value;
                }
            }
        }
    }
    #endregion

    #region RackList
    /// <summary>
    /// Collection of Rack items with bulk setters, a total length calculation and a foundation
    /// check over all racks.
    /// </summary>
    [Serializable]
    public class RackList : BusinessCollection<Rack>
    {
        public RackList()
            : base()
        {
        }

        protected RackList(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Assigns the same rack type to every rack now in the list. Each rack's own TypeRack
        /// setter handles any change notification.
        /// </summary>
        public void SetTypeRack(RackType type)
        {
            foreach (var data in this)
            {
                data.TypeRack = type;
            }
        }

        /// <summary>
        /// Gives every rack in the list the same layer count. An empty list is left unchanged.
        /// </summary>
        public void SetCountLayers(int count)
        {
            foreach (var data in this)
            {
                data.CountLayers = count;
            }
        }

        /// <summary>
        /// Runs once the list and its racks have been rebuilt from a stream. It wires each rack's
        /// NotifyOwnerListChanged to this list's CollectionChanged so that deserialized racks hear
        /// later changes to the list, as racks handled elsewhere do.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            foreach (var data in this)
            {
                CollectionChanged += data.NotifyOwnerListChanged;
            }
        }
        /// <summary>
        /// Adds up the Spacing of every rack, and adds LengthLong only for racks whose Is4Cols is
        /// true. Example: racks with spacing 6 and 6, where only the second has four columns and
        /// LengthLong 1.5, give 6 + 6 + 1.5 = 13.5. An empty list gives 0.
        /// </summary>
        public double GetLengthLong()
        {
            double lengthLong = 0;
            foreach (var rack in this)
            {
                lengthLong += rack.Spacing;
                if (rack.Is4Cols)
                    lengthLong += rack.LengthLong;
            }
            return lengthLong;
        }

        /// <summary>
        /// Returns the first rack whose own CheckFoundation rejects the given foundations, so a
        /// caller can name the rack that fails. It returns null when every rack passes or the list
        /// is empty.
        /// </summary>
        public Rack CheckFoundation(IEnumerable<Foundation> foundations)
        {
            foreach (var rack in this)
            {
                if (!rack.CheckFoundation(foundations))
                    return rack;
            }
            return null;
        }
    }   
    #endregion
    
    #region Result
    /// <summary>
    /// Abstract base for check results. It stores whether the check could be run (IsValid) and the
    /// computed value (Actual), and both are fixed once the object is built.
    /// </summary>
    [Serializable]
    public abstract class Result : BusinessBase
    {
        #region 构造函数
        public Result(bool isValid, double actual)
        {
            _isValid = isValid;
            _actual = actual;
        }

        /// <summary>
        /// The version key carries the "Result_" prefix because subclasses write their own version
        /// keys into the same SerializationInfo. Each level of the chain reads its own entry.
        /// </summary>
        protected Result(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BusinessBase.CheckVersion(info, "Result_" + "Version", _version);

            _isValid = (Boolean)info.GetValue("_isValid", _isValid.GetType());
            _actual = (Double)info.GetValue("_actual", _actual.GetType());
        } 
        #endregion

        #region 实现ISerializable接口
        /// <summary>
        /// Writes the base data first and then this level's version and fields. The key names must
        /// match the reads in the serialization constructor above, or stored results can no longer
        /// be loaded.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Result_" + "Version", _version);

            info.AddValue("_isValid", _isValid);
            info.AddValue("_actual", _actual);
        } 
        #endregion


        #region 属性
        public bool IsValid
        {
            get { return _isValid; }
        }

        public Double Actual
        {
            get { return _actual; }
        }

        /// <summary>
        /// Returns the Chinese text for "valid" or "invalid" based only on _isValid. Rating
        /// overrides this to report pass or fail.
        /// </summary>
        public virtual string Conclusion
        {
            get
            {
                if (_isValid)
                    return "有效";
                return "无效";
            }
        }
        #endregion

        #region 内部成员
        /// <summary>
        /// Version stored under "Result_Version". Subclasses declare their own _version constants,
        /// which hide this one inside their code.
        /// </summary>
        const int _version = 0;
        protected bool _isValid;
        protected double _actual;
        #endregion
    }
    #endregion

    #region Rating
    /// <summary>
    /// Result that also carries a permitted value and whether the actual value passed against it.
    /// </summary>
    [Serializable]
    public abstract class Rating : Result
    {
        /// <summary>
        /// Version written under "Rating_Version". It is separate from Result's own _version.
        /// </summary>
        const int _version = 0;

        #region 构造函数
        public Rating(bool isValid, double actual, double permit, bool isOK)
            : base(isValid, actual)
        {
            _permit = permit;
            _isOK = isOK;
        }

        protected Rating(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BusinessBase.CheckVersion(info, "Rating_" + "Version", _version);

            _permit = (Double)info.GetValue("_permit", _permit.GetType());
            _isOK = (Boolean)info.GetValue("_isOK", _isOK.GetType());
        } 
        #endregion

        #region 实现ISerializable接口
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Rating_" + "Version", _version);

            info.AddValue("_permit", _permit);
            info.AddValue("_isOK", _isOK);
        } 
        #endregion
        #region 属性
        public double Permit
        {
            get { return _permit; }
        }


        /// <summary>
        /// Validity is checked first, so an invalid result reads "invalid" whatever _isOK holds. A
        /// valid result reads "failed" when _isOK is false and "passed" otherwise.
        /// </summary>
        public override string Conclusion
        {
            get
            {
                if (_isValid)
                {
                    if (!_isOK)
                        return "未通过";
                    return "通过";
                }
                return "无效";
            }
        }

        /// <summary>
        /// Uses the same decision order as Conclusion but returns a single symbol: a cross for
        /// failed, a check mark for passed, and a dash for invalid.
        /// </summary>
        public string SymbolResult
        {
            get
            {
                if (_isValid)
                {
                    if (!_isOK)
                        return "×";
                    return "√";
                }
                return "-";
            }
        }
        #endregion
        
        double _permit;
        bool _isOK;

    }
    #endregion

    #region FoundationRating
    /// <summary>
    /// Foundation check result for a foundation under a given rack and joint.
    /// </summary>
    [Serializable]
    public class FoundationRating : Rating
    {
        /// <summary>
        /// Version 1 added the rack to the stream. The deserialization constructor uses this number
        /// to decide whether "_rack" can be read.
        /// </summary>
        const int _version = 1;

        #region 构造函数
        public FoundationRating(Rack rack, Joint joint, Foundation foundation, bool isValid, double actual, double permit, bool isOK)
            : base(isValid, actual, permit, isOK)
        {
            _rack = rack;
            _joint = joint;
            _foundation = foundation;
        }

        protected FoundationRating(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The rack is read only from streams written at version 1 or later. Older data leaves
            // _rack null, and Name reads _rack.Name, so Name needs a rack to be present.
            int version = BusinessBase.CheckVersion(info, "FoundationRating_" + "Version", _version);

            if (version > 0)
                info.GetValue("_rack", ref _rack);
            _joint = (Joint)info.GetValue("_joint", typeof(Joint));
            // The new Foundation only supplies the type for GetValue and is then replaced by the
            // stored object.
            _foundation = new Foundation();
            _foundation = (Foundation)info.GetValue("_foundation", _foundation.GetType());
        } 
        #endregion

        #region 实现ISerializable接口
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("FoundationRating_" + "Version", _version);

            info.AddValue("_rack", _rack);
            info.AddValue("_joint", _joint);
            info.AddValue("_foundation", _foundation);
        } 
        #endregion

        #region 属性
        /// <summary>
        /// Formats the label as foundation(rack-joint). For example, foundation "JC", rack "R1" and
        /// joint "J2" give "JC(R1-J2)". All three references must be non-null.
        /// </summary>
        public string Name
        {
            get
            {
                return string.Format("{0}({1}-{2})", _foundation.Name, _rack.Name, _joint.Name);
            }
        } 
        #endregion

        #region 内部成员
        Rack _rack;
        Foundation _foundation;
        Joint _joint;
        #endregion
    }
    #endregion

    #region LayerInfo
    /// <summary>
    /// A named layer with a beam elevation, a pipe elevation and a main pipe. Changes to the beam
    /// elevation also raise a separate parameterless event.
    /// </summary>
    [Serializable]
    public class LayerInfo : BusinessBase
    {
        #region 构造函数
        public LayerInfo()
            : base()
        {
            _name = string.Empty;
        }

        protected LayerInfo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // LayerInfo, Pipe, Foundation and Setting all store their version under the unprefixed
            // key "Version". Each of these classes reads the same key it writes.
            BusinessBase.CheckVersion(info, "Version", _version);

            _name = string.Empty;
            _name = (String)info.GetValue("_name", _name.GetType());
            _ELBeam = (Double)info.GetValue("_ELBeam", _ELBeam.GetType());
            _ELPipe = (Double)info.GetValue("_ELPipe", _ELPipe.GetType());
            _pipeMain = new Pipe();
            _pipeMain = (Pipe)info.GetValue("_pipeMain", _pipeMain.GetType());
        } 
        #endregion

        #region 实现ISerializable接口
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_name", _name);
            info.AddValue("_ELBeam", _ELBeam);
            info.AddValue("_ELPipe", _ELPipe);
            info.AddValue("_pipeMain", _pipeMain);
        } 
        #endregion

        #region 属性
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// After the property notification, the setter raises ELBeamChanged for handlers such as
        /// those wired through LayerInfoList. Nothing is raised when the value is unchanged.
        /// </summary>
        public double ELBeam
        {
            get { return _ELBeam; }
            set
            {
                if (value != _ELBeam)
                {
                    _ELBeam = value;
                    NotifyPropertyChanged("ELBeam");
                    if (ELBeamChanged != null)
                        ELBeamChanged();
                }
            }
        }

        public double ELPipe
        {
            get { return _ELPipe; }
            set
            {
                if (value != _ELPipe)
                {
                    _ELPipe = value;
                    NotifyPropertyChanged("ELPipe");
                }
            }
        }
        
        public Pipe PipeMain
        {
            get { return _pipeMain; }
            set
            {
                if (value != _pipeMain)
                {
                    _pipeMain = value;
                    NotifyPropertyChanged("PipeMain");
                }
            }
        } 
        #endregion

        #region 内部成员
        private const int _version = 0;
        private string _name;
        private double _ELBeam;
        private double _ELPipe;
        private Pipe _pipeMain;

        /// <summary>
        /// Parameterless event raised by the ELBeam setter. LayerInfoList's ELBeamChanged adds
        /// handlers to this event on each of its layers.
        /// </summary>
        public event Action ELBeamChanged;
        #endregion
    }
    #endregion
    
    #region Pipe
    /// <summary>
    /// A pipe's data for the UI: name, position, medium value, vibration flag, layer, insulation
    /// density and thickness, and a standard pipe entry from HdbkBoilerRm.
    /// </summary>
    [Serializable]
    public class Pipe : BusinessBase
    {
        #region 构造函数
        /// <summary>
        /// Sets the default values. The standard is the first entry returned by
        /// HdbkBoilerRm.Pipe.GetStandardPipes, so construction relies on that list having at least
        /// one entry. _isVibrant and _layer keep their type defaults.
        /// </summary>
        public Pipe()
            : base()
        {
            _name = "GNew";
            _position = 1;
            _GrMedium = 0.23;

            _densityInsulating = 100;
            _standard = HdbkBoilerRm.Pipe.GetStandardPipes()[0];

            _thicknessInsulating = 70;
        }

        /// <summary>
        /// Runs the parameterless constructor first for all defaults and then replaces only the
        /// name.
        /// </summary>
        public Pipe(string name)
            : this()
        {
            _name = name;
        }

        protected Pipe(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BusinessBase.CheckVersion(info, "Version", _version);

            _name = string.Empty;
            _name = (String)info.GetValue("_name", _name.GetType());
            _position = (Double)info.GetValue("_position", _position.GetType());
            _GrMedium = (Double)info.GetValue("_GrMedium", _GrMedium.GetType());
            _isVibrant = (Boolean)info.GetValue("_isVibrant", _isVibrant.GetType());
            // As with the other nested objects, the fresh instance only supplies the type for
            // GetValue and is replaced by the stored layer.
            _layer = new LayerInfo();
            _layer = (LayerInfo)info.GetValue("_layer", _layer.GetType());
            _densityInsulating = (Double)info.GetValue("_densityInsulating", _densityInsulating.GetType());
            _standard = new HdbkBoilerRm.Pipe();
            _standard = (HdbkBoilerRm.Pipe)info.GetValue("_standard", _standard.GetType());
            _thicknessInsulating = (Double)info.GetValue("_thicknessInsulating", _thicknessInsulating.GetType());
        } 
        #endregion

        #region 实现ISerializable接口
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_name", _name);
            info.AddValue("_position", _position);
            info.AddValue("_GrMedium", _GrMedium);
            info.AddValue("_isVibrant", _isVibrant);
            info.AddValue("_layer", _layer);
            info.AddValue("_densityInsulating", _densityInsulating);
            info.AddValue("_standard", _standard);
            info.AddValue("_thicknessInsulating", _thicknessInsulating);
        } 
        #endregion

        #region 属性
        /// <summary>
        /// A null name is stored as an empty string, so this setter never leaves Name null.
        /// Notification happens only if the normalized value differs.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (value == null)
                    value = string.Empty;

                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public double Position
        {
            get { return _position; }
            set
            {
                if (value != _position)
                {
                    _position = value;
                    NotifyPropertyChanged("Position");
                }
            }
        }

        public double GrMedium
        {
            get { return _GrMedium; }
            set
            {
                if (value != _GrMedium)
                {
                    _GrMedium = value;
                    NotifyPropertyChanged("GrMedium");
                }
            }
        }
        public bool IsVibrant
        {
            get { return _isVibrant; }
            set
            {
                if (value != _isVibrant)
                {
                    _isVibrant = value;
                    NotifyPropertyChanged("IsVibrant");
                }
            }
        }
        /// <summary>
        /// The setter notifies whenever a different object is assigned. SetLayer below uses it to
        /// move many pipes to one layer.
        /// </summary>
        public LayerInfo Layer
        {
            get { return _layer; }
            set
            {
                if (value != _layer)
                {
                    _layer = value;
                    NotifyPropertyChanged("Layer");
                }
            }
        }
        public double DensityInsulating
        {
            get { return _densityInsulating; }
            set
            {
                if (value != _densityInsulating)
                {
                    _densityInsulating = value;
                    NotifyPropertyChanged("DensityInsulating");
                }
            }
        }
        public HdbkBoilerRm.Pipe Standard
        {
            get { return _standard; }
            set
            {
                if (value != _standard)
                {
                    _standard = value;
                    NotifyPropertyChanged("Standard");
                }
            }
        }
        public double ThicknessInsulating
        {
            get { return _thicknessInsulating; }
            set
            {
                if (value != _thicknessInsulating)
                {
                    _thicknessInsulating = value;
                    NotifyPropertyChanged("ThicknessInsulating");
                }
            }
        }
        #endregion

        #region 操作
        /// <summary>
        /// Outer diameter including insulation: twice the insulation thickness plus the standard
        /// pipe's external diameter. Example: thickness 70 and DiamExt 159 give 140 + 159 = 299.
        /// With no standard it returns only 140.
        /// </summary>
        public double GetDiamWithInsulating()
        {
            double diam = 2 * _thicknessInsulating;
            if (_standard != null)
                diam += _standard.DiamExt;
            return diam;
        }
        /// <summary>
        /// A pipe counts as complete only when a standard entry is assigned.
        /// </summary>
        public bool CheckPipeStandard()
        {
            return _standard != null;
        }

        /// <summary>
        /// Returns the first pipe in the sequence that has no standard, so the caller can report
        /// which pipe is incomplete. It returns null when all pipes have one or the sequence is
        /// empty.
        /// </summary>
        public static Pipe CheckPipeStandard(IEnumerable<Pipe> pipes)
        {
            foreach (var data in pipes)
            {
                if (!data.CheckPipeStandard())
                    return data;
            }
            return null;
        }
        /// <summary>
        /// Assigns the same layer object to each pipe. The Layer setter raises a notification only
        /// on pipes whose layer actually changes.
        /// </summary>
        public static void SetLayer(IEnumerable<Pipe> pipes, LayerInfo layer)
        {
            foreach (var data in pipes)
            {
                data.Layer = layer;
            }
        } 
        #endregion

        #region 内部成员

        private const int _version = 0;

        private string _name;
        private double _position;
        private double _GrMedium;
        private bool _isVibrant;
        private LayerInfo _layer;

        private double _densityInsulating;
        private HdbkBoilerRm.Pipe _standard;

        private double _thicknessInsulating;
        #endregion
    }
    #endregion

    #region FoundationAs
    /// <summary>
    /// Result for the reinforcement of a foundation at a joint. It stores the chosen bar diameter
    /// and spacing, and both can be edited after creation.
    /// </summary>
    [Serializable]
    public class FoundationAs : Result
    {
        /// <summary>
        /// Version 1 added diameter and spacing to the stream.
        /// </summary>
        const int _version = 1;

        #region 构造函数
        public FoundationAs(Joint joint, Foundation foundation, bool isValid, double actual, int diam, double spacing)
            : base(isValid, actual)
        {
            _joint = joint;
            _foundation = foundation;
            _diam = diam;
            _spacing = spacing;
        }

        protected FoundationAs(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key is "FoundationResult_Version", not the class name. GetObjectData writes this
            // same key, so existing data depends on both keeping it.
            int version = BusinessBase.CheckVersion(info, "FoundationResult_" + "Version", _version);

            _joint = (Joint)info.GetValue("_joint", typeof(Joint));
            _foundation = new Foundation();
            _foundation = (Foundation)info.GetValue("_foundation", _foundation.GetType());
            // Streams at version 0 have no diameter or spacing, so both keep their default of
            // zero.
            if (version > 0)
            {
                info.GetValue("_diam", ref _diam);
                info.GetValue("_spacing", ref _spacing);
            }
        } 
        #endregion

        #region 实现ISerializable接口
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("FoundationResult_" + "Version", _version);

            info.AddValue("_joint", _joint);
            info.AddValue("_foundation", _foundation);
            info.AddValue("_diam", _diam);
            info.AddValue("_spacing", _spacing);
        } 
        #endregion

        #region 属性
        /// <summary>
        /// Formats the label as foundation(joint). For example, "JC" at joint "J1" gives "JC(J1)".
        /// </summary>
        public string Name
        {
            get
            {
                return string.Format("{0}({1})", _foundation.Name, _joint.Name);
            }
        }

        public Foundation Foundation
        {
            get { return _foundation; }
        }

        /// <summary>
        /// Unlike the values inherited from Result, the diameter and spacing have notifying
        /// setters, so they can be changed after the check.
        /// </summary>
        public int Diam
        {
            get { return _diam; }
            set
            {
                if (_diam != value)
                {
                    _diam = value;
                    NotifyPropertyChanged("Diam");
                }
            }
        }

        public double Spacing
        {
            get { return _spacing; }
            set
            {
                if (_spacing != value)
                {
                    _spacing = value;
                    NotifyPropertyChanged("Spacing");
                }
            }
        } 
        #endregion

        #region 内部成员
        Foundation _foundation;
        Joint _joint;
        int _diam;
        double _spacing;
        #endregion
    }
    #endregion

    #region BarRating
    /// <summary>
    /// Check result for a single bar. The constructor passes true for isValid, so a BarRating built
    /// through it is always valid, and its Conclusion is either passed or failed.
    /// </summary>
    [Serializable]
    public class BarRating : Rating
    {
        const int _version = 0;

        #region 构造函数
        public BarRating(Bar bar, double actual, double permit, bool isOK)
            : base(true, actual, permit, isOK)
        {
            _bar = bar;
        }

        protected BarRating(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BusinessBase.CheckVersion(info, "BarRating_" + "Version", _version);

            _bar = (Bar)info.GetValue("_bar", typeof(Bar));
        } 
        #endregion

        #region 实现ISerializable接口
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("BarRating_" + "Version", _version);

            info.AddValue("_bar", _bar);
        } 
        #endregion

        #region 内部成员
        Bar _bar;
        #endregion

        #region 属性
        public Bar Bar
        {
            get { return _bar; }
        } 
        #endregion

    }
    #endregion

    #region Foundation
    /// <summary>
    /// Foundation data: identity, name, stiffness, material classes, elevation, up to three step
    /// sizes, parameters, subsoil, and reinforcement in X and Y.
    /// </summary>
    [Serializable]
    public class Foundation : BusinessBase
    {
        #region 构造函数
        /// <summary>
        /// Each new foundation gets a fresh Guid and fixed default values. It starts as flexible
        /// with one step, and each step tuple's third value is 0.3. _classConc and _classBar keep
        /// their enum defaults.
        /// </summary>
        public Foundation()
            : base()
        {
            _id = Guid.NewGuid();
            _stiffness = FoundationStiffness.Flexible;
            _name = "JC";
            _EL = -2.8;
            _countStep = 1;

            _gamma = 20;
            _as = 50;
            _rhoMin = 0.15;
            _step1 = new ThreeTuple<double>(1.0, 1.0, 0.3);
            _step2 = new ThreeTuple<double>(1.5, 1.5, 0.3);
            _step3 = new ThreeTuple<double>(2.5, 2.5, 0.3);

            _subsoil = new Subsoil();

            _barX = new ReinforcementSpacing();
            _barY = new ReinforcementSpacing();
        }
        public Foundation(string name)
            : this()
        {
            _name = name;
        }

        protected Foundation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BusinessBase.CheckVersion(info, "Version", _version);

            // The stored Guid is restored rather than regenerated, so a loaded foundation keeps
            // the identity it was saved with.
            _id = (Guid)info.GetValue("_id", _id.GetType());
            _name = string.Empty;
            _name = (String)info.GetValue("_name", _name.GetType());
            _stiffness = (FoundationStiffness)info.GetValue("_stiffness", _stiffness.GetType());
            _classConc = (ConcStrengthClass)info.GetValue("_classConc", _classConc.GetType());
            _classBar = (BarStrengthClass)info.GetValue("_classBar", _classBar.GetType());

            _EL = (double)info.GetValue("_EL", _EL.GetType());
            _countStep = (int)info.GetValue("_countStep", _countStep.GetType());
            _step1 = new ThreeTuple<double>();
            _step1 = (ThreeTuple<double>)info.GetValue("_step1", _step1.GetType());
            _step2 = new ThreeTuple<double>();
            _step2 = (ThreeTuple<double>)info.GetValue("_step2", _step2.GetType());
            _step3 = new ThreeTuple<double>();
            _step3 = (ThreeTuple<double>)info.GetValue("_step3", _step3.GetType());

            _gamma = (Double)info.GetValue("_gamma", _gamma.GetType());
            _as = (Double)info.GetValue("_as", _as.GetType());
            _rhoMin = (Double)info.GetValue("_rhoMin", _rhoMin.GetType());

            _subsoil = new Subsoil();
            _subsoil = (Subsoil)info.GetValue("_subsoil", _subsoil.GetType());
            _barX = new ReinforcementSpacing();
            _barX = (ReinforcementSpacing)info.GetValue("_barX", _barX.GetType());
            _barY = new ReinforcementSpacing();
            _barY = (ReinforcementSpacing)info.GetValue("_barY", _barY.GetType());

        } 
        #endregion

        #region 实现ISerializable接口
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_id", _id);
            info.AddValue("_name", _name);
            info.AddValue("_stiffness", _stiffness);
            info.AddValue("_classConc", _classConc);
            info.AddValue("_classBar", _classBar);

            info.AddValue("_EL", _EL);
            info.AddValue("_countStep", _countStep);
            info.AddValue("_step1", _step1);
            info.AddValue("_step2", _step2);
            info.AddValue("_step3", _step3);

            info.AddValue("_gamma", _gamma);
            info.AddValue("_as", _as);
            info.AddValue("_rhoMin", _rhoMin);
            info.AddValue("_subsoil", _subsoil);
            info.AddValue("_barX", _barX);
            info.AddValue("_barY", _barY);

        } 
        #endregion

        #region 属性
        public Guid Id
        {
            get { return _id; }
            set
            {
                if (value != _id)
                {
                    _id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// IsFlexible is derived from the stiffness, so its change is announced here as well, which
        /// lets bindings to IsFlexible refresh.
        /// </summary>
        public FoundationStiffness Stiffness
        {
            get { return _stiffness; }
            set
            {
                if (value != _stiffness)
                {
                    _stiffness = value;
                    NotifyPropertyChanged("Stiffness");
                    NotifyPropertyChanged("IsFlexible");
                }
            }
        }
        /// <summary>
        /// True only when the stiffness is Flexible. It has no backing field and no setter of its
        /// own.
        /// </summary>
        public bool IsFlexible
        {
            get { return _stiffness == FoundationStiffness.Flexible; }
        }

        public ConcStrengthClass ClassConc
        {
            get { return _classConc; }
            set
            {
                if (value != _classConc)
                {
                    _classConc = value;
                    NotifyPropertyChanged("ClassConc");
                }
            }
        }
        public BarStrengthClass ClassBar
        {
            get { return _classBar; }
            set
            {
                if (value != _classBar)
                {
                    _classBar = value;
                    NotifyPropertyChanged("ClassBar");
                }
            }
        }

        public Double EL
        {
            get { return _EL; }
            set
            {
                if (value != _EL)
                {
                    _EL = value;
                    NotifyPropertyChanged("EL");
                }
            }
        }

        /// <summary>
        /// Selects which of Step1, Step2 or Step3 SetBarDistanceLayout uses. Only the values 1, 2
        /// and 3 are matched there.
        /// </summary>
        public Int32 CountStep
        {
            get { return _countStep; }
            set
            {
                if (value != _countStep)
                {
                    _countStep = value;
                    NotifyPropertyChanged("CountStep");
                }
            }
        }

        public ThreeTuple<double> Step1
        {
            get { return _step1; }
            set
            {
                if (value != _step1)
                {
                    _step1 = value;
                    NotifyPropertyChanged("Step1");
                }
            }
        }

        public ThreeTuple<double> Step2
        {
            get { return _step2; }
            set
            {
                if (value != _step2)
                {                
                    _step2 = value;
                    NotifyPropertyChanged("Step2");
                }
            }
        }

        public ThreeTuple<double> Step3
        {
            get { return _step3; }
            set
            {
                if (value != _step3)
                {
                    _step3 = value;
                    NotifyPropertyChanged("Step3");
                }
            }
        }

        public double Gamma
        {
            get { return _gamma; }
            set
            {
                if (value != _gamma)
                {
                    _gamma = value;
                    NotifyPropertyChanged("Gamma");
                }
            }
        }

        public double As
        {
            get { return _as; }
            set
            {
                if (value != _as)
                {
                    _as = value;
                    NotifyPropertyChanged("As");
                }
            }
        }

        public double RhoMin
        {
            get { return _rhoMin; }
            set
            {
                if (value != _rhoMin)
                {
                    _rhoMin = value;
                    NotifyPropertyChanged("RhoMin");
                }
            }
        }

        public Subsoil Subsoil
        {
            get { return _subsoil; }
            set
            {
                if (value != _subsoil)
                {
                    _subsoil = value;
                    NotifyPropertyChanged("Subsoil");
                }
            }
        }
        public ReinforcementSpacing BarX
        {
            get { return _barX; }
            set
            {
                if (_barX != value)
                {
                    _barX = value;
                    NotifyPropertyChanged("BarX");
                }
            }
        }
        public ReinforcementSpacing BarY
        {
            get { return _barY; }
            set
            {
                if (_barY != value)
                {
                    _barY = value;
                    NotifyPropertyChanged("BarY");
                }
            }
        }

        #endregion

        #region 操作

        /// <summary>
        /// Picks the step tuple that matches _countStep and sets both layout distances from it.
        /// BarX takes the tuple's Y and BarY takes its X, each multiplied by 1000 with 70
        /// subtracted. With the default Step1 (1.0, 1.0, 0.3), both become 930. A count outside 1
        /// to 3 leaves step null, and reading step.Y then throws a NullReferenceException.
        /// </summary>
        public void SetBarDistanceLayout()
        {
            ThreeTuple<double> step = null;
            switch (_countStep)
            {
                case 1:
                    step = _step1;
                    break;
                case 2:
                    step = _step2;
                    break;
                case 3:
                    step = _step3;
                    break;
            }
            BarX.DistanceLayout = step.Y * 1000 - 70;
            BarY.DistanceLayout = step.X * 1000 - 70;
        }
         
        #endregion

        #region 内部成员
        const int _version = 0;

        Guid _id;
        string _name;
        FoundationStiffness _stiffness;

        ConcStrengthClass _classConc;
        BarStrengthClass _classBar;

        double _EL;
        int _countStep;
        ThreeTuple<double> _step1;
        ThreeTuple<double> _step2;
        ThreeTuple<double> _step3;

        double _gamma;
        double _as;
        double _rhoMin;

        Subsoil _subsoil;
        ReinforcementSpacing _barX;
        ReinforcementSpacing _barY;
        #endregion
    }
    #endregion

    #region Setting
    /// <summary>
    /// Mesh settings: automatic meshing or a user-chosen number of divisions.
    /// </summary>
    [Serializable]
    public class Setting : BusinessBase
    {
        #region 构造函数
        /// <summary>
        /// New settings start with automatic meshing and 4 divisions.
        /// </summary>
        public Setting()
            : base()
        {
            _isAutoMesh = true;
            _numberDivisions = 4;
        }

        protected Setting(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BusinessBase.CheckVersion(info, "Version", _version);

            _isAutoMesh = (Boolean)info.GetValue("_isAutoMesh", _isAutoMesh.GetType());
            _numberDivisions = (int)info.GetValue("_numberDivisions", _numberDivisions.GetType());
        } 
        #endregion

        #region 实现ISerializable接口
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_isAutoMesh", _isAutoMesh);
            info.AddValue("_numberDivisions", _numberDivisions);
        } 
        #endregion

        #region 属性
        /// <summary>
        /// IsCustomizeMesh is the inverse of this flag, so both names are notified together.
        /// </summary>
        public bool IsAutoMesh
        {
            get { return _isAutoMesh; }
            set
            {
                if (value != _isAutoMesh)
                {
                    _isAutoMesh = value;
                    NotifyPropertyChanged("IsAutoMesh");
                    NotifyPropertyChanged("IsCustomizeMesh");
                }
            }
        }
        /// <summary>
        /// Derived as the opposite of IsAutoMesh. It exists so a UI can bind the custom-mesh
        /// controls without a converter.
        /// </summary>
        public bool IsCustomizeMesh
        {
            get { return !_isAutoMesh; }
        }

        public int NumberDivisions
        {
            get { return _numberDivisions; }
            set
            {
                if (_numberDivisions != value)
                {
                    _numberDivisions = value;
                    NotifyPropertyChanged("NumberDivisions");
                }
            }
        } 
        #endregion
        
        #region 内部成员
        private const int _version = 0;
            
        bool _isAutoMesh;
        int _numberDivisions;
        #endregion
    }
    #endregion

    /// <summary>
    /// Supplies the display names for ColCount values through EnumConverterBase: two-column and
    /// four-column.
    /// </summary>
    public class ColCountConverter : EnumConverterBase<ColCount>
    {
        /// <summary>
        /// One static array is shared by Names and GetNames, so both return the same instance, and
        /// changing an element shows up through both.
        /// </summary>
        static readonly string[] _names = new string[] { "二柱式", "四柱式" };

        public static string[] Names { get { return _names; } }
        public override string[] GetNames()
        {
            return _names;
        }
    }
}
