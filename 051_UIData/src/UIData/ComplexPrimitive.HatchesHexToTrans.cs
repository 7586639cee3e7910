/*
 * Builds a fixed set of named hatch patterns, HEX through TRANS in alphabetical order, as part of
 * the partial ComplexPrimitive class. Each parameterless method creates a new HatchPattern, sets
 * its Name to an upper-case string, appends one to six grPatternLine entries to its grPatternLines
 * collection and returns it. Each line entry carries an Angle in whole degrees, an Offset and an
 * Origin as PointEntry pairs of Expression<double> values, and optionally a Dashes collection of
 * signed values. The methods read no instance state and share nothing, so they can be called in
 * any order and each call yields an independent object.
 */
namespace UIData
{
    using GUIT;
    using GUIT.DAL;

    public partial class ComplexPrimitive
        : BusinessBase, IPrimitive, IDetail
    {
    /// <summary>
    /// Three families at 0, 120 and 60 degrees, all with the dash list {3.175, -6.35}. The two
    /// angled Offsets (-4.7625, ±2.74963) have the same length as the horizontal step: 4.7625² +
    /// 2.74963² ≈ 22.6814 + 7.5605 = 30.2419 ≈ 5.49926².
    /// </summary>
    public HatchPattern Hex()
    {
        // Add is called on grPatternLines right after construction, so HatchPattern must already
        // supply that collection when it is created.
        HatchPattern p = new HatchPattern();
        p.Name = "HEX";
        // Horizontal family at the origin. Its Offset Y of 5.49926 is exactly twice 2.74963, the Y
        // magnitude used by the two angled families below.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 0.00000d }, Y = new Expression<double>() { Value = 5.49926d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -6.35000d,
                    },
        });

        // Starts at the origin. Offset X -4.76249886 is 1.5 × 3.175 = 4.7625 apart from float
        // rounding, and the Y of -2.74963 is negated relative to the 60 degree family.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 120,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -4.76249886d }, Y = new Expression<double>() { Value = -2.74963d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -6.35000d,
                    },
        });

        // This is the only family here moved off the origin. Its Origin X of 3.175 equals the
        // positive value in every dash list of this pattern.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 60,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -4.76249886d }, Y = new Expression<double>() { Value = 2.74963d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 3.17500d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -6.35000d,
                    },
        });

        return p;
    }
    /// <summary>
    /// Same angles and dash magnitudes as Hex, but every Origin is at zero and the Offsets differ,
    /// so the three families line up differently.
    /// </summary>
    public HatchPattern Honey()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "HONEY";
        // Offset (4.7625, 2.74963): X is 1.5 × 3.175, and Y is 3.175 × sin 60° ≈ 3.175 × 0.866 =
        // 2.74963.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 4.7625d }, Y = new Expression<double>() { Value = 2.74963d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -6.35000d,
                    },
        });

        // Same magnitudes as the horizontal family with X negated. The longer literals
        // (4.76249943, 2.74963099) differ from the first entry only past the fifth decimal.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 120,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -4.76249943d }, Y = new Expression<double>() { Value = 2.74963099d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -6.35000d,
                    },
        });

        // Offset X 5.7e-07 is effectively zero, leaving a pure Y step of 5.49926099, twice
        // 2.74963. Its dash list begins with -6.35 and then 3.175, the reverse order of the other
        // two lines in this pattern.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 60,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 5.7e-07d }, Y = new Expression<double>() { Value = 5.49926099d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        -6.35000d , 3.175000d,
                    },
        });

        return p;
    }
    /// <summary>
    /// Two perpendicular families, at 0 and 90 degrees, sharing the dash list {25.4, -12.7}, whose
    /// magnitudes total 38.1.
    /// </summary>
    public HatchPattern Hound()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "HOUND";
        // Offset (6.35, 1.5875), where 6.35 = 4 × 1.5875.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 6.35d }, Y = new Expression<double>() { Value = 1.5875d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        25.4d , -12.7d,
                    },
        });

        // Mirrors the horizontal family. Its Offset (-1.5875, -6.35) uses the same two magnitudes,
        // swapped and negated.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -1.5875d }, Y = new Expression<double>() { Value = -6.35d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        25.4d , -12.7d,
                    },
        });

        return p;
    }
    /// <summary>
    /// Three horizontal families with the same Offset (0, 9.525) and Origins at Y 0, 3.175 and
    /// 6.35. They split the 9.525 step into equal thirds, since 3 × 3.175 = 9.525.
    /// </summary>
    public HatchPattern Insul()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "INSUL";
        // This family sets no Dashes, unlike the two that follow, which share {3.175, -3.175}.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 9.5250d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 9.5250d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 3.1750d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -3.175000d,
                    },
        });

        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 9.5250d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 6.35000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -3.175000d,
                    },
        });

        return p;
    }
    /// <summary>
    /// A single horizontal family with Offset Y 3.175 and no Dashes; the smallest pattern in this
    /// group.
    /// </summary>
    public HatchPattern Line()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "LINE";
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 3.1750d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        return p;
    }
    /// <summary>
    /// One horizontal family whose dash list holds six values, two of them zero.
    /// </summary>
    public HatchPattern Mudst()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "MUDST";
        // Offset (12.7, 6.35), with 12.7 = 2 × 6.35. The dash values 6.35, -6.35, 0, -6.35, 0,
        // -6.35 have absolute values summing to 5 × 6.35 = 31.75.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 12.7d }, Y = new Expression<double>() { Value = 6.35d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        6.35000d , -6.35000d, 0.00000d, 
                        -6.35000d, 0.00000d, -6.35000d,
                    },
        });

        return p;
    }
    /// <summary>
    /// Two undashed perpendicular families, each spaced 3.175. Square uses the same geometry with
    /// dashes added.
    /// </summary>
    public HatchPattern Net()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "NET";
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 3.1750d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        // The vertical family's step is written as (-3.175, 0), where the horizontal family's is
        // written as (0, 3.175).
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -3.17500d }, Y = new Expression<double>() { Value = 00000d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        return p;
    }
    /// <summary>
    /// Three undashed families at 0, 60 and 120 degrees, all starting at the origin.
    /// </summary>
    public HatchPattern Net3()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "NET3";
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 3.1750d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        // Offset (-2.74963066, 1.5875) has length √(7.5605 + 2.5202) ≈ √10.0807 ≈ 3.175, the same
        // as the horizontal spacing.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 60,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -2.74963066d }, Y = new Expression<double>() { Value = 1.58750d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        // Same X as the 60 degree family, with Y negated.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 120,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -2.74963066d }, Y = new Expression<double>() { Value = -1.5875d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        return p;
    }
    /// <summary>
    /// Three undashed horizontal families sharing Offset Y 6.35, with Origins at Y 0, 0.79375 and
    /// 1.5875. They step by 0.79375, a quarter of 3.175.
    /// </summary>
    public HatchPattern Plast()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "PLAST";
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 6.3500d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        // The second and third families carry Offset X -2.74963066 where the first carries 0.
        // Plasti uses 0 for every one of its families.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -2.74963066d }, Y = new Expression<double>() { Value = 6.350d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 0.793750d } },
        });

        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -2.74963066d }, Y = new Expression<double>() { Value = 6.350d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 1.58750d } },
        });

        return p;
    }
    /// <summary>
    /// Four undashed horizontal families with the same Offset (0, 6.35). Their Origin Y values are
    /// 0, 0.79375, 1.5875 and 3.96875, and the first three match Plast's.
    /// </summary>
    public HatchPattern Plasti()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "PLASTI";
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 6.35000d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 6.35000d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 0.793750d } },
        });

        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 6.35000d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 1.58750d } },
        });

        // 3.96875 is 5 × 0.79375, so this family starts 2.38125 above the third one (3.96875 -
        // 1.5875).
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 6.35000d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 3.96875d } },
        });

        return p;
    }
    /// <summary>
    /// Two 45 degree families with the same Offset (-1.68379802, 1.68379802). Its length is
    /// 1.68379802 × √2 ≈ 2.38125.
    /// </summary>
    public HatchPattern Sacncr()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "SACNCR";
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 45,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -1.68379802d }, Y = new Expression<double>() { Value = 1.68379802d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        // Shifted 1.6838 along X, with dash list {0, -2.38125}. The magnitude 2.38125 equals the
        // length of the shared Offset worked out above.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 45,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -1.68379802d }, Y = new Expression<double>() { Value = 1.68379802d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 1.68380d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        0.00000d , -2.38125d,
                    },
        });

        return p;
    }
    /// <summary>
    /// Same 0 and 90 degree geometry as Net. Both families here carry the dash list {3.175,
    /// -3.175}, whose magnitudes total 6.35.
    /// </summary>
    public HatchPattern Square()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "SQUARE";
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 3.1750d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -3.175000d,
                    },
        });

        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -3.17500d }, Y = new Expression<double>() { Value = 00000d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -3.175000d,
                    },
        });

        return p;
    }
    /// <summary>
    /// Built like Hex: families at 0, 60 and 120 degrees, horizontal Offset Y 5.49926, and the same
    /// angled Offsets paired with the same angles. The dash list here is {3.175, -3.175}, and the
    /// families are added in the order 0, 60, 120.
    /// </summary>
    public HatchPattern Stars()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "STARS";
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 5.49926d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -3.175000d,
                    },
        });

        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 60,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -4.76249886d }, Y = new Expression<double>() { Value = 2.74963d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -3.175000d,
                    },
        });

        // Only the 120 degree family is moved off the origin, to (1.5875, 2.74963). That is half
        // of 3.175 in X and 3.175 × sin 60° in Y.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 120,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -4.76249886d }, Y = new Expression<double>() { Value = -2.74963d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 1.58750d }, Y = new Expression<double>() { Value = 2.74963d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -3.175000d,
                    },
        });

        return p;
    }
    /// <summary>
    /// Two undashed 45 degree families with Offset (-2.24506403, 2.24506403), whose length is
    /// 2.24506403 × √2 ≈ 3.175. The second starts at Origin Y 1.5875, half that length.
    /// </summary>
    public HatchPattern Steel()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "STEEL";
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 45,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -2.24506403d }, Y = new Expression<double>() { Value = 2.24506403d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 45,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -2.24506403d }, Y = new Expression<double>() { Value = 2.24506403d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 1.5875d } },
        });

        return p;
    }
    /// <summary>
    /// Six families: one horizontal, three vertical, and one each at 60 and 120 degrees, the most
    /// of any pattern here. Most Offsets use the pair (±12.7, 21.997), where 21.997 ≈ 12.7 × √3.
    /// </summary>
    public HatchPattern Swamp()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "SWAMP";
        // The dash list {3.175, -22.225} has magnitudes summing to 25.4, twice the 12.7 in the
        // Offset.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 12.7d }, Y = new Expression<double>() { Value = 21.997d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -22.22500d,
                    },
        });

        // The three vertical families share one Offset and differ only in Origin X and dash list.
        // Each vertical dash list sums in magnitude to 43.9941, about 2 × 21.997; for example,
        // 1.5875 + 42.4066 = 43.9941.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -12.7d }, Y = new Expression<double>() { Value = 21.997d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 1.58750d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        1.58750d , -42.4066d,
                    },
        });

        // Origin X 1.98438 is 1.5875 + 0.39688. The next family's 1.19062 is 1.5875 - 0.39688, so
        // the pair sits evenly on either side of the first vertical family.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -12.7d }, Y = new Expression<double>() { Value = 21.997d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 1.98438d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        1.27000d , -42.7241d,
                    },
        });

        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -12.7d }, Y = new Expression<double>() { Value = 21.997d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 1.19062d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        1.27000d , -42.7241d,
                    },
        });

        // Offset (-12.69996, 21.99702) matches (-12.7, 21.997) to about four decimals, with more
        // digits written out. Its dash magnitudes 1.016 + 24.384 total 25.4.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 60,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -12.699960805d }, Y = new Expression<double>() { Value = 21.997022628d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 2.38125d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        1.01600d , -24.384d,
                    },
        });

        // Offset (-25.39996, 0.0000226): X is about twice 12.7 and Y is effectively zero. This
        // family starts at Origin X 0.79375, half of 1.5875.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 120,
            Offset = new PointEntry() { X = new Expression<double>() { Value = -25.399960805d }, Y = new Expression<double>() { Value = 2.2629999999999998E-05d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 0.79375d }, Y = new Expression<double>() { Value = 00000d } },
            Dashes = new BusinessCollection<double>()
                    {
                        1.01600d , -24.384d,
                    },
        });

        return p;
    }
    /// <summary>
    /// Two horizontal families with Offset Y 6.35. The first has no Dashes. The second, dashed
    /// {3.175, -3.175}, starts halfway up the step at Origin Y 3.175.
    /// </summary>
    public HatchPattern Trans()
    {
        HatchPattern p = new HatchPattern();
        p.Name = "TRANS";
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 6.3500d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 00000d } },
        });

        // 3.175 is exactly half of the 6.35 Offset Y, and the dash magnitudes 3.175 + 3.175 also
        // total 6.35.
        p.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 6.35000d } },
            Origin = new PointEntry() { X = new Expression<double>() { Value = 00000d }, Y = new Expression<double>() { Value = 3.17500d } },
            Dashes = new BusinessCollection<double>()
                    {
                        3.175000d , -3.175000d,
                    },
        });

        return p;
    }
    }
}
