/*
 * Holds an unequal-leg angle section with two leg lengths, a thickness and two centroid
 * coordinates. Each sits behind a setter that notifies listeners through the inherited
 * NotifyPropertyChanged only on a real change. X0 and Y0 are plain inputs and are not recalculated
 * when B, b or T change.
 */
using System;
using GUIT;

namespace GeometryUI.Shape
{
    /// <summary>不等边角钢类</summary>
    public class LShape: Shape
    {
        /// <summary>
        /// _B and _b, like the properties B and b, differ only in letter case. C# treats them as
        /// separate members, so an edit meant for one leg must use the exact case.
        /// </summary>
        private Double _B; ///<长度
        private Double _b; ///<宽度
        private Double _t; ///<厚度
        private Double _x0; ///<重心位置X0
        private Double _y0; ///<重心位置Y0

        /// <summary>长度</summary>
        public Double B
        {
            get
            {
                return _B;
            }
            set
            {
                if(_B!=value)
                {
                    _B=value;
                    NotifyPropertyChanged("B");
                }
            }
        }
        
        /// <summary>宽度</summary>
        public Double b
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
                    // Listeners get "b" in lower case, so bindings must tell it apart from the "B"
                    // sent for the other leg.
                    NotifyPropertyChanged("b");
                }
            }
        }

        /// <summary>厚度</summary>
        public Double T
        {
            get
            {
                return _t;
            }
            set
            {
                if(_t!=value)
                {
                    _t=value;
                    NotifyPropertyChanged("T");
                }
            }
        }

        /// <summary>重心位置X0</summary>
        public Double X0
        {
            get
            {
                return _x0;
            }
            set
            {
                if(_x0!=value)
                {
                    _x0=value;
                    NotifyPropertyChanged("X0");
                }
            }
        }

        /// <summary>重心位置Y0</summary>
        public Double Y0
        {
            get
            {
                return _y0;
            }
            set
            {
                if(_y0!=value)
                {
                    _y0=value;
                    NotifyPropertyChanged("Y0");
                }
            }
        }

        /// <summary>默认构造函数</summary>
        public LShape()
        {}
    } // LShape类
}
