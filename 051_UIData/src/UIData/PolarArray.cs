/*
 * Models a circular array of a composite primitive around an insertion point. The array is
 * described by item count, fill angle and angle between items, plus a View expression. The method
 * type selects which two of those three values Detail shows. Because Detail is computed,
 * RefreshDetail exists to announce it. A new array starts with zero-valued valid expressions, an
 * empty handle list and an empty composite primitive. Serialization saves everything except the
 * handles by field name.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using GUIT;
using CommonT;

namespace UIData
{
    /// <summary>
    /// 环形阵列
    /// </summary>
    [Serializable]
    public class PolarArray : BusinessBase, IPrimitive,IDetail, IRPArray
    {
        /// <summary>
        /// Written under "Version". The deserializing constructor checks it but reads every field
        /// unconditionally.
        /// </summary>
        const int _version = 1;

        List<Object> _handles;
        /// <summary>
        /// Unlike the other properties, this setter assigns without a change notification. The list
        /// is not serialized, so it is null after deserialization until set.
        /// </summary>
        public List<Object> Handles
        {
            get { return _handles; }
            set { _handles = value; }
        }
        public PolarArray()
            : base()
        {
            // Created empty here so callers can add handles straight away on a new array.
            _handles = new List<object>();
            //默认属性值
            _polarInsertPoint = new Point()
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
                }
            };
            // Each expression gets content "0", value 0 and a Valid state together, so its text,
            // number and state agree before any user input.
            _total = new Expression<Double>()
            {
                Content = "0",
                ResultState = ExpressionResultState.Valid,
                Value = 0
            };
            _fillAngle = new Expression<Double>()
            {
                Content = "0",
                ResultState = ExpressionResultState.Valid,
                Value = 0
            };
            _itemAngle = new Expression<Double>()
            {
                Content = "0",
                ResultState = ExpressionResultState.Valid,
                Value = 0
            };
            _view = new Expression<Double>()
            {
                Content = "0",
                ResultState = ExpressionResultState.Valid,
                Value = 0
            };
            // The composite primitive is created here so Primitive is not null on a freshly built
            // array.
            _primitive = new ComplexPrimitive();
        }

        protected PolarArray(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);
            // Names, not order, locate each entry, so this sequence need not match GetObjectData.
            info.GetValue("_primitive", out _primitive);
            info.GetValue ("_type", out _type);
            info.GetValue ("_polarInsertPoint", out _polarInsertPoint);
            info.GetValue ("_total", out _total);
            info.GetValue("_fillAngle", out _fillAngle);
            info.GetValue("_itemAngle", out _itemAngle);
            info.GetValue("_view", out _view);
        }
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_primitive", _primitive);
            info.AddValue("_type", _type);
            info.AddValue("_polarInsertPoint", _polarInsertPoint);
            info.AddValue("_total", _total);
            info.AddValue("_fillAngle", _fillAngle);
            info.AddValue("_itemAngle", _itemAngle);
            info.AddValue("_view", _view);
        }

        ComplexPrimitive _primitive;
        public ComplexPrimitive Primitive
        {
            get { return _primitive; }
            set
            {
                if (_primitive != value)
                {
                    _primitive = value;
                    NotifyPropertyChanged("Primitive");
                }
            }
        }

        MethodType _type;
        public MethodType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }

        Point _polarInsertPoint;
        public Point PolarInsertPoint
        {
            get { return _polarInsertPoint; }
            set
            {
                if (_polarInsertPoint != value)
                {
                    _polarInsertPoint = value;
                    NotifyPropertyChanged("PolarInsertPoint");
                }
            }
        }

        Expression<Double> _total;
        /// <summary>
        /// 项目总数
        /// </summary>
        public Expression<Double> Total
        {
            get { return _total; }
            set
            {
                if (_total != value)
                {
                    _total = value;
                    NotifyPropertyChanged("Total");
                }
            }
        }

        Expression<Double> _fillAngle;
        /// <summary>
        /// 填充角度
        /// </summary>
        public Expression<Double> FillAngle
        {
            get { return _fillAngle; }
            set
            {
                if (_fillAngle != value)
                {
                    _fillAngle = value;
                    NotifyPropertyChanged("FillAngle");
                }
            }
        }

        Expression<Double> _itemAngle;
        /// <summary>
        /// 项目间角度
        /// </summary>
        public Expression<Double> ItemAngle
        {
            get { return _itemAngle; }
            set
            {
                if (_itemAngle !=value)
                {
                    _itemAngle = value;
                    NotifyPropertyChanged("ItemAngle");
                }
            }
        }
    
        public string PrimitiveType
        {
            get { return "环形阵列"; }
        }

        /// <summary>
        /// Initialised to zero like the other expressions. This class only saves and loads it.
        /// </summary>
        Expression<Double> _view;
        public Expression<Double> View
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

        /// <summary>
        /// Detail is derived from Type, Total, FillAngle and ItemAngle, whose setters announce only
        /// their own names. Callers invoke this after changing them so listeners re-read Detail.
        /// </summary>
        public void RefreshDetail()
        {
            NotifyPropertyChanged("Detail");
        }

        #region IPrimitive 成员

        /// <summary>
        /// Always true: this array reports itself valid whatever its values.
        /// </summary>
        public bool IsVaild
        {
            get { return true; }
        }

        #endregion

        #region IDetail 成员

        public string Detail
        {
            get
            {
                // Each branch shows the Content text, not the evaluated Value, of two expressions
                // chosen by the method type. For example, with FillAngleAndItemAngle, fill content
                // "360" and item content "30" give 填充角度=360,项目间角度=30.
                if (_type == MethodType.FillAngleAndItemAngle)
                {
                    return string.Format("填充角度={0},项目间角度={1}",
                        _fillAngle.Content, _itemAngle.Content);
                }
                else if (_type == MethodType.TotalAndFillAngle)
                {
                    return string.Format("项目总数={0},项目间角度={1}",
                        _total.Content, _itemAngle.Content);
                }
                else if (_type == MethodType.TotalAndItemAngle)
                {
                    return string.Format("项目总数={0},填充角度={1}",
                        _total.Content, _fillAngle.Content);
                }
                // Reached for any Type value not matched above, and returns the error text instead
                // of throwing.
                return "错误";
            }
        }

        #endregion
    }
}
