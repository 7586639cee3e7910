/*
 * Plain holder for one insert's offsets, rotation, scale, center and layer name; TextExtensions
 * receives a list of these.
 */
namespace Renderer
{
    public class InsertInfo
    {
        public double XDelta { get; set; }
        public double YDelta { get; set; }
        public double Ratation { get; set; }
        public double Scale { get; set; }
        public double XCenter { get; set; }
        public double YCenter { get; set; }
        public string InsertLayerName { get; set; }
    }
}
