/*
 * Computes vertical seismic forces for each layer by multiplying the equivalent layer loads by the
 * vertical factor chosen from the earthquake intensity.
 */
using GUIT;
using UIData;
using HdbkBoilerRm;
using GUITAdapter;
using HdbkPipeSupports;

namespace Analysis
{
    public class FEKVert
    {
        public EquivalentLoad GeqForces;

        double _alpha;

        public double SeismicForceLayer1;

        public double SeismicForceLayer2;

        public FEKVert(UIData.Rack rack, UIData.Data data)
        {
            GeqForces = new EquivalentLoad(rack, data);
            _alpha = data.Earthquake.Intensity.GetAlphaVert();

            SeismicForceLayer1 = GeqForces.Layer1Load * _alpha;
            SeismicForceLayer2 = GeqForces.Layer2Load * _alpha;
        }
    }
}
