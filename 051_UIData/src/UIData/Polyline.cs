/*
 * Describes a polyline primitive. It holds a vertex collection, a closed flag, spline knots and
 * flag, a pen width, fill settings (mode, pattern, scale, angle, boundary flag, two colors) and a
 * selection flag, on top of the PrimitiveBase drawing attributes. New instances get empty
 * collections, numeric expressions with fixed defaults and fresh colors. The serialization
 * constructor reads stream versions 0 to 4 and supplies defaults for fields that older versions
 * lacked. For version-0 and version-1 streams, fill mode and pattern come from a stored Hatch
 * object, and the pattern is matched against a shared pattern list. Validity combines the base
 * layer check with each vertex's own check.
 */
using System;
using System.Linq;
using GUIT;
using CommonT;
using System.Xml.Serialization;

namespace UIData
{
    ///<summary>多段线</summary>
    [Serializable]
    public class Polyline : PrimitiveBase, IPrimitive, IDetail
    {
        ///<summary>版本号</summary>
        private const int _version = 4;

        ///<summary>构造函数</summary>
        public Polyline()
        {
            // Both collections start empty rather than null. IsVaild enumerates _vertexes, and an
            // empty collection passes that check.
            _vertexes = new BusinessCollection<Vertex>();
            _knots = new BusinessCollection<double>();
            // A new polyline has pen width 0, hatch angle 0 and hatch scale 1. Each is a valid
            // expression whose text matches its value.
            _penWidth = new Expression<double>
            {
                Content = "0",
                ResultState = ExpressionResultState.Valid,
                Value = 0,
            };
            _hatchAngle = new Expression<double>
            {
                Content = "0",
                ResultState = ExpressionResultState.Valid,
                Value = 0,
            };
            _hatchScale = new Expression<double>
            {
                Content = "1",
                ResultState = ExpressionResultState.Valid,
                Value = 1,
            };
            // New objects start with the boundary hidden and IsSelect false. Older streams instead
            // get true for both, as set below.
            _drawBoundary = false;
            _isSelect = false;
            _fillBkColor = new Color();
            _fillColor = new Color();
        }

