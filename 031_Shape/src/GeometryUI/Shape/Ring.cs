/*
 * Describes a ring section by outer radius R and thickness T, each setter notifying listeners
 * through the inherited NotifyPropertyChanged only when the value changes. The two are stored
 * independently: nothing checks that T stays below R, so R=50 with T=60 is accepted as given.
 */
using System;
using GUIT;

namespace GeometryUI.Shape
{
    /// <summary>圆环类</summary>
    public class Ring: Shape
    {
        private Double _r; ///<外半径
        private Double _t; ///<厚度

        /// <summary>外半径</summary>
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

        /// <summary>默认构造函数</summary>
        public Ring()
        {}
    } // Ring类
}
