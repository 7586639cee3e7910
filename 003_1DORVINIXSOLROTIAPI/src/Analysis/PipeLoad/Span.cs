/*
 * A stretch of pipe between two supports, held as ray pieces; the first span has no left support
 * and the last has no right support.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

using GUITAdapter;

using ModelData;

using MatrixT;
using MatrixT.Graphics;

using FEMModelUI;

namespace Analysis.PipeLoad
{
    class Span
    {
        public Support LeftSupport { get; set; }
        public Support RightSupport { get; set; }

        public List<Ray> Journeys { get; set; }
    }
}
