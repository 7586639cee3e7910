/*
 * Converts a steel section picked in the UI data into a typed section object from
 * SectionSteelLibWrapper. ToLibSection finds the parameter whose Name matches the entry's Content,
 * reads its first sub-value as a category string, and dispatches to one converter per shape
 * family. Each converter reads numeric columns from Subparameters by fixed position through
 * GetDouble and scales them by constant factors. Column positions differ between families, so each
 * converter has its own index layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAAdapter
{
	internal static class LibSectionConverter
	{
		/// <summary>
		/// First throws when no parameter's Name equals section.Content, and SubValues must hold at
		/// least one element. The return type is Object, so callers cast to the concrete wrapper
		/// type. Any unrecognised category falls to the default case and is read with the H-section
		/// column layout.
		/// </summary>
		public static Object ToLibSection(this UIData.SectionEntry<string> section, IEnumerable<UIData.Parameter> paras)
		{
			var p = paras.First(item => item.Name == section.Content);
			switch (p.SubValues[0])
			{
				case "宽翼缘H型钢":
				case "中翼缘H型钢":
				case "窄翼缘H型钢":
				case "薄壁H型钢":
				case "自定义H型钢":
					return ToSectionH(section, p);
				// I-beams still yield a SectionH, but ToSectionI reads A, Ix and Iy from columns
				// 7, 9 and 13 rather than 5, 7 and 10.
				case "热轧普通工字钢":
				case "热轧轻型工字钢":
				case "自定义工字钢":
					return ToSectionI(section, p);
				case "热轧普通槽钢":
				case "热轧轻型槽钢":
				case "自定义槽钢":
					return ToSectionC(section, p);
				case "宽翼缘T型钢":
				case "中翼缘T型钢":
				case "窄翼缘T型钢":
				case "自定义T型钢":
					return ToSectionT(section, p);
				case "热轧无缝钢管":
				case "电焊钢管":
				case "螺旋焊钢管":
				case "自定义圆钢管":
					return ToSectionTube(section, p);
				case "方钢管":
				case "自定义方钢管":
					return ToSectionTubeRect(section, p);
				case "不等边单角钢":
				case "自定义不等边单角钢":
					return ToSectionL(section, p);
				case "等边单角钢":
				case "自定义等边单角钢":
					return ToSectionLEQ(section, p);
				case "热轧圆钢":
					return ToSectionCircle(section, p);
				case "热轧方钢":
					return ToSectionRect(section, p);
				case "箱形钢":
					return ToSectionBox(section, p);
				default:
					return ToSectionH(section, p);
			}
		}

		/// <summary>
		/// double.Parse uses the current culture and throws FormatException on non-numeric text, so
		/// one bad cell fails the whole conversion.
		/// </summary>
		private static double GetDouble(this IList<UIData.Subparameter> paras, int index)
		{
			return double.Parse(paras[index].Value);
		}

		/// <summary>
		/// Lengths are scaled by 0.001, area by 0.0001 and inertias by 1e-8, so a column value of
		/// 200 gives H = 0.2 and an inertia of 1000 gives 1e-5. Columns 4, 6, 8 and 9 are not read.
		/// </summary>
		private static SectionSteelLibWrapper.SectionH ToSectionH(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionH()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				H = paras.GetDouble(0) * 0.001,
				B = paras.GetDouble(1) * 0.001,
				t1 = paras.GetDouble(2) * 0.001,
				t2 = paras.GetDouble(3) * 0.001,

				A = paras.GetDouble(5) * 0.0001,
				Ix = paras.GetDouble(7) * 0.00000001,
				Iy = paras.GetDouble(10) * 0.00000001
			};
		}

		private static SectionSteelLibWrapper.SectionH ToSectionI(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionH()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				H = paras.GetDouble(0) * 0.001,
				B = paras.GetDouble(1) * 0.001,
				t1 = paras.GetDouble(2) * 0.001,
				t2 = paras.GetDouble(3) * 0.001,

				A = paras.GetDouble(7) * 0.0001,
				Ix = paras.GetDouble(9) * 0.00000001,
				Iy = paras.GetDouble(13) * 0.00000001
			};
		}

		/// <summary>
		/// Adds the offset x0 from column 9, scaled by 0.01 so 2.1 becomes 0.021. This column sits
		/// just before Ix at column 10.
		/// </summary>
		private static SectionSteelLibWrapper.SectionC ToSectionC(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionC()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				H = paras.GetDouble(0) * 0.001,
				B = paras.GetDouble(1) * 0.001,
				t1 = paras.GetDouble(2) * 0.001,
				t2 = paras.GetDouble(3) * 0.001,

				A = paras.GetDouble(7) * 0.0001,
				Ix = paras.GetDouble(10) * 0.00000001,
				Iy = paras.GetDouble(14)*0.00000001,
				x0=paras.GetDouble(9)*0.01
			};
		}

		/// <summary>
		/// Uses the ToSectionH positions plus Cx from column 13, scaled by 0.01.
		/// </summary>
		private static SectionSteelLibWrapper.SectionT ToSectionT(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionT()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				H = paras.GetDouble(0) * 0.001,
				B = paras.GetDouble(1) * 0.001,
				t1 = paras.GetDouble(2) * 0.001,
				t2 = paras.GetDouble(3) * 0.001,

				A = paras.GetDouble(5) * 0.0001,
				Ix = paras.GetDouble(7) * 0.00000001,
				Iy = paras.GetDouble(10)*0.00000001,
				Cx = paras.GetDouble(13)*0.01
			};
		}

		private static SectionSteelLibWrapper.SectionCircle ToSectionCircle(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionCircle()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				d = paras.GetDouble(0) * 0.001,

				A = paras.GetDouble(1) * 0.0001,
				I =paras.GetDouble(3)*0.00000001
			};
		}

		/// <summary>
		/// Wall thickness t at column 1 shifts area and inertia to columns 2 and 4.
		/// ToSectionTubeRect uses the same positions, with side h in place of d.
		/// </summary>
		private static SectionSteelLibWrapper.SectionTube ToSectionTube(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionTube()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				d = paras.GetDouble(0) * 0.001,
				t=paras.GetDouble(1)*0.001,

				A = paras.GetDouble(2) * 0.0001,
				I = paras.GetDouble(4) * 0.00000001
			};
		}

		private static SectionSteelLibWrapper.SectionRect ToSectionRect(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionRect()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				h = paras.GetDouble(0) * 0.001,

				A = paras.GetDouble(1) * 0.0001,
				I = paras.GetDouble(3) * 0.00000001
			};
		}

		private static SectionSteelLibWrapper.SectionTubeRect ToSectionTubeRect(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionTubeRect()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				h = paras.GetDouble(0) * 0.001,
				t=paras.GetDouble(1)*0.001,

				A = paras.GetDouble(2) * 0.0001,
				I = paras.GetDouble(4) * 0.00000001
			};
		}

		/// <summary>
		/// Reads both centroid offsets, x0 and y0, from columns 7 and 8 at factor 0.01, ahead of Ix
		/// and Iy at 9 and 13.
		/// </summary>
		private static SectionSteelLibWrapper.SectionL ToSectionL(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionL()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				B = paras.GetDouble(0) * 0.001,
				b = paras.GetDouble(1) * 0.001,
				t = paras.GetDouble(2) * 0.001,

				A = paras.GetDouble(5) * 0.0001,
				x0 = paras.GetDouble(7) * 0.01,
				y0 = paras.GetDouble(8) * 0.01,
				Ix = paras.GetDouble(9) * 0.00000001,
				Iy = paras.GetDouble(13) * 0.00000001
			};
		}

		/// <summary>
		/// With a single leg width, the layout starts one column earlier than ToSectionL. Iy is
		/// read from column 11 and Ix from column 14.
		/// </summary>
		private static SectionSteelLibWrapper.SectionLEQ ToSectionLEQ(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionLEQ()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				b = paras.GetDouble(0) * 0.001,
				t = paras.GetDouble(1) * 0.001,

				A = paras.GetDouble(4) * 0.0001,
				y0 = paras.GetDouble(6) * 0.01,
				Ix = paras.GetDouble(14) * 0.00000001,
				Iy = paras.GetDouble(11) * 0.00000001
			};
		}

		/// <summary>
		/// Columns 2, 3 and 4 are read as tw, t1 and t2 in that order, so tw sits between B and t1
		/// in the source data.
		/// </summary>
		private static SectionSteelLibWrapper.SectionBox ToSectionBox(this UIData.SectionEntry<string> section, UIData.Parameter para)
		{
			var paras = para.Subparameters;
			return new SectionSteelLibWrapper.SectionBox()
			{
				Name = para.Value,
				Classfication = para.SubValues[0],
				H = paras.GetDouble(0) * 0.001,
				B = paras.GetDouble(1) * 0.001,
				t1 = paras.GetDouble(3) * 0.001,
				t2 = paras.GetDouble(4) * 0.001,
				tw = paras.GetDouble(2) * 0.001,

				A = paras.GetDouble(5) * 0.0001,
				Ix = paras.GetDouble(7) * 0.00000001,
				Iy = paras.GetDouble(11) * 0.00000001
			};
		}

	}
}
