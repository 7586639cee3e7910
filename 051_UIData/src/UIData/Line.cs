/*
 * Straight-line primitive between two points, serialized under versioned keys and exposed through
 * change-notifying Start and End properties. Both setters also announce "Detail", so any displayed
 * summary refreshes when either endpoint is replaced.
 */
namespace UIData
{
    using System;
    using System.Security.Permissions;
    using CommonT;
    using GUIT;

    [Serializable]
    public class Line : PrimitiveBase, IPrimitive, IDetail
    {
        private const Int32 _version = 0;
        private PointEntry _start;
        private PointEntry _end;

        public Line() : base()
        {
            // Both endpoints exist from construction, so IsVaild can check them immediately. The
            // deserializing constructor takes them from stored data instead.
            this._start = new PointEntry();
            this._end = new PointEntry();
        }

        protected Line(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);
            info.GetValue("_start", out _start);
            info.GetValue("_end", out _end);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_start", _start);
            info.AddValue("_end", _end);
        }

        public PointEntry Start
        {
            get { return _start; }
            set
            {
                if (_start != value)
                {
                    this._start = value;
                    this.NotifyPropertyChanged("Start");
                    // This also signals "Detail", so bindings showing a derived summary refresh
                    // along with the endpoint.
                    this.NotifyPropertyChanged("Detail");
                }
            }
        }

        public PointEntry End
        {
            get { return this._end; }
            set
            {
                if (_end != value)
                {
                    this._end = value;
                    this.NotifyPropertyChanged("End");
                    this.NotifyPropertyChanged("Detail");
                }
            }
        }

        #region IPrimitive 成员

        public string PrimitiveType
        {
            // Fixed display label for this primitive kind.
            get { return "直线"; }
        }

        #endregion

        /// <summary>
        /// This hides the base member. Both endpoints are null-checked before IsValid is read, so a
        /// null endpoint yields false rather than an exception.
        /// </summary>
        public new bool IsVaild
        {
            get
            {
                return base.IsVaild
                    && _start != null
                    && _start.IsValid
                    && _end != null
                    && _end.IsValid;
            }
        }
    }
}
