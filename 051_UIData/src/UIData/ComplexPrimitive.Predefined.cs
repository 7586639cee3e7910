/*
 * Builds a fixed catalogue of named drawing styles: hatch patterns made of repeating line
 * families, and line types made of dash, gap and dot segments. Each method allocates a new
 * HatchPattern or LineType, fills it from literal values and returns it. No method reads or writes
 * any state of the ComplexPrimitive instance, so calls can come in any order and each caller owns
 * the object it gets back. Hatch patterns add grPatternLine entries whose Offset and Origin
 * coordinates are constant Expression<double> values. Line types add LineTypeSegment entries in
 * which a positive DashLen is drawn, a negative one is a gap and zero is a dot, as the Comment
 * strings sketch.
 */
using GUIT;

namespace UIData
{
    #region Class: ComplexPrimitive

    public partial class ComplexPrimitive : BusinessBase, IPrimitive, IDetail
    {
        #region Predefined

        /// <summary>
        /// Returns three line families at 60, 120 and 0 degrees that together form an equilateral
        /// triangle grid. All three share the dash list of 4.7625 drawn then 4.7625 skipped, a
        /// period of 9.525. Each Offset vector also has length 9.525: for family 1, sqrt(4.7625² +
        /// 8.24889²) = sqrt(22.68 + 68.04) ≈ 9.525. Since 8.24889 is 9.525 × sin 60°, the three
        /// families stay on one common lattice.
        /// </summary>
        public HatchPattern Triang()
        {
            #region TRIANG, equilateral triangle grid

            // Name is set before any line is added; grPatternLines is then filled in order, with
            // family 1 first.
            HatchPattern recHatchPattern = new HatchPattern { Name = "TRIANG" };

            #region grPatternLine 1
            // Family 1 starts at the origin and runs at 60 degrees. Its offset coordinates differ
            // from -4.7625 and 8.24889 by less than 0.000002, so its offset matches family 3's
            // offset mirrored in x. Changing one of these figures without the other moves this
            // family off the shared grid.
            recHatchPattern.grPatternLines.Add(new grPatternLine
            {
                Angle = 60,
                Offset = new PointEntry()
                             {
                                 X = new Expression<double>() {Value = -4.76249829},
                                 Y = new Expression<double>() {Value = 8.24889099}
                             },
                Origin = new PointEntry()
                             {
                                 X = new Expression<double>() {Value = 0},
                                 Y = new Expression<double>() {Value = 0}
                             },
                Dashes = new BusinessCollection<double>()
                             {
                                 4.7625,
                                 -4.7625
                             }
            });
            #endregion grPatternLine 1

            #region grPatternLine 2
            // Family 2 runs at 120 degrees with an offset of (-9.525, about 0), again of length
            // 9.525. It also starts at the origin, so families 1 and 2 share that point and lie 60
            // degrees apart.
            recHatchPattern.grPatternLines.Add(new grPatternLine
            {
                Angle = 120,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = -9.52499829 },
                    Y = new Expression<double>() { Value = 0.00000099 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 0 },
                    Y = new Expression<double>() { Value = 0 }
                },
                Dashes = new BusinessCollection<double>()
                             {
                                 4.7625,
                                 -4.7625
                             }
            });
            #endregion grPatternLine 2

