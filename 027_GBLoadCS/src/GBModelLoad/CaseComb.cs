/*
 * Extends the base load combination with a combination type, defaulting to ULS with an empty name
 * and no coefficients. The type is written to and read back from serialization data next to the
 * base fields, under its own version key. Setting it raises a change notification. A static helper
 * cuts a flat coefficient array into numbered combinations.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using GUIT;
using FEMModelUI;
using GBLoadCBS;

namespace GBModelLoad{
  [Serializable]
  public class CaseComb : FEMModelUI.CaseComb
  {
    const int _versionD = 0;

    LoadCombinationType _type;

    public CaseComb(string name, LoadCombinationType type, BusinessCollection<double> coefList) : base(name, coefList)
    {
      _type = type;
    }
    public CaseComb(string name, LoadCombinationType type) : this(name, type,  new BusinessCollection<double>())
    { }
    public CaseComb() : this(string.Empty, LoadCombinationType.ULS)
    { }
    protected CaseComb(SerializationInfo info, StreamingContext context) : base(info, context)
    {
      // The stored version is checked before the type field is read, so data written under a
      // different version can be caught before its fields are read.
      CheckVersion(info, "VersionD", _versionD);
      // Here _type still holds its default value, but GetType on it still gives the enum type that
      // GetValue needs.
      _type = (LoadCombinationType)info.GetValue("_type", _type.GetType());
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("VersionD", _versionD);
      info.AddValue("_type", _type);
    }

    #region properties
    public LoadCombinationType Type
    {
      get { return _type; }
      set
      {
        // Assigning the current value again does nothing, so no change notification is raised.
        if (value != _type)
        {
          _type = value;
          NotifyPropertyChanged("Type");
        }
      }
    }
    #endregion

    #region methods
    public static void Append(BusinessCollection<CaseComb> list, double[] coefs,
                    int countCase,LoadCombinationType type)
    {
      double[] arr = new double[countCase];

      // Integer division drops any leftover values: 7 coefficients with countCase 3 make
      // combinations "1" and "2" from values 0–2 and 3–5, and the seventh value is ignored. A
      // countCase of 0 throws DivideByZeroException.
      for (int i = 0; i < coefs.Length / countCase; i++)
      {
        Array.Copy(coefs, i * countCase, arr, 0, countCase);
        // Names count from 1 in row order.
        list.Add(new CaseComb((i + 1).ToString(),type,new BusinessCollection<double>(arr)));
      }
    }
    #endregion
  }
}
