// Replacement for BeamColumnWrapper.BeamColumn, the native steel-member check engine (GB50017) that
// Analysis.Solver links an Input to. One object: each Link updates its results in place.
namespace BeamColumnWrapper
{
    public class BeamColumn
    {
        public double fPermit { get; private set; }
        public double sigmaStrength { get; private set; }
        public double sigmaStabilityX { get; private set; }
        public double sigmaStabilityY { get; private set; }
        public bool IsOKStrength { get; private set; }
        public bool IsOKStabilityX { get; private set; }
        public bool IsOKStabilityY { get; private set; }
        public double lamdaX { get; private set; }
        public double lamdaY { get; private set; }
        public double lamdaPermitX { get; private set; }
        public double lamdaPermitY { get; private set; }
        public bool IsOklamdaX { get; private set; }
        public bool IsOklamdaY { get; private set; }

        public void Link(Input input)
        {
        }
    }
}
