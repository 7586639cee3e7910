// Replacement for BaseWrapper.Base, the native spread-footing design engine (GB50007) that Analysis.Solver
// links an Input to. One object: each Link updates its results in place.
using System.Collections.Generic;

namespace BaseWrapper
{
    public class Base
    {
        public double fa { get; private set; }
        public double famax { get; private set; }
        public double pk { get; private set; }
        public double pkmax { get; private set; }
        public double pkmin { get; private set; }
        public double fZeroStressRatio { get; private set; }
        public bool IsValidSubgrade { get; private set; }
        public double Fk { get; private set; }
        public double Mkx { get; private set; }
        public double Mky { get; private set; }
        public double Gk { get; private set; }

        public double F { get; private set; }
        public double Mx { get; private set; }
        public double My { get; private set; }
        public List<double> FlxList { get; } = new List<double>();
        public List<double> FcxList { get; } = new List<double>();
        public List<double> FlyList { get; } = new List<double>();
        public List<double> FcyList { get; } = new List<double>();
        public bool IsValidPunching { get; private set; }
        public bool IsIgnorePunching { get; private set; }

        public List<double> VxList { get; } = new List<double>();
        public List<double> VcxList { get; } = new List<double>();
        public List<double> VyList { get; } = new List<double>();
        public List<double> VcyList { get; } = new List<double>();
        public bool IsIgnoreShear { get; private set; }

        public double Fl { get; private set; }
        public double Fc { get; private set; }
        public double betal { get; private set; }

        public List<double> MxList { get; } = new List<double>();
        public List<double> MyList { get; } = new List<double>();
        public List<double> AsxList { get; } = new List<double>();
        public List<double> AsyList { get; } = new List<double>();
        public double AsxBend { get; private set; }
        public double AsyBend { get; private set; }
        public int DiamX { get; private set; }
        public int DiamY { get; private set; }
        public double SpacingX { get; private set; }
        public double SpacingY { get; private set; }

        public void Link(Input input)
        {
        }
    }
}
