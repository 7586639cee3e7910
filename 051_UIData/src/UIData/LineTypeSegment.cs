/*
 * Holds one element of a line type: a dash length, an element kind flag, and an optional embedded
 * shape or text, given by its offsets, rotation, scale, text, shape number and text style.
 * Serialization writes every field under its own key after the base data, with a fixed version of
 * 0. The deserializing constructor reads every one of those keys without a version check, so a
 * stream must contain all of them. Each setter raises a notification named after its property, and
 * only when the value actually changes.
 */
using GUIT;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonT;

namespace UIData
{
  [Serializable]
  public class LineTypeSegment : BusinessBase
  {
    // Fields
    private double _dashLen;
    /// <summary>
    /// Element kind of the segment.
    /// </summary>
    private LineTypeElementType _flag;
    private double _shapeOffsetX;
    private double _shapeOffsetY;
    private double _shapeRotation;
    private double _shapeScale;
    private string _shapeText;
    /// <summary>
    /// Stored as ushort, so the value range is 0 to 65535.
    /// </summary>
    private ushort _shapenumber;
    /// <summary>
    /// Text style used for the embedded shape or text; serialized as a whole object under
    /// "_shapeStyle".
    /// </summary>
    private grTextStyle _shapeStyle;

    /// <summary>
    /// Any new serialized field needs this raised and a version-guarded read in the constructor,
    /// because older streams will not contain the new key.
    /// </summary>
    private const int _version = 0;

    /// <summary>
    /// 初始化LineTypeSegment的一个实例
    /// </summary>
    public LineTypeSegment()
    {
    }

    /// <summary>
    /// 从序列化反序列化流创建一个新的<see cref="LineTypeSegment"/> 实例。
    /// </summary>
    /// <param name="info">
    /// The info.
    /// </param>
    /// <param name="context">
    /// The context.
    /// </param>
    protected LineTypeSegment(SerializationInfo info, StreamingContext context)
          : base(info, context)
    {
      // The returned version is discarded, so no field below is optional on read.
      CheckVersion(info, "Version", _version);
      info.GetValue<double>("_dashLen", out this._dashLen);
      info.GetValue<LineTypeElementType>("_flag", out this._flag);
      info.GetValue<double>("_shapeScale", out this._shapeScale);
      info.GetValue<string>("_shapeText", out this._shapeText);
      info.GetValue<ushort>("_shapenumber", out this._shapenumber);
      info.GetValue<double>("_shapeOffsetX", out this._shapeOffsetX);
      info.GetValue<double>("_shapeOffsetY", out this._shapeOffsetY);
      info.GetValue<double>("_shapeRotation", out this._shapeRotation);
      // Keys are looked up by name, so the read order does not have to match the write order in
      // GetObjectData.
      info.GetValue<grTextStyle>("_shapeStyle", out this._shapeStyle);
    }

    /// <summary>
    /// 填充<paramref name="info"/>指定的<see cref="T:System.Runtime.Serialization.SerializationInfo"/>以及指定的<paramref name="context"/>执行必要的序列化对象数据。
    /// </summary>
    /// <param name="info">
    /// 要填充数据的 <see cref="T:System.Runtime.Serialization.SerializationInfo"/>。
    /// </param>
    /// <param name="context">
    /// 此序列化的目的地。
    /// </param>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      // This key name must not collide with any key added by base.GetObjectData.
      info.AddValue("Version", _version);
      info.AddValue("_dashLen", this._dashLen);
      info.AddValue("_flag", this._flag);
      info.AddValue("_shapeScale", this._shapeScale);
      info.AddValue("_shapeText", this._shapeText);
      info.AddValue("_shapenumber", this._shapenumber);
      info.AddValue("_shapeOffsetX", this._shapeOffsetX);
      info.AddValue("_shapeOffsetY", this._shapeOffsetY);
      info.AddValue("_shapeRotation", this._shapeRotation);
      info.AddValue("_shapeStyle", this._shapeStyle);
    }
    // Properties
    public double DashLen
    {
      get
      {
        return this._dashLen;
      }
      set
      {
        // Doubles are compared exactly, and NaN != NaN is true, so assigning NaN raises the
        // notification every time.
        if (this._dashLen != value)
        {
          this._dashLen = value;
          this.NotifyPropertyChanged("DashLen");
        }
      }
    }

    public LineTypeElementType Flag
    {
      get
      {
        return this._flag;
      }
      set
      {
        // Enum values compare by their underlying number.
        if (this._flag != value)
        {
          this._flag = value;
          this.NotifyPropertyChanged("Flag");
        }
      }
    }

    public double ShapeOffsetX
    {
      get
      {
        return this._shapeOffsetX;
      }
      set
      {
        if (this._shapeOffsetX != value)
        {
          this._shapeOffsetX = value;
          this.NotifyPropertyChanged("ShapeOffsetX");
        }
      }
    }

    public double ShapeOffsetY
    {
      get
      {
        return this._shapeOffsetY;
      }
      set
      {
        if (this._shapeOffsetY != value)
        {
          this._shapeOffsetY = value;
          this.NotifyPropertyChanged("ShapeOffsetY");
        }
      }
    }

    public double ShapeRotation
    {
      get
      {
        return this._shapeRotation;
      }
      set
      {
        if (this._shapeRotation != value)
        {
          this._shapeRotation = value;
          this.NotifyPropertyChanged("ShapeRotation");
        }
      }
    }

    public double ShapeScale
    {
      get
      {
        return this._shapeScale;
      }
      set
      {
        if (this._shapeScale != value)
        {
          this._shapeScale = value;
          this.NotifyPropertyChanged("ShapeScale");
        }
      }
    }

    public string ShapeText
    {
      get
      {
        return this._shapeText;
      }
      set
      {
        // String comparison by value; switching between null and "" counts as a change and
        // notifies.
        if (this._shapeText != value)
        {
          this._shapeText = value;
          this.NotifyPropertyChanged("ShapeText");
        }
      }
    }

    public ushort Shapenumber
    {
      get
      {
        return this._shapenumber;
      }
      set
      {
        // Property name and notification name keep the lowercase "n" of the field.
        if (this._shapenumber != value)
        {
          this._shapenumber = value;
          this.NotifyPropertyChanged("Shapenumber");
        }
      }
    }

    public grTextStyle ShapeStyle
    {
      get
      {
        return this._shapeStyle;
      }
      set
      {
        // Uses grTextStyle's != operator, which compares references unless that type overloads it.
        if (this._shapeStyle != value)
        {
          this._shapeStyle = value;
          this.NotifyPropertyChanged("ShapeStyle");
        }
      }
    }
  }
}
