using GUIT;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonT;

namespace UIData
{
  /// <summary>
  /// 表示一个点
  /// </summary>
  [Serializable]
  public class Point : BusinessBase
  {
    /// <summary>
    /// 序列化版本
    /// </summary>
    private const int _version = 2;

    /// <summary>
    /// Coordinates are expressions evaluated elsewhere, not plain numbers, so validity is checked
    /// through their result state.
    /// </summary>
    private Expression<double> _x;

    private Expression<double> _y;
    private bool _isAutoScale;



    /// <summary>
    /// 初始化<see cref="Point"/>类的新实例。
    /// </summary>
    public Point()
    {
      this._x = new Expression<double>();
      this._y = new Expression<double>();
      // New points start with auto scale on, the same default that version 0 streams receive when
      // loaded.
      _isAutoScale = true;
    }
    /// <summary>
    /// 从序列化反序列化流创建一个新的<see cref="Point"/> 实例。
    /// </summary>
    /// <param name="info">
    /// The info.
    /// </param>
    /// <param name="context">
    /// The context.
    /// </param>
    protected Point(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
      // The key is "PointVersion", kept apart from the base's data so the two versions do not
      // collide.
      int serType = CheckVersion(info, "PointVersion", _version);
      info.GetValue<Expression<double>>("_x", out this._x);
      info.GetValue<Expression<double>>("_y", out this._y);
      // Version 0 streams have no "_isAutoScale", so they get true.
      if (serType > 0)
      {
        info.GetValue<bool>("_isAutoScale", out this._isAutoScale);
      }
      else
      {
        this._isAutoScale = true;
      }
      // Before version 2, blank coordinates loaded as empty expressions. They are set to "0", so
      // an old point saved with X "" loads as X "0".
      if (serType < 2)
      {
        if (string.IsNullOrWhiteSpace(this._x.Content))
        {
          this._x.Content = "0";
        }
        if (string.IsNullOrWhiteSpace(this._y.Content))
        {
          this._y.Content = "0";
        }
      }
    }
    // Methods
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
      info.AddValue("PointVersion", _version);
      info.AddValue("_x", this._x);
      info.AddValue("_y", this._y);
      info.AddValue("_isAutoScale", this._isAutoScale);
    }
    // Properties
    /// <summary>
    /// Gets or sets the X坐标值.
    /// </summary>
    public Expression<double> X
    {
      get
      {
        return this._x;
      }
      set
      {
        if (this._x != value)
        {
          this._x = value;
          this.NotifyPropertyChanged("X");
        }
      }
    }

    /// <summary>
    /// Gets or sets the Y坐标值.
    /// </summary>
    public Expression<double> Y
    {
      get
      {
        return this._y;
      }
      set
      {
        if (this._y != value)
        {
          this._y = value;
          this.NotifyPropertyChanged("Y");
        }
      }
    }

    public bool IsAutoScale
    {
      get
      {
        return this._isAutoScale;
      }
      set
      {
        if (this._isAutoScale != value)
        {
          this._isAutoScale = value;
          this.NotifyPropertyChanged("IsAutoScale");
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is point valid.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is point valid; otherwise, <c>false</c>.
    /// </value>
    public bool IsValid
    {
      get
      {
        // Both coordinates must evaluate as Valid. One invalid or unevaluated axis makes the whole
        // point invalid.
        return this._x.ResultState == ExpressionResultState.Valid
          && this._y.ResultState == ExpressionResultState.Valid;
      }
    }
  }
}
