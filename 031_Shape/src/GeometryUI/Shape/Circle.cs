/*
 * Stores the radius of a circular section and notifies listeners through the inherited
 * NotifyPropertyChanged with the name "R" only when a different radius is assigned; no range check
 * is made.
 */
using System;
using GUIT;

namespace GeometryUI.Shape
{
    /// <summary>圆形类</summary>
    public class Circle: Shape
    {
        private Double _r; ///<半径

        /// <summary>半径</summary>
        public Double R
        {
            get
            {
                return _r;
            }
            set
            {
                if(_r!=value)
                {
                    _r=value;
                    NotifyPropertyChanged("R");
                }
            }
        }

        /// <summary>默认构造函数</summary>
        public Circle()
        {}
    } // Circle类
}
