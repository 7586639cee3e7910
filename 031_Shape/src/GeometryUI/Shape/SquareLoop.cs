/*
 * Describes a square loop section by width B and thickness T, notifying listeners through the
 * inherited NotifyPropertyChanged only when either value actually changes. No relation between
 * them is enforced, so B=100 with T=60, where two walls exceed the width, is stored unchanged.
 */
using System;
using GUIT;

namespace GeometryUI.Shape
{
    /// <summary>方环类</summary>
    public class SquareLoop: Shape
    {
        private Double _b; ///<宽度
        private Double _t; ///<厚度

        /// <summary>宽度属性</summary>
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
        
        /// <summary>厚度属性</summary>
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
        public SquareLoop()
        {}
    } // SquareLoop类
}
