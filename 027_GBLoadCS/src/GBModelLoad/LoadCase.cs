/*
 * Extends the base load case with an action mode, which defaults to Static with an empty name. The
 * mode is written to and read back from serialization data next to the base fields, under its own
 * version key. Changing it raises a property-change notification.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using FEMModelUI;
using GBLoadCBS;

namespace GBModelLoad
{
  [Serializable]
  public class LoadCase : FEMModelUI.LoadCase
  {
    const int _versionD = 0;

    ActionMode _mode;

    public LoadCase(string name, ActionMode mode)
      : base(name)
    {
      _mode = mode;
    }
    public LoadCase()
      : this(string.Empty, ActionMode.Static)
    { }
    protected LoadCase(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      CheckVersion(info, "VersionD", _versionD);
      // The version check runs first. The enum type for GetValue comes from the field's default
      // value.
      _mode = (ActionMode)info.GetValue("_mode", _mode.GetType());
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("VersionD", _versionD);
      info.AddValue("_mode", _mode);
    }

    #region properties
    public ActionMode Mode
    {
      get { return _mode; }
      set
      {
        // Setting the same mode again raises no notification.
        if (value != _mode)
        {
          _mode = value;
          NotifyPropertyChanged("Mode");
        }
      }
    }
    #endregion
  }
}
