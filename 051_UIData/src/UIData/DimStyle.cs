/*
 * Holds the settings of one dimension style: text, colors, offsets, scales, units, tolerance
 * values, symbols and a check flag, each exposed as a property that raises a change notification
 * only when the new value differs. A new instance starts with three fresh Color objects and every
 * other field at its language default. The object is saved and restored through GetObjectData and
 * the protected serialization constructor, which use the same name key for every field. A version
 * number written with the data lets the constructor handle older streams: those written at version
 * 0 lack the check flag, which is then set to false.
 */
using System;
using CommonT;
using GUIT;
using System.Xml.Serialization;

namespace UIData
{
    /// <summary>
    /// Persistence is by name-keyed entries. A new field must be written in GetObjectData and read
    /// in the serialization constructor, and _version must be raised, with a branch for older
    /// streams as done for _isCheck.
    /// </summary>
    [Serializable]
    public class DimStyle : BusinessBase
    {
        /// <summary>
        /// Written under the key "Version" and compared on read. A stream below 1 has no "_isCheck"
        /// entry.
        /// </summary>
        private const int _version = 1;

        /// <summary>
        /// Only the three Color fields are created here, so TextColor, DimLineColor and
        /// ExtLineColor are non-null on a new style. Name, TextStyle and the symbol strings stay
        /// null, the numbers 0, the flags false and the enums their zero value.
        /// </summary>
        public DimStyle()
        {
            _textColor = new Color();
            // Only the text color gets an explicit index. The dimension-line and extension-line
            // colors keep whatever Color's own constructor sets.
            _textColor.ColorIndex = 6;
            _dimLineColor = new Color();
            _extLineColor = new Color();
        }
        ///<summary>序列化构造函数</summary>
        protected DimStyle(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already restored the inherited entries. CheckVersion is
            // given the key and this class's current version, and the value it returns decides
            // below whether "_isCheck" is read.
            var version = CheckVersion(info, "Version", _version);

            // Each field is read back under the exact key GetObjectData writes, so the two lists
            // must stay in step. Lookup is by name, so the reading order does not have to match
            // the writing order.
            info.GetValue("_name", out _name);
            info.GetValue("_textStyle", out _textStyle);
            info.GetValue("_textColor", out _textColor);
            info.GetValue("_textDist", out _textDist);
            info.GetValue("_textHeight", out _textHeight);
            info.GetValue("_extLineDist1", out _extLineDist1);
            info.GetValue("_extLineDist2", out _extLineDist2);
            info.GetValue("_scaleFactor", out _scaleFactor);
            info.GetValue("_arrowSize", out _arrowSize);
            info.GetValue("_decimalPrecision", out _decimalPrecision);
            info.GetValue("_diameterSymbol", out _diameterSymbol);
            info.GetValue("_dimAdec", out _dimAdec);
            info.GetValue("_dimAunit", out _dimAunit);
            info.GetValue("_dimaZin", out _dimaZin);
            info.GetValue("_dimLineColor", out _dimLineColor);
            info.GetValue("_dimLunit", out _dimLunit);
            info.GetValue("_dimTm", out _dimTm);
            info.GetValue("_dimTol", out _dimTol);
            info.GetValue("_dimTp", out _dimTp);
            info.GetValue("_dimZin", out _dimZin);
            info.GetValue("_extLineColor", out _extLineColor);
            info.GetValue("_extLineVisible", out _extLineVisible);
            info.GetValue("_linearScaleFactor", out _linearScaleFactor);
            info.GetValue("_lineIsInvisible", out _lineIsInvisible);
            info.GetValue("_postString", out _postString);
            info.GetValue("_radialSymbol", out _radialSymbol);
            info.GetValue("_textHorRotation", out _textHorRotation);
            info.GetValue("_textMovement", out _textMovement);
            info.GetValue("_textVerJust", out _textVerJust);
            // Example: a stream written when the version was 0 carries no "_isCheck" entry, so the
            // flag becomes false. A version-1 stream supplies its own value.
            if (version < 1)
            {
                _isCheck = false;
            }
            else
            {
                info.GetValue("_isCheck",out _isCheck);
            }
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The base entries go into the same SerializationInfo. The keys added here must differ
            // from the base's keys, because SerializationInfo.AddValue throws when a name is added
            // twice.
            base.GetObjectData(info, context);
            // Always writes the current constant 1, so every stream produced here includes
            // "_isCheck" and takes the reading branch on load.
            info.AddValue("Version", DimStyle._version);

            info.AddValue("_name", _name);
            info.AddValue("_textStyle", _textStyle);
            info.AddValue("_textColor", _textColor);
            info.AddValue("_textDist", _textDist);
            info.AddValue("_textHeight", _textHeight);
            info.AddValue("_extLineDist1", _extLineDist1);
            info.AddValue("_extLineDist2", _extLineDist2);
            info.AddValue("_scaleFactor", _scaleFactor);
            info.AddValue("_arrowSize", _arrowSize);
            info.AddValue("_decimalPrecision", _decimalPrecision);
            info.AddValue("_diameterSymbol", _diameterSymbol);
            info.AddValue("_dimAdec", _dimAdec);
            info.AddValue("_dimAunit", _dimAunit);
            info.AddValue("_dimaZin", _dimaZin);
            info.AddValue("_dimLineColor", _dimLineColor);
            info.AddValue("_dimLunit", _dimLunit);
            info.AddValue("_dimTm", _dimTm);
            info.AddValue("_dimTol", _dimTol);
            info.AddValue("_dimTp", _dimTp);
            info.AddValue("_dimZin", _dimZin);
            info.AddValue("_extLineColor", _extLineColor);
            info.AddValue("_extLineVisible", _extLineVisible);
            info.AddValue("_linearScaleFactor", _linearScaleFactor);
            info.AddValue("_lineIsInvisible", _lineIsInvisible);
            info.AddValue("_postString", _postString);
            info.AddValue("_radialSymbol", _radialSymbol);
            info.AddValue("_textHorRotation", _textHorRotation);
            info.AddValue("_textMovement", _textMovement);
            info.AddValue("_textVerJust", _textVerJust);
            // This is the newest entry and the one the version check guards when reading.
            info.AddValue("_isCheck", _isCheck);
        }

