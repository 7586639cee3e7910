/*
 * Holds the optional text decorations for a text style: bold, outline, italic, overline,
 * strike-out and underline flags, an obliquing angle and a TextLine value. Each field is written
 * under its own key after the base data and a version entry. The deserializing constructor reads
 * the same keys back. Each setter assigns and raises a change notification only when the new value
 * differs from the stored one.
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
    public class TextStyleExtra : BusinessBase
    {
        #region Constant

        private const Int32 _version = 0;

        #endregion Constant

        #region Field

        /// <summary>
        /// The explicit starting values match the C# defaults. Field initializers run in both
        /// constructors, and on deserialization the stored values then overwrite them.
        /// </summary>
        private bool _bold = false;

        private bool _drawOutline = false;

        private bool _isItalic = false;

        private bool _isOverLine = false;

        private bool _isStrikeOut = false;

        private bool _isUnderLine = false;

        /// <summary>
        /// Starts at 0, so new text is not slanted by this value until it is set.
        /// </summary>
        private double _obliquingAngle = 0;

        /// <summary>
        /// Not initialised here, so it holds its type's default until set or read from stored data.
        /// </summary>
        private TextLine _textLine;

        #endregion Field

        #region Constructor

        /// <summary>
        /// Nothing to set up, because every field already has its starting value from its
        /// initializer.
        /// </summary>
        public TextStyleExtra()
            : base()
        { }

        protected TextStyleExtra(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The returned version is ignored because this class reads a single layout at version
            // 0.
            BusinessBase.CheckVersion(info, "Version", _version);
            info.GetValue("_bold", out this._bold);
            info.GetValue("_drawOutline", out this._drawOutline);
            info.GetValue("_isItalic", out this._isItalic);
            info.GetValue("_isOverLine", out this._isOverLine);
            info.GetValue("_isStrikeOut", out this._isStrikeOut);
            info.GetValue("_isUnderLine", out this._isUnderLine);
            info.GetValue("_obliquingAngle", out this._obliquingAngle);
            // This is the last key. The read sequence mirrors the write sequence in GetObjectData,
            // which keeps the two easy to check against each other.
            info.GetValue("_textLine", out this._textLine);
        }

        #endregion Constructor

        #region ISerializable成员

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Adding a field later means writing it here, reading it in the deserializing
            // constructor, and raising _version. The reader should then check the version before
            // reading the new key, as PointEntry does with "_note".
            info.AddValue("Version", _version);
            info.AddValue("_bold", this._bold);
            info.AddValue("_drawOutline", this._drawOutline);
            info.AddValue("_isItalic", this._isItalic);
            info.AddValue("_isOverLine", this._isOverLine);
            info.AddValue("_isStrikeOut", this._isStrikeOut);
            info.AddValue("_isUnderLine", this._isUnderLine);
            info.AddValue("_obliquingAngle", this._obliquingAngle);
            info.AddValue("_textLine", this._textLine);
        }

        #endregion ISerializable成员

        #region Properties

        public bool Bold
        {
            get { return _bold; }
            set
            {
                if (_bold != value)
                {
                    this._bold = value;
                    // Only a real change notifies, so bindings are not refreshed when a checkbox
                    // writes back the same value.
                    this.NotifyPropertyChanged("Bold");
                }
            }
        }

        public bool DrawOutline
        {
            get { return _drawOutline; }
            set
            {
                if (_drawOutline != value)
                {
                    this._drawOutline = value;
                    this.NotifyPropertyChanged("DrawOutline");
                }
            }
        }

        public bool IsItalic
        {
            get { return _isItalic; }
            set
            {
                if (_isItalic != value)
                {
                    this._isItalic = value;
                    this.NotifyPropertyChanged("IsItalic");
                }
            }
        }

        public bool IsOverLine
        {
            get { return _isOverLine; }
            set
            {
                if (_isOverLine != value)
                {
                    this._isOverLine = value;
                    this.NotifyPropertyChanged("IsOverLine");
                }
            }
        }

        public bool IsStrikeOut
        {
            get { return _isStrikeOut; }
            set
            {
                if (_isStrikeOut != value)
                {
                    this._isStrikeOut = value;
                    this.NotifyPropertyChanged("IsStrikeOut");
                }
            }
        }

        public bool IsUnderLine
        {
            get { return _isUnderLine; }
            set
            {
                if (_isUnderLine != value)
                {
                    this._isUnderLine = value;
                    this.NotifyPropertyChanged("IsUnderLine");
                }
            }
        }

        public double ObliquingAngle
        {
            get { return _obliquingAngle; }
            set
            {
                // Doubles compare by value, so setting 0 over 0 raises nothing. NaN never equals
                // itself, so assigning NaN notifies every time.
                if (_obliquingAngle != value)
                {
                    this._obliquingAngle = value;
                    this.NotifyPropertyChanged("ObliquingAngle");
                }
            }
        }

        public TextLine TextLine
        {
            get { return _textLine; }
            set
            {
                // TextLine's != operator decides here. For a reference type without an overloaded
                // operator, an equal but distinct instance still counts as a change.
                if (_textLine != value)
                {
                    this._textLine = value;
                    this.NotifyPropertyChanged("TextLine");
                }
            }
        }

        #endregion Properties
    }
}
