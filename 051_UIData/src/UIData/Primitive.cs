/*
 * Holds the stored data for a drawing dimension and for a parameter design, plus the enums used by
 * these and related drawing objects. Both classes serialize through ISerializable. GetObjectData
 * writes a Version number and then every field under a fixed string key. The protected constructor
 * reads the same keys back, and in Dimension the stored version decides which later fields exist
 * and how the missing ones are filled. Property setters store the new value and raise a change
 * notification only when it differs under !=.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

using CommonT;
using GUIT;
using Winform=System.Windows.Forms;

namespace UIData
{
    /// <summary>
    /// A dimension primitive: four definition points, line and text positions, styling values and a
    /// text expression. Its serialized form is at version 6, and each version step added fields
    /// that the deserializing constructor has to fill in for older data.
    /// </summary>
    [Serializable]
    public class Dimension : PrimitiveBase, IPrimitive, IDetail
    {
        /// <summary>
        /// Written with every save and compared by CheckVersion on load. When a field is added,
        /// raise this number and give the constructor a branch for data saved before it.
        /// </summary>
        const int _version = 6;
        DimStyle _style;
        string _text;
        DimType _type;
        TextStyle _textStyle;

        /// <summary>
        /// Definition points. IsVaild needs all four to be non-null and valid.
        /// </summary>
        PointEntry _defPoint1;
        PointEntry _defPoint2;
        PointEntry _defPoint3;
        PointEntry _defPoint4;


        PointEntry _linePosition;
        PointEntry _textPosition;

        /// <summary>
        /// Stored and raised like the other properties; nothing shown here reads it to choose a
        /// text position.
        /// </summary>
        bool _usingDefaultTextPosition;

        double _extLineDist1;
        double _extLineDist2;
        double _textDist;
        double _textHeight;
        double _scaleFactor;

        Expression<double> _rotation;
        Color _textColor;
        ZeroSuppressionLinear _dimZin;
        double _linearScaleFactor;
        Color _dimLineColor;
        Color _extLineColor;
        int _decimalPrecision;
        double _measurement;
        double _arrowSize;
        Expression<string> _dimText;
        TransparentcyMethod _transparencyMethod;
        DimTextMovement _textMovement;

        /// <summary>
        /// Creates non-null points, colors and styles so that IsVaild can pass on a new object.
        /// Numeric fields keep their default of 0, and enums keep their zero members, such as
        /// ZeroSuppressionLinear.Feet and DimTextMovement.KeepDimLineWithText.
        /// </summary>
        public Dimension()
        {
            _defPoint1 = new PointEntry();
            _defPoint2 = new PointEntry();
            _defPoint3 = new PointEntry();
            _defPoint4 = new PointEntry();
            _style = new DimStyle();
            _linePosition = new PointEntry();
            _textPosition = new PointEntry();
            // Rotation starts as the expression "0", already marked Valid with value 0.0. It does
            // not start in the New state, so IsVaild accepts it before it is ever evaluated.
            _rotation = new Expression<double>() { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0.0 };
            _textColor = new Color();
            _dimLineColor = new Color();
            _extLineColor = new Color();
            // The default dimension text is a single space marked Valid. The constructor for data
            // older than version 1 builds the same value.
            _dimText = new Expression<string>() { Content = " ", ResultState = ExpressionResultState.Valid, Value = " " };
            _textStyle = new TextStyle() { Name = "STANDARD", Height = 1, FontFile = "Arial" };
        }

        /// <summary>
        /// Runs in place of the parameterless constructor when the object is deserialized, so none
        /// of that constructor's defaults apply here. Every field must either be read or be set
        /// explicitly. Entries are looked up by key, so the order of the reads does not need to
        /// match the order of the writes.
        /// </summary>
        protected Dimension(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            #region 版本检查
            int version = CheckVersion(info, "Version", _version);
            #endregion 版本检查

            #region 读取数据
            // Every key here must match, character for character, the key used in GetObjectData.
            // These reads have no version check, so data from every version must contain them.
            info.GetValue("_text", out _text);
            info.GetValue("_style", out _style);
            info.GetValue("_type", out _type);
            info.GetValue("_textStyle", out _textStyle);

            info.GetValue("_defPoint1", out _defPoint1);
            info.GetValue("_defPoint2", out _defPoint2);
            info.GetValue("_defPoint3", out _defPoint3);
            info.GetValue("_defPoint4", out _defPoint4);

            info.GetValue("_linePosition", out _linePosition);

            info.GetValue("_usingDefaultTextPosition", out _usingDefaultTextPosition);

            info.GetValue("_extLineDist1", out _extLineDist1);
            info.GetValue("_extLineDist2", out _extLineDist2);
            info.GetValue("_textDist", out _textDist);
            info.GetValue("_textHeight", out _textHeight);
            info.GetValue("_scaleFactor", out _scaleFactor);

            info.GetValue("_rotation", out _rotation);
            info.GetValue("_textColor", out _textColor);

            info.GetValue("_dimZin", out _dimZin);
            info.GetValue("_linearScaleFactor", out _linearScaleFactor);

            info.GetValue("_dimLineColor", out _dimLineColor);
            info.GetValue("_extLineColor", out _extLineColor);

            info.GetValue("_decimalPrecision", out _decimalPrecision);
            info.GetValue("_measurement", out _measurement);
            info.GetValue("_arrowSize", out _arrowSize);

            // Data before version 1 has no _dimText entry. The field is rebuilt with the same
            // single-space Valid expression that the public constructor uses.
            if (version < 1) _dimText = new Expression<string>() { Content = " ", ResultState = ExpressionResultState.Valid, Value = " " };
            else info.GetValue("_dimText", out _dimText);
            // Data before version 3 skips this read, so _transparencyMethod stays at its zero
            // member, ByLayer. Likewise, data before version 5 leaves _textMovement at
            // KeepDimLineWithText.
            if (version >= 3) info.GetValue("_transparencyMethod", out _transparencyMethod);
            if (version >= 5) info.GetValue("_textMovement", out _textMovement);
            // Text position first appears at version 6. Example: data saved at version 4 reads
            // _dimText and _transparencyMethod, keeps KeepDimLineWithText, and gets a text
            // position copied from the line position.
            if (version < 6)
            {
                // Builds a new PointEntry from the X and Y of the line position rather than
                // sharing the same instance, so moving one point later does not move the other.
                _textPosition = new PointEntry()
                {
                    X = _linePosition.X,
                    Y = _linePosition.Y
                };
            }
            else
            {
                info.GetValue("_textPosition", out _textPosition);
            }
            #endregion 读取数据
        }

        /// <summary>
        /// Always writes the current _version, then every field under the keys that the
        /// deserializing constructor expects, including fields added in later versions. The base
        /// data is written first so that the base constructor can read its own entries.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            #region 版本
            // Records the layout version that this save uses, which the constructor checks on the
            // next load.
            info.AddValue("Version", _version);
            #endregion 版本
            #region 写入数据
            info.AddValue("_text", _text);
            info.AddValue("_style", _style);
            info.AddValue("_type", _type);
            info.AddValue("_textStyle", _textStyle);

            info.AddValue("_defPoint1", _defPoint1);
            info.AddValue("_defPoint2", _defPoint2);
            info.AddValue("_defPoint3", _defPoint3);
            info.AddValue("_defPoint4", _defPoint4);

            info.AddValue("_linePosition", _linePosition);
            info.AddValue("_textPosition", _textPosition);

            info.AddValue("_usingDefaultTextPosition", _usingDefaultTextPosition);

            info.AddValue("_extLineDist1", _extLineDist1);
            info.AddValue("_extLineDist2", _extLineDist2);
            info.AddValue("_textDist", _textDist);
            info.AddValue("_textHeight", _textHeight);
            info.AddValue("_scaleFactor", _scaleFactor);
            info.AddValue("_rotation", _rotation);
            info.AddValue("_textColor", _textColor);

            info.AddValue("_dimZin", _dimZin);
            info.AddValue("_linearScaleFactor", _linearScaleFactor);

            info.AddValue("_dimLineColor", _dimLineColor);
            info.AddValue("_extLineColor", _extLineColor);

            info.AddValue("_decimalPrecision", _decimalPrecision);
            info.AddValue("_measurement", _measurement);
            info.AddValue("_arrowSize", _arrowSize);

            // These three keys are always written, even though the constructor reads them only
            // from version 1, 3 and 5 onward.
            info.AddValue("_dimText", _dimText);
            info.AddValue("_transparencyMethod", _transparencyMethod);
            info.AddValue("_textMovement", _textMovement);
            #endregion 写入数据
        }

        /// <summary>
        /// Each property follows this pattern. The value is compared with != and
        /// NotifyPropertyChanged is raised with the property name only when it changed, so
        /// assigning the same value again raises no event. For reference types without an
        /// overloaded operator, != compares references, so an equal but distinct object still
        /// triggers a notification.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    NotifyPropertyChanged("Text");
                }
            }
        }

        public DimStyle Style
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

        public DimType Type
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

        public PointEntry DefPoint1
        {
            get { return _defPoint1; }
            set
            {
                if (_defPoint1 != value)
                {
                    _defPoint1 = value;
                    NotifyPropertyChanged("DefPoint1");
                }
            }
        }
        public PointEntry DefPoint2
        {
            get { return _defPoint2; }
            set
            {
                if (_defPoint2 != value)
                {
                    _defPoint2 = value;
                    NotifyPropertyChanged("DefPoint2");
                }
            }
        }
        public PointEntry DefPoint3
        {
            get { return _defPoint3; }
            set
            {
                if (_defPoint3 != value)
                {
                    _defPoint3 = value;
                    NotifyPropertyChanged("DefPoint3");
                }
            }
        }
        public PointEntry DefPoint4
        {
            get { return _defPoint4; }
            set
            {
                if (_defPoint4 != value)
                {
                    _defPoint4 = value;
                    NotifyPropertyChanged("DefPoint4");
                }
            }
        }

        public PointEntry LinePosition
        {
            get { return _linePosition; }
            set
            {
                if (_linePosition != value)
                {
                    _linePosition = value;
                    NotifyPropertyChanged("LinePosition");
                }
            }
        }
        public PointEntry TextPosition
        {
            get { return _textPosition; }
            set
            {
                if (_textPosition != value)
                {
                    _textPosition = value;
                    NotifyPropertyChanged("TextPosition");
                }
            }
        }
        public bool UsingDefaultTextPosition
        {
            get { return _usingDefaultTextPosition; }
            set
            {
                if (_usingDefaultTextPosition != value)
                {
                    _usingDefaultTextPosition = value;
                    NotifyPropertyChanged("UsingDefaultTextPosition");
                }
            }
        }
        public TextStyle TextStyle
        {
            get { return _textStyle; }
            set
            {
                if (_textStyle != value)
                {
                    _textStyle = value;
                    NotifyPropertyChanged("TextStyle");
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
        
        public Color DimLineColor
        {
            get { return _dimLineColor; }
            set
            {
                if (_dimLineColor != value)
                {
                    _dimLineColor = value;
                    NotifyPropertyChanged("DimLineColor");
                }
            }
        }
        public Color ExtLineColor
        {
            get { return _extLineColor; }
            set
            {
                if (_extLineColor != value)
                {
                    _extLineColor = value;
                    NotifyPropertyChanged("ExtLineColor");
                }
            }
        }
        public int DecimalPrecision
        {
            get { return _decimalPrecision; }
            set
            {
                if (_decimalPrecision != value)
                {
                    _decimalPrecision = value;
                    NotifyPropertyChanged("DecimalPrecision");
                }
            }
        }
        /// <summary>
        /// Double comparison with != treats NaN as unequal to itself. Assigning NaN when the value
        /// is already NaN stores it again and raises the notification every time.
        /// </summary>
        public double Measurement
        {
            get { return _measurement; }
            set
            {
                if (_measurement != value)
                {
                    _measurement = value;
                    NotifyPropertyChanged("Measurement");
                }
            }
        }

        /// <summary>
        /// A fixed display label for this kind of primitive, the same for every instance.
        /// </summary>
        public string PrimitiveType { get { return "标注"; } }
        /// <summary>
        /// True only when the base check passes, the styles and the first four points plus the line
        /// position are non-null, and each point and expression reports itself valid. Rotation and
        /// the text expression are dereferenced directly, so this property expects them to be
        /// non-null.
        /// </summary>
        public bool IsVaild 
        {
            get
            {
                return base.IsVaild && _style != null && _textStyle != null && _defPoint1 != null && _defPoint1.IsValid && _defPoint2 != null && _defPoint2.IsValid
                    && _defPoint3 != null && _defPoint3.IsValid && _defPoint4 != null && _defPoint4.IsValid && _linePosition != null && _linePosition.IsValid
                    && _rotation.IsValid && _dimText.IsValid;
            }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set
            {
                if (_textColor != value)
                {
                    _textColor = value;
                    NotifyPropertyChanged("TextColor");
                }
            }
        }

        public ZeroSuppressionLinear DimZin
        {
            get { return _dimZin; }
            set
            {
                if (_dimZin != value)
                {
                    _dimZin = value;
                    NotifyPropertyChanged("DimZin");
                }
            }
        }
        public double LinearScaleFactor
        {
            get { return _linearScaleFactor; }
            set
            {
                if (_linearScaleFactor != value)
                {
                    _linearScaleFactor = value;
                    NotifyPropertyChanged("LinearScaleFactor");
                }
            }
        }

        public double ExtLineDist1
        {
            get { return _extLineDist1; }
            set
            {
                if (_extLineDist1 != value)
                {
                    _extLineDist1 = value;
                    NotifyPropertyChanged("ExtLineDist1");
                }
            }
        }
        public double ExtLineDist2
        {
            get { return _extLineDist2; }
            set
            {
                if (_extLineDist2 != value)
                {
                    _extLineDist2 = value;
                    NotifyPropertyChanged("ExtLineDist2");
                }
            }
        }
        public double TextDist
        {
            get { return _textDist; }
            set
            {
                if (_textDist != value)
                {
                    _textDist = value;
                    NotifyPropertyChanged("TextDist");
                }
            }
        }
        public double TextHeight
        {
            get { return _textHeight; }
            set
            {
                if (_textHeight != value)
                {
                    _textHeight = value;
                    NotifyPropertyChanged("TextHeight");
                }
            }
        }
        public double ScaleFactor
        {
            get { return _scaleFactor; }
            set
            {
                if (_scaleFactor != value)
                {
                    _scaleFactor = value;
                    NotifyPropertyChanged("ScaleFactor");
                }
            }
        }
        public double ArrowSize
        {
            get { return _arrowSize; }
            set
            {
                if (_arrowSize != value)
                {
                    _arrowSize = value;
                    NotifyPropertyChanged("ArrowSize");
                }
            }
        }

        public Expression<string> DimText
        {
            get { return _dimText; }
            set
            {
                if (_dimText != value)
                {
                    _dimText = value;
                    NotifyPropertyChanged("DimText");
                }
            }
        }

        public TransparentcyMethod TransparencyMethod
        {
            get { return _transparencyMethod; }
            set
            {
                if (_transparencyMethod != value)
                {
                    _transparencyMethod = value;
                    NotifyPropertyChanged("TransparencyMethod");
                }
            }
        }

        public DimTextMovement TextMovement
        {
            get { return _textMovement; }
            set
            {
                if (_textMovement != value)
                {
                    _textMovement = value;
                    NotifyPropertyChanged("TextMovement");
                }
            }
        }
    }

    /// <summary>
    /// A parameter design: a collection of parameters, a counter, a note and a raw byte array. It
    /// is serialized at version 0, so every key is read without conditions.
    /// </summary>
    [Serializable]
    public class ParaDesign : BusinessBase
    {
        /// <summary>
        /// No branch reads the loaded version yet. If a field is added, raise this number and read
        /// the new key only for the newer versions.
        /// </summary>
        const int _version = 0;
        BusinessCollection<Parameter> _parameters;
        int _nextNumberParameters;
        string _note;
        byte[] _dwg;

        /// <summary>
        /// Only the parameter collection is created. _note and _dwg start as null, and
        /// _nextNumberParameters starts at 0.
        /// </summary>
        public ParaDesign()
        {
            _parameters = new BusinessCollection<Parameter>();
        }
        /// <summary>
        /// Reads the four keys that GetObjectData writes. Because version 0 is the only layout, any
        /// data missing one of them cannot be read by this constructor.
        /// </summary>
        protected ParaDesign(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            #region 版本检查
            int version = CheckVersion(info, "Version", _version);
            #endregion 版本检查

            #region 读取数据
            info.GetValue("_parameters", out _parameters);
            info.GetValue("_nextNumberParameters", out _nextNumberParameters);
            info.GetValue("_note", out _note);
            info.GetValue("_dwg", out _dwg);
            #endregion 读取数据
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            #region 版本
            info.AddValue("Version", _version);
            #endregion 版本
            #region 写入数据
            info.AddValue("_parameters", _parameters);
            info.AddValue("_nextNumberParameters", _nextNumberParameters);
            info.AddValue("_note", _note);
            info.AddValue("_dwg", _dwg);
            #endregion 写入数据
        }
        public BusinessCollection<Parameter> Parameters
        {
            get { return _parameters; }
            set
            {
                if (_parameters != value)
                {
                    _parameters = value;
                    NotifyPropertyChanged("Parameters");
                }
            }
        }

        public int NextNumberParameters
        {
            get { return _nextNumberParameters; }
            set
            {
                if (_nextNumberParameters != value)
                {
                    _nextNumberParameters = value;
                    NotifyPropertyChanged("NextNumberParameters");
                }
            }
        }

        public string Note
        {
            get { return _note; }
            set
            {
                if (_note != value)
                {
                    _note = value;
                    NotifyPropertyChanged("Note");
                }
            }
        }
        /// <summary>
        /// The array is compared by reference. A new array with identical bytes still raises the
        /// notification, while changing bytes inside the current array raises none.
        /// </summary>
        public byte[] Dwg
        {
            get { return _dwg; }
            set
            {
                if (_dwg != value)
                {
                    _dwg = value;
                    NotifyPropertyChanged("Dwg");
                }
            }
        }
    }

    /// <summary>
    /// Angular unit choices for dimensions, stored by their explicit integer values.
    /// </summary>
    public enum AnglarDimensionUnit
    {
        Decdegrees = 0,
        Degrees = 1,
        Gradians = 2,
        Radians = 3,
        Surveyor = 4
    }

    public enum ColorType
    {
        ByLayer = 0,
        ByBlock = 1,
        Selected = 2
    }

    /// <summary>
    /// Values 0 to 12 match UIData.Primitive.ConstFill name for name, but only this enum has the
    /// gradient members 13 to 15. The two are distinct types and need an explicit cast between
    /// them.
    /// </summary>
    public enum ConstFill
    {
        FillModeNone = 0,
        FillModeSolid = 1,
        FillModeHatchBDiagonal = 2,
        FillModeHatchCross = 3,
        FillModeHatchDiagCross = 4,
        FillModeHatchFDiagonal = 5,
        FillModeHatchHorizontal = 6,
        FillModeHatchVertical = 7,
        FillModeImage = 8,
        FillModeSingleHatch = 9,
        FillModeDoubleHatch = 10,
        FillModeHatchBlock = 11,
        FillModePattern = 12,
        // 044 Renderer 的名称 (渐变填充)
        CircularGradient = 13,
        Gradient = 14,
        RectangularGradient = 15
    }

    public enum ConstSplineFlag
    {
        SFlagSTANDARD = 0,
        SFlagFITTING = 1,
        SFlagCONTROLPOINTS = 2,
        SFlagQUADRATIC = 3
    }

    /// <summary>
    /// The zero member KeepDimLineWithText is also what Dimension gets for data saved before
    /// version 5.
    /// </summary>
    public enum DimTextMovement
    {
        KeepDimLineWithText = 0,
        MoveAddLeader = 1,
        MoveNoLeader = 2
    }

    public enum DimType
    {
        Rotated = 0,
        Aligned = 1,
        Diameter = 2,
        Radial = 3,
        Angular = 4,
        Angular3P = 5
    }

    /// <summary>
    /// The zero member New is the default for an unset state. The Dimension constructor sets Valid
    /// explicitly so that IsVaild passes.
    /// </summary>
    public enum ExpressionResultState
    {
        New = 0,
        ExpresssionError = 1,
        ParameterError = 2,
        Valid = 3
    }

    public enum GradientType
    {
        None = 0,
        Linear = 1,
        Spherical = 2,
        LinearInverted = 3,
        SphericalInverted = 4,
        HemiSpherical = 5,
        HemiSphericalInverted = 6,
        GRADIENT_CURVED = 7,
        GRADIENT_CYLINDER_HIGH = 8
    }

    public enum HatchingMethod
    {
        Default = 0,
        SolidTriangulation = 1,
        SolidFill2d = 2,
        AutoNormal = 3,
        Linear = 4
    }

    public enum HorizontalAlignment
    {
        Left = 0,
        Right = 1,
        Center = 2,
        Aligned = 3,
        Fit = 4,
        Mid = 5
    }

    public enum HorizontalAlignmentDimension
    {
        ALIGN = 0,
        HORIZONTAL = 1
    }

    public interface IDetail
    {
        string Detail { get; }
    }

    public interface IPrimitive : IDetail
    {
        string PrimitiveType { get; }
        Expression<double> View { get; }
        bool IsVaild { get; }
        void RefreshDetail();
    }

    public interface IRPArray
    {
        List<object> Handles { get; set; }
        ComplexPrimitive Primitive { get; set; }
    }

    public enum LineTypeDrawMethod
    {
        Start = 0,
        Center = 1
    }

    public enum LineTypeElementType
    {
        Dot = 0,
        TTF_TEXT = 1,
        SHX_TEXT = 2
    }

    /// <summary>
    /// The underlying values are positions in the list, not the widths in the names. For example,
    /// W25 has the value 10, and a cast from an int counts by position.
    /// </summary>
    public enum LineWeight
    {
        ByBlock = 0,
        ByLayer = 1,
        LW_DOCUMENTDEFAULT = 2,
        W0 = 3,
        W5 = 4,
        W9 = 5,
        W13 = 6,
        W15 = 7,
        W18 = 8,
        W20 = 9,
        W25 = 10,
        W30 = 11,
        W35 = 12,
        W40 = 13,
        W50 = 14,
        W53 = 15,
        W60 = 16,
        W70 = 17,
        W80 = 18,
        W90 = 19,
        W100 = 20,
        W106 = 21,
        W120 = 22,
        W140 = 23,
        W158 = 24,
        W200 = 25,
        W211 = 26
    }

    public enum LinearUnit
    {
        Scientific = 0,
        Decimal = 1,
        Engineering = 2,
        Architectural = 3,
        Fractional = 4,
        windesk = 5
    }

    public enum MethodType
    {
        TotalAndFillAngle = 0,
        TotalAndItemAngle = 1,
        FillAngleAndItemAngle = 2
    }

    public enum ParameterType
    {
        Double = 0,
        String = 1,
        Group = 2,
        SingleSelection = 3,
        ExtendedSelection = 4,
        SectionSteel = 5,
        RebarLayoutSpacing = 6,
        RebarLayoutCount = 7,
        ParaDatabase = 8
    }

    public enum TextLine
    {
        None = 0,
        Under = 1,
        Over = 2,
        UnderAndOver = 3,
        Center = 4,
        UnderAndCenter = 5,
        OverAndCenter = 6,
        All = 7
    }

    /// <summary>
    /// This enum is not marked [Flags], yet BoldItalic is 12, which is Bold (4) combined with
    /// Italic (8). None and Normal are aliases with the same value 2 as LEFTTORIGHT. For that value
    /// Enum.ToString may return any of the three names, so code should compare values, not names.
    /// </summary>
    public enum TextStyleFlag
    {
        BACKWARD = 0,
        BACKWARD_UPSIDEDOWN = 1,
        LEFTTORIGHT = 2,
        UPSIDEDOWN = 3,
        // 043 NPyServer 的名称 (None 即常规的从左到右, 同 TextStyle 的默认值; 其余映射到同值的 VdConstTextstyleFlag)
        None = LEFTTORIGHT,
        Bold = 4,
        Italic = 8,
        BoldItalic = 12,
        // 044 Renderer 的名称
        Annotative = 16,
        AnnotativeIsText = 17,
        /// <summary>
        /// A second alias for LEFTTORIGHT. It is equal to None, so a switch statement cannot have
        /// separate cases for Normal, None and LEFTTORIGHT.
        /// </summary>
        Normal = LEFTTORIGHT,
        /// <summary>
        /// It is 19 and shares no bits with Bold or Italic, unlike the flag-style members above.
        /// </summary>
        TextStyle = 19
    }

    /// <summary>
    /// The zero member ByLayer is what Dimension keeps for data saved before version 3.
    /// </summary>
    public enum TransparentcyMethod
    {
        ByLayer = 0,
        ByBlock = 1,
        Default = 2,
        KeepOwn = 3
    }

    public enum VerticalAlignment
    {
        Top = 0,
        Bottom = 1,
        BaseLine = 2,
        Center = 3,
        Font = 4
    }

    public enum VerticalAlignmentDimension
    {
        ABOVE = 0,
        CENTER = 1
    }

    public enum ZeroSuppressionAngular
    {
        None = 0,
        Leading = 1,
        Trailing = 2,
        All = 3
    }

    /// <summary>
    /// The zero member here is Feet, not None. A Dimension whose zero suppression is never set
    /// therefore reports Feet.
    /// </summary>
    public enum ZeroSuppressionLinear
    {
        Feet = 0,
        None = 1,
        Inches = 2,
        DecimalLeading = 3,
        DecimalTrailing = 4,
        DecimalAll = 5
    }
}
namespace UIData.Primitive
{
    /// <summary>
    /// Inside the UIData.Primitive namespace, an unqualified ConstFill resolves to this type, not
    /// to UIData.ConstFill. It ends at FillModePattern = 12 and has none of the gradient members.
    /// </summary>
    public enum ConstFill 
    {
        FillModeNone = 0,
        FillModeSolid = 1,
        FillModeHatchBDiagonal = 2,
        FillModeHatchCross = 3,
        FillModeHatchDiagCross = 4,
        FillModeHatchFDiagonal = 5,
        FillModeHatchHorizontal = 6,
        FillModeHatchVertical = 7,
        FillModeImage = 8,
        FillModeSingleHatch = 9,
        FillModeDoubleHatch = 10,
        FillModeHatchBlock = 11,
        FillModePattern = 12
    }
}
