/*
 * Holds the five dimensions of a box section as plain doubles. Whenever one of them is set to a
 * different value, it raises a change notification through the inherited NotifyPropertyChanged.
 * Each property pairs one private field with a setter that compares first and notifies second, so
 * listeners only hear of real changes. No value is checked for sign or for fitting with the
 * others, so a thickness larger than the height is stored as given.
 */
using System;
using GUIT;

namespace GeometryUI.Shape
{
    /// <summary>箱形类</summary>
    public class Box: Shape
    {
        private Double _h; ///<高度
        private Double _b; ///<宽度
        private Double _t1; ///<上厚度
        private Double _t2; ///<下厚度
        private Double _tw; ///<腹板厚度

        /// <summary>高度</summary>
        public Double H
        {
            get
            {
                return _h;
            }
            set
            {
                // The inequality test skips the notification when the same value is assigned
                // again: setting H to 200 twice notifies only once. NaN never equals itself, so
                // assigning NaN notifies every time.
                if(_h!=value)
                {
                    _h=value;
                    // The name passed here is what listeners receive, so it must match the
                    // property name exactly.
                    NotifyPropertyChanged("H");
                }
            }
        }
        
        /// <summary>宽度</summary>
        public Double B
        {
            get
            {
                return _b;
            }
            set
            {
                if(_b!=value)
                {
                    _b=value;
                    NotifyPropertyChanged("B");
                }
            }
        }

        /// <summary>上厚度</summary>
        public Double T1
        {
            get
            {
                return _t1;
            }
            set
            {
                if(_t1!=value)
                {
                    _t1=value;
                    NotifyPropertyChanged("T1");
                }
            }
        }
        
        /// <summary>下厚度</summary>
        public Double T2
        {
            get
            {
                return _t2;
            }
            set
            {
                if(_t2!=value)
                {
                    _t2=value;
                    NotifyPropertyChanged("T2");
                }
            }
        }
        
        /// <summary>腹板厚度</summary>
        public Double Tw
        {
            get
            {
                return _tw;
            }
            set
            {
                if(_tw!=value)
                {
                    _tw=value;
                    NotifyPropertyChanged("Tw");
                }
            }
        }

        /// <summary>默认构造函数</summary>
        public Box()
        {}
    } // Box类
}
