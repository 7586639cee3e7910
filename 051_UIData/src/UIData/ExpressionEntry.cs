/*
 * Adds a number, a name and a note to an expression entry, and stores them in the serialization
 * stream after the base class's data. The deserializing constructor reads the entry's own version
 * first, and reads the note only when that version says the stream holds it. Each property setter
 * raises a change notification only when the new value differs from the stored one.
 */
using CommonT;
using GUIT;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace UIData
{
  /// <summary>
  /// 表达式的一个条目
  /// </summary>
  /// <typeparam name="T">表达式的类型</typeparam>
  [Serializable]
  public class ExpressionEntry<T> : Expression<T>, INumber
  {
    #region field
    /// <summary>
    /// Written under its own key, "ExpressionEntryVersion", so it cannot clash with a subclass's
    /// "Version" key in the same SerializationInfo.
    /// </summary>
    private const int _version = 1;

    private int _number;

    private string _name;

    private string _note;
    #endregion

    #region constructor
    /// <summary>
    /// 初始化此类的新实例。
    /// </summary>
    public ExpressionEntry()
    { }

    protected ExpressionEntry(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
      // A stream at version 0 has no "_note" key, so the early return leaves _note null.
      int serType = CheckVersion(info, "ExpressionEntryVersion", _version);
      info.GetValue<int>("_number", out _number);
      info.GetValue<string>("_name", out _name);
      if (serType < 1) return;
      info.GetValue<string>("_note", out _note);
    }

    #endregion

    #region  method
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      // SerializationInfo.AddValue rejects a name that is already present, so this key must differ
      // from every key the base class and subclasses add.
      info.AddValue("ExpressionEntryVersion", _version);
      info.AddValue("_number", _number);
      info.AddValue("_name", _name);
      info.AddValue("_note", _note);
    }
    #endregion
    #region 属性
    public int Number
    {
      get
      {
        return _number;
      }
      set
      {
        // String != compares by value, so assigning an equal string raises no notification.
        if (this._number != value)
        {
          this._number = value;
          NotifyPropertyChanged("Number");
        }
      }
    }

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        if (this._name != value)
        {
          this._name = value;
          NotifyPropertyChanged("Name");
        }
      }
    }

    /// <summary>
    /// 备注
    /// </summary>
    public string Note
    {
      get
      {
        return _note;
      }
      set
      {
        if (this._note != value)
        {
          this._note = value;
          NotifyPropertyChanged("Note");
        }
      }
    }
    #endregion
  }
}
