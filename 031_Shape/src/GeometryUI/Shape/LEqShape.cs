/*
 * Holds an equal-leg angle section as one leg width B, a thickness T and a centroid position Y0.
 * Each setter notifies listeners through the inherited NotifyPropertyChanged only when the value
 * differs. Only one width is kept. Y0 is stored as given rather than derived from B and T, so
 * callers must keep it consistent themselves.
 */
using System;
using GUIT;

namespace GeometryUI.Shape
{
    /// <summary>等边角钢类</summary>
    public class LEqShape: Shape
    {
        private Double _b; ///<宽度
        private Double _t; ///<厚度
        private Double _y0; ///<重心位置Y0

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
        public LEqShape()
        {}
    } // LEqShape类
}
