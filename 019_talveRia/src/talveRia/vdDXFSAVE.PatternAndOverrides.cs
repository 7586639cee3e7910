/*
 * Writes three kinds of DXF output: the pattern part of a hatch, dimension-style overrides for
 * leaders and dimensions, and a count taken from the document. addpattern writes the pattern type,
 * angle and scale, then pattern line definitions. These come from the hatch's own pattern, or for
 * '_USER' fills from fixed line families spaced by the current view size. The two override writers
 * share adddimovewriteheader: each opens the ACAD/DSTYLE brace when it finds its first override
 * and closes it only if something was written. Each override is a 1070 record with the variable's
 * group code followed by its value. calcall adds up the entity, block, layer and layout counts of
 * MainDoc.
 */
using System;
using MiviTro.AsciiFiles;
using System.Windows.Forms;

using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Geometry;
using MiviTro.Serialize;
using MiviTro.Render;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.dSettings;
using MiviTro.Professional.ImpExpUtils;
using MiviTro.Actions;
using MiviTro.Professional.Utils;
using MiviTro.Professional.Constants;
using MiviTro.DrawElements;
using MiviTro.Professional.GUI;



namespace talveRia
{
    public partial class vdDXFSAVE
    {
        //************************************** addpattern
        void addpattern(string name, MiviTro.Professional.vdObjects.vdHatchProperties myhatch)
        {
            // Writes the pattern records of a hatch: the type (75/76), then for non-solid fills
            // the angle, scale and pattern line definitions, and finally one seed point. The
            // rotation matrix is rebuilt for each line family before it is used.
            MiviTro.Geometry.Matrix rotmat = new MiviTro.Geometry.Matrix();
            // The name is compared upper-cased, so 'solid' and 'SOLID' take the same path.
            name = name.ToUpper();
            AddRecord(75, "0");
            // Code 76 is the pattern type: SOLID is written as 1 (predefined), '_USER' as 0
            // (user-defined) and every other name as 2 (custom).
            if (name == "SOLID")
                AddRecord(76, "1");
            else
                if (name == "_USER")
                    AddRecord(76, "0");
                else
                    AddRecord(76, "2");
            

            // Solid fills skip the angle, scale and line definitions and go straight to the seed
            // point.
            if (name != "SOLID")
            {
                //write angle
                Double ang = myhatch.HatchAngle * 180.0 / Math.PI;
                AddRecord(52, ang);
                // Named patterns write the hatch scale, and write line definitions only when the
                // fill mode is the ANSI pattern mode; any other fill mode stops after the scale.
                if (name != "_USER")
                {
                    //write scale
                    AddRecord(41, myhatch.HatchScale);
                    int isdouble;
                    // The double flag 77 is 1 only for the Ansi31 fill mode.
                    if (myhatch.FillMode == VdConstFill.VdFillModeAnsi31)
                        isdouble = 1;
                    else
                        isdouble = 0;
                    //write pattern type
                    if (myhatch.FillMode == VdConstFill.VdFillModeAnsiPattern)
                    {
                        //write is double
                        //write the pattern 
                        int cnt = myhatch.HatchPattern.PatternLines.Count;
                        //write pattern lines 
                        AddRecord(77, isdouble.ToString());
                        //write line count lines
                        AddRecord(78, cnt.ToString());
                        // Each pattern line writes its angle in degrees (53), base point (43/44),
                        // offset (45/46) and dash count (79), then one 49 record per dash; a null
                        // or empty dash list writes a count of 0.
                        foreach (grPatternLine patt in myhatch.HatchPattern.PatternLines)
                        {
                            rotmat = new MiviTro.Geometry.Matrix();
                            rotmat.RotateZMatrix(patt.Angle);
                            gPoint offset = new gPoint(patt.Offset);
                            ang = patt.Angle * 180.0 / Math.PI;
                            //write angle
                            AddRecord(53, ang);
                            //write origin
                            AddRecord(43, patt.Origin.x);
                            AddRecord(44, patt.Origin.y);
                            //write offset
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            //write dash count
                            if ((patt.Dashes != null) && (patt.Dashes.Count!=0))
                            {
                                //write dash count 
                                AddRecord(79, patt.Dashes.Count.ToString());
                                foreach (Double dash in patt.Dashes)
                                {
                                    //write dash
                                    AddRecord(49, dash);
                                }
                            }
                            else
                                //write 0
                                AddRecord(79, "0");

                        }
                    }
                }
                else
                {
                    Double R = 1.0;
                    // '_USER' fills space their lines by R = 8 × ViewSize / 768 of the active
                    // layout's render, so spacing follows the current view; e.g. a view size of
                    // 768 gives 8 and 96 gives 1. R replaces the hatch scale as code 41 in every
                    // case except Ansi36, Ansi31 and the pattern mode.
                    R = 8.0 * this.MainDoc.ActiveLayOut.Render.ViewSize / 768.0;
                    switch (myhatch.FillMode)
                    {
                        // One line family at 45 degrees; the offset (-R, R) is rotated by the
                        // hatch angle, while the 53 angle stays fixed.
                        case VdConstFill.VdFillModeAnsiHor:
                            AddRecord(41, R);
                            rotmat = new MiviTro.Geometry.Matrix();
                            rotmat.RotateZMatrix(myhatch.HatchAngle);
                            gPoint offset = new gPoint(-R,R,0);
                            offset = rotmat.Transform(offset);

                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 45.0);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            AddRecord(79, "0");
                            break;
                        // Two families at 0 and 90 degrees (77 = 1, 78 = 2), with offsets (0, R)
                        // and (-R, 0) rotated by the hatch angle.
                        case VdConstFill.VdFillModeAnsiVert:
                            AddRecord(41, R);
                            rotmat = new MiviTro.Geometry.Matrix();
                            rotmat.RotateZMatrix(myhatch.HatchAngle);
                            offset = new gPoint(0, R, 0);
                            offset = rotmat.Transform(offset);
                                AddRecord(77, "1");
                                AddRecord(78, "2");
                            AddRecord(53, 0);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            AddRecord(79, "0");
                            offset = new gPoint(-R, 0, 0);
                            offset = rotmat.Transform(offset);
                            AddRecord(53, 90.0);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            AddRecord(79, "0");
                            break;
                        // Two families at 45 and 135 degrees, with offsets (-R, R) and (-R, -R)
                        // rotated by the hatch angle.
                        case VdConstFill.VdFillModeAnsiSlash:
                            AddRecord(41, R);
                            rotmat = new MiviTro.Geometry.Matrix();
                            rotmat.RotateZMatrix(myhatch.HatchAngle);
                            offset = new gPoint(-R, R, 0);
                            offset = rotmat.Transform(offset);
                                AddRecord(77, "1");
                                AddRecord(78, "2");
                            AddRecord(53, 45.0);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            offset = new gPoint(-R, -R, 0);
                            offset = rotmat.Transform(offset);
                            AddRecord(79, "0");
                            AddRecord(53, 135.0);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            AddRecord(79, "0");
                            break;
                        // One family at 135 degrees, with offset (-R, -R) rotated by the hatch
                        // angle.
                        case VdConstFill.VdFillModeAnsiBack:
                            AddRecord(41, R);
                            rotmat = new MiviTro.Geometry.Matrix();
                            rotmat.RotateZMatrix(myhatch.HatchAngle);
                            offset = new gPoint(-R, -R, 0);
                            offset = rotmat.Transform(offset);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 135.0);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            AddRecord(79, "0");
                            break;
                        // One family at 0 degrees, with offset (0, R) rotated by the hatch angle.
                        case VdConstFill.VdFillModeAnsi33:
                            AddRecord(41, R);
                            rotmat = new MiviTro.Geometry.Matrix();
                            rotmat.RotateZMatrix(myhatch.HatchAngle);
                            offset = new gPoint(0, R, 0);
                            offset = rotmat.Transform(offset);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 0.0);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            AddRecord(79, "0");
                            break;
                        // One family at 90 degrees, with offset (-R, 0) rotated by the hatch
                        // angle.
                        case VdConstFill.VdFillModeAnsi34:
                            AddRecord(41, R);
                            rotmat = new MiviTro.Geometry.Matrix();
                            rotmat.RotateZMatrix(myhatch.HatchAngle);
                            offset = new gPoint(-R, 0, 0);
                            offset = rotmat.Transform(offset);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 90.0);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            AddRecord(79, "0");
                            break;
                        // Uses the hatch scale rather than R: the scale as 41 and one family at
                        // the hatch angle in degrees, based at the origin, with the offset written
                        // directly as (0, HatchScale).
                        case VdConstFill.VdFillModeAnsi36:
                            AddRecord(41, myhatch.HatchScale);
                            rotmat = new MiviTro.Geometry.Matrix();
                            rotmat.RotateZMatrix(myhatch.HatchAngle);
                            offset = new gPoint(-R*2, R*2, 0);
                            offset = rotmat.Transform(offset);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            ang = myhatch.HatchAngle * 180.0 / Math.PI;
                            AddRecord(53, ang);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, 0);
                            AddRecord(46, myhatch.HatchScale);
                            AddRecord(79, "0");
                            break;
                        // Two families at the hatch angle and 90 degrees beyond it, with unit
                        // offsets (0,1) and (-1,0) rotated by the hatch angle, and the hatch scale
                        // as 41. For an angle of 0 the 53 values are 0 and 90 and the offsets stay
                        // (0,1) and (-1,0).
                        case VdConstFill.VdFillModeAnsi31:
                            AddRecord(41, myhatch.HatchScale);
                            rotmat = new MiviTro.Geometry.Matrix();
                            rotmat.RotateZMatrix(myhatch.HatchAngle);
                            offset = new gPoint(0, 1, 0);
                            offset = rotmat.Transform(offset);

