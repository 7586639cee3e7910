/*
 * Exposes StartUp, which always reads true and ignores any assignment.
 */
using MiviTro.Professional.ActionUtilities;

namespace vdxFcnv
{
	public static class Dump
	{
		public static bool StartUp
		{
			get
			{
				return true;
			}
			set
			{
			}
		}
	}
}
