/*
 * Holds the settings of a hatch fill: colors, gradient, pattern, block, origin, offsets, scale,
 * angle, transparency and a fill mode. Each property raises a change notification named after
 * itself, and only when the value changes. The default constructor creates the colors and places
 * the origin at a valid (0, 0). Serialization saves every field by name, and the returned version
 * lets streams that lack the fill mode load with a fixed substitute.
 */
using System;
using System.Runtime.Serialization;
using CommonT;
using GUIT;

namespace UIData
{
    /// <summary>
    /// 填充特性 
    /// </summary>
    [Serializable]
    public class Hatch : BusinessBase
    {
        /// <summary>
        /// Streams at version 1 carry "_fillmode". Earlier ones do not, and the deserializing
        /// constructor substitutes a fixed value for them.
        /// </summary>
        const int _version = 1;
        public Hatch()
            : base()
        {
            // Only the three colors and the origin are created here. The block and pattern stay
            // null, and numeric, bool and enum fields start at their zero defaults.
            _fillcolor = new Color();
            _fillbkcolor = new Color();
            // Next, each origin coordinate gets content "0", value 0 and a Valid result state
            // together, so its text, number and state agree from the start.
            _gradientColor2 = new Color();
            //默认值
            _hatchOrigin = new PointEntry()
            {
                X = new Expression<Double>()
                {
                    Content = "0",
                    ResultState = ExpressionResultState.Valid,
                    Value = 0
                },
                Y = new Expression<Double>()
                {
                    Content = "0",
                    ResultState = ExpressionResultState.Valid,
                    Value = 0
                },

            };
        }

        protected Hatch(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The returned version decides, at the end, whether "_fillmode" is read or replaced by
            // a default.
            var version = CheckVersion(info, "Version", _version);
            // Entries are found by name, so this read order can differ from the write order in
            // GetObjectData.
            info.GetValue ("_fillcolor", out _fillcolor);
            info.GetValue("_fillbkcolor", out _fillbkcolor);
            info.GetValue("_xdir", out _xdir);
            info.GetValue("_ydir", out _ydir);
            info.GetValue("_drawBoundary", out _drawBoundary);
            info.GetValue("_gradientAngle", out _gradientAngle);
            info.GetValue("_gradientColor2", out _gradientColor2);
            info.GetValue("_gradientTypeProp", out _gradientTypeProp);
            info.GetValue("_hatchAngle", out _hatchAngle);
            info.GetValue("_hatchBlock", out _hatchBlock);
            info.GetValue("_hatchMode",out _hatchMode);
            info.GetValue("_hatchOrigin",out _hatchOrigin);
            info.GetValue("_hatchPattern",out _hatchPattern);
            info.GetValue("_hatchScale", out _hatchScale);
            info.GetValue("_solid2dTransparency", out _solid2dTransparency);
            // Streams from before version 1 have no "_fillmode" entry, so
            // ConstFill.FillModePattern is used instead. For example, a version-0 stream loads the
            // fifteen fields above and then returns here.
            if (version < 1)
            {
                _fillmode = ConstFill.FillModePattern;
                return;
            }
            info.GetValue("_fillmode", out _fillmode);
        }
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            // Every field is written, including a null block or pattern, so each name read by the
            // deserializing constructor is present in the stream.
            info.AddValue("_fillmode", _fillmode);
            info.AddValue("_fillcolor", _fillcolor);
            info.AddValue("_fillbkcolor", _fillbkcolor);
            info.AddValue("_xdir", _xdir);
            info.AddValue("_ydir", _ydir);
            info.AddValue("_drawBoundary", _drawBoundary);
            info.AddValue("_gradientAngle", _gradientAngle);
            info.AddValue("_gradientColor2", _gradientColor2);
            info.AddValue("_gradientTypeProp", _gradientTypeProp);
            info.AddValue("_hatchAngle", _hatchAngle);
            info.AddValue("_hatchBlock", _hatchBlock);
            info.AddValue("_hatchMode", _hatchMode);
            info.AddValue("_hatchOrigin", _hatchOrigin);
            info.AddValue("_hatchPattern", _hatchPattern);
            info.AddValue("_hatchScale", _hatchScale);
            info.AddValue("_solid2dTransparency", _solid2dTransparency);
        }

        /// <summary>
        /// 填充方式
        /// </summary>
        ConstFill _fillmode;
        public ConstFill FillMode
        {
            get { return _fillmode; }
            set
            {
                // The same guard runs in every setter below: the field changes and the
                // notification fires only when the new value differs under !=.
                if (_fillmode != value)
                {
                    _fillmode = value;
                    NotifyPropertyChanged("FillMode");
                }
            }
        }

