/*
 * Rebuilds hatch, hatch-pattern, pattern-line, dimension-style and three-value tuple objects from
 * a flat array of string tokens. Each method reads its fields from a cursor position in a fixed
 * order, converts them, and returns the advanced cursor, so callers chain calls by passing each
 * return value in as the next start. The read order must match the order the tokens were laid out
 * in, or every later field shifts. An optional member is preceded by a marker token: "!NULL" means
 * its data follows, and any other token sets the member to null and consumes only that one token.
 * Collections are laid out as the marker, an item count, then the items.
 */
using UIData;
using System;
using System.Collections;
using System.Data.SQLite;
using System.Linq;
using System.Collections.Generic;
using GUIT;

namespace SQL
{
    public static partial class OpenSQLite
    {
        private static ArrayList MarkCheck = new ArrayList();
       //Hatchs
        public static int ConvertInsertHantchPropertise(this ComplexPrimitive readString, Hatch hantchPropertise, string[] stringEmp, int count)
        {
            // Indexes the container's points by name so a parsed hatch origin can be swapped for
            // the stored point with the same name; ToDictionary throws ArgumentException if two
            // points share a name.
            Dictionary<string, PointEntry> _pointsDic = readString.Points.ToDictionary(item => item.Name);
            // Fixed order from here: boundary flag, background color, fill color, fill mode,
            // gradient angle, second gradient color, gradient type, hatch angle. Each color helper
            // consumes as many tokens as it needs and returns the next position. Convert.ToBoolean
            // accepts only "True" or "False" in any case and throws FormatException otherwise.
            hantchPropertise.DrawBoundary = Convert.ToBoolean(stringEmp[count]); count++;
            count = ConvertInsertColor(hantchPropertise.FillBKColor, stringEmp, count);
            count = ConvertInsertColor(hantchPropertise.FillColor, stringEmp, count);
            hantchPropertise.FillMode = ConvertConstFill(stringEmp[count]); count++;
            hantchPropertise.GradientAngle = Convert.ToDouble(stringEmp[count]); count++;
            count = ConvertInsertColor(hantchPropertise.GradientColor2, stringEmp, count);
            hantchPropertise.GradientTypeProp = ConvertGradientType(stringEmp[count]); count++;
            hantchPropertise.HatchAngle = Convert.ToDouble(stringEmp[count]); count++;
            // Block section: if the marker is present, Deleted, the entity list, path, unload
            // flag, name, origin and visibility follow in that order; otherwise the block is set
            // to null and only the marker is skipped.
            if (stringEmp[count] == "!NULL")
            {
                count++;
                hantchPropertise.HatchBlock.Deleted = Convert.ToBoolean(stringEmp[count]); count++;
                if (stringEmp[count] == "!NULL")
                {
                    count++;
                    // cou is the number of entity records, each made of name, note, number and
                    // view values. They are written into the existing Entities by index, not
                    // added, so the list must already hold at least cou items; zero or a negative
                    // count reads nothing more.
                    int cou = Convert.ToInt32(stringEmp[count]); count++;
                    for (int j = 0; j < cou; j++)
                    {
                        hantchPropertise.HatchBlock.Entities[j].Last.Name = stringEmp[count]; count++;
                        hantchPropertise.HatchBlock.Entities[j].Last.Note = stringEmp[count]; count++;
                        hantchPropertise.HatchBlock.Entities[j].Last.Number = Convert.ToInt32(stringEmp[count]); count++;
                        count = ConvertInsertDouble(hantchPropertise.HatchBlock.Entities[j].Last.Primitive.View, stringEmp, count);
                    }
                }
                else
                {
                    hantchPropertise.HatchBlock.Entities = null;
                    count++;
                }
                hantchPropertise.HatchBlock.ExternalReferencePath = stringEmp[count]; count++;
                hantchPropertise.HatchBlock.IsXrefUnloaded = Convert.ToBoolean(stringEmp[count]); count++;
                hantchPropertise.HatchBlock.Name = stringEmp[count]; count++;
                count = ConvertInsertPoint(hantchPropertise.HatchBlock.Origin, stringEmp, count);
                if (_pointsDic.ContainsKey(hantchPropertise.HatchBlock.Origin.Name))
                {
                    hantchPropertise.HatchBlock.Origin = _pointsDic[hantchPropertise.HatchBlock.Origin.Name];
                }
                hantchPropertise.HatchBlock.Origin = readString.Points[hantchPropertise.HatchBlock.Origin.Number];
                hantchPropertise.HatchBlock.VisibleOnForms = Convert.ToBoolean(stringEmp[count]); count++;
            }
            else
            {
                hantchPropertise.HatchBlock = null;
                count++;
            }
            // The hatch mode token is read whether or not a block was present, so the cursor must
            // already be past the whole block section here.
            hantchPropertise.HatchMode = ConvertHatchingMethod(stringEmp[count]); count++;
            if (stringEmp[count] == "!NULL")
            {
                count++;
                // The origin is first filled in place from the tokens; if its name matches a
                // container point, the property is then repointed to that stored instance, and the
                // freshly read values are dropped.
                count = ConvertInsertPoint(hantchPropertise.HatchOrigin, stringEmp, count);
                if (_pointsDic.ContainsKey(hantchPropertise.HatchOrigin.Name))
                {
                    hantchPropertise.HatchOrigin = _pointsDic[hantchPropertise.HatchOrigin.Name];
                }
            }
            else
            {
                hantchPropertise.HatchOrigin = null;
                count++;
            }
            // Pattern section: Deleted flag, optional line list, then name. Lines here carry only
            // an angle and dashes, unlike ConvertgrPatternLine, which also reads origin and
            // offset, so the two layouts are not interchangeable.
            if (stringEmp[count] == "!NULL")
            {
              count++; 
              hantchPropertise.HatchPattern.Deleted = Convert.ToBoolean(stringEmp[count]); count++;
              if (stringEmp[count] == "!NULL")
              {
                  count++;
                  int cou = Convert.ToInt32(stringEmp[count]); count++;
                  for (int j = 0; j < cou; j++)
                  {
                      // Lines are filled by index in the existing grPatternLines, so it must
                      // already contain at least cou entries.
                      hantchPropertise.HatchPattern.grPatternLines[j].Angle = Convert.ToDouble(stringEmp[count]);count++;
                      if (stringEmp[count] == "!NULL")
                      {
                          count++;
                          // Dash values are appended to the line's existing Dashes list; for
                          // example "!NULL","2","0.5","0.25" adds 0.5 and 0.25 and moves the
                          // cursor by four.
                          int count1 = Convert.ToInt32(stringEmp[count]);
                          count++;
                          for (int jj = 0; jj < count1; jj++)
                          {
                              hantchPropertise.HatchPattern.grPatternLines[j].Dashes.Add(Convert.ToDouble(stringEmp[count]));
                              count++;
                          }
                      }
                      else
                      {
                          hantchPropertise.HatchPattern.grPatternLines[j].Dashes = null;
                          count++;
                      }
                      
                  }
              }
              else
              {
                  hantchPropertise.HatchPattern.grPatternLines = null;
                  count++;
              }
            hantchPropertise.HatchPattern.Name = stringEmp[count]; count++;
            }
            else
            {
                hantchPropertise.HatchPattern = null;
                count++;
            }
            // Trailing scalars: scale, transparency, then the X and Y directions. Convert.ToByte
            // accepts 0 to 255 and throws OverflowException outside that range.
            hantchPropertise.HatchScale = Convert.ToDouble(stringEmp[count]); count++;
            hantchPropertise.Solid2dTransparency = Convert.ToByte(stringEmp[count]); count++;
            hantchPropertise.Xdir = Convert.ToDouble(stringEmp[count]); count++;
            hantchPropertise.Ydir = Convert.ToDouble(stringEmp[count]); count++;
            return count;
        }
       //DimStyle
        public static int ConvertInsertDimStyle(this DimStyle dimStyle, string[] stringEmp, int count)
        {

            // Only the style name is taken, consuming exactly one token.
            dimStyle.Name = stringEmp[count]; count++;
            return count;
        }
        //Внутренние используеммые функции
        public static int ConvertThreeTuple(this ThreeTuple<double> put, string[] stringEmp, int count)
        {
            put.X = Convert.ToDouble(stringEmp[count]); count++;
            put.Y = Convert.ToDouble(stringEmp[count]); count++;
            put.Z = Convert.ToDouble(stringEmp[count]); count++;
            return count;
        }
        public static int ConvertHatchPatterns(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // With the marker, the next token is the pattern count and each pattern is created
            // fresh and appended to the container's HatchPatterns; for example "!NULL","3" reads
            // three patterns. Any other token adds nothing and skips one position.
            if (stringEmp[count] == "!NULL")
            {
                count++;
                int count1 = Convert.ToInt32(stringEmp[count]);
                count = count + 1;
                for (int i = 0; i < count1; i++)
                {
                    HatchPattern put = new HatchPattern();
                    count = ConvertInsertHatchPattern(put, stringEmp, count);
                    readString.HatchPatterns.Add(put);
                }
            }
            else
            {
                count = count+1;
            }
            return count;
        }
        public static int ConvertHatchPatterns1(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Same layout as ConvertHatchPatterns, but each pattern is read by
            // ConvertInsertHatchPattern1, whose lines fill their points with
            // ConvertInsertPointEntry1 instead of ConvertInsertPointEntry.
            if (stringEmp[count] == "!NULL")
            {
                count++;
                int count1 = Convert.ToInt32(stringEmp[count]);
                count = count + 1;
                for (int i = 0; i < count1; i++)
                {
                    HatchPattern put = new HatchPattern();
                    count = ConvertInsertHatchPattern1(put, stringEmp, count);
                    readString.HatchPatterns.Add(put);
                }
            }
            else
            {
                count = count + 1;
            }
            return count;
        }
        public static int ConvertInsertHatchPattern(this HatchPattern put, string[] stringEmp, int count)
        {
            put.Name = stringEmp[count]; count++;
            // The gate reads the token at absolute index 1 of the array, not at the cursor, so it
            // gives the same answer for every pattern in one array. A value below 8, such as
            // "7.5", makes the Deleted flag and line list follow the name; "8" or more consumes
            // only the name.
            if (Convert.ToDouble(stringEmp[1]) < 8)
            {
                put.Deleted = Convert.ToBoolean(stringEmp[count]); count++;
                if (stringEmp[count] == "!NULL")
                {
                    count++;
                    int count1 = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (int i = 0; i < count1; i++)
                    {
                        grPatternLine grPatternLine = new grPatternLine();
                        // Each line is built fresh and parsed by ConvertgrPatternLine, which
                        // returns the cursor after its angle, origin, offset and dash parts.
                        count = ConvertgrPatternLine(grPatternLine, stringEmp, count);
                        put.grPatternLines.Add(grPatternLine);
                    }
                }
                else
                {
                    count++;
                    put.grPatternLines = null;
                }
            }
            return count;
        }
        public static int ConvertInsertHatchPattern1(this HatchPattern put, string[] stringEmp, int count)
        {
            put.Name = stringEmp[count]; count++;
            // Same gate as in ConvertInsertHatchPattern: the value at index 1 decides whether
            // anything beyond the name is read.
            if (Convert.ToDouble(stringEmp[1]) < 8)
            {
                put.Deleted = Convert.ToBoolean(stringEmp[count]); count++;
                if (stringEmp[count] == "!NULL")
                {
                    count++;
                    int count1 = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (int i = 0; i < count1; i++)
                    {
                        grPatternLine grPatternLine = new grPatternLine();
                        count = ConvertgrPatternLine1(grPatternLine, stringEmp, count);
                        put.grPatternLines.Add(grPatternLine);
                    }
                }
                else
                {
                    count++;
                    put.grPatternLines = null;
                }
            }
            return count;
        }
        public static int ConvertInsertHatchPattern2(this HatchPattern put, string[] stringEmp, int count)
        {
            // Reads only the name, consuming one token, whatever the value at index 1.
            put.Name = stringEmp[count]; count++;
            return count;
        }
        public static int ConvertgrPatternLine(this grPatternLine put, string[] stringEmp, int count)
        {
            // Line layout: angle, optional origin, optional offset, optional dash list. Each
            // optional part follows the marker convention, so an absent part costs exactly one
            // token.
            put.Angle = Convert.ToDouble(stringEmp[count]);count++;
            if (stringEmp[count] == "!NULL")
            {
                count++;
                // A new Point is created and filled from the tokens rather than looked up among
                // the container's points, as the hatch origin is.
                put.Origin = new Point();
                count = ConvertInsertPointEntry(put.Origin, stringEmp, count);
            }
            else
            {
                count++;
                put.Origin = null;
            }
            if (stringEmp[count] == "!NULL")
            {
                count++;
                put.Offset = new Point();
                count = ConvertInsertPointEntry(put.Offset, stringEmp, count);
            }
            else
            {
                count++;
                put.Offset = null;
            }
            if (stringEmp[count] == "!NULL")
            {
                count++;
                // The dash count token is followed by that many values, each appended to Dashes.
                int cou = Convert.ToInt32(stringEmp[count]); count++;
                for (int j = 0; j < cou; j++)
                {
                    put.Dashes.Add(Convert.ToDouble(stringEmp[count])); count++;
                }
            }
            else
            {
                count++;
                put.Dashes = null;
            }
            return count;
        }
        public static int ConvertgrPatternLine1(this grPatternLine put, string[] stringEmp, int count)
        {
            // Same layout as ConvertgrPatternLine; only the point reader differs, so the tokens
            // each origin and offset take depend on ConvertInsertPointEntry1.
            put.Angle = Convert.ToDouble(stringEmp[count]);
            count++;
            if (stringEmp[count] == "!NULL")
            {
                count++;
                put.Origin = new Point();
                count = ConvertInsertPointEntry1(put.Origin, stringEmp, count);
            }
            else
            {
                count++;
                put.Origin = null;
            }
            if (stringEmp[count] == "!NULL")
            {
                count++;
                put.Offset = new Point();
                count = ConvertInsertPointEntry1(put.Offset, stringEmp, count);
            }
            else
            {
                count++;
                put.Offset = null;
            }
            if (stringEmp[count] == "!NULL")
            {
                count++;
                // Dash count then values, appended in order; a count of zero leaves the list
                // unchanged and consumes just the marker and the count.
                int cou = Convert.ToInt32(stringEmp[count]); count++;
                for (int j = 0; j < cou; j++)
                {
                    put.Dashes.Add(Convert.ToDouble(stringEmp[count])); count++;
                }
            }
            else
            {
                count++;
                put.Dashes = null;
            }
            return count;
        }
    }
}