                            AddRecord(77, "1");
                            AddRecord(78, "2");
                            ang = myhatch.HatchAngle * 180.0 / Math.PI;
                            AddRecord(53, ang);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            AddRecord(79, "0");
                            
                            offset = new gPoint(-1, 0, 0);
                            offset = rotmat.Transform(offset);

                            

                            ang = myhatch.HatchAngle * 180.0 / Math.PI+90;
                            AddRecord(53, ang);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, offset.x);
                            AddRecord(46, offset.y);
                            AddRecord(79, "0");
                            break;
                        // Writes the hatch's own pattern lines in the same form as the
                        // named-pattern branch, except that the double flag is always 0.
                        case VdConstFill.VdFillModeAnsiPattern:
                            //write the pattern 
                            int cnt = myhatch.HatchPattern.PatternLines.Count;
                            //write pattern lines 
                            AddRecord(41, myhatch.HatchScale);
                            AddRecord(77, "0");
                            //write line count lines
                            AddRecord(78, cnt.ToString());
                            foreach (grPatternLine patt in myhatch.HatchPattern.PatternLines)
                            {
                                rotmat = new MiviTro.Geometry.Matrix();
                                rotmat.RotateZMatrix(patt.Angle);
                                offset = new gPoint(patt.Offset);
                                ang = patt.Angle * 180.0 / Math.PI;
                                //write angle
                                AddRecord(53, ang);
                                //write origin
                                AddRecord(43, patt.Origin.x);
                                AddRecord(44, patt.Origin.y);
                                //write offset
                                AddRecord(45, offset.x);
                                AddRecord(46, offset.y);
                                //write dash count
                                if ((patt.Dashes != null) && (patt.Dashes.Count != 0))
                                {
                                    //write dash count 
                                    AddRecord(79, patt.Dashes.Count.ToString());
                                    foreach (Double dash in patt.Dashes)
                                    {
                                        //write dash
                                        AddRecord(49, dash);
                                    }
                                }
                                else
                                    //write 0
                                    AddRecord(79, "0");
                            }
                            break;
                    }

                }

            }

            // Seed point count 98 = 1 at (0,0), written for every pattern type, including SOLID.
            AddRecord(98, "1");
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
        }

        //************************************** adddimovewriteheader
        void adddimovewriteheader()
        {
            // Opens an ACAD extended-data group that holds a DSTYLE override list: 1001 names the
            // application, 1000 names the list and 1002 '{' starts it. Callers must write the
            // matching 1002 '}' once their pairs are done.
            AddRecord(1001, "ACAD");
            AddRecord(1000, "DSTYLE");
            AddRecord(1002, "{");
        }

        /// <summary>
        /// Writes leader overrides only for values that differ from fixed constants: overall scale
        /// from 1.0 (code 40), arrow size from 0.2 (41), text offset from 0.09 (147), and the
        /// middle vertical position as 77 = 0. The comparisons are exact, so a value that only
        /// rounds to one of these constants is still written.
        /// </summary>
        void AddOvewriteLeaderValues(vdLeader mylead)
        {
            // valueadded makes the header appear once, before the first pair, and decides whether
            // the closing brace is written; with no overrides, nothing at all is written.
            bool valueadded = false;
            if (mylead.ScaleOverall!=1.0)
           {
               if (valueadded == false)
               {
                   adddimovewriteheader();
                   valueadded = true;
               }
               AddRecord(1070, "40");
               AddRecord(1040, mylead.ScaleOverall);
           }
            if (mylead.ArrowSize!=0.2)
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "41");
                AddRecord(1040, mylead.ArrowSize);
            }
            if (mylead.TextOffset!=0.09)
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "147");
                AddRecord(1040, mylead.TextOffset);
            }
            if (mylead.TextIsAbove==VdConstDimTextVerJust.vdMiddle )
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "77");
                AddRecord(1070, "0");
            }
              if (valueadded == true)
                AddRecord(1002, "}");
        
        }

        /// <summary>
        /// Writes every dimension property that HasOverwritevalue reports as overridden, in a fixed
        /// order. Each one is a 1070 record holding the variable's group code, followed by the
        /// value: 1040 for reals, 1070 for integers and colours, 1000 for the postfix text and 1005
        /// for the arrow block handle.
        /// </summary>
        void addDimOvewriteValues(vdDimension mydim)
        {
            bool valueadded = false;
            // The first check needs no valueadded test, because nothing can have been written yet.
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimscalefactor))
            {
                adddimovewriteheader();
                valueadded = true;
                AddRecord(1070, "40");
                AddRecord(1040, mydim.ScaleFactor);
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimarrowsize))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "41");
                AddRecord(1040, mydim.ArrowSize);
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimtextheight))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "140");
                AddRecord(1040, mydim.TextHeight);
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimtextdist))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "147");
                AddRecord(1040, mydim.TextDist);
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimtextrotation))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "280");
                // Enum values are written as their underlying integers through GetHashCode.
                AddRecord(1070, mydim.TextHorRotation.GetHashCode().ToString());
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimtextverjust))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "77");
                AddRecord(1070, mydim.TextVerJust.GetHashCode().ToString());
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimtexthorjust))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "73");
                AddRecord(1070, mydim.TextHorRotation.GetHashCode().ToString());
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimtextcolor))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "178");
                // Colours pass through fixColor before being written as integers.
                AddRecord(1070, fixColor(mydim.TextColor));
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimextlinecolor))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "177");
                AddRecord(1070, fixColor(mydim.ExtLineColor));
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimextlinedist1))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "44");
                AddRecord(1040, mydim.ExtLineDist1);
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimextlinedist2))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "42");
                AddRecord(1040, mydim.ExtLineDist2);
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimextlinevisible))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "75");
                // Both extension-line variables (75 and 76) get the inverse of ExtLineVisible.
                // Boolean GetHashCode gives 1 for true, so a visible line writes 0 and a hidden
                // one writes 1.
                AddRecord(1070, (!mydim.ExtLineVisible).GetHashCode().ToString());
                AddRecord(1070, "76");
                AddRecord(1070, (!mydim.ExtLineVisible).GetHashCode().ToString());
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimadecprecision))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "271");
                // The same precision value goes to both 271 and 272.
                AddRecord(1070, mydim.DecimalPrecision.ToString());
                AddRecord(1070, "272");
                AddRecord(1070, mydim.DecimalPrecision.ToString());
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimlinerfscale))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "144");
                AddRecord(1040, mydim.LinearScaleFactor);
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimlineisnvisible))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "282");
                AddRecord(1070, mydim.LineIsInvisible.GetHashCode().ToString());
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimlunitformat))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "277");
                AddRecord(1070, mydim.DimLunit.GetHashCode().ToString());
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimaunit))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "275");
                AddRecord(1070,mydim.DimAunit.GetHashCode().ToString());
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DimAdec))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "179");
                AddRecord(1070, mydim.DimAdec.ToString());
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimtoleArnce))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "71");
                AddRecord(1070, mydim.DimTol.GetHashCode().ToString());
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimToleranceUppervalue))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "47");
                AddRecord(1040, mydim.DimTp);
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimtolerancelowervalue))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "48");
                AddRecord(1040, mydim.DimTm);
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimzerosuppress))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "78");
                // One zero-suppression value fills both 78 and 284.
                AddRecord(1070, mydim.DimZin.GetHashCode().ToString());
                AddRecord(1070, "284");
                AddRecord(1070, mydim.DimZin.GetHashCode().ToString());

            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimAzerosuppress))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "79");
                AddRecord(1070, mydim.DimaZin.GetHashCode().ToString());

            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimpostfix))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "3");
                // The postfix is the only string value here, so it uses a 1000 record instead of
                // 1070.
                AddRecord(1000, mydim.PostString);

            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimlinecolor))
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "176");
                AddRecord(1070, fixColor(mydim.PenColor));

            }
            // The arrow block override is written only when a block is set. Its handle is looked
            // up in the block table by name, and an empty result falls back to the handle of the
            // block named VDDIM_NONE.
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.dimblock) && mydim.ArrowBlock != null)
            {
                if (valueadded == false)
                {
                    adddimovewriteheader();
                    valueadded = true;
                }
                AddRecord(1070, "342");
                string handle = BlockHandles.FindHandleFromBlockTable(mydim.ArrowBlock.Name);
                if (handle =="")
                    handle=BlockHandles.FindHandleFromBlockTable("VDDIM_NONE");
                AddRecord(1005, handle);
            }

            // Closes the DSTYLE list only if the header was opened.
            if (valueadded == true)
                AddRecord(1002, "}");
        }



        //************************* calc all
        long calcall()
        {
            // Adds up the items of MainDoc: model entities, entities of non-xref blocks, twice the
            // block count, layout entities, layers, layouts and a constant 5. The model term uses
            // Count, while every other term counts only items not deleted. E.g. 10 model entities,
            // two blocks (one non-xref with 3 entities), one layout with 4 entities and 2 layers
            // give 10 + 3 + 4 + 4 + 2 + 5 + 1 = 29.
            long calc = 0;
            calc += MainDoc.Model.Entities.Count;
            foreach (vdBlock myblock in MainDoc.Blocks)
            {
                // Xref blocks add no entities but still count toward the doubled block total
                // below.
                if (!myblock.IsXref)
                    calc += myblock.Entities.GetNotDeletedItems().Length;
            }
            calc += MainDoc.Blocks.GetNotDeletedItems().Length * 2;

            foreach (vdLayout lay in MainDoc.LayOuts)
                calc += lay.Entities.GetNotDeletedItems().Length;

            calc += MainDoc.Layers.GetNotDeletedItems().Length;
            calc += 5;
            
            calc += MainDoc.LayOuts.GetNotDeletedItems().Length;
            return calc;
        }//calcall
    }
}
