using Geometry.Primitive;
using System.Windows.Media.Media3D;

namespace Geometry.Shape
{
    /**
    * \class LShape
    * 
    * \brief L型
    **/
    public class LShape : Shape
    {
        /**
        * \fn LShape(double B, double b, double t, double x0, double y0)
        * 
        * \brief L形を作る
        * 
        * \param B 図形の全高
        * \param b 図形の全幅
        * \param t 図形の板厚
        * \param x0 頂点(r, h)
        * \param y0 頂点(r, h)
        **/
        public LShape(double B, double b, double t, double x0, double y0)
        {
            this.B = B;
            this.b = b;
            this.t = t;
            this.x0 = x0;
            this.y0 = y0;

            // The origin sits x0 right of and y0 above the outer corner. Example: B=100, b=50,
            // x0=10, y0=20 puts the corner at (-10,-20), the top at y=80 and the right end at
            // x=40.
            var h = y0;
            var l = B - h;
            var r = x0;
            var a = b - r;

            // The outline is closed because the last point repeats the first. GetPrimitives picks
            // points by index, so keep this order.
            Vertexes = new Point3D[][]                
            {
                new Point3D[]{ 
                    new Point3D(-r+t, l, 0),
                    new Point3D(-r, l, 0),
                    new Point3D(-r, -h, 0),
                    new Point3D(a, -h, 0),
                    new Point3D(a, -h+t, 0),
                    new Point3D(-r+t, -h+t, 0),
                    new Point3D(-r+t, l, 0)
                },   
            };            
        }

        /**
        * \fn double B, b, t, x0, y0
        * 
        * \brief LShapeを構成する代表値
        **/
        public double B { get; set; }
        public double b { get; set; }
        public double t { get; set; }
        public double x0 { get; set; }
        public double y0 { get; set; }              

        protected override IPrimitive GetPrimitives(Point3D[][] items)
        {
            // Indexes refer to the outline order in the constructor. The first face is the upright
            // leg and the second is the bottom leg.
            var leftPlate = items[0];
            return new PrimitiveCollection
            {                 
                new Face{ StartSides = new Point3D[]{leftPlate[1],leftPlate[0]}, EndSides = new Point3D[]{leftPlate[2],leftPlate[5]} },
		        new Face{ StartSides = new Point3D[]{leftPlate[5],leftPlate[4]}, EndSides = new Point3D[]{leftPlate[2],leftPlate[3]} },
            };
        }

    }
}
