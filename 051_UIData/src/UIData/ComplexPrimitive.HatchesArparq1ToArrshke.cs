/*
 * Builds three named hatch patterns in code. Each pattern is a list of pattern lines, and each
 * line has an angle, an origin point, an offset point and a dash list. Every length is written in
 * inches and multiplied by 25.4, so the stored values are millimetres. Each method creates a new
 * HatchPattern, sets its Name, appends its lines to grPatternLines in a fixed order and returns
 * it. The methods read no fields and share no state with each other or with the rest of the class.
 * Point coordinates are wrapped in Expression<double> objects holding a Value, and dash lists are
 * BusinessCollection<double> instances filled by collection initializers.
 */
using GUIT;

namespace UIData
{
    public partial class ComplexPrimitive : BusinessBase, IPrimitive, IDetail
    {

        /// <summary>
        /// Returns a fourteen-line pattern: seven lines at Angle 90 whose origins step along X,
        /// then seven at Angle 0 whose origins step along Y. Every line uses the same dash list, a
        /// positive 12-inch entry followed by a negative 12-inch entry, so each repeat is 12 + 12 =
        /// 24 inches (609.6 mm).
        /// </summary>
        public HatchPattern ARParq1()
        {
            // A new pattern is created on every call; nothing here is cached.
            HatchPattern handle = new HatchPattern();
            handle.Name = "AR-PARQ1";

            // The first vertical line has its origin at (0, 0). Its offset is (-12, 12) inches,
            // which is (-304.8, 304.8) mm. All seven vertical lines share this offset and differ
            // only in origin X.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -12*25.4 }, Y = new Expression<double> { Value = 12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            // The vertical origins advance by 2 inches (50.8 mm) per line: 0, 2, 4, 6, 8, 10 and
            // 12 inches, which is 0 to 304.8 mm.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -12 * 25.4 }, Y = new Expression<double> { Value = 12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 2.0 * 25.4 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -12 * 25.4 }, Y = new Expression<double> { Value = 12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 4.0 * 25.4 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -12 * 25.4 }, Y = new Expression<double> { Value = 12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 6.0 * 25.4 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -12 * 25.4 }, Y = new Expression<double> { Value = 12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 8.0 * 25.4 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -12 * 25.4 }, Y = new Expression<double> { Value = 12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 10.0 * 25.4 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            // This last vertical origin, X 12 inches, equals the 12-inch positive dash entry and
            // the magnitude of each offset component.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -12 * 25.4 }, Y = new Expression<double> { Value = 12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 12.0 * 25.4 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            // The horizontal set starts here with Angle 0 and offset (12, -12) inches, which is
            // the vertical offset with both signs swapped. Its origins stay at X 0 and climb in Y
            // from 12 inches to 24 inches in 2-inch steps. That repeats the vertical set's
            // spacing, starting at the vertical dash length.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 12 * 25.4 }, Y = new Expression<double> { Value = -12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0 }, Y = new Expression<double> { Value = 12.0 * 25.4 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 12 * 25.4 }, Y = new Expression<double> { Value = -12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0 }, Y = new Expression<double> { Value = 14.0 * 25.4 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 12 * 25.4 }, Y = new Expression<double> { Value = -12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0 }, Y = new Expression<double> { Value = 16.0 * 25.4 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 12 * 25.4 }, Y = new Expression<double> { Value = -12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0 }, Y = new Expression<double> { Value = 18.0 * 25.4 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 12 * 25.4 }, Y = new Expression<double> { Value = -12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0 }, Y = new Expression<double> { Value = 20.0 * 25.4 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 12 * 25.4 }, Y = new Expression<double> { Value = -12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0 }, Y = new Expression<double> { Value = 22.0 * 25.4 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            // The last horizontal origin Y is 24 inches (609.6 mm), the same as the 24-inch dash
            // repeat.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 12 * 25.4 }, Y = new Expression<double> { Value = -12 * 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0 }, Y = new Expression<double> { Value = 24.0 * 25.4 } },
                Dashes = new BusinessCollection<double> { 12 * 25.4, -12 * 25.4 }
            });

