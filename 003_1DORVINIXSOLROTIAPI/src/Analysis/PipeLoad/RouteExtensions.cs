/*
 * Chains a route's journeys into consecutive rays that start at the origin.
 */
using System.Linq;
using System.Windows.Media.Media3D;
using GUITAdapter;
using MatrixT.Graphics;
using ModelData;

namespace Analysis.PipeLoad {
	internal static class RouteExtensions {
		#region 根据路径生成射线
		public static Ray[] GetRays(this Route route) {
			Point3D start = new Point3D();
			return route.Journeys.Select(journey => {
				Ray ray = journey.GetRay();
				// The lambda captures start and advances it, so ToArray's in-order evaluation
				// makes each ray begin where the previous one ended. Example: sizes (1,0,0) and
				// (0,2,0) give origins (0,0,0) and (1,0,0).
				ray.Origin = start;
				start += ray.Delta;

				return ray;
			}).ToArray();
		}
		#endregion
	}
}