        /// <summary>样式名</summary>
        public string Name { get { return _name; }
            // All setters follow this pattern: store the value and raise NotifyPropertyChanged
            // with the property name only on a change. For strings, != compares content, so
            // assigning an equal string raises nothing.
            set { if (_name != value) { _name = value; NotifyPropertyChanged("Name"); }
            }
        }

        /// <summary>文字样式</summary>
        public TextStyle TextStyle { get { return _textStyle; }
           // For TextStyle and Color the != test uses whatever equality those types define. If
           // that is reference equality, editing members of the current object in place raises
           // nothing here; only assigning another object does.
           set { if (_textStyle != value) { _textStyle = value; NotifyPropertyChanged("TextStyle"); }
            }
        }

        /// <summary>文字颜色</summary>
        public Color TextColor
        {
            get { return _textColor; }
            // The setter accepts null with no check, so the Color created by the default
            // constructor can be replaced by null.
            set { if (_textColor != value) { _textColor = value; NotifyPropertyChanged("TextColor"); }
            }
        }

        /// <summary>文字偏移</summary>
        public Double TextDist { get { return _textDist; }
            // Double setters compare exactly. A NaN value always counts as a change, because NaN
            // never equals itself.
            set { if (_textDist != value) { _textDist = value; NotifyPropertyChanged("TextDist"); }
            }
        }

        /// <summary>文字高度</summary>
        public Double TextHeight { get { return _textHeight; }
            set { if (_textHeight != value) { _textHeight = value; NotifyPropertyChanged("TextHeight"); }
            }
        }

        /// <summary>尺寸边界线 1 的偏移</summary>
        public Double ExtLineDist1 { get { return _extLineDist1; }
            set { if (_extLineDist1 != value) { _extLineDist1 = value; NotifyPropertyChanged("ExtLineDist1"); }
            }
        }

        /// <summary>尺寸边界线 2 的偏移</summary>
        public Double ExtLineDist2 { get { return _extLineDist2; }
            set { if (_extLineDist2 != value) { _extLineDist2 = value; NotifyPropertyChanged("ExtLineDist2"); }
            }
        }

        /// <summary>尺寸标注全局比例</summary>
        public Double ScaleFactor { get { return _scaleFactor; }
            // A new style leaves this at 0, because the default constructor does not set it. A
            // restored style has the stored value.
            set { if (_scaleFactor != value) { _scaleFactor = value; NotifyPropertyChanged("ScaleFactor"); }
            }
        }

