/*
 * Sums each rack's longitudinal beam stiffness, keeping fixed-stiffness racks apart from the
 * others; Value is their total, and it is 0 for an empty rack list.
 */
using UIData;
using Analysis;

namespace Analysis {
	public class kLong {
		public double FixedStiffnessSum;
		public double OtherStiffnessSum;
		public double Value;
		public kLong(Data data) {
			FixedStiffnessSum = 0.0;
			OtherStiffnessSum = 0.0;
			double kl = 0.0;
			foreach(Rack rack in data.RackList) {
				kl = BeamStiffness.Long(rack,data).Value;
				if(rack.IsFixedStiffness){
					FixedStiffnessSum += kl;
				} else {
					OtherStiffnessSum += kl;
				}
			}
			Value = FixedStiffnessSum + OtherStiffnessSum;
		}
	}
}