        /// <summary>
        /// 填充颜色
        /// </summary>
        Color _fillcolor;
        /// <summary>
        /// Replacing the color object notifies listeners. Changing a member of the existing Color
        /// raises no FillColor notification from this class.
        /// </summary>
        public Color FillColor
        {
            get { return _fillcolor; }
            set
            {
                if(_fillcolor != value)
                {
                    _fillcolor = value;
                    NotifyPropertyChanged("FillColor");
                }
            }
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        Color _fillbkcolor;
        public Color FillBKColor
        {
            get { return _fillbkcolor; }
            set
            {
                if (_fillbkcolor != value)
                {
                    _fillbkcolor = value;
                    NotifyPropertyChanged("FillBKColor");
                }
            }
        }

        /// <summary>
        /// 填充x方向偏移
        /// </summary>
        Double _xdir;
        public Double Xdir
        {
            get { return _xdir; }
            set
            {
                // Doubles are compared with !=, so assigning NaN counts as a change and notifies
                // every time.
                if (_xdir != value)
                {
                    _xdir = value;
                    NotifyPropertyChanged("Xdir");
                }
            }
        }

        /// <summary>
        /// 填充y方向偏移
        /// </summary>
        Double _ydir;
        public Double Ydir
        {
            get { return _ydir; }
            set
            {
                if (_ydir != value)
                {
                    _ydir = value;
                    NotifyPropertyChanged("Ydir");
                }
            }
        }

        /// <summary>
        /// 绘制填充和边界
        /// </summary>
        bool _drawBoundary;
        public bool DrawBoundary
        {
            get { return _drawBoundary; }
            set
            {
                if (_drawBoundary != value)
                {
                    _drawBoundary = value;
                    NotifyPropertyChanged("DrawBoundary");
                }
            }
        }

        /// <summary>
        /// 渐变角度  
        /// </summary>
        Double _gradientAngle;
        public Double GradientAngle
        {
            get { return _gradientAngle; }
            set
            {
                if (_gradientAngle != value)
                {
                    _gradientAngle = value;
                    NotifyPropertyChanged("GradientAngle");
                }
            }
        }

        /// <summary>
        /// 第二种渐变颜色
        /// </summary>
        Color _gradientColor2;
        public Color GradientColor2
        {
            get { return _gradientColor2; }
            set
            {
                if (_gradientColor2 != value)
                {
                    _gradientColor2 = value;
                    NotifyPropertyChanged("GradientColor2");
                }
            }
        }

        /// <summary>
        /// 渐变模式 
        /// </summary>
        GradientType _gradientTypeProp;
        public GradientType GradientTypeProp
        {
            get { return _gradientTypeProp; }
            set
            {
                if (_gradientTypeProp != value)
                {
                    _gradientTypeProp = value;
                    NotifyPropertyChanged("GradientTypeProp");
                }
            }
        }

        /// <summary>
        /// 填充角 
        /// </summary>
        Double _hatchAngle;
        /// <summary>
        /// Stored as given, with no unit conversion or range normalisation in this class.
        /// </summary>
        public Double HatchAngle
        {
            get { return _hatchAngle; }
            set
            {
                if (_hatchAngle != value)
                {
                    _hatchAngle = value;
                    NotifyPropertyChanged("HatchAngle");
                }
            }
        }

        /// <summary>
        /// 填充对象块内容 
        /// </summary>
        Block _hatchBlock;
        /// <summary>
        /// Null after default construction, since nothing in this class creates a block.
        /// </summary>
        public Block HatchBlock
        {
            get { return _hatchBlock; }
            set
            {
                if (_hatchBlock != value)
                {
                    _hatchBlock = value;
                    NotifyPropertyChanged("HatchBlock");
                }
            }
        }

        /// <summary>
        /// 填充方式
        /// </summary>
        HatchingMethod _hatchMode;
        public HatchingMethod HatchMode
        {
            get { return _hatchMode; }
            set
            {
                if (_hatchMode != value)
                {
                    _hatchMode = value;
                    NotifyPropertyChanged("HatchMode");
                }
            }
        }

        /// <summary>
        /// 填充原点
        /// </summary>
        PointEntry _hatchOrigin;
        /// <summary>
        /// Replacing the whole point notifies listeners. The default is the (0, 0) point built by
        /// the constructor, and deserialization restores whatever point was saved.
        /// </summary>
        public PointEntry HatchOrigin
        {
            get { return _hatchOrigin; }
            set
            {
                if (_hatchOrigin != value)
                {
                    _hatchOrigin = value;
                    NotifyPropertyChanged("HatchOrigin");
                }
            }
        }

        /// <summary>
        /// 图案属性
        /// </summary>
        HatchPattern _hatchPattern;
        /// <summary>
        /// Null after default construction, like HatchBlock.
        /// </summary>
        public HatchPattern HatchPattern
        {
            get { return _hatchPattern; }
            set
            {
                if (_hatchPattern != value)
                {
                    _hatchPattern = value;
                    NotifyPropertyChanged("HatchPattern");
                }
            }
        }

        /// <summary>
        /// 填充比例 
        /// </summary>
        Double _hatchScale;
        /// <summary>
        /// No check is made on the scale, so zero or negative values are stored as given.
        /// </summary>
        public Double HatchScale
        {
            get { return _hatchScale; }
            set
            {
                if (_hatchScale != value)
                {
                    _hatchScale = value;
                    NotifyPropertyChanged("HatchScale");
                }
            }
        }

        /// <summary>
        /// 填充透明度
        /// </summary>
        Byte _solid2dTransparency;
        /// <summary>
        /// Stored as a byte, so any value from 0 to 255 is accepted unchanged and no other range is
        /// enforced here.
        /// </summary>
        public Byte Solid2dTransparency
        {
            get { return _solid2dTransparency; }
            set
            {
                if (_solid2dTransparency != value)
                {
                    _solid2dTransparency = value;
                    NotifyPropertyChanged("Solid2dTransparency");
                }
            }
        }
    }
}
