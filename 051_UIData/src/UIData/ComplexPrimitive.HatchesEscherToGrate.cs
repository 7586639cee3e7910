/*
 * Builds four named hatch patterns from hard-coded geometry, one method per pattern, as part of
 * the partial class ComplexPrimitive. Each method creates a new HatchPattern and sets its Name. It
 * then fills grPatternLines with grPatternLine entries, each holding an Angle, an Offset and an
 * Origin (PointEntry points whose coordinates are wrapped in Expression<double>) and, mostly, a
 * Dashes list. None of the methods reads or writes any field of the class, so they can be called
 * in any order and as often as needed. Each call returns a newly built pattern that no other call
 * shares.
 */
using GUIT;
namespace UIData
{
	public partial class ComplexPrimitive : GUIT.BusinessBase, IPrimitive, IDetail
	{
		/// <summary>
		/// Assembles the ESCHER pattern from twenty-one line entries in three groups: three
		/// long-dash lines at 60, 180 and 300, twelve short-dash lines, and six lines at 0, 120 and
		/// 240. Every entry's dashes add up to 30.48 and every offset has length about 30.48, so
		/// all share one repeat length. Changing one family's spacing without changing the others
		/// breaks that common grid.
		/// </summary>
		public HatchPattern Escher() {
			HatchPattern Escher = new HatchPattern();
			Escher.Name = "ESCHER";

			// The first three entries share the origin (0,0) and the dashes 27.94/-2.54, and
			// differ only in angle and offset.
			grPatternLine grPatternLine01 = new grPatternLine();
			grPatternLine01.Angle = ( (double)60);
			// The offset is almost purely along X, with length about 30.48. The small Y term
			// recurs unchanged in every 60 and 300 entry, so change it in all of them together.
			grPatternLine01.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-30.48003957) }, Y = new Expression<double>() { Value = ((double)0.00002285) } };
			grPatternLine01.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)0) } };
			// 27.94 + 2.54 = 30.48, the same length as the offset vector above, so one drawn/gap
			// cycle spans exactly one offset step.
			grPatternLine01.Dashes = new GUIT.BusinessCollection<double>() { ((double)27.94), ((double)-2.54) };
			Escher.grPatternLines.Add(grPatternLine01);

			// The 180 entries all use the offset (15.24, -26.3965) rather than the near-horizontal
			// one used at 60 and 300.
			grPatternLine grPatternLine02 = new grPatternLine();
			grPatternLine02.Angle = ( (double)180);
			// 15.24 = 30.48 × 0.5 and 26.3965 ≈ 30.48 × 0.8660 (sin 60), so this offset also has
			// length about 30.48, matching the period of the dashes.
			grPatternLine02.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)15.24) }, Y = new Expression<double>() { Value = ((double)-26.3965) } };
			grPatternLine02.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)0) } };
			grPatternLine02.Dashes = new GUIT.BusinessCollection<double>() { ((double)27.94), ((double)-2.54) };
			Escher.grPatternLines.Add(grPatternLine02);

			grPatternLine grPatternLine03 = new grPatternLine();
			grPatternLine03.Angle = ( (double)300);
			grPatternLine03.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)30.48003957) }, Y = new Expression<double>() { Value = ((double)0.00002285) } };
			grPatternLine03.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)0) } };
			grPatternLine03.Dashes = new GUIT.BusinessCollection<double>() { ((double)27.94), ((double)-2.54) };
			Escher.grPatternLines.Add(grPatternLine03);

			// Entries 4 to 15 come in groups that share one origin and use the short dash pair
			// 5.08/-25.4, whose sum is again 30.48.
			grPatternLine grPatternLine04 = new grPatternLine();
			grPatternLine04.Angle = ( (double)60);
			grPatternLine04.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-30.48003957) }, Y = new Expression<double>() { Value = ((double)0.00002285) } };
			// These origins are small shifts from (0,0). 2.54 along X here, and ±2.1997 in Y
			// further down, where 2.1997 ≈ 2.54 × 0.8660.
			grPatternLine04.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)2.54) }, Y = new Expression<double>() { Value = ((double)0) } };
			// 5.08 drawn plus 25.4 gap keeps the 30.48 period, so these short strokes line up with
			// the long strokes of entries 1 to 3.
			grPatternLine04.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine04);

			grPatternLine grPatternLine05 = new grPatternLine();
			grPatternLine05.Angle = ( (double)300);
			grPatternLine05.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)30.48003957) }, Y = new Expression<double>() { Value = ((double)0.00002285) } };
			grPatternLine05.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)2.54) }, Y = new Expression<double>() { Value = ((double)0) } };
			grPatternLine05.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine05);

			grPatternLine grPatternLine06 = new grPatternLine();
			grPatternLine06.Angle = ( (double)60);
			grPatternLine06.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-30.48003957) }, Y = new Expression<double>() { Value = ((double)0.00002285) } };
			// The origin (-1.27, 2.1997) is 2.54 from (0,0). Entries 6 and 7 share it, and entries
			// 8 and 9 use the same point mirrored to -2.1997 in Y.
			grPatternLine06.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)-1.27) }, Y = new Expression<double>() { Value = ((double)2.1997) } };
			grPatternLine06.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine06);

			grPatternLine grPatternLine07 = new grPatternLine();
			grPatternLine07.Angle = ( (double)180);
			grPatternLine07.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)15.24) }, Y = new Expression<double>() { Value = ((double)-26.3965) } };
			grPatternLine07.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)-1.27) }, Y = new Expression<double>() { Value = ((double)2.1997) } };
			grPatternLine07.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine07);

			grPatternLine grPatternLine08 = new grPatternLine();
			grPatternLine08.Angle = ( (double)300);
			grPatternLine08.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)30.48003957) }, Y = new Expression<double>() { Value = ((double)0.00002285) } };
			// Same origin as entry 9 below. Both are the mirror in Y of the origin used by entries
			// 6 and 7.
			grPatternLine08.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)-1.27) }, Y = new Expression<double>() { Value = ((double)-2.1997) } };
			grPatternLine08.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine08);

			grPatternLine grPatternLine09 = new grPatternLine();
			grPatternLine09.Angle = ( (double)180);
			grPatternLine09.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)15.24) }, Y = new Expression<double>() { Value = ((double)-26.3965) } };
			grPatternLine09.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)-1.27) }, Y = new Expression<double>() { Value = ((double)-2.1997) } };
			grPatternLine09.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine09);

			grPatternLine grPatternLine10 = new grPatternLine();
			grPatternLine10.Angle = ( (double)60);
			grPatternLine10.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-30.48003957) }, Y = new Expression<double>() { Value = ((double)0.00002285) } };
			grPatternLine10.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)-10.16) }, Y = new Expression<double>() { Value = ((double)0) } };
			grPatternLine10.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine10);

			grPatternLine grPatternLine11 = new grPatternLine();
			grPatternLine11.Angle = ( (double)300);
			grPatternLine11.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)30.48003957) }, Y = new Expression<double>() { Value = ((double)0.00002285) } };
			grPatternLine11.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)-10.16) }, Y = new Expression<double>() { Value = ((double)0) } };
			grPatternLine11.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine11);

			grPatternLine grPatternLine12 = new grPatternLine();
			grPatternLine12.Angle = ( (double)60);
			grPatternLine12.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-30.48003957) }, Y = new Expression<double>() { Value = ((double)0.00002285) } };
			// 8.79882 = 4 × 2.1997. Entries 12 and 13 use -8.79882, and entries 14 and 15 use
			// +8.79882, with the same X of 5.08.
			grPatternLine12.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)5.08) }, Y = new Expression<double>() { Value = ((double)-8.79882) } };
			grPatternLine12.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine12);

			grPatternLine grPatternLine13 = new grPatternLine();
			grPatternLine13.Angle = ( (double)180);
			grPatternLine13.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)15.24) }, Y = new Expression<double>() { Value = ((double)-26.3965) } };
			grPatternLine13.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)5.08) }, Y = new Expression<double>() { Value = ((double)-8.79882) } };
			grPatternLine13.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine13);

			grPatternLine grPatternLine14 = new grPatternLine();
			grPatternLine14.Angle = ( (double)300);
			grPatternLine14.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)30.48003957) }, Y = new Expression<double>() { Value = ((double)0.00002285) } };
			grPatternLine14.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)5.08) }, Y = new Expression<double>() { Value = ((double)8.79882) } };
			grPatternLine14.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine14);

			grPatternLine grPatternLine15 = new grPatternLine();
			grPatternLine15.Angle = ( (double)180);
			grPatternLine15.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)15.24) }, Y = new Expression<double>() { Value = ((double)-26.3965) } };
			grPatternLine15.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)5.08) }, Y = new Expression<double>() { Value = ((double)8.79882) } };
			grPatternLine15.Dashes = new GUIT.BusinessCollection<double>() { ((double)5.08), ((double)-25.4) };
			Escher.grPatternLines.Add(grPatternLine15);

			// Entries 16 to 21 use the dash pair 17.78/-12.7 (sum 30.48) at angles 0, 120 and 240,
			// two entries per angle.
			grPatternLine grPatternLine16 = new grPatternLine();
			grPatternLine16.Angle = ( (double)0);
			// This offset is the negated 180 offset (-15.24, 26.3965), with the same length of
			// about 30.48.
			grPatternLine16.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-15.24) }, Y = new Expression<double>() { Value = ((double)26.3965) } };
			grPatternLine16.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)5.08) }, Y = new Expression<double>() { Value = ((double)4.39941) } };
			// Entries 16 and 17 share this dash list and differ only in the sign of the origin Y
			// value, ±4.39941, which is 2 × 2.1997.
			grPatternLine16.Dashes = new GUIT.BusinessCollection<double>() { ((double)17.78), ((double)-12.7) };
			Escher.grPatternLines.Add(grPatternLine16);

			grPatternLine grPatternLine17 = new grPatternLine();
			grPatternLine17.Angle = ( (double)0);
			grPatternLine17.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-15.24) }, Y = new Expression<double>() { Value = ((double)26.3965) } };
			grPatternLine17.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)5.08) }, Y = new Expression<double>() { Value = ((double)-4.39941) } };
			grPatternLine17.Dashes = new GUIT.BusinessCollection<double>() { ((double)17.78), ((double)-12.7) };
			Escher.grPatternLines.Add(grPatternLine17);

			// The 120 entries reuse the 60 offset with its small Y term negated.
			grPatternLine grPatternLine18 = new grPatternLine();
			grPatternLine18.Angle = ( (double)120);
			grPatternLine18.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-30.48003957) }, Y = new Expression<double>() { Value = ((double)-0.00002285) } };
			// 6.59911 ≈ 3 × 2.1997. Entry 21 mirrors this origin to (1.27, -6.59911).
			grPatternLine18.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)1.27) }, Y = new Expression<double>() { Value = ((double)6.59911) } };
			grPatternLine18.Dashes = new GUIT.BusinessCollection<double>() { ((double)17.78), ((double)-12.7) };
			Escher.grPatternLines.Add(grPatternLine18);

			grPatternLine grPatternLine19 = new grPatternLine();
			grPatternLine19.Angle = ( (double)120);
			grPatternLine19.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-30.48003957) }, Y = new Expression<double>() { Value = ((double)-0.00002285) } };
			grPatternLine19.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)-6.35) }, Y = new Expression<double>() { Value = ((double)2.1997) } };
			grPatternLine19.Dashes = new GUIT.BusinessCollection<double>() { ((double)17.78), ((double)-12.7) };
			Escher.grPatternLines.Add(grPatternLine19);

			grPatternLine grPatternLine20 = new grPatternLine();
			grPatternLine20.Angle = ( (double)240);
			// These offset values differ slightly from the 15.24/-26.3965 pair used at 180. The
			// length is still about 30.48.
			grPatternLine20.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)15.24003957) }, Y = new Expression<double>() { Value = ((double)-26.39647715) } };
			grPatternLine20.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)-6.35) }, Y = new Expression<double>() { Value = ((double)-2.1997) } };
			grPatternLine20.Dashes = new GUIT.BusinessCollection<double>() { ((double)17.78), ((double)-12.7) };
			Escher.grPatternLines.Add(grPatternLine20);

			grPatternLine grPatternLine21 = new grPatternLine();
			grPatternLine21.Angle = ( (double)240);
			grPatternLine21.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)15.24003957) }, Y = new Expression<double>() { Value = ((double)-26.39647715) } };
			grPatternLine21.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)1.27) }, Y = new Expression<double>() { Value = ((double)-6.59911) } };
			grPatternLine21.Dashes = new GUIT.BusinessCollection<double>() { ((double)17.78), ((double)-12.7) };
			Escher.grPatternLines.Add(grPatternLine21);

			// The returned pattern holds its entries in the order they were added above, from
			// entry 1 through entry 21.
			return Escher;
		} 
		/// <summary>
		/// Assembles the FLEX pattern from two entries: plain horizontal dashes, and a 45-degree
		/// entry with two strokes per cycle.
		/// </summary>
		public HatchPattern Flex() {
			HatchPattern Flex = new HatchPattern();
			Flex.Name = "FLEX";

			// The dashes 6.35/-6.35 give a 12.7 cycle, and the rows step 6.35 in Y.
			grPatternLine grPatternLine01 = new grPatternLine();
			grPatternLine01.Angle = ( (double)0);
			grPatternLine01.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)6.35) } };
			grPatternLine01.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)0) } };
			grPatternLine01.Dashes = new GUIT.BusinessCollection<double>() { ((double)6.35), ((double)-6.35) };
			Flex.grPatternLines.Add(grPatternLine01);

			grPatternLine grPatternLine02 = new grPatternLine();
			grPatternLine02.Angle = ( (double)45);
			// The Y offset is 6.35000274 rather than 6.35 exactly. The row spacing stays about
			// 6.35, the same as entry 1.
			grPatternLine02.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)6.35000274) } };
			grPatternLine02.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)6.35) }, Y = new Expression<double>() { Value = ((double)0) } };
			// 1.5875 + 5.80526 + 1.5875 + 8.98026 = 17.96052 ≈ 12.7 × √2. This cycle length
			// matches the 12.7 cycle of entry 1 measured along a 45-degree line.
			grPatternLine02.Dashes = new GUIT.BusinessCollection<double>() { ((double)1.5875), ((double)-5.80526), ((double)1.5875), ((double)-8.98026) };
			Flex.grPatternLines.Add(grPatternLine02);

			return Flex;
		} 
		/// <summary>
		/// Assembles the GRASS pattern from three entries that all start at (0,0): one vertical
		/// line and two lines at 45 and 135.
		/// </summary>
		public HatchPattern Grass() {
			HatchPattern Grass = new HatchPattern();
			Grass.Name = "GRASS";

			grPatternLine grPatternLine01 = new grPatternLine();
			grPatternLine01.Angle = ( (double)90);
			// The offset (-17.9605, 17.9605) has length 17.9605 × √2 ≈ 25.4.
			grPatternLine01.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-17.9605) }, Y = new Expression<double>() { Value = ((double)17.9605) } };
			grPatternLine01.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)0) } };
			// 4.7625 + 31.1585 = 35.921 ≈ 25.4 × √2, so the vertical strokes repeat at the
			// diagonal length of a 25.4 step.
			grPatternLine01.Dashes = new GUIT.BusinessCollection<double>() { ((double)4.7625), ((double)-31.1585) };
			Grass.grPatternLines.Add(grPatternLine01);

			grPatternLine grPatternLine02 = new grPatternLine();
			grPatternLine02.Angle = ( (double)45);
			// The offset length is again about 25.4. Here the dashes sum to exactly 25.4 (4.7625 +
			// 20.6375), unlike entry 1.
			grPatternLine02.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-17.96051224) }, Y = new Expression<double>() { Value = ((double)17.96051224) } };
			grPatternLine02.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)0) } };
			grPatternLine02.Dashes = new GUIT.BusinessCollection<double>() { ((double)4.7625), ((double)-20.6375) };
			Grass.grPatternLines.Add(grPatternLine02);

			grPatternLine grPatternLine03 = new grPatternLine();
			grPatternLine03.Angle = ( (double)135);
			grPatternLine03.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-17.96051224) }, Y = new Expression<double>() { Value = ((double)-17.96051224) } };
			grPatternLine03.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)0) } };
			grPatternLine03.Dashes = new GUIT.BusinessCollection<double>() { ((double)4.7625), ((double)-20.6375) };
			Grass.grPatternLines.Add(grPatternLine03);

			return Grass;
		} 
		/// <summary>
		/// Assembles the GRATE pattern from two entries, one horizontal and one vertical, both
		/// starting at (0,0).
		/// </summary>
		public HatchPattern Grate() {
			HatchPattern Grate = new HatchPattern();
			Grate.Name = "GRATE";

			grPatternLine grPatternLine01 = new grPatternLine();
			grPatternLine01.Angle = ( (double)0);
			// The horizontal rows step 0.79375 in Y. That is a quarter of the 3.175 step used by
			// the vertical entry below.
			grPatternLine01.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)0.79375) } };
			grPatternLine01.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)0) } };
			// Dashes is never assigned for this entry, so it keeps whatever value grPatternLine
			// gives it by default.
			Grate.grPatternLines.Add(grPatternLine01);

			grPatternLine grPatternLine02 = new grPatternLine();
			grPatternLine02.Angle = ( (double)90);
			// The vertical lines step 3.175 along X, because for a 90-degree line the negative X
			// offset is the distance between neighbouring lines. Dashes is again left unset.
			grPatternLine02.Offset = new PointEntry() { X = new Expression<double>() { Value = ((double)-3.175) }, Y = new Expression<double>() { Value = ((double)0) } };
			grPatternLine02.Origin = new PointEntry() { X = new Expression<double>() { Value = ((double)0) }, Y = new Expression<double>() { Value = ((double)0) } };
			Grate.grPatternLines.Add(grPatternLine02);

			// The pattern goes back to the caller with just these two entries, horizontal first
			// and then vertical.
			return Grate;
		} 
	} 
} 
