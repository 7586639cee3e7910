/*
 * Holds the drawing attributes shared by primitives: color, layer, a layer name string, line type,
 * line-type scale, line weight and a view value. Each is exposed as a property that notifies only
 * when the stored reference or value changes. New instances get a ByLayer line type and weight, a
 * fresh layer and numeric expressions for scale and view. Serialization uses its own version key,
 * so it can sit alongside a derived class's "Version" entry. Streams from before version 2 stored
 * the view as an int, which is rebuilt into an expression. Streams from before version 4 get the
 * default layer name.
 */
using System;
using CommonT;
using GUIT;

namespace UIData
{
    ///<summary>图元基类</summary>
    [Serializable]
    public abstract class PrimitiveBase : BusinessBase
    {
        ///<summary>版本号</summary>
        private const int _version = 4;

        ///<summary>构造函数</summary>
        public PrimitiveBase()
        {
            // Defaults: line-type scale 1, view 0, line type and weight ByLayer, a new Layer and
            // the default layer name. IsVaild is therefore true for a new primitive.
            _color = new Color();
            _lineTypeScale = new Expression<double>
            {
                Content = "1",
                ResultState = ExpressionResultState.Valid,
                Value = 1,
            };
            _view = new Expression<double>
            {
                Content = "0",
                ResultState = ExpressionResultState.Valid,
                Value = 0,
            };
            _lineType = new LineType
            {
                Name = "BYLAYER",
                Comment = "BYLAYER________________________________________",
            };
            _lineWeight = LineWeight.ByLayer;
            _layer = new Layer();
            _tempLayer = "默认图层";
        }

        ///<summary>序列化构造函数</summary>
        protected PrimitiveBase(System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
            // A key distinct from the "Version" used by derived classes is needed, because both
            // are added to the same SerializationInfo and AddValue rejects duplicate names.
            var version = CheckVersion(info, "PrimitiveBaseVersion", _version);
            info.GetValue("_color", out _color);
            info.GetValue("_layer", out _layer);
            info.GetValue("_lineType", out _lineType);
            info.GetValue("_lineTypeScale", out _lineTypeScale);
            info.GetValue("_lineWeight", out _lineWeight);
            // Before version 2, the view was stored as an int. It is wrapped into a valid
            // expression whose text is the number, for example 90 becoming Content "90" and Value
            // 90.0.
            if (version < 2)
            {
                int r;
                info.GetValue("_view", out r);
                // For version-0 streams, whatever was read is discarded and the view becomes 0.
                if (version < 1) r = 0;
                _view = new Expression<double>
                {
                    Content = r.ToString(),
                    ResultState = ExpressionResultState.Valid,
                    Value = r,
                };
            }
            else
            {
                info.GetValue("_view", out _view);
            }

            // Streams below version 4 carry no layer name string, so the constructor's default
            // name is used.
            if (version < 4)
            {
                _tempLayer = "默认图层";
            }
            else
            {
                info.GetValue("_tempLayer", out _tempLayer);
            }
        }

        ///<summary>GetObjectData</summary>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Always writes the current version with every field. The view is always written as an
            // Expression, so the int path is taken only for older streams.
            info.AddValue("PrimitiveBaseVersion", _version);
            info.AddValue("_color", _color);
            info.AddValue("_layer", _layer);
            // The position of this entry does not matter, because reading is by key, not by order.
            info.AddValue("_tempLayer", _tempLayer);
            info.AddValue("_lineType", _lineType);
            info.AddValue("_lineTypeScale", _lineTypeScale);
            info.AddValue("_lineWeight", _lineWeight);
            info.AddValue("_view", _view);
        }

        ///<summary>颜色</summary>
        public Color Color
        {
            get { return _color; }
            set
            {
                if (_color != value)
                {
                    _color = value;
                    NotifyPropertyChanged("Color");
                }
            }
        }

        ///<summary>图层</summary>
        public Layer Layer
        {
            get { return _layer; }
            set
            {
                if (_layer != value)
                {
                    _layer = value;
                    NotifyPropertyChanged("Layer");
                }
            }
        }

        ///<summary>临时图层</summary>
        public string TempLayer
        {
            get { return _tempLayer; }
            set
            {
                if (_tempLayer != value)
                {
                    _tempLayer = value;
                    NotifyPropertyChanged("TempLayer");
                }
            }
        }

        ///<summary>线型</summary>
        public LineType LineType
        {
            get { return _lineType; }
            set
            {
                if (_lineType != value)
                {
                    _lineType = value;
                    NotifyPropertyChanged("LineType");
                }
            }
        }

        ///<summary>线型比例</summary>
        public Expression<double> LineTypeScale
        {
            get { return _lineTypeScale; }
            set
            {
                if (_lineTypeScale != value)
                {
                    _lineTypeScale = value;
                    NotifyPropertyChanged("LineTypeScale");
                }
            }
        }

        ///<summary>线型宽</summary>
        public LineWeight LineWeight
        {
            get { return _lineWeight; }
            set
            {
                if (_lineWeight != value)
                {
                    _lineWeight = value;
                    NotifyPropertyChanged("LineWeight");
                }
            }
        }

        ///<summary>视图</summary>
        public Expression<double> View
        {
            get { return _view; }
            set
            {
                if (_view != value)
                {
                    _view = value;
                    NotifyPropertyChanged("View");
                }
            }
        }

        /// <summary>是否合法</summary>
        public bool IsVaild { get { return _layer != null; } }

        /// <summary>详细属性</summary>
        public string Detail { get { return IsVaild ? string.Format("图层={0},线型比例={1}",
            _layer.Name, _lineTypeScale.Content) : "错误"; } }

        /// <summary>详细属性1</summary>
        public string Detail1 { get { return IsVaild ? string.Format("图层={0}",
            _layer.Name) : "错误"; } }

        /// <summary>
        /// Only "Detail" is announced. Bindings on Detail1 or IsVaild are not told by this call.
        /// </summary>
        public void RefreshDetail()
        {
            NotifyPropertyChanged("Detail");
        }

        ///<summary>颜色</summary>
        private Color _color;

        ///<summary>图层</summary>
        private Layer _layer;

        /// <summary>
        /// A layer name kept as plain text next to the Layer object, with no link between the two.
        /// It is written on every save and read only from version 4 on.
        /// </summary>
        private string _tempLayer;

        ///<summary>线型</summary>
        private LineType _lineType;

        ///<summary>线型比例</summary>
        private Expression<double> _lineTypeScale;

        ///<summary>线型宽</summary>
        private LineWeight _lineWeight;

        ///<summary>视图</summary>
        private Expression<double> _view;
    }
}
