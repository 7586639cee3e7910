using GUIT;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonT;

namespace UIData
{
  /// <summary>
  /// Holds exactly one grPatternLine and raises a change notification when it is replaced.
  /// </summary>
  [Serializable]
  public class grPatternLines : BusinessBase
  {
    #region field
    private const int _version = 0;

    /// <summary>
    /// 填充的线
    /// </summary>
    private grPatternLine _patternLine;
    #endregion

    #region constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="grPatternLines"/> class.
    /// </summary>
    public grPatternLines()
    {
    }

    /// <summary>
    /// 从序列化反序列化流创建一个新的<see cref="grPatternLines"/> 实例。
    /// </summary>
    /// <param name="info">
    /// The info.
    /// </param>
    /// <param name="context">
    /// The context.
    /// </param>
    protected grPatternLines(SerializationInfo info, StreamingContext context)
          : base(info, context)
    {
      // The returned version is ignored because only version 0 exists, so "_patternLine" must
      // always be present.
      CheckVersion(info, "Version", _version);

      // This comes back null if no line was set before saving.
      info.GetValue<grPatternLine>("_patternLine", out this._patternLine);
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
      info.AddValue("Version", _version);
      info.AddValue("_patternLine", this._patternLine);
    }

    #endregion



    /// <summary>
    /// Gets or sets the grPatternLine.
    /// </summary>
    /// <value>The grPatternLine.</value>
    public grPatternLine grPatternLine
    {
      get
      {
        return this._patternLine;
      }
      set
      {
        if (this._patternLine != value)
        {
          this._patternLine = value;
          // The notification name is the property name, which is spelled the same as the
          // grPatternLine type.
          this.NotifyPropertyChanged("grPatternLine");
        }
      }
    }
  }
}
