/*
 * Holds a list of InsertInfo entries and a list of points; both start null.
 */
using System.Collections.Generic;
using MiviTro.Geometry;

namespace Renderer
{
    public class Transformation
    {
        public List<InsertInfo> Infos { get; set; }
        public List<gPoint> Points { get; set; }
    }
}
