/*
 * Carries the state shared by conversions from library objects into the application model: scale
 * factors, the target model and string-keyed lookup tables.
 */
using System.Collections.Generic;

using MiviTro.Professional.vdPrimaries;
using UIData;
namespace Renderer
{
    class FromVDAssist
    {
        public double scalePoint;
        public double scaleHeight;
        public double scalePenWidth;
        /// <summary>
        /// The constructor does not set Model. ArcExtensions registers points through it, so it
        /// must be assigned before converting.
        /// </summary>
        public ComplexPrimitive Model { get; set; }
        public Dictionary<string, Layer> vdLayerDict { get; set; }
        public Dictionary<string, TextStyle> vdTextStyleDict { get; set; }
        public Dictionary<string, DimStyle> vdDimStyleDict { get; set; }
        public Dictionary<string, LineType> vdLineTypeDict { get; set; }

        /// <summary>
        /// The four dictionaries start empty, so they can be read and filled without null checks.
        /// </summary>
        public FromVDAssist()
        {
            vdLayerDict = new Dictionary<string, Layer>();
            vdTextStyleDict = new Dictionary<string, TextStyle>();
            vdDimStyleDict = new Dictionary<string, DimStyle>();
            vdLineTypeDict = new Dictionary<string, LineType>();
        }
    }
}
