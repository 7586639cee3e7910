using System;

namespace GBConcreteS
{
  /// <summary>
  /// ReinforcementSpacing (dynamic root).
  /// </summary>
  [Serializable]
  public class ReinforcementSpacing : GUIT.BusinessBase
  {
    #region Common
    //Specify the backing version.  This value must be incremented 
    //each time you make a change to this class or any child class.
    private const int _version = 0;
    #endregion

    #region Business Methods

    //Put your fields here
    private
        int _diam;
    private
        double _distanceLayout;
    private
        double _spacing;
    private
        double _areaRequire;
    protected bool _isValid;

    /// <summary>
    /// Layout distance stays 0, so a new object counts a single bar.
    /// </summary>
    public ReinforcementSpacing()
    {
      //Set default values
      _diam = 10;
      _spacing = 1.0d * 200;
    }

    #region Serialization/Deserialization
    //To add fields to this class, add them here 
    //as well as in the constructor above.
    //
    //Be sure to increment the version number above
    //so the serializer can properly handle your new
    //set of fields.

    //Serialization constructor
    protected ReinforcementSpacing
      (System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
      GUIT.BusinessBase.CheckVersion(info, "Version", _version);

      // Keys must match those written in GetObjectData exactly, or reading them fails.
      _diam = (int)info.GetValue("_diam", typeof(int));
      _distanceLayout = (double)info.GetValue("_distanceLayout", typeof(double));
      _spacing = (double)info.GetValue("_spacing", typeof(double));
      _areaRequire = (double)info.GetValue("_areaRequire", typeof(double));
      _isValid = (bool)info.GetValue("_isValid", typeof(bool));


      //Use this constructor to enable child object support
      //and any event handling you require.  Because this
      //code executes as part of the deserialization operation
      //you should not perform database access in this method.
    }
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData
      (System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
    {
      base.GetObjectData(info, context);

      // Version is stored with the fields so the serialization constructor can check it.
      info.AddValue("Version", _version);

      info.AddValue("_diam", _diam);
      info.AddValue("_distanceLayout", _distanceLayout);
      info.AddValue("_spacing", _spacing);
      info.AddValue("_areaRequire", _areaRequire);
      info.AddValue("_isValid", _isValid);

      //Be sure to include the call to the base method and 
      //set the version number.
    }
    #endregion

    public int Diam
    {
      get { return _diam; }
      set
      {
        // Also raises the derived properties, which have no setters of their own to announce a
        // change.
        if (_diam != value)
        {
          _diam = value;
          NotifyPropertyChanged("Diam");
          NotifyPropertyChanged("Conclusion");
          NotifyPropertyChanged("AreaActual");
          NotifyPropertyChanged("IsOK");
          NotifyPropertyChanged("SymbolResult");
        }
      }
    }

    public double DistanceLayout
    {
      get { return _distanceLayout; }
      set
      {
        if (_distanceLayout != value)
        {
          _distanceLayout = value;
          NotifyPropertyChanged("DistanceLayout");
          NotifyPropertyChanged("Conclusion");
          NotifyPropertyChanged("AreaActual");
          NotifyPropertyChanged("IsOK");
          NotifyPropertyChanged("SymbolResult");
        }
      }
    }

    public double Spacing
    {
      get { return _spacing; }
      set
      {
        if (_spacing != value)
        {
          _spacing = value;
          NotifyPropertyChanged("Spacing");
          NotifyPropertyChanged("Conclusion");
          NotifyPropertyChanged("AreaActual");
          NotifyPropertyChanged("IsOK");
          NotifyPropertyChanged("SymbolResult");
        }
      }
    }

    public double AreaRequire
    {
      get { return _areaRequire; }
      set
      {
        // AreaActual does not depend on the required area, so it is not raised here.
        if (_areaRequire != value)
        {
          _areaRequire = value;
          NotifyPropertyChanged("AreaRequire");
          NotifyPropertyChanged("Conclusion");
          NotifyPropertyChanged("SymbolResult");
          NotifyPropertyChanged("IsOK");
        }
      }
    }

    public double AreaActual
    {
      // Bar count is one plus the layout distance divided by spacing, rounded up. E.g. diam 10,
      // distance 1000, spacing 200 gives 6 bars, about 471.2. Zero spacing gives infinity, or NaN
      // when the distance is also zero.
      get { return _diam.Area() * (1.0d + Math.Ceiling(_distanceLayout/_spacing)); }
    }

    public bool IsValid
    {
      get { return _isValid; }
      set
      {
        // Validity changes only the displayed results, not IsOK, so IsOK is not raised.
        if (_isValid != value)
        {
          _isValid = value;
          NotifyPropertyChanged("IsValid");
          NotifyPropertyChanged("Conclusion");
          NotifyPropertyChanged("SymbolResult");
        }
      }
    }

    public bool IsOK
    {
      get 
      {
        // A NaN AreaActual makes this false.
        return AreaActual >= _areaRequire;
      }
    }

    public string Conclusion
    {
      get
      {
        // Invalid input wins over the area check; SymbolResult keeps the same order.
        if (_isValid)
        {
          if (IsOK)
            return "通过";
          else
            return "未通过";
        } 
        else
        {
          return "无效";
        }
      }
    }

        public string SymbolResult
        {
            get
            {
                if (_isValid)
                {
                    if (IsOK)
                        return "√";
                    else
                        return "×";
                }
                else
                {
                    return "-";
                }
            }
        }
        #endregion
    }
}
