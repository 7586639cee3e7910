/*
 * Stores a single width B for a rectangle section and notifies listeners through the inherited
 * NotifyPropertyChanged with the name "B" only when a different width is assigned.
 */
using System;
using GUIT;

namespace GeometryUI.Shape
{
    /// <summary>矩形类</summary>
    public class Rect: Shape
    {
        private Double _b; ///<宽度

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

        /// <summary>默认构造函数</summary>
        public Rect()
        {}
    } // Rect类
}
