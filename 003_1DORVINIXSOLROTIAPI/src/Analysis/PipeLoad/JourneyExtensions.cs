/*
 * Turns a journey's size into a ray direction vector; the origin is not set here, and GetRays
 * assigns it.
 */
using System;
using GUITAdapter;
using ModelData;
using MatrixT.Graphics;

namespace Analysis.PipeLoad {
	internal static class JourneyExtensions {
		#region 根据走向生成射线
		public static Ray GetRay(this Journey journey) {
			return new Ray() { Delta = Converter.ToVector3D(journey.Size) };
		}
		#endregion
	}
}