            return handle;
        }

        /// <summary>
        /// Returns a three-line pattern in which every line has Angle 0, its own origin and offset,
        /// and a four-entry dash list that alternates positive and negative. The repeats differ:
        /// 15+2+5+1 = 23 inches (584.2 mm) for the first line, 3+0.33+6+0.75 = 10.08 inches
        /// (256.032 mm) for the second, and 8+1.4+4+1 = 14.4 inches (365.76 mm) for the third.
        /// </summary>
        public HatchPattern ARRroof()
        {
            HatchPattern handle = new HatchPattern();
            handle.Name = "AR-RROOF";

            // The offset is (2.2, 1) inches, which is (55.88, 25.4) mm. Y is written as a bare
            // 25.4, meaning one inch with no multiplier.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 2.2*25.4 }, Y = new Expression<double> { Value = 25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 15*25.4, -2*25.4, 5*25.4, -1*25.4 }
            });

            // This is the only line in the pattern with a negative offset X, -1 inch (-25.4 mm).
            // Its origin (1.33, 0.5) inches works out to (33.782, 12.7) mm.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = -25.4 }, Y = new Expression<double> { Value = 1.33*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 1.33 * 25.4 }, Y = new Expression<double> { Value = 0.5*25.4 } },
                Dashes = new BusinessCollection<double> { 3*25.4, -.33*25.4, 6*25.4, -.75*25.4 }
            });

            // The origin (0.5, 0.85) inches works out to (12.7, 21.59) mm, and the offset (5.2,
            // 0.67) inches to (132.08, 17.018) mm.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 5.20*25.4 }, Y = new Expression<double> { Value = 0.67*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0.5*25.4 }, Y = new Expression<double> { Value = 0.85*25.4 } },
                Dashes = new BusinessCollection<double> { 8*25.4, -1.4*25.4, 4*25.4, -1*25.4 }
            });

            return handle;
        }

        /// <summary>
        /// Returns a nine-line pattern: three lines at Angle 0, then six at Angle 90. The
        /// horizontal lines share offset (25.5, 12) inches, and each of their dash lists sums to 34
        /// inches (863.6 mm). The vertical lines share offset (-8.5, 12) inches, and each of their
        /// dash lists sums to 48 inches (1219.2 mm).
        /// </summary>
        public HatchPattern ARRshke()
        {
            HatchPattern handle = new HatchPattern();
            handle.Name = "AR-RSHKE";

            // The running totals of this dash list are 6, 11, 18, 21, 30 and 34 inches. Together
            // with 0 they give 0, 6, 11, 18, 21 and 30, which are exactly the origin X values of
            // the six vertical lines below. The 0*25.4 in the origin is simply 0.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 25.5*25.4 }, Y = new Expression<double> { Value = 12*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0*25.4 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 6*25.4, -5*25.4, 7*25.4, -3*25.4, 9*25.4, -4*25.4 }
            });

            // The origin X of 6 inches matches the first running total of the line above, and this
            // line sits 0.5 inch (12.7 mm) higher. Its entries 5+19+4+6 = 34 inches keep its
            // repeat equal to the first line's.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 25.5*25.4 }, Y = new Expression<double> { Value = 12*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 6*25.4 }, Y = new Expression<double> { Value = 0.5*25.4 } },
                Dashes = new BusinessCollection<double> { 5*25.4, -19*25.4, 4*25.4, -6*25.4 }
            });

            // The origin (18, -0.75) inches, which is (457.2, -19.05) mm, lies below the other two
            // horizontal origins. Its single 3-inch positive entry and 31-inch negative entry
            // still total 34 inches.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry { X = new Expression<double> { Value = 25.5*25.4 }, Y = new Expression<double> { Value = 12*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 18*25.4 }, Y = new Expression<double> { Value = -0.75*25.4 } },
                Dashes = new BusinessCollection<double> { 3*25.4, -31*25.4 }
            });

            // This first vertical line sums to 11.5 + 36.5 = 48 inches. Its offset X of -8.5
            // inches is -215.9 mm and is shared by all six vertical lines.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -8.5*25.4 }, Y = new Expression<double> { Value = 12*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 0 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 11.5*25.4, -36.5*25.4 }
            });

            // At X 6 inches the positive entry shrinks to 11.25 inches, and the negative entry
            // grows to 36.75 inches so the total stays 48.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -8.5*25.4 }, Y = new Expression<double> { Value = 12*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 6*25.4 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 11.25*25.4, -36.75*25.4 }
            });

            // At X 11 inches the entries are 10.5 and 37.5, again totalling 48 inches.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -8.5*25.4 }, Y = new Expression<double> { Value = 12*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 11*25.4 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 10.5*25.4, -37.5*25.4 }
            });

            // At X 18 inches this line shares origin Y -0.75 inch (-19.05 mm) with the third
            // horizontal line, which starts at the same X.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -8.5*25.4 }, Y = new Expression<double> { Value = 12*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 18*25.4 }, Y = new Expression<double> { Value = -.75*25.4 } },
                Dashes = new BusinessCollection<double> { 11.5*25.4, -36.5*25.4 }
            });

            // At X 21 inches the line also starts at Y -0.75 inch. With the line above it brackets
            // the 18-to-21-inch span of the first horizontal line's second negative entry.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -8.5*25.4 }, Y = new Expression<double> { Value = 12*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 21*25.4 }, Y = new Expression<double> { Value = -.75*25.4 } },
                Dashes = new BusinessCollection<double> { 11.5*25.4, -36.5*25.4 }
            });

            // The last vertical line, at X 30 inches, uses 11 + 37 = 48 inches. Its origin is
            // where the first horizontal line's final negative entry begins.
            handle.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry { X = new Expression<double> { Value = -8.5*25.4 }, Y = new Expression<double> { Value = 12*25.4 } },
                Origin = new PointEntry { X = new Expression<double> { Value = 30*25.4 }, Y = new Expression<double> { Value = 0 } },
                Dashes = new BusinessCollection<double> { 11*25.4, -37*25.4 }
            });
            // The pattern holds its nine lines in insertion order: the three horizontal lines
            // first, then the six vertical lines.
            return handle;
        }
    }
}