        ///<summary>序列化构造函数</summary>
        protected Polyline(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The PrimitiveBase constructor runs first and reads its fields under its own version
            // key. The version returned here drives the branches that follow.
            var version = CheckVersion(info, "Version", _version);
              // These five entries are read from every stream version.
              info.GetValue("_vertexes", out _vertexes);
              info.GetValue("_isClosed", out _isClosed);
              info.GetValue("_hatchproperties", out _hatchproperties);
              info.GetValue("_knots", out _knots);
              info.GetValue("_splineFlag", out _splineFlag);
              // Version 0 streams have no pen width, so one of 1 is supplied. This differs from
              // the 0 a new polyline gets.
              if (version < 1)
              {
                  _penWidth = new Expression<double>
                  {
                      Content = "1",
                      ResultState = ExpressionResultState.Valid,
                      Value = 1,
                  };
              }
              else
              {
                  info.GetValue("_penWidth", out _penWidth);
              }
            // Example: a version-1 stream gets angle 0, scale 1 and a drawn boundary. If it also
            // carried a Hatch object, the fill mode and pattern are copied from it and the scale
            // becomes 0.01.
            if(version<2)
            {
                _hatchAngle = new Expression<double>
                {
                    Content = "0",
                    ResultState = ExpressionResultState.Valid,
                    Value = 0,
                };
                _hatchScale = new Expression<double>
                {
                    Content = "1",
                    ResultState = ExpressionResultState.Valid,
                    Value = 1,
                };
                _drawBoundary = true;
                if (_hatchproperties != null)
                {
                    _fillmode = _hatchproperties.FillMode;
                    // The shared hatch list is read through ComplexPrimitive.scale.hatch. It may
                    // be null, in which case the pattern copied from the stored Hatch is kept as
                    // it is.
                    var hatchs = ComplexPrimitive.scale.hatch;
                    _hatchPattern = _hatchproperties.HatchPattern;
                    // This replaces the scale-1 expression set just above, so legacy fills restore
                    // at scale 0.01.
                    _hatchScale = new Expression<double>
                    {
                        Content = "0.01",
                        ResultState = ExpressionResultState.Valid,
                        Value = 0.01,
                    };
                    if (hatchs != null)
                    {
                        // The loop has no break, so if several entries share the name, the last
                        // one wins. If none matches, the copied pattern object stays.
                        foreach (var h in hatchs)
                        {
                            if (_hatchPattern != null && _hatchPattern.Name == h.Name)
                            {
                                _hatchPattern = h;
                            }
                        }
                    }
                }
            }
            else
            {
                info.GetValue("_fillmode", out _fillmode);
                info.GetValue("_hatchPattern", out _hatchPattern);
                info.GetValue("_hatchScale", out _hatchScale);
                info.GetValue("_hatchAngle", out _hatchAngle);
                info.GetValue("_drawBoundary", out _drawBoundary);
            }
            // Streams below version 3 get the background fill color as ByLayer and the fill color
            // as ByBlock. New objects keep the Color defaults instead.
            if (version < 3)
            {
                _fillBkColor = new Color();
                _fillColor = new Color();
                _fillBkColor.Type = ColorType.ByLayer;
                _fillColor.Type = ColorType.ByBlock;
            }
            else
            {
                info.GetValue("_fillBkColor", out _fillBkColor);
                info.GetValue("_fillColor", out _fillColor);
            }
            // Streams below version 4 restore IsSelect as true, while a new polyline starts false.
            if (version < 4)
            {
                _isSelect = true;
            }
            else
            {
                info.GetValue("_isSelect", out _isSelect);
            }
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Always writes version 4 with every field, including the legacy Hatch object and the
            // knots, so each read branch above takes the stored-value path.
            info.AddValue("Version", Polyline._version);
              info.AddValue("_vertexes", _vertexes);
              info.AddValue("_isClosed", _isClosed);
              info.AddValue("_hatchproperties", _hatchproperties);
              info.AddValue("_knots", _knots);
              info.AddValue("_splineFlag", _splineFlag);
              info.AddValue("_penWidth", _penWidth);
              info.AddValue("_fillmode", _fillmode);
              info.AddValue("_hatchPattern", _hatchPattern);
              info.AddValue("_hatchScale", _hatchScale);
              info.AddValue("_hatchAngle", _hatchAngle);
              info.AddValue("_drawBoundary", _drawBoundary);
              info.AddValue("_fillBkColor", _fillBkColor);
              info.AddValue("_fillColor", _fillColor);
              info.AddValue("_isSelect", _isSelect);
        }

        /// <summary>是否已选中</summary>
        public bool IsSelect
        {
            get { return _isSelect; }
            set
            {
                if (_isSelect != value)
                {
                    _isSelect = value;
                    NotifyPropertyChanged("IsSelect");
                }
            }
        }

        /// <summary>填充色</summary>
        public Color FillBkColor
        {
            get { return _fillBkColor; }
            set
            {
                if (_fillBkColor != value)
                {
                    _fillBkColor = value;
                    NotifyPropertyChanged("FillBkColor");
                }
            }
        }

        /// <summary>字体色</summary>
        public Color FillColor
        {
            get { return _fillColor; }
            set
            {
                if (_fillColor != value)
                {
                    _fillColor = value;
                    NotifyPropertyChanged("FillColor");
                }
            }
        }

        /// <summary>填充方式</summary>
        public ConstFill Fillmode
        {
            get { return _fillmode; }
            set
            {
                if (_fillmode != value)
                {
                    _fillmode = value;
                    NotifyPropertyChanged("Fillmode");
                }
            }
        }

        /// <summary>填充图样</summary>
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

