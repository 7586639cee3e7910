/*
 * Stores a placement as X and Y coordinates plus a rotation angle. It raises a change notification
 * on each real change and saves the three doubles by field name under version 0.
 */
using System;
using GUIT;
using CommonT;
using System.Runtime.Serialization;

namespace UIData
{
    [Serializable]
    public class Position : BusinessBase
    {
        const int _version = 0;
        /// <summary>
        /// A new Position starts at (0, 0) with angle 0, since this constructor sets nothing.
        /// </summary>
        public Position()
            : base()
        {
        }

        protected Position(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);
            info.GetValue("_x", out _x);
            info.GetValue("_y", out _y);
            info.GetValue("_angle", out _angle);
        }
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_x", _x);
            info.AddValue("_y", _y);
            info.AddValue("_angle", _angle);
        }

        double _x;
        public double X
        {
            get { return _x; }
            set
            {
                // Doubles are compared with !=, so assigning NaN notifies every time, while
                // assigning the same finite number again does nothing.
                if (_x != value)
                {
                    _x = value;
                    NotifyPropertyChanged("X");
                }
            }
        }

        double _y;
        public double Y
        {
            get { return _y; }
            set
            {
                if (_y != value)
                {
                    _y = value;
                    NotifyPropertyChanged("Y");
                }
            }
        }

        double _angle;
        /// <summary>
        /// 角度将以度为单位的布局插入块的旋转
        /// </summary>
        public double Angle
        {
            get { return _angle; }
            set
            {
                // No normalisation is applied: 370 is stored as 370, not 10.
                if (_angle != value)
                {
                    _angle = value;
                    NotifyPropertyChanged("Angle");
                }
            }
        }
    }
}
