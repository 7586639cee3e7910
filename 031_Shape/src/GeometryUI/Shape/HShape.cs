/*
 * Describes an H section by width, height, web thickness and flange thickness. Unlike the other
 * section classes beside it, it writes its own fields into serialization. GetObjectData stores the
 * base data, a version number and the four doubles under fixed keys. The protected deserialization
 * constructor reads the same keys back, so both key lists must change together. Clone gives a
 * member-by-member copy, and ToString prints the four dimensions.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonT;
using GUIT;

namespace GeometryUI.Shape
{
    /// <summary>H形类</summary>
    [Serializable]
    public class HShape: Shape
    {
        /// <summary>
        /// Written under the key "Version", distinct from the base's "Shape_Version", because
        /// SerializationInfo rejects a second value under a name it already holds.
        /// </summary>
        private const Int32 _version = 0; ///<序列化/反序列化版本号
        private Double _b; ///<宽度
        private Double _h; ///<高度
        private Double _tw; ///<腹板厚度
        private Double _tf; ///<翼缘厚度

        /// <summary>宽度</summary>
        public Double B
        {
            get
            {
                return _b;
            }
            set
            {
                if(_b!=value)
                {
                    _b=value;
                    NotifyPropertyChanged("B");
                }
            }
        }
        
        /// <summary>高度</summary>
        public Double H
        {
            get
            {
                return _h;
            }
            set
            {
                if(_h!=value)
                {
                    _h=value;
                    NotifyPropertyChanged("H");
                }
            }
        }

        /// <summary>腹板厚度</summary>
        public Double Tw
        {
            get
            {
                return _tw;
            }
            set
            {
                if(_tw!=value)
                {
                    _tw=value;
                    NotifyPropertyChanged("Tw");
                }
            }
        }

        /// <summary>翼缘厚度</summary>
        public Double Tf
        {
            get
            {
                return _tf;
            }
            set
            {
                if(_tf!=value)
                {
                    _tf=value;
                    NotifyPropertyChanged("Tf");
                }
            }
        }

        /// <summary>默认构造函数</summary>
        public HShape()
        {}

        /// <summary>反序列化构建函数</summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected HShape(SerializationInfo info,StreamingContext context)
            : base(info,context)
        {
            // The base constructor chain runs first with the same info. This class then checks its
            // own version number 0 and reads its four fields by the names GetObjectData used.
            CheckVersion(info,"Version",_version);
            info.GetValue<Double>("_b",ref _b);
            info.GetValue<Double>("_h",ref _h);
            info.GetValue<Double>("_tw",ref _tw);
            info.GetValue<Double>("_tf",ref _tf);
        }

        [ SecurityPermission(SecurityAction.Demand, SerializationFormatter = true) ]
        /// <summary>序列化</summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public override void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            // Base entries are added before this class's own, matching the order in which the
            // deserialization constructor lets the base read first.
            base.GetObjectData(info,context);
            info.AddValue("Version",_version);
            info.AddValue("_b",_b);
            info.AddValue("_h",_h);
            info.AddValue("_tw",_tw);
            info.AddValue("_tf",_tf);
        }

        /// <summary>复制自身</summary>
        public HShape Clone()
        {
            // MemberwiseClone copies each field, so the four doubles are independent in the copy,
            // while any reference fields held by the base are shared with the original.
            return (HShape)MemberwiseClone();
        }

        /// <summary>"{0}, {1}, {2}, {3}"</summary>
        public override String ToString()
        {
            // Formats with the current culture; for example, B=100, H=200, Tw=6.5, Tf=9 gives
            // "100, 200, 6.5, 9".
            return String.Format("{0}, {1}, {2}, {3}",
                _b,_h,_tw,_tf);
        }
    } // HShape类
}
