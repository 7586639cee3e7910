/*
 * Adapts a wrapped 3D face entity to its COM interface. Vertices cross the boundary as variants
 * through the Variants helpers. The edge-visibility bitmask is exposed both raw, through
 * EdgeVisibility, and one edge at a time, through SetInvisibleEdge, which reads and writes that
 * same property.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdFigures ;
using MiviTro.Professional.PrimaryObjects;
using MiviTro.Geometry ;

namespace IxreNia 
{ 
    [Guid("8E31CDC1-B9CE-4a7c-8300-02B14F48990D")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vd3DFace))]
    public class cvd3DFace : cvdFigure , VDrawI5.vd3DFace
    {
        internal MiviTro.Professional.vdFigures.vd3DFace Wrapper
        {
            get { return (MiviTro.Professional.vdFigures.vd3DFace)this.mObj; }
        }
        internal cvd3DFace(MiviTro.Professional.vdFigures.vd3DFace wrapObj)
        {
            this.mObj = wrapObj;
        }


        /// <summary>
        /// Edge Index 0..3 maps to bit 0x1, 0x2, 0x4 or 0x8 of EdgeVisibility. For example, a mask
        /// of 5 with Index 2 and State 0 gives 1. Any Index outside 0..3 leaves the mask unchanged,
        /// but it is still written back.
        /// </summary>
        public void SetInvisibleEdge(int Index, int State)
        {
            int eVisib = EdgeVisibility ;
            switch (Index)
            {
                case 0:
                    // The bit is cleared first, so any State other than 1 leaves this edge's bit
                    // off.
                    if ((eVisib & 0x1) == 1)
                        eVisib ^= 0x1;
                    if (State == 1)
                        eVisib |= 0x1;
                    break;
                case 1:
                    if ((eVisib & 0x2) == 2)
                        eVisib ^= 0x2;
                    if (State == 1)
                        eVisib |= 0x2;
                    break;
                case 2:
                    if ((eVisib & 0x4) == 4)
                        eVisib ^= 0x4;
                    if (State == 1)
                        eVisib |= 0x4;
                    break;
                case 3:
                    if ((eVisib & 0x8) == 8)
                        eVisib ^= 0x8;
                    if (State == 1)
                        eVisib |= 0x8;
                    break;
            }
            // The updated mask is written back through the property setter, which stores it on the
            // wrapped face.
            EdgeVisibility = eVisib;
        }
        public object VertexList 
        {
            get
            {
                return Variants.GPoints2Variant(Wrapper.VertexList) ;
            }
            set
            {
               Wrapper.VertexList = Variants.Variant2GPoints(value);
            }
        }
        public int EdgeVisibility 
        {
           get
            {
                return Wrapper.EdgeVisibility;
            }
            set
            {
               Wrapper.EdgeVisibility = value  ;
            }
        }
        /// <summary>
        /// Math.Abs keeps the reported area from being negative, whatever sign the wrapped Area()
        /// returns.
        /// </summary>
        public override double Area
        {
            get
            {
                return Math.Abs(Wrapper.Area());
            }
        }
    }

}
