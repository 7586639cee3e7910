/*
 * Builds three named hatch patterns, DOLMIT, DOTS and EARTH, each as a new HatchPattern whose
 * grPatternLines list holds one or more line families. Each family is a grPatternLine with an
 * angle in degrees, an origin point, an offset that places each repeated copy of the line relative
 * to the one before, and, where set, a Dashes list of alternating positive and negative lengths.
 * The methods share no state and need no call order. Each call constructs new objects, so a caller
 * may change the returned pattern without affecting what another call returns.
 */
using GUIT;
using CommonT;

namespace UIData
{
    public partial class ComplexPrimitive: BusinessBase,IPrimitive,IDetail
    {
        /// <summary>
        /// DOLMIT
        /// </summary>
        public HatchPattern Dolmit()
        {
            HatchPattern pat = new HatchPattern();
            pat.Name = "DOLMIT";

            // First family: horizontal lines through the origin, each copy 6.35 units above the
            // last with no sideways shift. Unlike the second family, no Dashes list is assigned to
            // it here.
            pat.grPatternLines.Add(new grPatternLine()
            {
                Angle = 0.00000,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = 0.00000 },
                    Y = new Expression<double>() { Value = 6.35 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 0.00000 },
                    Y = new Expression<double>() { Value = 0.00000 }
                }
            });
            // Second family runs at 45 degrees. Its offset (-12.69999134, 12.69999134) points
            // along (-1, 1), which is at right angles to a 45-degree line, so each copy is moved
            // off its neighbour instead of landing on it.
            grPatternLine line = new grPatternLine()
            {
                Angle = 45.00000,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = -12.69999134 },
                    Y = new Expression<double>() { Value = 12.69999134 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 0.00000 },
                    Y = new Expression<double>() { Value = 0.00000 }
                }
            };
            // A dash of 8.98026 followed by a gap of 17.9605 gives a repeat length of 26.94076
            // along each diagonal, with about a third of it drawn.
            line.Dashes = new BusinessCollection<double>();
            line.Dashes.Add(8.98026);
            line.Dashes.Add(-17.9605);
            pat.grPatternLines.Add(line);

            return pat;
        }

        /// <summary>
        /// DOTS uses a single family whose dash list starts with a zero-length entry, so each drawn
        /// element is a point rather than a segment.
        /// </summary>
        public HatchPattern Dots()
        {
            HatchPattern pat = new HatchPattern();
            pat.Name = "DOTS";

            grPatternLine line = new grPatternLine()
            {
                Angle = 0.00000,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = 0.79375 },
                    Y = new Expression<double>() { Value = 1.5875 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 0.00000 },
                    Y = new Expression<double>() { Value = 0.00000 }
                }
            };
            // Traced: a 0 dash followed by a 1.5875 gap puts a dot every 1.5875 units along a row.
            // The X offset of 0.79375 is half that step, so each next row, 1.5875 higher, is
            // shifted by half a step and the dots stagger.
            line.Dashes = new BusinessCollection<double>();
            line.Dashes.Add(0.00000000000000000);
            line.Dashes.Add(-1.5875);
            pat.grPatternLines.Add(line);

            return pat;
        }

        /// <summary>
        /// EARTH is made of three horizontal families followed by three vertical ones. All six use
        /// the same 6.35 dash, the same 6.35 gap and the same 6.35 step between copies.
        /// </summary>
        public HatchPattern Earth()
        {
            HatchPattern pat = new HatchPattern();
            pat.Name = "EARTH";

            // The horizontal families start at Y 0, 2.38125 and 4.7625, which is 2.38125 apart, so
            // together they form a band of three parallel dashes. Dash plus gap is 12.7, and the X
            // offset of 6.35 shifts each next band by half of that.
            grPatternLine line = new grPatternLine()
            {
                Angle = 0.00000,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = 6.35000000000000 },
                    Y = new Expression<double>() { Value = 6.35000000000000 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 0.00000 },
                    Y = new Expression<double>() { Value = 0.00000 }
                }
            };
            line.Dashes = new BusinessCollection<double>();
            line.Dashes.Add(6.3500000000000000);
            line.Dashes.Add(-6.3500000000000000);
            pat.grPatternLines.Add(line);

            // Reassigning line creates a new object, so the family added just above stays
            // unchanged in grPatternLines.
            line = new grPatternLine()
            {
                Angle = 0.000000,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = 6.3500000000000000 },
                    Y = new Expression<double>() { Value = 6.3500000000000000 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 0.00000 },
                    Y = new Expression<double>() { Value = 2.38125 }
                }
            };
            line.Dashes = new BusinessCollection<double>();
            line.Dashes.Add(6.3500000000000000);
            line.Dashes.Add(-6.3500000000000000);
            pat.grPatternLines.Add(line);

            line = new grPatternLine()
            {
                Angle = 0.000000,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = 6.3500000000000000 },
                    Y = new Expression<double>() { Value = 6.3500000000000000 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 0.00000 },
                    Y = new Expression<double>() { Value = 4.7625 }
                }
            };
            line.Dashes = new BusinessCollection<double>();
            line.Dashes.Add(6.3500000000000000);
            line.Dashes.Add(-6.3500000000000000);
            pat.grPatternLines.Add(line);

            // The vertical families use angle 90 and start at X 0.79375, 3.175 and 5.55625, again
            // 2.38125 apart, all at Y 5.55625. Their offset (-6.35, 6.35) matches the step used by
            // the horizontal band.
            line = new grPatternLine()
            {
                Angle = 90.0000000,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = -6.35 },
                    Y = new Expression<double>() { Value = 6.35 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 0.79375 },
                    Y = new Expression<double>() { Value = 5.55625 }
                }
            };
            line.Dashes = new BusinessCollection<double>();
            line.Dashes.Add(6.3500000000000000);
            line.Dashes.Add(-6.3500000000000000);
            pat.grPatternLines.Add(line);
            line = new grPatternLine()
            {
                Angle = 90.000000,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = -6.35 },
                    Y = new Expression<double>() { Value = 6.35 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 3.175 },
                    Y = new Expression<double>() { Value = 5.55625 }
                }
            };
            line.Dashes = new BusinessCollection<double>();
            line.Dashes.Add(6.35);
            line.Dashes.Add(-6.35);
            pat.grPatternLines.Add(line);

            // Third vertical family. Its origin X of 5.55625 equals its origin Y, which places it
            // in the right-hand column of the same block.
            line = new grPatternLine()
            {
                Angle = 90.000000,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = -6.35 },
                    Y = new Expression<double>() { Value = 6.35 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 5.55625 },
                    Y = new Expression<double>() { Value = 5.55625 }
                }
            };
            line.Dashes = new BusinessCollection<double>();
            line.Dashes.Add(6.35);
            line.Dashes.Add(-6.35);
            pat.grPatternLines.Add(line);
            return pat;
        }
    }
}
