/*
 * Holds soil parameters as a serializable business object whose public properties report changes
 * through the inherited NotifyPropertyChanged. The default constructor gives every field a
 * starting value. The serialization constructor and GetObjectData round-trip the same eight fields
 * under matching string keys, plus a version number. Each setter updates and notifies only when
 * the new value differs. Toggling IsSolveFa also notifies its read-only inverse IsUnSolveFa and
 * Fa.
 */
using System;
using System.Runtime.Serialization;
using GUIT;

namespace MiveTia
{
    /// <summary>
    /// 岩土信息类
    /// </summary>
    [Serializable]
    public class Subsoil : BusinessBase
    {
        #region Constructor

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public Subsoil()
        {
            // New instances start with solving for Fa turned off and a fixed starting value for
            // every coefficient, so no field keeps its type's default after construction.
            _isSolveFa = false;
            _fa = 200;
            _fak = 180;
            _gamma = 15;
            _gammaM = 20;
            _etaB = 0.3;
            _etaD = 1.5;
            _zetaA = 1;
        }

        #endregion

        #region Serializable

        /// <summary>
        /// 当前的版本号
        /// </summary>
        private const int _version = 0;

        /// <summary>
        /// 序列化构造函数
        /// </summary>
        /// <param name="info">序列化内容</param>
        /// <param name="context">序列化上下文</param>
        protected Subsoil(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            //验证版本号
            CheckVersion(info, "Version", _version);

            // Each key read here must match the key written in GetObjectData, because a missing
            // key makes GetValue throw; the cast assumes the stored value has the field's type,
            // and the current field value is passed only to supply that type.
            _isSolveFa = (bool)info.GetValue("_isSolveFa", _isSolveFa.GetType());
            _fa = (double)info.GetValue("_fa", _fa.GetType());
            _fak = (double)info.GetValue("_fak", _fak.GetType());
            _gamma = (double)info.GetValue("_gamma", _gamma.GetType());
            _gammaM = (double)info.GetValue("_gammaM", _gammaM.GetType());
            _etaB = (double)info.GetValue("_etaB", _etaB.GetType());
            _etaD = (double)info.GetValue("_etaD", _etaD.GetType());
            _zetaA = (double)info.GetValue("_zetaA", _zetaA.GetType());
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="info">序列化内容</param>
        /// <param name="context">序列化上下文</param>
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand,
            SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, then the version under the same "Version" key that the
            // serialization constructor hands to CheckVersion along with the current version
            // number.
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_isSolveFa", _isSolveFa);
            info.AddValue("_fa", _fa);
            info.AddValue("_fak", _fak);
            info.AddValue("_gamma", _gamma);
            info.AddValue("_gammaM", _gammaM);
            info.AddValue("_etaB", _etaB);
            info.AddValue("_etaD", _etaD);
            info.AddValue("_zetaA", _zetaA);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Backing flag for IsSolveFa and the only source of IsUnSolveFa; it is false after default
        /// construction.
        /// </summary>
        private bool _isSolveFa;
        /// <summary>
        /// 是否求解地基承载力
        /// </summary>
        public bool IsSolveFa
        {
            get { return _isSolveFa; }
            set
            {
                // IsUnSolveFa is computed from this field and has no setter, so this is the only
                // place its change is announced; Fa is announced as well even though _fa itself is
                // not touched here.
                if (value != _isSolveFa)
                {
                    _isSolveFa = value;
                    NotifyPropertyChanged("IsSolveFa");
                    NotifyPropertyChanged("IsUnSolveFa");
                    NotifyPropertyChanged("Fa");
                }
            }
        }

        /// <summary>
        /// Read-only negation of IsSolveFa with no backing field, so its value always follows
        /// _isSolveFa, for example false whenever IsSolveFa is true.
        /// </summary>
        public bool IsUnSolveFa
        {
            get
            {
                return !_isSolveFa;
            }
        }

        private double _fa;
        /// <summary>
        /// 修正后的地基承载力特征值
        /// </summary>
        public double Fa
        {
            get { return _fa; }
            set 
            {
                // The inequality guard skips notification when the same value is assigned again,
                // but because NaN never equals itself, assigning NaN notifies on every set; the
                // other double setters below behave the same way.
                if (value != _fa)
                {
                    _fa = value;
                    NotifyPropertyChanged("Fa");
                }
            }
        }

        private double _fak;
        /// <summary>
        /// 地基承载力特征值
        /// </summary>
        public double Fak
        {
            get { return _fak; }
            set 
            {
                if (value != _fak)
                {
                    _fak = value;
                    NotifyPropertyChanged("Fak");
                }
            }
        }

        private double _gamma;
        /// <summary>
        /// 地下水位以上土的重度
        /// </summary>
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

        private double _gammaM;
        /// <summary>
        /// 基础埋深范围内土的加权平均重度
        /// </summary>
        public double GammaM
        {
            get { return _gammaM; }
            set 
            {
                if (value != _gammaM)
                {
                    _gammaM = value;
                    NotifyPropertyChanged("GammaM");
                }
            }
        }

        private double _etaB;
        /// <summary>
        /// 基础宽度的地基承载力修正系数
        /// </summary>
        public double EtaB
        {
            get { return _etaB; }
            set 
            {
                if (value != _etaB)
                {
                    _etaB = value;
                    NotifyPropertyChanged("EtaB");
                }
            }
        }

        private double _etaD;
        /// <summary>
        /// 基础埋深的地基承载力修正系数
        /// </summary>
        public double EtaD
        {
            get
            {
                return _etaD;
            }
            set
            {
                if (value != _etaD)
                {
                    _etaD = value;
                    NotifyPropertyChanged("EtaD");
                }
            }
        }

        private double _zetaA;
        /// <summary>
        /// 折减系数
        /// </summary>
        public double ZetaA
        {
            get
            {
                return _zetaA;
            }
            set
            {
                if (value != _zetaA)
                {
                    _zetaA = value;
                    NotifyPropertyChanged("ZetaA");
                }
            }
        }

        #endregion
    }
}