        /// <summary>箭头大小</summary>
        public Double ArrowSize { get { return _arrowSize; }
            set { if (_arrowSize != value) { _arrowSize = value; NotifyPropertyChanged("ArrowSize"); }
            }
        }

        /// <summary>尺寸标注小数位数</summary>
        public int DecimalPrecision { get { return _decimalPrecision; }
            // Any int is accepted, including negatives. No range is enforced here.
            set { if (_decimalPrecision != value) { _decimalPrecision = value; NotifyPropertyChanged("DecimalPrecision"); }
            }
        }

        /// <summary>直径符号</summary>
        public string DiameterSymbol { get { return _diameterSymbol; }
            set { if (_diameterSymbol != value) { _diameterSymbol = value; NotifyPropertyChanged("DiameterSymbol"); }
            }
        }

        /// <summary >角度标注小数位数</summary>
        public int DimAdec { get { return _dimAdec; }
           set { if (_dimAdec != value) { _dimAdec = value; NotifyPropertyChanged("DimAdec"); }
            }
        }

        ///<summary >角度标注单位</summary>
        public AnglarDimensionUnit DimAunit { get { return _dimAunit; }
          set { if (_dimAunit != value) { _dimAunit = value; NotifyPropertyChanged("DimAunit"); }
            }
        }

        /// <summary >角度标注小数是否被忽略</summary>
        public ZeroSuppressionAngular DimaZin { get { return _dimaZin; }
            set { if (_dimaZin != value) { _dimaZin = value; NotifyPropertyChanged("DimaZin"); }
            }
        }

        /// <summary >尺寸标注线颜色</summary>
        public Color DimLineColor { get { return _dimLineColor; }
            set { if (_dimLineColor != value) { _dimLineColor = value; NotifyPropertyChanged("DimLineColor"); }
            }
        }

        /// <summary >线性标注的测量单位</summary>
        public LinearUnit DimLunit { get { return _dimLunit; }
            set { if (_dimLunit != value) { _dimLunit = value; NotifyPropertyChanged("DimLunit"); }
            }
        }

        /// <summary >上公差值</summary>
        public double DimTm { get { return _dimTm; }
            // The upper and lower tolerance values are stored independently of each other and of
            // DimTol. Setting them does not switch the tolerance flag on.
            set { if (_dimTm != value) { _dimTm = value; NotifyPropertyChanged("DimTm"); }
            }
        }

        /// <summary >公差是否生效</summary>
        public bool DimTol { get { return _dimTol; }
            // Toggling this flag leaves DimTm and DimTp untouched, so turning it back on restores
            // the earlier values.
            set { if (_dimTol != value) { _dimTol = value; NotifyPropertyChanged("DimTol"); }
            }
        }

        /// <summary >下公差值</summary>
        public double DimTp { get { return _dimTp; }
            set { if (_dimTp != value) { _dimTp = value; NotifyPropertyChanged("DimTp"); }
            }
        }

        /// <summary >线性尺寸标注小数是否被忽略</summary>
        public ZeroSuppressionLinear DimZin { get { return _dimZin; }
            set { if (_dimZin != value) { _dimZin = value; NotifyPropertyChanged("DimZin"); }
            }
        }

        /// <summary >尺寸边界线颜色</summary>
        public Color ExtLineColor { get { return _extLineColor; }
            set { if (_extLineColor != value) { _extLineColor = value; NotifyPropertyChanged("ExtLineColor"); }
            }
        }

        /// <summary >尺寸边界线1和2的时是否绘制</summary>
        public bool ExtLineVisible { get { return _extLineVisible; }
            // This flag is phrased positively, while LineIsInvisible uses the opposite sense. Both
            // start false on a new style.
            set { if (_extLineVisible != value) { _extLineVisible = value; NotifyPropertyChanged("ExtLineVisible"); }
            }
        }

        /// <summary >距离比例因子</summary>
        public double LinearScaleFactor { get { return _linearScaleFactor; }
            // Like ScaleFactor, this starts at 0 on a new style, because the default constructor
            // leaves it unset.
            set { if (_linearScaleFactor != value) { _linearScaleFactor = value; NotifyPropertyChanged("LinearScaleFactor"); }
            }
        }

        /// <summary >尺寸线是否不绘制</summary>
        public bool LineIsInvisible { get { return _lineIsInvisible; }
            // True means hidden. It defaults to false, so the dimension line is drawn on a new
            // style.
            set { if (_lineIsInvisible != value) { _lineIsInvisible = value; NotifyPropertyChanged("LineIsInvisible"); }
            }
        }

