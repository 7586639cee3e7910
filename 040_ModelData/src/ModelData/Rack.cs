/*
 * Places a frame by name, position, rotation angle and base elevation, with the foundation it
 * stands on, and keeps a coordinate system built from those values. RefreshCS rebuilds that
 * coordinate system's name and matrix. It runs once in the constructor, from the Name, Angle and
 * EL setters, and through a subscription to the position tuple's ValueChanged, so edits to X or Y
 * also update it. The CS and Position objects have no setters and are edited in place, so
 * references held elsewhere keep seeing current values.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonT;
using FEMModelUI;
using GUIT;
using GUITAdapter;

namespace ModelData {
    /// <summary>
    /// 管架: 框架在装置中的布置(位置、转角、架底标高)及其基础
    /// </summary>
    [Serializable]
    public class Rack : BusinessBase {
        #region 序列化
        private const int _version = 0;

        protected Rack(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "Version", _version);

            info.GetValue("_name", ref _name);
            info.GetValue("_frame", ref _frame);
            info.GetValue("_CS", ref _CS);
            info.GetValue("_position", ref _position);
            info.GetValue("_angle", ref _angle);
            info.GetValue("_EL", ref _EL);
            info.GetValue("_foundation", ref _foundation);
        }

        [OnDeserialized]
        void OnDeserialized(StreamingContext context) {
            // Restores the link from position to CS after loading. The CS itself comes back from
            // the stored data rather than being recomputed.
            _position.ValueChanged += this.RefreshCS;
        }

        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_name", _name);
            info.AddValue("_frame", _frame);
            info.AddValue("_CS", _CS);
            info.AddValue("_position", _position);
            info.AddValue("_angle", _angle);
            info.AddValue("_EL", _EL);
            info.AddValue("_foundation", _foundation);
        }
        #endregion

        #region 成员
        private string _name;
        private Frame _frame;
        private CS _CS;
        private TwoTuple<double> _position;
        private double _angle;
        private double _EL;
        private Foundation _foundation;
        #endregion

        public Rack()
            : this(string.Empty) {
        }

        public Rack(string name) {
            _name = name;
            _CS = new CS();
            _position = new TwoTuple<double>();
            // Subscribed before the first refresh, so later edits to the position components keep
            // the CS in step.
            _position.ValueChanged += this.RefreshCS;
            // Builds the initial CS from an angle and elevation of zero. It needs _CS and
            // _position to be assigned already.
            this.RefreshCS();
        }

        public override string ToString() {
            return _name;
        }

        public string Name {
            get { return _name; }
            set {
                if (value != _name) {
                    _name = value;
                    NotifyPropertyChanged("Name");
                    // The CS name is derived from the rack name, so a rename also refreshes it.
                    this.RefreshCS();
                }
            }
        }

        /// <summary>
        /// 框架
        /// </summary>
        public Frame Frame {
            get { return _frame; }
            set {
                // Compared by reference, so assigning a different but equal frame still counts as
                // a change.
                if (!ReferenceEquals(value, _frame)) {
                    _frame = value;
                    NotifyPropertyChanged("Frame");
                }
            }
        }

        /// <summary>
        /// 管架坐标系
        /// </summary>
        public CS CS {
            get { return _CS; }
        }

        /// <summary>
        /// 位置坐标(m)
        /// </summary>
        public TwoTuple<double> Position {
            get { return _position; }
        }

        /// <summary>
        /// 转角(°)
        /// </summary>
        public double Angle {
            get { return _angle; }
            set {
                if (value != _angle) {
                    _angle = value;
                    NotifyPropertyChanged("Angle");
                    this.RefreshCS();
                }
            }
        }

        /// <summary>
        /// 架底标高(m)
        /// </summary>
        public double EL {
            get { return _EL; }
            set {
                if (value != _EL) {
                    _EL = value;
                    NotifyPropertyChanged("EL");
                    this.RefreshCS();
                }
            }
        }

        /// <summary>
        /// 基础
        /// </summary>
        public Foundation Foundation {
            get { return _foundation; }
            set {
                if (!ReferenceEquals(value, _foundation)) {
                    _foundation = value;
                    NotifyPropertyChanged("Foundation");
                }
            }
        }
    }

    /// <summary>
    /// Rack管架扩展方法
    /// </summary>
    public static class RackExtensions {
        /// <summary>
        /// 刷新坐标系
        /// </summary>
        /// <param name="rack">目标对象</param>
        public static void RefreshCS(this Rack rack) {
            CS cs = rack.CS;
            var position = rack.Position;
            // The rotation is prepended and the translation is applied afterwards. So the rotation
            // about the Y axis by Angle degrees acts before the shift to (X, Y, EL).
            var matrix = MatrixT.UnitMatrix.XYZToXZYn;
            matrix.RotatePrepend(new System.Windows.Media.Media3D.Quaternion(MatrixT.UnitVector.YAxis, rack.Angle));
            matrix.Translate(new System.Windows.Media.Media3D.Vector3D(position.X, position.Y, rack.EL));
            // Example: a rack named A gets a coordinate system named A管架.
            cs.Name = rack.Name + "管架";
            // The CS object is never replaced here. The composed matrix is passed to Adapter.Adapt
            // together with the CS's own matrix.
            Adapter.Adapt(matrix, cs.Matrix);
        }
    }
}
