/*
 * Pipe diameter and weight helpers that scale sizes by 0.001. The insulation weight is g times
 * density times the ring area between the insulated and bare diameters.
 */
using System;
using MatrixT;
using ModelData;

namespace Analysis.PipeLoad {
	internal static class PipeExtensions {
		public const double Gravity = 9.81;

		public static double DiamWithInsulating(this Pipe pipe) {
			// Example: insulation 50 and outer diameter 108 give (100+108)*0.001 = 0.208; with no
			// Standard, only the insulation counts.
			Double value = 2 * pipe.ThicknessInsulating;
			HdbkBoilerRm.Pipe pStd = pipe.Standard;
			if(pStd != null) {
				value += pStd.DiamExt;
			}

			return value * 0.001;
		}

		private static double GrInsulating(this Pipe pipe) {
			double dOut = pipe.DiamWithInsulating();
			// Unlike DiamWithInsulating, this reads Standard without a null check, so it needs a
			// Standard.
			double dIn = pipe.Standard.DiamExt * 0.001;
			double area = Math.PI * 0.25 * (Math.Pow(dOut, 2) - Math.Pow(dIn, 2));
			return Gravity * pipe.DensityInsulating * area;
		}

		public static double GrSelf(this Pipe pipe) {
			return pipe.Standard.GrSelf() + pipe.GrInsulating();
		}
	}
}
