/*
 * Describes a pipe: a name, a standard entry of type HdbkBoilerRm.Pipe, the medium's gravity,
 * insulation thickness and density, and the IsVibrant flag. A new pipe starts from fixed defaults
 * and the first entry of the standard pipe list. Every setter compares against the current value
 * and raises a property notification only on change. Unlike Pipeline and Journey, it has no
 * value-changed event, so objects that hold a pipe are not told about edits made here.
 */
using System;

using CommonT;
using GUIT;

namespace ModelData {
    /// <summary>
    /// 管道
    /// </summary>
    [Serializable]
    public class Pipe : BusinessBase {
        #region 序列化
        private const int _version = 0;
        
        protected Pipe(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "Version", _version);

            _name = string.Empty;
            // The empty string only provides the Type for GetValue and is replaced by the stored
            // name. The standard pipe below is read the same way.
            _name = (string)info.GetValue("_name", _name.GetType());
            _standard = new HdbkBoilerRm.Pipe();
            _standard = (HdbkBoilerRm.Pipe)info.GetValue("_standard", _standard.GetType());
            _GrMedium = (double)info.GetValue("_GrMedium", _GrMedium.GetType());
            _thicknessInsulating = (double)info.GetValue("_thicknessInsulating", _thicknessInsulating.GetType());
            _densityInsulating = (double)info.GetValue("_densityInsulating", _densityInsulating.GetType());
            _isVibrant = (bool)info.GetValue("_isVibrant", _isVibrant.GetType());
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_name", _name);
            info.AddValue("_standard", _standard);
            info.AddValue("_GrMedium", _GrMedium);
            info.AddValue("_thicknessInsulating", _thicknessInsulating);
            info.AddValue("_densityInsulating", _densityInsulating);
            info.AddValue("_isVibrant", _isVibrant);
        }
        #endregion

        #region 成员
        private string _name;
        private HdbkBoilerRm.Pipe _standard;
        private double _GrMedium;
        private double _thicknessInsulating;
        private double _densityInsulating;
        private bool _isVibrant;
        #endregion

        public Pipe() {
            _name = "GNew";
            // Takes the first entry of GetStandardPipes, so that list must not be empty when a
            // pipe is created.
            _standard = HdbkBoilerRm.Pipe.GetStandardPipes()[0];
            // Defaults: medium gravity 0.23, insulation 70 mm thick with a density of 100, and
            // IsVibrant left false.
            _GrMedium = 0.23;
            _thicknessInsulating = 70;
            _densityInsulating = 100;
        }

        public Pipe(string name)
            : this() {
            _name = name;
        }

        public new Pipe Clone() {
            // A shallow copy: the numbers and the name are independent, but the clone refers to
            // the same standard pipe object as the original.
            return (Pipe)MemberwiseClone();
        }

        public string Name {
            get { return _name; }
            set {
                // A null assigned through this property is stored as an empty string.
                if (value == null) {
                    value = string.Empty;
                }
                if (value != _name) {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// 标准管
        /// </summary>
        public HdbkBoilerRm.Pipe Standard {
            get { return _standard; }
            set {
                if (value != _standard) {
                    _standard = value;
                    NotifyPropertyChanged("Standard");
                }
            }
        }

        /// <summary>
        /// 查得的管内介质的重力
        /// </summary>
        public double GrMedium {
            get { return _GrMedium; }
            set {
                if (value != _GrMedium) {
                    _GrMedium = value;
                    NotifyPropertyChanged("GrMedium");
                }
            }
        }

        /// <summary>
        /// 保温层厚度，单位：mm
        /// </summary>
        public double ThicknessInsulating {
            get { return _thicknessInsulating; }
            set {
                if (value != _thicknessInsulating) {
                    _thicknessInsulating = value;
                    NotifyPropertyChanged("ThicknessInsulating");
                }
            }
        }

        /// <summary>
        /// 保温材料的容重
        /// </summary>
        public double DensityInsulating {
            get { return _densityInsulating; }
            set {
                if (value != _densityInsulating) {
                    _densityInsulating = value;
                    NotifyPropertyChanged("DensityInsulating");
                }
            }
        }

        /// <summary>
        /// 是否激振
        /// </summary>
        public bool IsVibrant {
            get { return _isVibrant; }
            set {
                if (value != _isVibrant) {
                    _isVibrant = value;
                    NotifyPropertyChanged("IsVibrant");
                }
            }
        }
    }
}