        /// <summary> 填充比例</summary>
        public Expression<double> HatchScale
        {
            get { return _hatchScale; }
            set
            {
                // The setter only replaces the expression object. Edits made inside the current
                // Expression raise notifications on that Expression, not "HatchScale" on the
                // polyline.
                if (_hatchScale != value)
                {
                    _hatchScale = value;
                    NotifyPropertyChanged("HatchScale");
                }
            }
        }

        /// <summary>填充角度</summary>
        public Expression<double> HatchAngle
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

        /// <summary>绘制边线</summary>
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

        ///<summary>顶点集合</summary>
        public BusinessCollection<Vertex> Vertexes
        {
            get { return _vertexes; }
            set
            {
                // Null is accepted here, but IsVaild enumerates this collection and then throws,
                // so it must be non-null whenever validity is read.
                if (_vertexes != value)
                {
                    _vertexes = value;
                    NotifyPropertyChanged("Vertexes");
                }
            }
        }

        ///<summary>是否闭合</summary>
        public bool IsClosed
        {
            get { return _isClosed; }
            set
            {
                if (_isClosed != value)
                {
                    _isClosed = value;
                    NotifyPropertyChanged("IsClosed");
                }
            }
        }

        ///<summary>填充数据</summary>
        public Hatch HantchPropertise
        {
            get { return _hatchproperties; }
            set
            {
                // Only streams below version 2 use this object when loading, to seed the fill mode
                // and pattern. It is still written on save.
                if (_hatchproperties != value)
                {
                    _hatchproperties = value;
                    NotifyPropertyChanged("HantchPropertise");
                }
            }
        }

        ///<summary>节点数弱</summary>
        public BusinessCollection<double> Knots
        {
            get { return _knots; }
            set
            {
                if (_knots != value)
                {
                    _knots = value;
                    NotifyPropertyChanged("Knots");
                }
            }
        }

        ///<summary>样条曲线标记</summary>
        public ConstSplineFlag SplineFlag
        {
            get { return _splineFlag; }
            set
            {
                if (_splineFlag != value)
                {
                    _splineFlag = value;
                    NotifyPropertyChanged("SplineFlag");
                }
            }
        }

        ///<summary>线宽</summary>
        public Expression<double> PenWidth
        {
            get { return _penWidth; }
            set
            {
                if (_penWidth != value)
                {
                    _penWidth = value;
                    NotifyPropertyChanged("PenWidth");
                }
            }
        }

        ///<summary>图元类型</summary>
        public string PrimitiveType { get { return "多段线"; } }

        /// <summary>是否合法</summary>
        public new bool IsVaild
        {
            get
            {
                // The new keyword hides the base property, so code holding a PrimitiveBase
                // reference sees only the layer check. Here every vertex must also report IsVaild,
                // which All treats as true for an empty collection.
                return base.IsVaild &&
                _vertexes.All(item => item.IsVaild);
            }
        }

        /// <summary>顶点集合</summary>
        private BusinessCollection<Vertex> _vertexes;

        /// <summary>是否闭合</summary>
        private bool _isClosed;

        /// <summary>填充数据</summary>
        private Hatch _hatchproperties;

        /// <summary>节点数组</summary>
        private BusinessCollection<double> _knots;

        /// <summary>样条曲线标记</summary>
        private ConstSplineFlag _splineFlag;

        /// <summary>线宽</summary>
        private Expression<double> _penWidth;

        /// <summary>填充方式</summary>
        private ConstFill _fillmode;

        /// <summary>填充图案</summary>
        private HatchPattern _hatchPattern;

        /// <summary>填充比列</summary>
        private Expression<double> _hatchScale;

        /// <summary>填充角度</summary>
        private Expression<double> _hatchAngle;

        /// <summary>绘制边线</summary>
        private bool _drawBoundary;

        /// <summary>填充背景色</summary>
        private Color _fillBkColor;

        /// <summary>字体色</summary>
        private Color _fillColor;

        /// <summary>是否已选中</summary>
        private bool _isSelect;
    }
}
