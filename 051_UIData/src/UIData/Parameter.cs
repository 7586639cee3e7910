/*
 * Describes one user-editable parameter: an expression entry with a string value, a type label, an
 * advanced flag, a group, a column count, a list of sub-values and seven collections of
 * Subparameter. GetObjectData always writes version 10 with every key. The deserializing
 * constructor upgrades older streams step by step: it fills missing collections, turns the old
 * enum type into a label, moves the note, defaults empty numeric values and folds named steel
 * section types into one label. Setting Type or CountCol resizes the child collections to match.
 * ValueChanged handlers are passed on to each current Subparameter.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonT;
using GUIT;
namespace UIData
{
  /// <summary>
  /// 参数
  /// </summary>
  [Serializable]
  public class Parameter : ExpressionEntry<string>, IDetail
  {
    #region field

    /// <summary>
    /// 序列化版本
    /// </summary>
    private const int _version = 10;

    /// <summary>
    /// A label such as "数值", "字符", "钢截面库", "间距配筋" or "根数配筋"; streams below version 2 stored a
    /// ParameterType enum here instead.
    /// </summary>
    private string _type;
    /// <summary>
    /// 高级参数
    /// </summary>
    private bool _isAdvanced;
    /// <summary>
    /// a 、b、c等分组
    /// </summary>
    private string _group;

    /// <summary>
    /// The width that each Subparameter's Paras list is resized to when CountCol changes.
    /// </summary>
    private int _countCol;
    private BusinessCollection<string> _subValues;
    private BusinessCollection<Subparameter> _subparameters;

    /// <summary>
    /// These six collections start empty and are only read from streams whose version includes
    /// them; their meaning is given on the matching properties.
    /// </summary>
    private BusinessCollection<Subparameter> _subparametersOne;
    private BusinessCollection<Subparameter> _subparametersTwo;
    private BusinessCollection<Subparameter> _subparametersThree;
    private BusinessCollection<Subparameter> _subparametersFour;
    private BusinessCollection<Subparameter> _subparametersFive;
    private BusinessCollection<Subparameter> _subparametersSix;

    #endregion

    #region constructor
    /// <summary>
    /// 初始化Parameter的一个实例
    /// </summary>
    public Parameter()
    {
      // Every collection is created here, so the Type and CountCol setters and the ValueChanged
      // accessors can call SetSize and ForAll without a null check.
      _subValues = new BusinessCollection<string>();
      _subparameters = new BusinessCollection<Subparameter>();

      _subparametersOne = new BusinessCollection<Subparameter>();
      _subparametersTwo = new BusinessCollection<Subparameter>();
      _subparametersThree = new BusinessCollection<Subparameter>();
      _subparametersFour = new BusinessCollection<Subparameter>();
      _subparametersFive = new BusinessCollection<Subparameter>();
      _subparametersSix = new BusinessCollection<Subparameter>();
    }

    /// <summary>
    /// 从序列化反序列化流创建一个新的<see cref="Parameter"/> 实例。
    /// </summary>
    /// <param name="info">
    /// The info.
    /// </param>
    /// <param name="context">
    /// The context.
    /// </param>
    protected Parameter(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
      // Version of this stream; each block below reads a key only if the version that added it is
      // reached, and otherwise fills in a default.
      int t = CheckVersion(info, "Version", _version);
      info.GetValue<bool>("_isAdvanced", out _isAdvanced);
      // Scans all entries instead of reading by key, so a stream without "_group" leaves _group
      // null rather than failing on a missing key.
      foreach (SerializationEntry entry in info)
      {
        if (entry.Name == "_group")
        {
          _group = entry.Value as string;
        }
      }

      if (t > 0)
      {
        info.GetValue<BusinessCollection<Subparameter>>("_subparameters", out _subparameters);
      }
      else
      {
        _subparameters = new BusinessCollection<Subparameter>();
      }

      if (t > 1)
      {
        info.GetValue<string>("_type", out _type);
      }
      else
      {
        // Old enum form: Double becomes "数值", and any other value becomes "字符".
        ParameterType type = (ParameterType)info.GetValue("_type", typeof(ParameterType));
        if (type == ParameterType.Double)
        {
          _type = "数值";
        }
        else
        {
          _type = "字符";
        }
      }

      if (t > 2)
      {
        info.GetValue<int>("_countCol", out _countCol);
      }
      else
      {
        // Streams below version 3 have no column count, so zero columns.
        _countCol = 0;
      }

      // Below version 5 the note is read here and assigned through the Note property, which raises
      // its notification.
      if (t < 5)
      {
        string note;
        info.GetValue<string>("_note", out note);
        Note = note;
      }
      // Below version 7, a numeric parameter with a blank value gets "0"; the check runs after
      // _type has been turned into a label above.
      if (t < 7 && _type == "数值" && string.IsNullOrWhiteSpace(Value))
      {
        Value = "0";
      }

      //  为了满足自定义 参数修订 将默认参数进行修改
      if (t < 8)
      {
        _subValues = new BusinessCollection<string>();
        // Example: a version 7 stream with _type "电焊钢管" ends with _subValues = ["电焊钢管"] and _type
        // "钢截面库". A type not in this list of 13 keeps its label and gets an empty _subValues.
        if (_type == "热轧普通工字钢" || _type == "热轧轻型工字钢" || _type == "宽翼缘H型钢" || _type == "中翼缘H型钢" || _type == "窄翼缘H型钢" || _type == "薄壁H型钢" || _type == "热轧普通槽钢" || _type == "热轧轻型槽钢" || _type == "热轧无缝钢管" || _type == "电焊钢管" || _type == "螺旋焊钢管" || _type == "等边单角钢" || _type == "不等边单角钢")
        {
          _subValues.Add(_type);
          _type = "钢截面库";
        }
      }
      else
      {
        info.GetValue<BusinessCollection<string>>("_subValues", out _subValues);
      }

      // 为了满足自定义 钢筋信息库 将钢筋信息进行修改
      if (t >= 9)
      {
        // SubparametersOne exists from version 9; older streams get an empty collection.
        info.GetValue<BusinessCollection<Subparameter>>("_subparametersOne", out _subparametersOne);
      }
      else
      {
        _subparametersOne = new BusinessCollection<Subparameter>();
      }

      // Tests against _version, which is 10 now. If _version is raised without changing this line,
      // streams at version 10 take the else branch and lose these five collections.
      if (t >= _version)
      {
        info.GetValue<BusinessCollection<Subparameter>>("_subparametersTwo", out _subparametersTwo);
        info.GetValue<BusinessCollection<Subparameter>>("_subparametersThree", out _subparametersThree);
        info.GetValue<BusinessCollection<Subparameter>>("_subparametersFour", out _subparametersFour);
        info.GetValue<BusinessCollection<Subparameter>>("_subparametersFive", out _subparametersFive);
        info.GetValue<BusinessCollection<Subparameter>>("_subparametersSix", out _subparametersSix);
      }
      else
      {
        _subparametersTwo = new BusinessCollection<Subparameter>();
        _subparametersThree = new BusinessCollection<Subparameter>();
        _subparametersFour = new BusinessCollection<Subparameter>();
        _subparametersFive = new BusinessCollection<Subparameter>();
        _subparametersSix = new BusinessCollection<Subparameter>();
      }
    }

    #endregion

    #region method

    /// <summary>
    /// 填充<paramref name="info"/>指定的<see cref="T:System.Runtime.Serialization.SerializationInfo"/>以及指定的<paramref name="context"/>执行必要的序列化对象数据。
    /// </summary>
    /// <param name="info">
    /// 要填充数据的 <see cref="T:System.Runtime.Serialization.SerializationInfo"/>。
    /// </param>
    /// <param name="context">
    /// 此序列化的目的地。
    /// </param>
    /// <exception cref="T:System.Security.SecurityException">
    /// 调用方法没有 Serialization 格式设置程序权限。
    /// </exception>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      // Must differ from "ExpressionEntryVersion", which the base class adds to the same
      // SerializationInfo.
      info.AddValue("Version", _version);
      // Always written as a string, so reading a new stream takes the string branch, where t > 1.
      info.AddValue("_type", _type);
      info.AddValue("_isAdvanced", _isAdvanced);
      info.AddValue("_group", _group);
      info.AddValue("_countCol", _countCol);
      info.AddValue("_subValues", _subValues);
      info.AddValue("_subparameters", _subparameters);

      info.AddValue("_subparametersOne", _subparametersOne);
      info.AddValue("_subparametersTwo", _subparametersTwo);
      info.AddValue("_subparametersThree", _subparametersThree);
      info.AddValue("_subparametersFour", _subparametersFour);
      info.AddValue("_subparametersFive", _subparametersFive);
      info.AddValue("_subparametersSix", _subparametersSix);
    }
    #endregion

    #region 属性
    /// <summary>
    /// 参数类型
    /// </summary>
    public string Type
    {
      get { return _type; }
      set
      {
        if (_type != value)
        {
          _type = value;
          NotifyPropertyChanged("Type");

          // The resizing runs only when the label really changes; a type other than these three
          // leaves both collections as they are.
          if (_type == "钢截面库")
          {
            // Calls SetSize with size 1 and string.Empty as the fill value.
            _subValues.SetSize(1, string.Empty);
          }
          else if (_type == "间距配筋" || _type == "根数配筋")
          {
            // Calls SetSize with 3 and a factory that makes each new Subparameter.
            _subparameters.SetSize<Subparameter>(3, () => new Subparameter());
          }

        }
      }
    }

    /// <summary>
    /// 高级参数
    /// </summary>
    public bool IsAdvanced
    {
      get { return _isAdvanced; }
      set
      {
        if (_isAdvanced != value)
        {
          _isAdvanced = value;
          NotifyPropertyChanged("IsAdvanced");
        }
      }
    }

    /// <summary>
    /// 参数分组
    /// </summary>
    public string Group
    {
      get { return _group; }
      set
      {
        if (_group != value)
        {
          _group = value;
          NotifyPropertyChanged("Group");
        }
      }
    }

    /// <summary>
    /// 子参数的内容的列数。
    /// </summary>
    public int CountCol
    {
      get { return _countCol; }
      set
      {
        if (_countCol != value)
        {
          _countCol = value;
          NotifyPropertyChanged("CountCol");

          // Only items already in Subparameters are resized, to _countCol with "0" as the fill;
          // CountColChanged fires after that.
          _subparameters.ForAll(subpara => subpara.Paras.SetSize(_countCol, "0"));
          CountColChanged?.Invoke();
        }
      }
    }

    public BusinessCollection<string> SubValues
    {
      get
      {
        return _subValues;
      }
      set
      {
        if (_subValues != value)
        {
          _subValues = value;
          NotifyPropertyChanged("SubValues");
        }
      }
    }

    /// <summary>
    /// 子参数
    /// </summary>
    public BusinessCollection<Subparameter> Subparameters
    {
      get { return _subparameters; }
      set
      {
        if (_subparameters != value)
        {
          _subparameters = value;
          // Swapping the collection does not move ValueChanged handlers that were attached to the
          // old items.
          NotifyPropertyChanged("Subparameters");
        }
      }
    }

    /// <summary>
    /// 钢截面库
    /// </summary>
    public BusinessCollection<Subparameter> SubparametersOne
    {
      get
      {
        return _subparametersOne;
      }
      set
      {
        if (_subparametersOne != value)
        {
          _subparametersOne = value;
          NotifyPropertyChanged("SubparametersOne");
        }
      }
    }
    /// <summary>
    /// 钢筋信息库
    /// </summary>
    public BusinessCollection<Subparameter> SubparametersTwo
    {
      get
      {
        return _subparametersTwo;
      }
      set
      {
        if (_subparametersTwo != value)
        {
          _subparametersTwo = value;
          NotifyPropertyChanged("SubparametersTwo");
        }
      }
    }
    /// <summary>
    /// 钢筋间距类配筋值
    /// </summary>
    public BusinessCollection<Subparameter> SubparametersThree
    {
      get
      {
        return _subparametersThree;
      }
      set
      {
        if (_subparametersThree != value)
        {
          _subparametersThree = value;
          NotifyPropertyChanged("SubparametersThree");
        }
      }
    }
    /// <summary>
    /// 钢筋根数类配筋值
    /// </summary>
    public BusinessCollection<Subparameter> SubparametersFour
    {
      get
      {
        return _subparametersFour;
      }
      set
      {
        if (_subparametersFour != value)
        {
          _subparametersFour = value;
          NotifyPropertyChanged("SubparametersFour");
        }
      }
    }
    /// <summary>
    /// 钢筋最小直径配筋值
    /// </summary>
    public BusinessCollection<Subparameter> SubparametersFive
    {
      get
      {
        return _subparametersFive;
      }
      set
      {
        if (_subparametersFive != value)
        {
          _subparametersFive = value;
          NotifyPropertyChanged("SubparametersFive");
        }
      }
    }
    /// <summary>
    /// 钢筋最大直径配筋值
    /// </summary>
    public BusinessCollection<Subparameter> SubparametersSix
    {
      get
      {
        return _subparametersSix;
      }
      set
      {
        if (_subparametersSix != value)
        {
          _subparametersSix = value;
          NotifyPropertyChanged("SubparametersSix");
        }
      }
    }

    /// <summary>
    /// 详细
    /// </summary>
    public string Detail
    {
      // Example: Note blank, Name "h", Content "3" gives "h=3".
      get { return $"{GetHeader()}={Content}"; }
    }
    #endregion

    #region 事件
    /// <summary>
    /// Raised by the CountCol setter after every current Subparameter has been resized.
    /// </summary>
    public event Action CountColChanged;

    /// <summary>
    /// Each handler goes to the base event and to each Subparameter in the collection at subscribe
    /// time. Items added later do not get it, and removing a handler only reaches the items present
    /// at that moment.
    /// </summary>
    public override event Action ValueChanged
    {
      add
      {
        base.ValueChanged += value;
        _subparameters.ForAll(item => item.ValueChanged += value);
      }
      remove
      {
        base.ValueChanged -= value;
        _subparameters.ForAll(item => item.ValueChanged -= value);
      }
    }
    #endregion

    /// <summary>
    /// Returns Note unless it is null, empty or whitespace; otherwise returns Name, which may
    /// itself be null.
    /// </summary>
    public string GetHeader()
    {
      string text = Note;
      if (!string.IsNullOrWhiteSpace(text))
      {
        return text;
      }

      return Name;
    }
  }
}
