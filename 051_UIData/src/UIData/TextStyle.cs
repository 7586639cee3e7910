using GUIT;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonT;

namespace UIData
{
  /// <summary>
  /// 文本格式
  /// </summary>
  [Serializable]
  public class TextStyle : BusinessBase
  {
    #region    Fields
    /// <summary>
    /// At version 0 every key below is read unconditionally. A new field needs a higher version and
    /// a read gated on it, or older files will fail to load.
    /// </summary>
    private const int _version = 0;
    private string _bigFontFile;
    private bool _bold;
    private bool _drawOutline;
    private TextStyleFlag _flag;
    private string _fontFile;
    private double _height;
    private bool _isItalic;
    private bool _isOverLine;
    private bool _isStrikeOut;
    private bool _isUnderLine;
    private string _name;
    private double _obliqueAngle;
    private double _widthFactor;
    #endregion

    #region Construct
    /// <summary>
    /// 初始化<see cref="TextStyle"/>类的新实例。
    /// </summary>
    public TextStyle()
      : base()
    {
      // Only the flag gets a default. Height, WidthFactor and ObliqueAngle start at 0, the flags
      // start false, and the names and font files start null.
      this._flag = TextStyleFlag.LEFTTORIGHT;
    }

    /// <summary>
    /// 从序列化反序列化流创建一个新的<see cref="TextStyle"/> 实例。
    /// </summary>
    /// <param name="info">
    /// The info.
    /// </param>
    /// <param name="context">
    /// The context.
    /// </param>
    protected TextStyle(SerializationInfo info, StreamingContext context)
          : base(info, context)
    {
      // The returned version is unused because only version 0 exists.
      CheckVersion(info, "Version", _version);
      info.GetValue<string>("_name", out this._name);
      info.GetValue<string>("_fontFile", out this._fontFile);
      info.GetValue<string>("_bigFontFile", out this._bigFontFile);
      info.GetValue<double>("_height", out this._height);
      info.GetValue<double>("_widthFactor", out this._widthFactor);
      info.GetValue<bool>("_bold", out this._bold);
      info.GetValue<bool>("_drawOutline", out this._drawOutline);
      // Saved as an enum value, so renumbering TextStyleFlag members changes the meaning of styles
      // already saved.
      info.GetValue<TextStyleFlag>("_flag", out this._flag);
      info.GetValue<bool>("_isItalic", out this._isItalic);
      info.GetValue<bool>("_isOverLine", out this._isOverLine);
      info.GetValue<bool>("_isStrikeOut", out this._isStrikeOut);
      info.GetValue<bool>("_isUnderLine", out this._isUnderLine);
      // Keys must mirror those in GetObjectData one for one. A key that is written but not read,
      // or read but not written, breaks round-tripping.
      info.GetValue<double>("_obliqueAngle", out this._obliqueAngle);
    }

