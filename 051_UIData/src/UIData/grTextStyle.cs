/*
 * Text style settings: an extra-options object, a font file, an SHX big-font file and a thickness.
 * They are persisted with a version entry and exposed as change-notifying properties. The extra
 * options live in a separate TextStyleExtra object serialized as a nested value under "_extra", so
 * its fields follow that class's own versioning.
 */
namespace UIData
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using CommonT;
    using GUIT;

    /// <summary>
    /// grText contructor structure
    /// </summary>
    [Serializable]
    public class grTextStyle : BusinessBase
    {
        #region Constant

        private const Int32 _version = 0;

        #endregion Constant

        #region Field

        /// <summary>
        /// Neither constructor here creates this, so it is null until assigned. Code reading Extra
        /// on a new style must handle null.
        /// </summary>
        private TextStyleExtra _extra;

        private string _fontFile;

        private string _sHXBigFontFile;

        /// <summary>
        /// This starts at 0 on a new style. The setter compares doubles by value, so assigning the
        /// same number raises nothing.
        /// </summary>
        private double _thickness;

        #endregion Field

        #region Constructor

        public grTextStyle()
            : base()
        {
        }

        protected grTextStyle(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The returned version is ignored because this class reads only the version-0 layout.
            BusinessBase.CheckVersion(info, "Version", _version);
            info.GetValue("_extra", out this._extra);
            info.GetValue("_fontFile", out this._fontFile);
            info.GetValue("_sHXBigFontFile", out this._sHXBigFontFile);
            info.GetValue("_thickness", out this._thickness);
        }

        #endregion Constructor

        #region ISerializable成员

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            // The nested object goes under one key, so a null _extra is added as a null entry.
            info.AddValue("_extra", this._extra);
            info.AddValue("_fontFile", this._fontFile);
            info.AddValue("_sHXBigFontFile", this._sHXBigFontFile);
            info.AddValue("_thickness", this._thickness);
        }

        #endregion ISerializable成员

        #region Properties

        public TextStyleExtra Extra
        {
            get { return _extra; }
            set
            {
                if (_extra != value)
                {
                    this._extra = value;
                    this.NotifyPropertyChanged("Extra");
                }
            }
        }

        public string FontFile
        {
            get { return _fontFile; }
            set
            {
                if (_fontFile != value)
                {
                    this._fontFile = value;
                    this.NotifyPropertyChanged("FontFile");
                }
            }
        }

        public string SHXBigFontFile
        {
            get { return _sHXBigFontFile; }
            set
            {
                if (_sHXBigFontFile != value)
                {
                    this._sHXBigFontFile = value;
                    this.NotifyPropertyChanged("SHXBigFontFile");
                }
            }
        }

        public double Thickness
        {
            get { return _thickness; }
            set
            {
                if (_thickness != value)
                {
                    this._thickness = value;
                    this.NotifyPropertyChanged("Thickness");
                }
            }
        }

        #endregion Properties
    }
}
