/*
 * Builds a rack's seismic influence coefficient. The period comes from EquivalentCoefficient, per
 * rack for the transverse case and from the whole data for the longitudinal one. A characteristic
 * period comes from the earthquake's classification and site grade, and a maximum coefficient from
 * its intensity. alpha.Solve combines all three.
 */
using UIData;
using GBSeismicDB;
using GUIT;
using FEMModel;

namespace Analysis
{
    public class alpha1
    {
        public EquivalentCoefficient Period;
        public double Value;
        public alpha1(EquivalentCoefficient T1, Earthquake earthquake)
        {
            this.Period = T1;
            var tg = CharacteristicPeriod.Solve(earthquake.Classification, earthquake.SiteGrade);
            var amax = alphamax.Solve(earthquake.Intensity, default(DesignGroundMotion));
            this.Value = alpha.Solve(T1.Value, 0.04, amax, tg);
        }
        public static alpha1 Trans(Rack rack, Data data)
        {
            return new alpha1(EquivalentCoefficient.Trans(rack, data), data.Earthquake);
        }
        public static alpha1 Long(Data data)
        {
            return new alpha1(EquivalentCoefficient.Lang(data), data.Earthquake);
        }
    }
}
