/*
 * Computes an ultimate load in the constructor from the rack's combined column inertia, a pipe
 * factor, a scaled pipe deformation and the active layer's beam elevation.
 */
using UIData;

namespace Analysis
{
	public class DeflectionSolver
	{
		public double Inertia;
		public PipeFactor Coefficient;
		public double Delta;
		public double Height;
		public double Value;
		public DeflectionSolver(Rack rack,Data data) {
			// One column's Iy is multiplied by the column count, so a four-column rack gets twice
			// the inertia of a two-column one.
			Inertia = rack.SectionCol.Iy * (rack.Is4Cols ? 4 : 2);
			Coefficient = new PipeFactor(data);
			Delta = data.DeformationPipe * 0.001;
			Height = data.PipeActive.Layer.ELBeam;
			Value = FENVORIX.UltimateLoad.Solve(Inertia, Coefficient.Value, Delta, Height);
		}
	}
}
