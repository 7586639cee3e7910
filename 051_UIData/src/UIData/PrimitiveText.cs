/*
 * Holds a text entity built on PrimitiveBase: a content expression, text style, height, width
 * factor, horizontal and vertical alignment, insertion point, rotation and an alignment point. The
 * default constructor yields a usable text with height 3, width factor 0.8, rotation 0 and the
 * first loaded text style, leaving the content empty and the alignment point null. Fields
 * round-trip through .NET serialization under their own names after the base class state. Setters
 * notify only on change, and IsVaild combines the base check with checks on the required fields.
 */
using System;
using System.Runtime.Serialization;

using CommonT;

namespace UIData
{
    [Serializable]
    public class Text : PrimitiveBase, IPrimitive, IDetail
    {
        /// <summary>
        /// Written under "Version" and checked on read; no field is optional yet, so the
        /// serialization constructor does not branch on the returned version.
        /// </summary>
        private const int _version = 0;

        Expression<string> _content = null;
        TextStyle _style = null;
        Expression<double> _height = null;
        Expression<double> _widthFactor = null;
        /// <summary>
        /// No initializer, so a new Text starts at each enum's zero value until a setter runs.
        /// </summary>
        HorizontalAlignment _horizontalAlignment;
        VerticalAlignment _verticalAlignment;
        PointEntry _insertionPoint = null;
        Expression<double> _rotation = null;
        /// <summary>
        /// Left null by the default constructor and absent from IsVaild, so a Text without an
        /// alignment point still counts as valid.
        /// </summary>
        PointEntry _alignmentPoint = null;


        public Text()
        {
            // Content starts as a bare expression whose validity is whatever Expression<string>
            // defaults to, and IsVaild depends on that until content is entered.
            _content = new Expression<string>();
            _insertionPoint = new PointEntry();
            _height = new Expression<double> { Content = "3", ResultState = ExpressionResultState.Valid, Value = 3 };
            _widthFactor = new Expression<double> { Content = "0.8", ResultState = ExpressionResultState.Valid, Value = 0.8 };
            _rotation = new Expression<double> { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
            // Reads index 0 of LayerDictRead.TextStyles, so that style list has to be loaded and
            // non-empty before any Text is constructed.
            _style = LayerDictRead.TextStyles[0];
        }

        #region 序列化

        /// <summary>
        /// Base state is restored first; the alignment enums, expressions and points are then read
        /// back by the same keys GetObjectData writes.
        /// </summary>
        protected Text(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_content", out _content);
            info.GetValue("_style", out _style);
            info.GetValue("_height", out _height);
            info.GetValue("_widthFactor", out _widthFactor);
            info.GetValue("_horizontalAlignment", out _horizontalAlignment);
            info.GetValue("_verticalAlignment", out _verticalAlignment);
            info.GetValue("_insertionPoint", out _insertionPoint);
            info.GetValue("_rotation", out _rotation);
            info.GetValue("_alignmentPoint", out _alignmentPoint);
        }

        /// <summary>
        /// Each key here must match a read in the serialization constructor; renaming one requires
        /// the same change there.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_content", _content);
            info.AddValue("_style", _style);
            info.AddValue("_height", _height);
            info.AddValue("_widthFactor", _widthFactor);
            info.AddValue("_horizontalAlignment", _horizontalAlignment);
            info.AddValue("_verticalAlignment", _verticalAlignment);
            info.AddValue("_insertionPoint", _insertionPoint);
            info.AddValue("_rotation", _rotation);
            info.AddValue("_alignmentPoint", _alignmentPoint);
        }

        #endregion

        public Expression<string> Content
        {
            get { return _content; }
            set 
            {
                if (_content != value)
                {
                    _content = value;
                    NotifyPropertyChanged("Content");
                }
            }
        }

        public TextStyle Style
        {
            get { return _style; }
            set 
            {
                if (_style != value)
                {
                    _style = value;
                    NotifyPropertyChanged("Style");
                }
            }
        }

        public Expression<double> Height
        {
            get { return _height; }
            set 
            {
                if (_height != value)
                {
                    _height = value;
                    NotifyPropertyChanged("Height");
                }
            }
        }

        public Expression<double> WidthFactor
        {
            get { return _widthFactor; }
            set 
            {
                if (_widthFactor != value)
                {
                    _widthFactor = value;
                    NotifyPropertyChanged("WidthFactor");
                }
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set 
            {
                if (_horizontalAlignment != value)
                {
                    _horizontalAlignment = value;
                    NotifyPropertyChanged("HorizontalAlignment");
                }
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
            set 
            {
                if (_verticalAlignment != value)
                {
                    _verticalAlignment = value;
                    NotifyPropertyChanged("VerticalAlignment");
                }
            }
        }

        public PointEntry InsertionPoint
        {
            get { return _insertionPoint; }
            set 
            {
                if (_insertionPoint != value)
                {
                    _insertionPoint = value;
                    NotifyPropertyChanged("InsertionPoint");
                }
            }
        }

        public Expression<double> Rotation
        {
            get { return _rotation; }
            set 
            {
                if (_rotation != value)
                {
                    _rotation = value;
                    NotifyPropertyChanged("Rotation");
                }
            }
        }

        public PointEntry AlignmentPoint
        {
            get { return _alignmentPoint; }
            set 
            {
                if (_alignmentPoint != value)
                {
                    _alignmentPoint = value;
                    NotifyPropertyChanged("AlignmentPoint");
                }
            }
        }

        #region IPrimitive 成员

        /// <summary>
        /// Fixed label used as this primitive's type name.
        /// </summary>
        public string PrimitiveType
        {
            get { return "文字"; }
        }

        #endregion

        public bool IsVaild
        {
            get
            {
                // The null checks on _style and _insertionPoint come before any member access on
                // them, and && stops at the first false: a missing style returns false without
                // touching the expressions, and a height of 3 that is valid with an invalid
                // rotation still yields false.
                return base.IsVaild && _style != null && _insertionPoint != null && _insertionPoint.IsValid && _content.IsValid && _height.IsValid && _widthFactor.IsValid && _rotation.IsValid;
            }
        }
    }
}