        /// <summary >标注后缀</summary>
        public string PostString { get { return _postString; }
            set { if (_postString != value) { _postString = value; NotifyPropertyChanged("PostString"); }
            }
        }

        /// <summary >半径符号</summary>
        public string RadialSymbol { get { return _radialSymbol; }
            set { if (_radialSymbol != value) { _radialSymbol = value; NotifyPropertyChanged("RadialSymbol"); }
            }
        }

        /// <summary >文字是否绘制水平线</summary>
        public HorizontalAlignmentDimension TextHorRotation { get { return _textHorRotation; }
            // Enum setters compare the enum values directly, so reassigning the current member
            // raises nothing.
            set { if (_textHorRotation != value) { _textHorRotation = value; NotifyPropertyChanged("TextHorRotation"); }
            }
        }

        /// <summary >标注文字移动方式</summary>
        public DimTextMovement TextMovement { get { return _textMovement; }
            set { if (_textMovement != value) { _textMovement = value; NotifyPropertyChanged("TextMovement"); }
            }
        }

        /// <summary >文字相对于线垂直方向上的对齐方式</summary>
        public VerticalAlignmentDimension TextVerJust { get { return _textVerJust; }
            set { if (_textVerJust != value) { _textVerJust = value; NotifyPropertyChanged("TextVerJust"); }
            }
        }

        /// <summary>是否被选中</summary>
        public Boolean IsCheck
        {
            get { return _isCheck; }
            // This is the only property whose backing entry depends on the stream version. Streams
            // older than version 1 restore it as false.
            set { if (_isCheck != value) { _isCheck = value; NotifyPropertyChanged("IsCheck"); } }
        }

        /// <summary>样式名</summary>
        private string _name;

        /// <summary>文字样式</summary>
        private TextStyle _textStyle;

        /// <summary>文字颜色</summary>
        private Color _textColor;

        /// <summary>文字偏移</summary>
        private double _textDist;

        /// <summary>文字高度</summary>
        private double _textHeight;

        /// <summary>尺寸边界线 1 的偏移</summary>
        private double _extLineDist1;

        /// <summary>尺寸边界线 2 的偏移</summary>
        private double _extLineDist2;

        /// <summary>尺寸标注全局比例</summary>
        private double _scaleFactor;

        /// <summary>箭头大小</summary>
        private double _arrowSize;

        /// <summary>尺寸标注小数位数</summary>
        private int _decimalPrecision;

        /// <summary>直径符号</summary>
        private string _diameterSymbol;

        /// <summary >角度标注小数位数</summary>
        private int _dimAdec;

        ///<summary >角度标注单位</summary>
        private AnglarDimensionUnit _dimAunit;

        /// <summary >角度标注小数是否被忽略</summary>
        private ZeroSuppressionAngular _dimaZin;

        /// <summary >尺寸标注线颜色</summary>
        private Color _dimLineColor;

        /// <summary >线性标注的测量单位</summary>
        private LinearUnit _dimLunit;

        /// <summary >上公差值</summary>
        private double _dimTm;

        /// <summary >公差是否生效</summary>
        private bool _dimTol;

        /// <summary >下公差值</summary>
        private double _dimTp;

        /// <summary >线性尺寸标注小数是否被忽略</summary>
        private ZeroSuppressionLinear _dimZin;

        /// <summary >尺寸边界线颜色</summary>
        private Color _extLineColor;

        /// <summary >尺寸边界线1和2的时是否绘制</summary>
        private bool _extLineVisible;

        /// <summary >距离比例因子</summary>
        private double _linearScaleFactor;

        /// <summary >尺寸线是否不绘制</summary>
        private bool _lineIsInvisible;

        /// <summary >标注后缀</summary>
        private string _postString;

        /// <summary >半径符号</summary>
        private string _radialSymbol;

        /// <summary >文字是否绘制水平线</summary>
        private HorizontalAlignmentDimension _textHorRotation;

         /// <summary >标注文字移动方式</summary>
        private DimTextMovement _textMovement;

        /// <summary >文字相对于线垂直方向上的对齐方式</summary>
        private VerticalAlignmentDimension _textVerJust;

        /// <summary>是否被选中</summary>
        private Boolean _isCheck;
    }
}
