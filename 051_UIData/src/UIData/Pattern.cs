/*
 * Builds named hatch-pattern definitions entirely from literal numbers. Each public method in this
 * part of ComplexPrimitive creates a new HatchPattern, sets its Name and appends a fixed sequence
 * of grPatternLine entries before returning it. Each entry sets an Angle (values such as 0, 90,
 * 135 and -32.5 appear), an Origin point and an Offset point, with every coordinate wrapped in an
 * Expression<double> whose Value is a constant. Most entries also set Dashes, a list of signed
 * lengths. No method reads or changes fields of the ComplexPrimitive instance, so the methods need
 * no call order and can be called any number of times. Many of the lengths are fractions or
 * multiples of 25.4, such as 12.7, 6.35, 3.175 and 1.5875.
 */
using GUIT;

using CommonT;



namespace UIData

{
   /// <summary> 复杂图元 </summary> 
    public partial class ComplexPrimitive : BusinessBase, IPrimitive, IDetail
    {
      /// <summary> 砂 </summary>
    public HatchPattern ARSand()
    {

        // A new HatchPattern is built on every call, so the lines added below go into this call's
        // object and not into one kept between calls.
        HatchPattern hatchPattern1 = new HatchPattern();
        // The name is a fixed string literal that identifies which pattern this builder produced.
        hatchPattern1.Name = "AR-SAND";
        // First of four entries, at Angle 37.5 from origin (0, 0). Its Dashes alternate zero with
        // negative values: six entries, three of them 0. The magnitudes sum to 38.608 + 43.18 +
        // 41.275 = 123.063.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 37.5,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -1.6000313 },
                Y = new Expression<double>() { Value = 48.94132373 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 0, -38.608, 0, -43.18, 0, -41.275 }
        });
        // Second entry, at Angle 7.5, with the same zero/negative alternation. Its magnitudes sum
        // to 20.828 + 34.798 + 13.335 = 68.961.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 7.5,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 44.95232831 },
                Y = new Expression<double>() { Value = 71.68251006 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 0, -20.828, 0, -34.798, 0, -13.335 }
        });
        // Third entry, at Angle -32.5. It is the first whose Origin is not (0, 0): X is -31.242.
        // Its Dashes magnitudes sum to 12.7 + 45.72 + 59.69 = 118.11.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = -32.5,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 79.09923702 },
                Y = new Expression<double>() { Value = 0.14371847 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = -31.242 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 0, -12.7, 0, -45.72, 0, -59.69 }
        });
        // Fourth entry, at Angle -42.5. It shares the (-31.242, 0) Origin of the previous entry.
        // The order of the four Add calls is the order the lines take in grPatternLines.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = -42.5,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 76.35564525 },
                Y = new Expression<double>() { Value = 22.29293233 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = -31.242 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 0, -6.35, 0, -29.972, 0, -34.29 }
        });
        // Returns the four-line pattern as built, with no checks on the values.
        return hatchPattern1;
    }

      /// <summary> 盒子 </summary>
    public HatchPattern Box()
    {

        HatchPattern hatchPattern1 = new HatchPattern();
        // Name of the pattern built here, eight lines in total.
        hatchPattern1.Name = "BOX";
        // First vertical entry (Angle 90), at X 0, repeated by an Offset with X -25.4. It sets no
        // Dashes, so that property keeps whatever value a new grPatternLine starts with.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -25.4 },
                Y = new Expression<double>() { Value = 0 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            }
        });
        // Second undashed vertical entry, at Origin X 6.35. Within each 25.4 repeat it sits 6.35
        // from the first.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -25.4 },
                Y = new Expression<double>() { Value = 0 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 6.35 },
                Y = new Expression<double>() { Value = 0 },
            }
        });
        // First of four Angle 0 entries, each with Offset Y 25.4. Their Origin Y values are 0,
        // 6.35, 12.7 and 19.05, which puts four rows 6.35 apart inside one 25.4 repeat. This one
        // and the next start their Dashes with -6.35 and then 6.35, one period of 12.7.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 25.4 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { -6.35, 6.35 }
        });
        // Same as the previous entry, one row up at Y 6.35, with the same negative-first Dashes
        // order.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 25.4 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 6.35 },
            },
            Dashes = new BusinessCollection<double> { -6.35, 6.35 }
        });
        // Row at Y 12.7. Its Dashes reverse the sign order to 6.35 then -6.35, so over the same
        // 12.7 period the positive entry falls where the two rows below have their negative one.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 25.4 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 12.7 },
            },
            Dashes = new BusinessCollection<double> { 6.35, -6.35 }
        });
        // Last horizontal row, at Y 19.05, with the same positive-first Dashes as the row at 12.7.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 25.4 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 19.05 },
            },
            Dashes = new BusinessCollection<double> { 6.35, -6.35 }
        });
        // Vertical entry at Origin X 12.7 with positive-first Dashes of period 12.7. With the
        // undashed verticals at 0 and 6.35, the vertical X positions mirror the horizontal Y
        // positions 0, 6.35, 12.7 and 19.05.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -25.4 },
                Y = new Expression<double>() { Value = 0 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 12.7 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 6.35, -6.35 }
        });
        // Last vertical entry, at X 19.05. It uses the same Offset and Dashes as the one at 12.7.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -25.4 },
                Y = new Expression<double>() { Value = 0 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 19.05 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 6.35, -6.35 }
        });
        // Returns the eight-line pattern.
        return hatchPattern1;
    }

     /// <summary> 黄铜 </summary>
    public HatchPattern Brass()
    {

        HatchPattern hatchPattern1 = new HatchPattern();
        // Name of this two-line pattern.
        hatchPattern1.Name = "BRASS";
        // Undashed Angle 0 entry repeated every 6.35 in Y.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 6.35 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            }
        });
        // Second horizontal entry, at Origin Y 3.175, exactly half of the 6.35 spacing, so it
        // falls midway between the undashed rows. Its Dashes of 3.175 and -1.5875 give a period of
        // 4.7625.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 6.35 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 3.175 },
            },
            Dashes = new BusinessCollection<double> { 3.175, -1.5875 }
        });
        // Returns the two-line pattern.
        return hatchPattern1;
    }

       /// <summary> 砖 </summary>
    public HatchPattern Brick()
    {
        HatchPattern hatchPattern1 = new HatchPattern();
        // Name of this three-line pattern.
        hatchPattern1.Name = "BRICK";
        // Undashed Angle 0 entry repeated every 6.35 in Y.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 6.35 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            }
        });
        // Vertical entry at X 0, repeated by an Offset of X -12.7. Its Dashes of 6.35 then -6.35
        // give a period of 12.7, twice the horizontal spacing.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -12.7 },
                Y = new Expression<double>() { Value = 0 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 6.35, -6.35 }
        });
        // Vertical entry at X 6.35, half of 12.7, with the Dashes sign order reversed. Where the
        // previous entry has its positive 6.35 this one has its negative 6.35, so the two
        // alternate down their columns.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -12.7 },
                Y = new Expression<double>() { Value = 0 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 6.35 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { -6.35, 6.35 }
        });
        // Returns the three-line pattern.
        return hatchPattern1;
    }


    /// <summary> 砖石 </summary>
    public HatchPattern Brstone()
    {
        HatchPattern hatchPattern1 = new HatchPattern();
        // Name of this eight-line pattern.
        hatchPattern1.Name = "BRSTONE";
        // Undashed Angle 0 entry repeated every 8.382 in Y. The value 8.382 also sets the Dashes
        // lengths and the Y steps below.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 8.382 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            }
        });
        // Vertical entry at X 22.86 with Offset (-12.7, 8.382). Its Dashes of 8.382 and -8.382
        // give a period of 16.764, twice the row height.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -12.7 },
                Y = new Expression<double>() { Value = 8.382 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 22.86 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 8.382, -8.382 }
        });
        // Vertical entry at X 20.32, 2.54 to the left of the previous one, with the same Offset
        // and Dashes.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -12.7 },
                Y = new Expression<double>() { Value = 8.382 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 20.32 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 8.382, -8.382 }
        });
        // First of five Angle 0 entries at Origin X 22.86. Their Y values rise by 1.397 each
        // (1.397, 2.794, 4.191, 5.588, 6.985), and 6 × 1.397 = 8.382, so they split one row height
        // into six equal steps. Dashes of -22.86 then 2.54 give a period of 25.4; the 2.54 matches
        // the gap between the two vertical Origin X values, 22.86 - 20.32.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -12.7 },
                Y = new Expression<double>() { Value = 8.382 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 22.86 },
                Y = new Expression<double>() { Value = 1.397 },
            },
            Dashes = new BusinessCollection<double> { -22.86, 2.54 }
        });
        // Second short horizontal entry, at Y 2.794, with the same Offset and Dashes as the first.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -12.7 },
                Y = new Expression<double>() { Value = 8.382 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 22.86 },
                Y = new Expression<double>() { Value = 2.794 },
            },
            Dashes = new BusinessCollection<double> { -22.86, 2.54 }
        });
        // Third short horizontal entry, at Y 4.191, which is 3 × 1.397.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -12.7 },
                Y = new Expression<double>() { Value = 8.382 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 22.86 },
                Y = new Expression<double>() { Value = 4.191 },
            },
            Dashes = new BusinessCollection<double> { -22.86, 2.54 }
        });
        // Fourth short horizontal entry, at Y 5.588, which is 4 × 1.397.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -12.7 },
                Y = new Expression<double>() { Value = 8.382 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 22.86 },
                Y = new Expression<double>() { Value = 5.588 },
            },
            Dashes = new BusinessCollection<double> { -22.86, 2.54 }
        });
        // Fifth and last short horizontal entry, at Y 6.985, which is 5 × 1.397 and one step below
        // the next row at 8.382.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -12.7 },
                Y = new Expression<double>() { Value = 8.382 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 22.86 },
                Y = new Expression<double>() { Value = 6.985 },
            },
            Dashes = new BusinessCollection<double> { -22.86, 2.54 }
        });
        // Returns the eight-line pattern.
        return hatchPattern1;
    }

     /// <summary> 泥浆 </summary>
    public HatchPattern Clay()
    {

        HatchPattern hatchPattern1 = new HatchPattern();
        // Name of this four-line pattern.
        hatchPattern1.Name = "CLAY";
        // Undashed Angle 0 entry repeated every 4.7625 in Y.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 4.7625 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            }
        });
        // Undashed entry at Y 0.79375, which is 4.7625 / 6.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 4.7625 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0.79375 },
            },
        });
        // Undashed entry at Y 1.5875, which is 2 × 0.79375. The three undashed rows are therefore
        // evenly stacked at the bottom of each 4.7625 repeat.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 4.7625 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 1.5875 },
            },
        });
        // The only dashed entry, at Y 3.175, which is 4 × 0.79375. Its Dashes of 4.7625 and -3.175
        // give a period of 7.9375.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 4.7625 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 3.175 },
            },
            Dashes = new BusinessCollection<double> { 4.7625, -3.175 }
        });
        // Returns the four-line pattern.
        return hatchPattern1;
    }

     /// <summary> 软木 </summary>
    public HatchPattern Cork()
    {
        HatchPattern hatchPattern1 = new HatchPattern();
        // Name of this four-line pattern.
        hatchPattern1.Name = "CORK";
        // Undashed Angle 0 entry repeated every 3.175 in Y.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 3.175 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            }
        });
        // First of three Angle 135 entries that share Offset (-6.35000274, -6.35000274) and Origin
        // Y -1.5875. Their Origin X values step by 0.79375 (1.5875, 2.38125, 3.175). Each Dashes
        // length of 4.49013 is 3.175 × √2 rounded to five decimals (3.175 × 1.41421 ≈ 4.49013),
        // giving a period of 8.98026.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 135,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -6.35000274 },
                Y = new Expression<double>() { Value = -6.35000274 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 1.5875 },
                Y = new Expression<double>() { Value = -1.5875 },
            },
            Dashes = new BusinessCollection<double> { 4.49013, -4.49013 }
        });
        // Second diagonal entry, 0.79375 to the right of the first, with the same Offset and
        // Dashes.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 135,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -6.35000274 },
                Y = new Expression<double>() { Value = -6.35000274 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 2.38125 },
                Y = new Expression<double>() { Value = -1.5875 },
            },
            Dashes = new BusinessCollection<double> { 4.49013, -4.49013 }
        });
        // Third diagonal entry, at X 3.175. That X equals the horizontal row spacing.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 135,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -6.35000274 },
                Y = new Expression<double>() { Value = -6.35000274 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 3.175 },
                Y = new Expression<double>() { Value = -1.5875 },
            },
            Dashes = new BusinessCollection<double> { 4.49013, -4.49013 }
        });
        // Returns the four-line pattern.
        return hatchPattern1;
    }


      /// <summary> 十字 </summary>
    public HatchPattern Cross()
    {

        HatchPattern hatchPattern1 = new HatchPattern();
        // Name of this two-line pattern.
        hatchPattern1.Name = "CROSS";
        // Horizontal entry repeated by Offset (6.35, 6.35). Dashes of 3.175 then -9.525 give a
        // period of 12.7, twice the 6.35 offset.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 6.35 },
                Y = new Expression<double>() { Value = 6.35 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 3.175, -9.525 }
        });
        // Vertical entry with Offset (-6.35, 6.35) and the same Dashes. Its Origin (1.5875,
        // -1.5875) places it half of the 3.175 first Dashes entry to the right of, and below, the
        // first entry's Origin.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 90,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = -6.35 },
                Y = new Expression<double>() { Value = 6.35 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 1.5875 },
                Y = new Expression<double>() { Value = -1.5875 },
            },
            Dashes = new BusinessCollection<double> { 3.175, -9.525 }
        });
        // Returns the two-line pattern.
        return hatchPattern1;
    }

      /// <summary> 虚线 </summary>
    public HatchPattern Dash()
    {

        HatchPattern hatchPattern1 = new HatchPattern();
        // Name of the single-line pattern built here.
        hatchPattern1.Name = "DASH";
        // The only entry: Angle 0 with Offset (3.175, 3.175). Its Dashes of equal 3.175 magnitudes
        // give a period of 6.35, twice either Offset component.
        hatchPattern1.grPatternLines.Add(new grPatternLine()
        {
            Angle = 0,
            Offset = new PointEntry()
            {
                X = new Expression<double>() { Value = 3.175 },
                Y = new Expression<double>() { Value = 3.175 },
            },
            Origin = new PointEntry()
            {
                X = new Expression<double>() { Value = 0 },
                Y = new Expression<double>() { Value = 0 },
            },
            Dashes = new BusinessCollection<double> { 3.175, -3.175 }
        });
        // Returns the one-line pattern.
        return hatchPattern1;
    }

    }
}
