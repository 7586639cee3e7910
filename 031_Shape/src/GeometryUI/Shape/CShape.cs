/*
 * Keeps the width, height, web and flange thicknesses and a centroid offset X0 of a channel
 * section. Each sits behind a property whose setter notifies listeners through the inherited
 * NotifyPropertyChanged only when the stored value changes. X0 is an independent input: nothing
 * here computes it from the other four dimensions. Changing B or Tf therefore leaves X0 as it was,
 * and the caller must update it.
 */
using System;
using GUIT;

namespace GeometryUI.Shape
{
    /// <summary>槽形类</summary>
    public class CShape: Shape
    {
        private Double _b; ///<宽度
        private Double _h; ///<高度
        private Double _tw; ///<腹板厚度
        private Double _tf; ///<翼缘厚度
        private Double _x0; ///<重心位置

        /// <summary>宽度</summary>
        public Double B
        {
            get
            {
                return _b;
            }
            set
            {
                // Comparing before assigning treats -0.0 and 0.0 as equal, so switching between
                // them neither stores the new sign nor notifies.
                if(value!=_b)
                {
                    _b=value;
                    NotifyPropertyChanged("B");
                }
            }
        }
        
        /// <summary>高度</summary>
        public Double H
        {
            get
            {
                return _h;
            }
            set
            {
                if(value!=_h)
                {
                    _h=value;
                    NotifyPropertyChanged("H");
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
                if(value!=_tw)
                {
                    _tw=value;
                    NotifyPropertyChanged("Tw");
                }
            }
        }

        /// <summary>翼缘厚度</summary>
        public Double Tf
        {
            get
            {
                return _tf;
            }
            set
            {
                if(value!=_tf)
                {
                    _tf=value;
                    NotifyPropertyChanged("Tf");
                }
            }
        }
        
        /// <summary>重心位置</summary>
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
                    // Listeners receive the name "X0", which must keep matching the property name
                    // for bindings to refresh.
                    NotifyPropertyChanged("X0");
                }
            }
        }

        /// <summary>默认构造函数</summary>
        public CShape()
        {}
    } // CShape类
}