            #region grPatternLine 3
            // Family 3 is horizontal. Its Origin (-2.38125, 4.12445) is exactly half of family 1's
            // offset (-4.7625, 8.24889). Its Offset (4.7625, 8.24889) has length 9.525, like the
            // others. Moving this origin alone shifts the horizontal family relative to the two
            // slanted ones.
            recHatchPattern.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = 4.7625 },
                    Y = new Expression<double>() { Value = 8.24889 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = -2.38125 },
                    Y = new Expression<double>() { Value = 4.12445 }
                },
                Dashes = new BusinessCollection<double>()
                             {
                                 4.7625,
                                 -4.7625
                             }
            });
            #endregion grPatternLine 3

            // A fresh object is built on every call, so a caller that edits its lines changes no
            // other caller's pattern.
            return recHatchPattern;

            #endregion TRIANG, equilateral triangle grid
        }

        /// <summary>
        /// Returns two families, one horizontal and one vertical, each drawn 3.175 then skipped
        /// 3.175, a period of 6.35. Both offsets step 3.175 along each axis, so successive lines
        /// shift diagonally by one dash length; this staggers the dashes into steps.
        /// </summary>
        public HatchPattern Zigzag()
        {
            #region ZIGZAG

            HatchPattern recHatchPattern = new HatchPattern { Name = "ZIGZAG" };

            #region grPatternLine 1
            // This horizontal family starts at the origin, so its first dash covers x from 0 to
            // 3.175. The offset (3.175, 3.175) puts the next line one dash to the right and one
            // dash up.
            recHatchPattern.grPatternLines.Add(new grPatternLine
            {
                Angle = 0,
                Offset = new PointEntry()
                             {
                                 X = new Expression<double>() {Value = 3.175},
                                 Y = new Expression<double>() {Value = 3.175}
                             },
                Origin = new PointEntry()
                             {
                                 X = new Expression<double>() {Value = 0},
                                 Y = new Expression<double>() {Value = 0}
                             },
                Dashes = new BusinessCollection<double>()
                             {
                                 3.175,
                                 -3.175
                             }
            });
            #endregion grPatternLine 1

            #region grPatternLine 2
            // The vertical family's Origin (3.175, 0) is the end of the horizontal family's first
            // dash, so each vertical dash starts where a horizontal one stops. Its offset (-3.175,
            // 3.175) mirrors family 1's offset in x. Changing either dash length without also
            // changing this origin and the offsets breaks that joint.
            recHatchPattern.grPatternLines.Add(new grPatternLine
            {
                Angle = 90,
                Offset = new PointEntry()
                {
                    X = new Expression<double>() { Value = -3.175 },
                    Y = new Expression<double>() { Value = 3.175 }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>() { Value = 3.175 },
                    Y = new Expression<double>() { Value = 0 }
                },
                Dashes = new BusinessCollection<double>()
                             {
                                 3.175,
                                 -3.175
                             }
            });
            #endregion grPatternLine 2

            // Returned with the horizontal family first, then the vertical one.
            return recHatchPattern;

            #endregion ZIGZAG
        }
        #endregion Predefined

        #region LineType
        /// <summary>
        /// Long dash 1.25, gap 0.25, short dash 0.25, gap 0.25, giving one period of 1.25 + 0.25 +
        /// 0.25 + 0.25 = 2.0 units, in the long-short rhythm of the Comment sketch. Centerx2
        /// doubles every value (period 4.0); Center2 uses 0.75 and 0.125 steps instead (period
        /// 1.125).
        /// </summary>
        public LineType Center()
        {
            // Every segment built in these line-type methods sets Flag to the same
            // LineTypeElementType value, so dashes, gaps and dots are told apart by DashLen alone.
            LineType linetype = new LineType();
            linetype.Name = "CENTER";
            // Comment is a text sketch of the pattern and is set separately from Segments;
            // changing one here does not change the other.
            linetype.Comment = "CENTER ____ _ ____ _ ____ _ ____ _ ____ _ ____";
            // Segments are appended in drawing order and the whole list is the repeating unit, so
            // each cycle begins with this first entry, the long dash.
            linetype.Segments.Add(new LineTypeSegment {DashLen = 1.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment {DashLen = -0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment {DashLen = 0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment {DashLen = -0.25, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Dash 0.4, gap 0.3, zero-length dot, gap 0.3, for a period of 1.0. Dashdot0 builds the
        /// same four values under another name. Dashdot2 (period 0.5) and Dashdotx2 (period 2.0)
        /// use 0.25/0.125 and 1/0.5 steps, which are not exact scalings of 0.4/0.3.
        /// </summary>
        public LineType DashDot()
        {
            LineType linetype = new LineType();
            linetype.Name = "DASHDOT";
            linetype.Comment = "DASHDOT __ . __ . __ . __ . __ . __ . __ . __";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.4, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.3, Flag = LineTypeElementType.Dot});
            // 0.0 is the dot: a drawn element of zero length between two gaps, so the cycle still
            // totals 0.4 + 0.3 + 0 + 0.3 = 1.0.
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.3, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Dash 0.5 and gap 0.25, for a period of 0.75. Dashed2 halves both (period 0.375) and
        /// Dashedx2 doubles them (period 1.5). Dashed0 keeps the 0.5 dash but widens the gap to 0.5
        /// (period 1.0).
        /// </summary>
        public LineType Dashed()
        {
            LineType linetype = new LineType();
            linetype.Name = "DASHED";
            linetype.Comment = "DASHED __ __ __ __ __ __ __ __ __ __ __ __ __ _";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Dash 0.25, gap 0.125, for a period of 0.375; both values are half of Dashed.
        /// </summary>
        public LineType Hidden()
        {
            LineType linetype = new LineType();
            linetype.Name = "HIDDEN";
            linetype.Comment = "HIDDEN __ __ __ __ __ __ __ __ __ __ __ __ __ __";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Half of Hidden: 0.125 and 0.0625, for a period of 0.1875. Hiddenx2 doubles Hidden to
        /// 0.5/0.25, the same values Dashed uses.
        /// </summary>
        public LineType Hidden2()
        {
            LineType linetype = new LineType();
            linetype.Name = "HIDDEN2";
            linetype.Comment = "HIDDEN2 _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ ";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.0625, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Two dashes and then a dot, each followed by a 0.25 gap: 0.5 + 0.25 + 0.5 + 0.25 + 0 +
        /// 0.25 = 1.75 per cycle. Border2 halves every value (period 0.875) and Borderx2 doubles
        /// them (period 3.5).
        /// </summary>
        public LineType Border()
        {
            LineType linetype = new LineType();
            linetype.Name = "BORDER";
            linetype.Comment = "BORDER __ __ . __ __ . __ __ . __ __ . __ __ .";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});
            // DashLen 0 makes the trailing dot of each cycle. Without this entry and the gap after
            // it, the pattern has the same spacing as Dashed.
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Border at half scale: 0.25 dashes and 0.125 gaps, for a period of 0.875.
        /// </summary>
        public LineType Border2()
        {
            LineType linetype = new LineType();
            linetype.Name = "BORDER2";
            linetype.Comment = "BORDER2 __.__.__.__.__.__.__.__.__.__.__.";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Border at double scale: 1 for the dashes and 0.5 for the gaps, for a period of 3.5.
        /// </summary>
        public LineType Borderx2()
        {
            LineType linetype = new LineType();
            linetype.Name = "BORDERX2";
            linetype.Comment = "BORDERX2  ____  ____  .  ____  ____  .  ___";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 1, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 1, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Long dash 0.75, then a 0.125 gap, a 0.125 short dash and a 0.125 gap, for a period of
        /// 1.125. The long-to-short ratio is 6:1 here, against 5:1 in Center.
        /// </summary>
        public LineType Center2()
        {
            LineType linetype = new LineType();
            linetype.Name = "CENTER2";
            linetype.Comment = "CENTER2  ___ _ ___ _ ___ _ ___ _ ___ _ ___";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.75, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Center at double scale: 2.5, 0.5, 0.5, 0.5, for a period of 4.0.
        /// </summary>
        public LineType Centerx2()
        {
            LineType linetype = new LineType();
            linetype.Name = "CENTERX2";
            linetype.Comment = "CENTERX2  ________  __  ________  __  _____";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 2.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Dash 0.25, gap 0.125, dot, gap 0.125, for a period of 0.5. That is half of DashDot's
        /// cycle length, though the dash-to-gap ratio here is 2:1 against 4:3 there.
        /// </summary>
        public LineType Dashdot2()
        {
            LineType linetype = new LineType();
            linetype.Name = "DASHDOT2";
            linetype.Comment = "DASHDOT2  _._._._._._._._._._._._._._._.";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Dash 1, gap 0.5, dot, gap 0.5, for a period of 2.0.
        /// </summary>
        public LineType Dashdotx2()
        {
            LineType linetype = new LineType();
            linetype.Name = "DASHDOTX2";
            linetype.Comment = "DASHDOTX2 ____  .  ____  .  ____  .  ___";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 1, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Uses 0.25/0.125, for a period of 0.375: the same values Hidden uses under another name.
        /// </summary>
        public LineType Dashed2()
        {
            LineType linetype = new LineType();
            linetype.Name = "DASHED2";
            linetype.Comment = "DASHED2 _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ ";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Uses 1/0.5, for a period of 1.5, double Dashed.
        /// </summary>
        public LineType Dashedx2()
        {
            LineType linetype = new LineType();
            linetype.Name = "DASHEDX2";
            linetype.Comment = "DASHEDX2 ____  ____  ____  ____  ____  ___";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 1, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// One dash and then two dots, each followed by a 0.25 gap: 0.5 + 3 × 0.25 = 1.25 per
        /// cycle. Divide2 halves this to 0.625 and Dividex2 doubles it to 2.5.
        /// </summary>
        public LineType Divide()
        {
            LineType linetype = new LineType();
            linetype.Name = "DIVIDE";
            linetype.Comment = "DIVIDE ____ . . ____ . . ____ . . ____ . . ____";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});
            // Two zero-length entries, each with its own gap after it, make the two dots of the
            // Comment sketch.
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Divide at half scale: a 0.25 dash and 0.125 gaps, for a period of 0.625.
        /// </summary>
        public LineType Divide2()
        {
            LineType linetype = new LineType();
            linetype.Name = "DIVIDE2";
            linetype.Comment = "DIVIDE2 __..__..__..__..__..__..__..__.._";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Divide at double scale: a 1 dash and 0.5 gaps, for a period of 2.5.
        /// </summary>
        public LineType Dividex2()
        {
            LineType linetype = new LineType();
            linetype.Name = "DIVIDEX2";
            linetype.Comment = "DIVIDEX2 ________  .  .  ________  .  .  _";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 1, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// A dot followed by a 0.25 gap, so dots fall 0.25 apart. Dot2 halves the spacing to 0.125,
        /// Dotx2 doubles it to 0.5, and Dot0 repeats this same pair four times.
        /// </summary>
        public LineType Dot()
        {
            LineType linetype = new LineType();
            linetype.Name = "DOT";
            linetype.Comment = "DOT . . . . . . . . . . . . . . . . . . . . . . . .";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        public LineType Dot2()
        {
            LineType linetype = new LineType();
            linetype.Name = "DOT2";
            linetype.Comment = "DOT2 ........................................";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        public LineType Dotx2()
        {
            LineType linetype = new LineType();
            // This name has a lowercase x, unlike DASHEDX2, HIDDENX2 and the other doubled names,
            // so a case-sensitive name comparison must use DOTx2 exactly.
            linetype.Name = "DOTx2";
            linetype.Comment = "DOTx2 .  .  .  .  .  .  .  .  .  .  .  .  .  .";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        public LineType Hiddenx2()
        {
            LineType linetype = new LineType();
            linetype.Name = "HIDDENX2";
            linetype.Comment = "HIDDENX2 ____ ____ ____ ____ ____ ____ ____ ";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// A long 1.25 dash and then two short 0.25 dashes, every dash followed by a 0.25 gap: 1.25
        /// + 5 × 0.25 = 2.5 per cycle. Phantomx2 doubles every value (period 5.0); Phantom2 uses
        /// 0.225 for the long dash and 0.125 for the rest (period 0.85).
        /// </summary>
        public LineType Phantom()
        {
            LineType linetype = new LineType();
            linetype.Name = "PHANTOM";
            linetype.Comment = "PHANTOM ______  __  __  ______  __  __  ______ ";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 1.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// 0.225 + 5 × 0.125 = 0.85 per cycle. The long dash is 1.8 times the short one here,
        /// against 5 times in Phantom.
        /// </summary>
        public LineType Phantom2()
        {
            LineType linetype = new LineType();
            linetype.Name = "PHANTOM2";
            linetype.Comment = "PHANTOM2 ___ _ _ ___ _ _ ___ _ _ ___ _ _";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.225, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.125, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.125, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Phantom at double scale: 2.5 and then 0.5 for the other five entries, for a period of
        /// 5.0.
        /// </summary>
        public LineType Phantomx2()
        {
            LineType linetype = new LineType();
            linetype.Name = "PHANTOMX2";
            linetype.Comment = "PHANTOMX2 ____________    ____    ____   _";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 2.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Solid, Continuous, ByLayer and ByBlock add no segments, so Segments stays empty and the
        /// four differ only in Name and Comment. Summing their segment lengths gives a period of 0.
        /// </summary>
        public LineType Solid()
        {
            LineType linetype = new LineType();
            linetype.Name = "SOLID";
            linetype.Comment = "SOLID________________________________________";
            return linetype;
        }

        /// <summary>
        /// Same empty segment list as Solid; only the name and comment differ.
        /// </summary>
        public LineType Continuous()
        {
            LineType linetype = new LineType();
            linetype.Name = "CONTINUOUS";
            linetype.Comment = "CONTINUOUS________________________________________";
            return linetype;
        }

        /// <summary>
        /// Built like any other line type with empty Segments; nothing in this method ties it to a
        /// layer.
        /// </summary>
        public LineType ByLayer()
        {
            LineType linetype = new LineType();
            linetype.Name = "BYLAYER";
            linetype.Comment = "BYLAYER________________________________________";
            return linetype;
        }

        /// <summary>
        /// Built like ByLayer with empty Segments; nothing in this method ties it to a block.
        /// </summary>
        public LineType ByBlock()
        {
            LineType linetype = new LineType();
            linetype.Name = "BYBLOCK";
            linetype.Comment = "BYBLOCK________________________________________";
            return linetype;
        }

        /// <summary>
        /// Dash 0.5, gap 0.5, for a period of 1.0: the same dash as Dashed with a gap twice as
        /// wide.
        /// </summary>
        public LineType Dashed0()
        {
            LineType linetype = new LineType();
            linetype.Name = "DASHED0";
            linetype.Comment = "DASHED0 __ __ __ __ __ __ __ __ __ __ __ __ __ _";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.5, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.5, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// Four identical pairs of a dot and a 0.25 gap, for a period of 1.0. Dots land 0.25 apart,
        /// exactly as in Dot; only the repeating unit is longer and the name differs.
        /// </summary>
        public LineType Dot0()
        {
            LineType linetype = new LineType();
            linetype.Name = "DOT0";
            linetype.Comment = "DOT0 ........................................";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.25, Flag = LineTypeElementType.Dot});

            return linetype;
        }

        /// <summary>
        /// The same four values as DashDot (0.4, -0.3, 0, -0.3, period 1.0) under the name
        /// DASHDOT0.
        /// </summary>
        public LineType Dashdot0()
        {
            LineType linetype = new LineType();
            linetype.Name = "DASHDOT0";
            linetype.Comment = "DASHDOT0 __ . __ . __ . __ . __ . __ . __ . __";
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0.4, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.3, Flag = LineTypeElementType.Dot});
            linetype.Segments.Add(new LineTypeSegment { DashLen = 0, Flag = LineTypeElementType.Dot });
            linetype.Segments.Add(new LineTypeSegment { DashLen = -0.3, Flag = LineTypeElementType.Dot});

            return linetype;
        }
        #endregion LineType
    }


    #endregion Class: ComplexPrimitive
}
