using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonT;
using GBConcreteS;
using GUIT;
using MiveTia;

namespace ModelData {
    /// <summary>
    /// 阶形独立基础(1~3阶, 短柱)
    /// </summary>
    [Serializable]
    public class Foundation : BusinessBase {
        #region 序列化
        /// <summary>
        /// Written as "Version" and checked on load. Change it whenever the set of serialized
        /// fields changes, so that old and new streams can be told apart.
        /// </summary>
        private const int _version = 0;

        protected Foundation(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "Version", _version);

            // Keys must match those in GetObjectData exactly, and a field added to one list needs
            // adding to the other as well.
            info.GetValue("_name", ref _name);
            info.GetValue("_classConc", ref _classConc);
            info.GetValue("_classBar", ref _classBar);
            info.GetValue("_EL", ref _EL);
            info.GetValue("_countStep", ref _countStep);
            info.GetValue("_step1", ref _step1);
            info.GetValue("_step2", ref _step2);
            info.GetValue("_step3", ref _step3);
            info.GetValue("_gamma", ref _gamma);
            info.GetValue("_as", ref _as);
            info.GetValue("_rhoMin", ref _rhoMin);
            info.GetValue("_subsoil", ref _subsoil);
            info.GetValue("_barX", ref _barX);
            info.GetValue("_barY", ref _barY);
        }

        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Base data goes first, mirroring the deserializing constructor, which runs the base
            // constructor before reading fields.
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_name", _name);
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

        #region 成员
        private string _name;
        private ConcStrengthClass _classConc;
        private BarStrengthClass _classBar;
        private double _EL;
        private int _countStep;
        private ThreeTuple<double> _step1;
        private ThreeTuple<double> _step2;
        private ThreeTuple<double> _step3;
        private double _gamma;
        private double _as;
        private double _rhoMin;
        private Subsoil _subsoil;
        private ReinforcementSpacing _barX;
        private ReinforcementSpacing _barY;
        #endregion

        public Foundation()
            : this("JC") {
        }

        /// <summary>
        /// Defaults are a base at -2.8 m and one step of 1.0 × 1.0 × 0.3 m, with unit weight 20
        /// kN/m3, As 50 mm and a minimum ratio of 0.15 %. Steps 2 and 3 come prefilled at 1.5 and
        /// 2.5 m square, 0.3 m high. ClassConc and ClassBar keep their enum defaults.
        /// </summary>
        public Foundation(string name) {
            _name = name;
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

        public override string ToString() {
            return _name;
        }

        public string Name {
            get { return _name; }
            // Notifies only on an actual change; every property below follows this pattern.
            set {
                if (value != _name) {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// 混凝土强度等级
        /// </summary>
        public ConcStrengthClass ClassConc {
            get { return _classConc; }
            set {
                if (value != _classConc) {
                    _classConc = value;
                    NotifyPropertyChanged("ClassConc");
                }
            }
        }

        /// <summary>
        /// 钢筋牌号
        /// </summary>
        public BarStrengthClass ClassBar {
            get { return _classBar; }
            set {
                if (value != _classBar) {
                    _classBar = value;
                    NotifyPropertyChanged("ClassBar");
                }
            }
        }

        /// <summary>
        /// 基底标高(m)
        /// </summary>
        public double EL {
            get { return _EL; }
            set {
                if (value != _EL) {
                    _EL = value;
                    NotifyPropertyChanged("EL");
                }
            }
        }

        /// <summary>
        /// 台阶数
        /// </summary>
        public int CountStep {
            // Not range-checked here, but SetBarDistanceLayout needs 1, 2 or 3.
            get { return _countStep; }
            set {
                if (value != _countStep) {
                    _countStep = value;
                    NotifyPropertyChanged("CountStep");
                }
            }
        }

        /// <summary>
        /// 第1阶(自上而下)尺寸: 宽X, 长Y, 高Z(m)
        /// </summary>
        public ThreeTuple<double> Step1 {
            get { return _step1; }
            set {
                if (value != _step1) {
                    _step1 = value;
                    NotifyPropertyChanged("Step1");
                }
            }
        }

        /// <summary>
        /// Second step from the top, laid out like Step1 in metres.
        /// </summary>
        public ThreeTuple<double> Step2 {
            get { return _step2; }
            set {
                if (value != _step2) {
                    _step2 = value;
                    NotifyPropertyChanged("Step2");
                }
            }
        }

        /// <summary>
        /// Third step from the top, laid out like Step1 in metres.
        /// </summary>
        public ThreeTuple<double> Step3 {
            get { return _step3; }
            set {
                if (value != _step3) {
                    _step3 = value;
                    NotifyPropertyChanged("Step3");
                }
            }
        }

        /// <summary>
        /// 基础及其上土的平均重度(kN/m3)
        /// </summary>
        public double Gamma {
            get { return _gamma; }
            set {
                if (value != _gamma) {
                    _gamma = value;
                    NotifyPropertyChanged("Gamma");
                }
            }
        }

        /// <summary>
        /// 钢筋合力点至底边距离(mm)
        /// </summary>
        public double As {
            get { return _as; }
            set {
                if (value != _as) {
                    _as = value;
                    NotifyPropertyChanged("As");
                }
            }
        }

        /// <summary>
        /// 最小配筋率(%)
        /// </summary>
        public double RhoMin {
            get { return _rhoMin; }
            set {
                if (value != _rhoMin) {
                    _rhoMin = value;
                    NotifyPropertyChanged("RhoMin");
                }
            }
        }

        /// <summary>
        /// 地基土
        /// </summary>
        public Subsoil Subsoil {
            get { return _subsoil; }
            set {
                if (value != _subsoil) {
                    _subsoil = value;
                    NotifyPropertyChanged("Subsoil");
                }
            }
        }

        /// <summary>
        /// SetBarDistanceLayout derives this distance from the step's Y length.
        /// </summary>
        public ReinforcementSpacing BarX {
            get { return _barX; }
            set {
                if (_barX != value) {
                    _barX = value;
                    NotifyPropertyChanged("BarX");
                }
            }
        }

        /// <summary>
        /// SetBarDistanceLayout derives this distance from the step's X width.
        /// </summary>
        public ReinforcementSpacing BarY {
            get { return _barY; }
            set {
                if (_barY != value) {
                    _barY = value;
                    NotifyPropertyChanged("BarY");
                }
            }
        }

        /// <summary>
        /// Uses step number CountStep, the bottom one since steps count from the top. It converts
        /// metres to millimetres and subtracts 70. E.g. CountStep 2 with Step2 at 1.5 × 1.5 m gives
        /// 1430 in both directions. Any other CountStep leaves step null and throws
        /// NullReferenceException.
        /// </summary>
        public void SetBarDistanceLayout() {
            ThreeTuple<double> step = null;
            switch (_countStep) {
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
            // Crossed: BarX takes the Y length and BarY the X width.
            BarX.DistanceLayout = step.Y * 1000 - 70;
            BarY.DistanceLayout = step.X * 1000 - 70;
        }
    }
}