    /// <summary>
    /// 填充<paramref name="info"/>指定的<see cref="T:System.Runtime.Serialization.SerializationInfo"/>以及指定的<paramref name="context"/>执行必要的序列化对象数据。
    /// </summary>
    /// <param name="info">
    /// The info.
    /// </param>
    /// <param name="context">
    /// The context.
    /// </param>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Base data is written before this class's keys, into the same SerializationInfo the
      // deserializing constructor passes to the base.
      base.GetObjectData(info, context);
      info.AddValue("Version", _version);
      info.AddValue("_name", this._name);
      info.AddValue("_fontFile", this._fontFile);
      info.AddValue("_bigFontFile", this._bigFontFile);
      info.AddValue("_height", this._height);
      info.AddValue("_widthFactor", this._widthFactor);
      info.AddValue("_bold", this._bold);
      info.AddValue("_drawOutline", this._drawOutline);
      info.AddValue("_flag", this._flag);
      info.AddValue("_isItalic", this._isItalic);
      info.AddValue("_isOverLine", this._isOverLine);
      info.AddValue("_isStrikeOut", this._isStrikeOut);
      info.AddValue("_isUnderLine", this._isUnderLine);
      info.AddValue("_obliqueAngle", this._obliqueAngle);
    }
    #endregion

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
      get
      {
        return this._name;
      }
      set
      {
        // String != compares text, not references, so assigning equal text raises no notification.
        if (this._name != value)
        {
          this._name = value;
          this.NotifyPropertyChanged("Name");
        }
      }
    }

    /// <summary>
    /// Gets or sets the name of the font.
    /// </summary>
    /// <value>The name of the font.</value>
    public string FontFile
    {
      get
      {
        return this._fontFile;
      }
      set
      {
        if (this._fontFile != value)
        {
          this._fontFile = value;
          this.NotifyPropertyChanged("FontFile");
        }
      }
    }

    /// <summary>
    /// Gets or sets the name of the big font.
    /// </summary>
    /// <value>The name of the big font.</value>
    public string BigFontFile
    {
      get
      {
        return this._bigFontFile;
      }
      set
      {
        if (this._bigFontFile != value)
        {
          this._bigFontFile = value;
          this.NotifyPropertyChanged("BigFontFile");
        }
      }
    }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    /// <value>The height.</value>
    public double Height
    {
      get
      {
        return this._height;
      }
      set
      {
        // Doubles are compared with !=, so assigning NaN raises a notification on every
        // assignment.
        if (this._height != value)
        {
          this._height = value;
          this.NotifyPropertyChanged("Height");
        }
      }
    }

    /// <summary>
    /// Gets or sets the width factor.
    /// </summary>
    /// <value>The width factor.</value>
    public double WidthFactor
    {
      get
      {
        return this._widthFactor;
      }
      set
      {
        if (this._widthFactor != value)
        {
          this._widthFactor = value;
          this.NotifyPropertyChanged("WidthFactor");
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="TextStyle"/> is bold.
    /// </summary>
    /// <value><c>true</c> if bold; otherwise, <c>false</c>.</value>
    public bool Bold
    {
      get
      {
        return this._bold;
      }
      set
      {
        if (this._bold != value)
        {
          this._bold = value;
          this.NotifyPropertyChanged("Bold");
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [draw outline].
    /// </summary>
    /// <value><c>true</c> if [draw outline]; otherwise, <c>false</c>.</value>
    public bool DrawOutline
    {
      get
      {
        return this._drawOutline;
      }
      set
      {
        if (this._drawOutline != value)
        {
          this._drawOutline = value;
          this.NotifyPropertyChanged("DrawOutline");
        }
      }
    }

    /// <summary>
    /// Gets or sets the flag.
    /// </summary>
    /// <value>The flag.</value>
    public TextStyleFlag Flag
    {
      get
      {
        return this._flag;
      }
      set
      {
        if (this._flag != value)
        {
          this._flag = value;
          this.NotifyPropertyChanged("Flag");
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="TextStyle"/> is italic.
    /// </summary>
    /// <value><c>true</c> if italic; otherwise, <c>false</c>.</value>
    public bool IsItalic
    {
      get
      {
        return this._isItalic;
      }
      set
      {
        if (this._isItalic != value)
        {
          this._isItalic = value;
          this.NotifyPropertyChanged("IsItalic");
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="TextStyle"/> is over line.
    /// </summary>
    /// <value><c>true</c> if over line; otherwise, <c>false</c>.</value>
    public bool IsOverLine
    {
      get
      {
        return this._isOverLine;
      }
      set
      {
        if (this._isOverLine != value)
        {
          this._isOverLine = value;
          this.NotifyPropertyChanged("IsOverLine");
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="TextStyle"/> is strike out.
    /// </summary>
    /// <value><c>true</c> if strike out; otherwise, <c>false</c>.</value>
    public bool IsStrikeOut
    {
      get
      {
        return this._isStrikeOut;
      }
      set
      {
        if (this._isStrikeOut != value)
        {
          this._isStrikeOut = value;
          this.NotifyPropertyChanged("IsStrikeOut");
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="TextStyle"/> is under line.
    /// </summary>
    /// <value><c>true</c> if under line; otherwise, <c>false</c>.</value>
    public bool IsUnderLine
    {
      get
      {
        return this._isUnderLine;
      }
      set
      {
        if (this._isUnderLine != value)
        {
          this._isUnderLine = value;
          this.NotifyPropertyChanged("IsUnderLine");
        }
      }
    }

    /// <summary>
    /// Gets or sets the oblique angle.
    /// </summary>
    /// <value>The oblique angle.</value>
    public double ObliqueAngle
    {
      get
      {
        return this._obliqueAngle;
      }
      set
      {
        if (this._obliqueAngle != value)
        {
          this._obliqueAngle = value;
          this.NotifyPropertyChanged("ObliqueAngle");
        }
      }
    }
  }

  public class VerticalAlignmentConverter : EnumConverterBase<VerticalAlignment>
  {
    #region name
    /// <summary>
    /// Display labels for VerticalAlignment, in the fixed order 上, 下, 基线, 中.
    /// </summary>
    private static readonly string[] _names;

    /// <summary>
    /// Filled once per process, before first use of the converter.
    /// </summary>
    static VerticalAlignmentConverter()
    {
      _names = new string[] { "上", "下", "基线", "中" };
    }
    /// <summary>
    /// Names and GetNames return the same array instance. Writing into it changes the labels for
    /// every caller.
    /// </summary>
    public static string[] Names
    {
      get { return _names; }
    }
    public override string[] GetNames()
    {
      return _names;
    }
    #endregion
  }

}
