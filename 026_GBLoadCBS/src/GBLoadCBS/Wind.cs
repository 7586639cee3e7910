/*
 * Holds the wind load inputs of a model as a serializable business object: whether wind applies,
 * the reference wind pressure and the terrain roughness category. A new instance starts with wind
 * on, a pressure of 0.5 and roughness A, the enum's zero value. GetObjectData writes the base
 * data, a version number and the three fields under fixed keys. The protected serialization
 * constructor reads the same keys back after the version check, so both sides must change
 * together. Each property setter raises a change notification only when the value actually
 * changes.
 */
namespace GBLoadCBS {
    using System;
    using System.Security.Permissions;
    using System.Runtime.Serialization;
    using GUIT;

    /// <summary>
    /// 风承载力分析类
    /// </summary>
    [Serializable]
    public class Wind : BusinessBase {
        /// <summary>
        /// 二进制序列化版本号
        /// </summary>
        private const int _version = 0;
        
        /// <summary>
        /// 有无风荷载
        /// </summary>
        private bool _hasWind;

        /// <summary>
        /// 基本风压ω<sub>0</sub>
        /// </summary>
        private double _pressureReference;

        /// <summary>
        /// 地面类别
        /// </summary>
        private TerrainRoughness _terrainRoughness;
        
        /// <summary>
        /// 风承载力分析类构造器
        /// </summary>
        public Wind() {
            // _terrainRoughness is not assigned here, so it keeps its default value, A.
            _hasWind = true;
            _pressureReference = 0.5;
        }

        /// <summary>
        /// 风承载力分析类序列化构造器
        /// </summary>
        /// <param name="info">序列化信息卡</param>
        /// <param name="context">序列化场景</param>
        protected Wind(SerializationInfo info, StreamingContext context) : base(info, context) {
            // The stored "Version" entry and _version go to CheckVersion before any field is read.
            CheckVersion(info, "Version", _version);

            // Keys and types must match those written by GetObjectData, since GetValue throws when
            // a key is missing.
            _hasWind = (bool)info.GetValue("_hasWind", _hasWind.GetType());
            _pressureReference = (double)info.GetValue("_pressureReference", _pressureReference.GetType());
            _terrainRoughness = (TerrainRoughness)info.GetValue("_terrainRoughness", _terrainRoughness.GetType());
        }

        /// <summary>
        /// 序列化函数
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_hasWind", _hasWind);
            info.AddValue("_pressureReference", _pressureReference);
            info.AddValue("_terrainRoughness", _terrainRoughness);
        }

        /// <summary>
        /// 有无风荷载
        /// </summary>
        public bool HasWind {
            get { return _hasWind; }
            set {
                // Equal values return without notifying, so listeners are not told of a change
                // that did not happen.
                if (value != _hasWind) {
                    _hasWind = value;
                    NotifyPropertyChanged("HasWind");
                }
            }
        }

        /// <summary>
        /// 基本风压ω<sub>0</sub>
        /// </summary>
        public double PressureReference {
            get { return _pressureReference; }
            set {
                if (value != _pressureReference) {
                    _pressureReference = value;
                    NotifyPropertyChanged("PressureReference");
                }
            }
        }

        /// <summary>
        /// 地面类别
        /// </summary>
        public TerrainRoughness TerrainRoughness {
            get { return _terrainRoughness; }
            set {
                if (value != _terrainRoughness) {
                    _terrainRoughness = value;
                    NotifyPropertyChanged("TerrainRoughness");
                }
            }
        }
    }
}
