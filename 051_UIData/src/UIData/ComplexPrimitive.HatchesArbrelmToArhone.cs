/*
 * Builds four predefined hatch patterns as HatchPattern objects. Each method creates a new
 * HatchPattern, sets its Name, and appends grPatternLine entries in a fixed order. Every entry's
 * angle, offset, origin and dash list are hard-coded literals, and each coordinate is wrapped in
 * its own Expression<double> with only Value set. The methods read no fields of ComplexPrimitive
 * and share no state, so they can be called in any order and any number of times. Many literals
 * within one pattern are arithmetically tied to each other, as the comments below show, so editing
 * one number usually means editing its partners.
 */
using System.Drawing.Design;
using System.Xml.Serialization;
using GUIT;

namespace UIData
{
    public partial class ComplexPrimitive : BusinessBase, IPrimitive, IDetail
    {

        /// <summary>
        /// Returns a new pattern named AR-BRELM with eight lines: four at Angle 0 added first, then
        /// four at Angle 90. The horizontal and vertical lines share distances, so the two groups
        /// have to be edited together.
        /// </summary>
        public HatchPattern ARBrelm()
        {
            // A new HatchPattern is created on every call, so editing the returned lines does not
            // change the object returned by any other call of this method.
            HatchPattern model = new HatchPattern();
            model.Name = "AR-BRELM";            
            // First horizontal line, at the pattern origin. Its Offset Y of 135.484 is 67.7418
            // doubled (135.4836), rounded to three places. Its dash entries 193.675 and 9.525 sum
            // to 203.2, the X offset magnitude of the first pair of Angle 90 lines.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 0,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 135.484
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     193.675
                    ,-9.525
                }
            });

            // Same as the first line except for Origin Y 57.15. That 57.15 is also the positive
            // dash length of every Angle 90 line in this pattern, so the two values only stay
            // equal if both are edited.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 0,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 135.484
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 57.15
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     193.675
                    ,-9.525
                }
            });

            // Shorter horizontal line starting at X 50.8, Y 67.7418, which is half of the 135.484
            // offset within rounding. Its entries 92.075 and 9.525 sum to 101.6, the X offset
            // magnitude of the second pair of Angle 90 lines.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 0,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 135.484
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 50.8
                    },
                    Y = new Expression<double>()
                    {
                        Value = 67.7418
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     92.075
                    ,-9.525
                }
            });

            // Matches the previous line but sits 57.15 higher: 67.7418 + 57.15 = 124.8918, stored
            // rounded as 124.892.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 0,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 135.484
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 50.8
                    },
                    Y = new Expression<double>()
                    {
                        Value = 124.892
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     92.075
                    ,-9.525
                }
            });

            // First Angle 90 line. Its dash entries 57.15 and 78.3336 sum to 135.4836, the same
            // span as the horizontal lines' Offset Y. Its X offset of -203.2 matches the 203.2
            // total of the first two horizontal lines' entries.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 90,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = -203.2
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     57.15
                    ,-78.3336
                }
            });

            // Copy of the previous line moved to X -9.525. That is the same magnitude as the
            // negative entry in every horizontal line's Dashes in this pattern.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 90,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = -203.2
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = -9.525
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     57.15
                    ,-78.3336
                }
            });

            // Angle 90 line starting at the same origin (50.8, 67.7418) as the third horizontal
            // line. Its X offset is halved to -101.6 to pair with that line's 101.6 entry total.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 90,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = -101.6
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 50.8
                    },
                    Y = new Expression<double>()
                    {
                        Value = 67.7418
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     57.15
                    ,-78.3336
                }
            });

            // Partner of the previous line at X 41.275, which is 50.8 minus 9.525, the same step
            // that separates the first vertical pair.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 90,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = -101.6
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 41.275
                    },
                    Y = new Expression<double>()
                    {
                        Value = 67.7418
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     57.15
                    ,-78.3336
                }
            });
            // The eight lines come back in the order they were added. Nothing in this method
            // checks that the related values above stay consistent with each other.
            return model;
        }

        /// <summary>
        /// Returns a new two-line pattern named AR-BRSTD that reuses the 67.7418 and 101.6
        /// distances also found in ARBrelm.
        /// </summary>
        public HatchPattern ARBrstd()
        {
            HatchPattern model = new HatchPattern();
            model.Name = "AR-BRSTD"; 
            // Angle 0 line with Offset Y 67.7418. No Dashes collection is assigned, so this line
            // keeps whatever Dashes value a newly constructed grPatternLine holds.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 0,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 67.7418
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                }
            });
            // Angle 90 line whose offset sets both X (-101.6) and Y (67.7418). Its entries 67.7418
            // and -67.7418 have equal magnitude and together span 135.4836, twice the horizontal
            // line's Offset Y.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 90,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = -101.6
                    },
                    Y = new Expression<double>()
                    {
                        Value = 67.7418
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     67.7418
                    ,-67.7418
                }
            });
            return model;
        }

        /// <summary>
        /// Returns a new pattern named AR-CONC holding thirteen lines: nine with a two-entry Dashes
        /// list, then four with a six-entry list. None of the angles is a multiple of 90, and every
        /// Offset sets X and Y to long decimal literals.
        /// </summary>
        public HatchPattern ARComc()
        {
            HatchPattern model = new HatchPattern();
            model.Name = "AR-CONC"; 
            // In each of the nine two-entry lines the negative entry is eleven times the positive
            // one; here 19.05 × 11 = 209.55. The code does not enforce this ratio, so an edit must
            // keep it by hand.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 50,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 182.184669
                    },
                    Y = new Expression<double>()
                    {
                        Value = -15.93908554
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     19.05
                    ,-209.55
                }
            });

            // Angle 355 is 5 degrees short of a full turn. Entries 15.24 and 167.64 again keep the
            // 1:11 ratio (15.24 × 11 = 167.64).
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 355,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = -35.24282598
                    },
                    Y = new Expression<double>()
                    {
                        Value = 191.05664288
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     15.24
                    ,-167.64
                }
            });

            // Fractional angle with a non-zero Origin (15.182, -1.32825); the entries keep the
            // ratio, since 16.19 × 11 = 178.09.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 100.451,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 146.94250167
                    },
                    Y = new Expression<double>()
                    {
                        Value = 175.11668782
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 15.182
                    },
                    Y = new Expression<double>()
                    {
                        Value = -1.32825
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     16.19
                    ,-178.09
                }
            });

            // The entries keep the ratio, since 28.575 × 11 = 314.325. Origin Y 50.8 is shared
            // with the sixth line.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 46.1842,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 271.07904089
                    },
                    Y = new Expression<double>()
                    {
                        Value = -42.04232793
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 50.8
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     28.575
                    ,-314.325
                }
            });

            // The entries keep the ratio, since 24.285 × 11 = 267.135, and the origin (22.5899,
            // 47.2965) is off both axes.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 96.6356,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 237.40423447
                    },
                    Y = new Expression<double>()
                    {
                        Value = 247.42555589
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 22.5899
                    },
                    Y = new Expression<double>()
                    {
                        Value = 47.2965
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     24.285
                    ,-267.135
                }
            });

            // Its Offset differs from the previous line's only from the fourth decimal place on,
            // for example 237.40460581 against 237.40423447 for X. The entries keep the ratio,
            // since 22.86 × 11 = 251.46.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 351.184,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 237.40460581
                    },
                    Y = new Expression<double>()
                    {
                        Value = 247.42511786
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 50.8
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     22.86
                    ,-251.46
                }
            });

            // Reuses the first line's Dashes (19.05, -209.55) but starts from the new origin
            // (25.4, 38.1) at Angle 21.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 21,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 151.61487984
                    },
                    Y = new Expression<double>()
                    {
                        Value = -102.26551852
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 25.4
                    },
                    Y = new Expression<double>()
                    {
                        Value = 38.1
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     19.05
                    ,-209.55
                }
            });

            // Same origin as the previous line and the same Dashes as the second line (15.24,
            // -167.64), at Angle 326.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 326,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 61.80202835
                    },
                    Y = new Expression<double>()
                    {
                        Value = 184.18796612
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 25.4
                    },
                    Y = new Expression<double>()
                    {
                        Value = 38.1
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                    15.24
                    ,-167.64
                }
            });

            // Repeats the third line's Dashes (16.19, -178.09), starting from origin (38.0345,
            // 29.5779).
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 71.4514,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 213.41649077
                    },
                    Y = new Expression<double>()
                    {
                        Value = 81.92285772
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 38.0345
                    },
                    Y = new Expression<double>()
                    {
                        Value = 29.5779
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                    16.19
                    ,-178.09
                }
            });

            // First of four lines whose Dashes hold six entries, with 0 at indexes 0, 2 and 4 and
            // a negative value after each. The list therefore still alternates non-negative and
            // negative values like the two-entry lists. Here the three negative entries total
            // 504.063.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 37.5,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 3.08860325
                    },
                    Y = new Expression<double>()
                    {
                        Value = 84.55503887
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     0
                    ,-165.608
                    ,0
                    ,-170.18
                    ,0
                    ,-168.275
                }
            });

            // Same six-entry layout at Angle 7.5; the negative entries 97.028, 161.798 and 64.135
            // total 322.961.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 7.5,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 66.81966251
                    },
                    Y = new Expression<double>()
                    {
                        Value = 100.18057482
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     0
                    ,-97.028
                    ,0
                    ,-161.798
                    ,0
                    ,-64.135
                }
            });

            // Angle is written as -32.5 rather than 327.5, and this method passes it through
            // unchanged. Origin X -56.642 places the line's start left of the pattern origin. Its
            // negative entries total 524.51.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = -32.5,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 135.59059517
                    },
                    Y = new Expression<double>()
                    {
                        Value = -5.72874399
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = -56.642
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     0
                    ,-63.5
                    ,0
                    ,-198.12
                    ,0
                    ,-262.89
                }
            });

            // Same layout with Angle -42.5 and Origin X -82.042; its negative entries 82.55,
            // 131.572 and 186.69 total 400.812.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = -42.5,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 148.12918139
                    },
                    Y = new Expression<double>()
                    {
                        Value = 25.42649103
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = -82.042
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     0
                    ,-82.55
                    ,0
                    ,-131.572
                    ,0
                    ,-186.69
                }
            });
            // All thirteen lines are returned in Add order: the nine two-entry lines first, then
            // the four six-entry lines.
            return model;
        }

        /// <summary>
        /// Returns a new pattern named AR-HBONE built from two lines whose angles, 45 and 135,
        /// differ by 90 degrees.
        /// </summary>
        public HatchPattern ARHone()
        {
            HatchPattern model = new HatchPattern();
            model.Name = "AR-HBONE";
            // Offset Y 143.68409794 equals 101.6 × √2 (101.6 × 1.41421356 ≈ 143.684). Entries
            // 304.8 and 101.6 stand in a 3:1 ratio and sum to 406.4.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 45,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 143.68409794
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 0
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     304.8
                    ,-101.6
                }
            });
            // Same Offset and Dashes as the first line, turned to 135 degrees. Each Origin
            // coordinate, 71.842, is half of 143.684, and the point lies 101.6 from the pattern
            // origin along the 45-degree direction, since 71.842 × √2 ≈ 101.6.
            model.grPatternLines.Add(new grPatternLine()
            {
                Angle = 135,
                Offset = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 0
                    },
                    Y = new Expression<double>()
                    {
                        Value = 143.68409794
                    }
                },
                Origin = new PointEntry()
                {
                    X = new Expression<double>()
                    {
                        Value = 71.842
                    },
                    Y = new Expression<double>()
                    {
                        Value = 71.842
                    }
                },
                Dashes = new BusinessCollection<double>
                {
                     304.8
                    ,-101.6
                }
            });
            // The two lines are returned with the 45-degree line first.
            return model;
        }
    }
}
