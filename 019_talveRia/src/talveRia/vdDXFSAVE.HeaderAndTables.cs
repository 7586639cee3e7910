/*
 * Writes the opening parts of a DXF text file for the document in MainDoc: the HEADER section of
 * drawing variables, the CLASSES section, the start of the TABLES section and the VPORT, LTYPE and
 * LAYER tables. Each value goes out through AddRecord as a group code followed by its value, so
 * the order of the calls is the order of the file. Output depends on the version field, which
 * decides the version string, optional variables and extra group codes. Table and record handles
 * come from MainDoc.CreateNewHandle, and each record points back to its table through group 330.
 * AddHeader leaves a blank placeholder line for $HANDSEED and keeps its stream offset in
 * maxhandlepos. AddLayers stores a shared handle in m_plothandle.
 */
using System;
using talveRia;
using MiviTro.Generics;
using MiviTro.Professional.vdCollections;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Professional;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Constants;
using MiviTro.Serialize;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.ModelSpace;
using MiviTro.Professional.ConversionTools;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.TextEditor;
using MiviTro.Professional.vdDrawingUtilities;
namespace talveRia
{
    public partial class vdDXFSAVE
    {
        #region " DXF file save related members"

        #region " Header "
        /// <summary>
        /// Writes the HEADER section as one flat run of variable/value pairs, from SECTION to
        /// ENDSEC. Each variable is a code 9 record holding its name, followed by one or more value
        /// records. Many variables take live settings from MainDoc and its active styles, and the
        /// rest are written as fixed defaults.
        /// </summary>
        private void AddHeader()
        {
            double m_ang;
            Box bx=null;

            AddRecord(0, "SECTION");
            AddRecord(2, "HEADER");
            
            AddRecord(9, "$ACADVER");
            // Maps the version field to the file version string. For example, 2004 writes AC1018.
            // Any version value not listed here leaves $ACADVER with no value record after its
            // name.
            if (version == 14)
                AddRecord(1, "AC1014");
            else if (version == 2000)
                AddRecord(1, "AC1015");
            else if (version == 2004)
                AddRecord(1, "AC1018");
            else if (version == 2010)
                AddRecord(1, "AC1024");
            else if (version == 2013)
                AddRecord(1, "AC1027");
            else if (version == 12)
                AddRecord(1, "AC1009");


            AddRecord(9, "$ACADMAINTVER");
            AddRecord(70, "6");


            // When a code page is set to neither ccp_None nor ccp_Undefined, its enum member name
            // is written as the value. Otherwise the variable is still written, with an empty
            // value.
            if (MainDoc.FileProperties.DefaultDrawingCodePage != grTextStyle.VdConstCodePage.ccp_None && MainDoc.FileProperties.DefaultDrawingCodePage != grTextStyle.VdConstCodePage.ccp_Undefined)
            {
                AddRecord(9, "$DWGCODEPAGE");
                AddRecord(3, Enum.GetName(typeof(grTextStyle.VdConstCodePage), MainDoc.FileProperties.DefaultDrawingCodePage));
            }
            else
            {
                AddRecord(9, "$DWGCODEPAGE");
                AddRecord(3, "");
            }
                
              // $TITLE is written only for versions above 2000 and only when a title is set, while
              // $SUBJECT and $AUTHOR are written for any version when they are not empty.
              if
                  (version > 2000 && MainDoc.FileProperties.Title != "")
            {
                AddRecord(9, "$TITLE");
                AddRecord(1, MainDoc.FileProperties.Title);
            }
            if (MainDoc.FileProperties.Subject != "")
            {
                AddRecord(9, "$SUBJECT");
                AddRecord(1, MainDoc.FileProperties.Subject);
            }
            if (MainDoc.FileProperties.Author != "")
            {
                AddRecord(9, "$AUTHOR");
                AddRecord(1, MainDoc.FileProperties.Author);
            }

            string[] vals;
            // Custom properties are written only for versions above 2000. Each non-empty entry is
            // split on '=' into a tag record and a value record.
            if (version > 2000)
            {
                foreach (string val in MainDoc.FileProperties.CustomProperties)
                {
                    if (val != "")
                    {
                        vals = val.Split('=');
                        // Exactly two parts give a separate tag and value: "Phase=2" writes tag
                        // "Phase" and value "2". Any other part count writes an empty tag and the
                        // whole string as the value. For example, "a=b=c" splits into three parts,
                        // and "note" into one.
                        if (vals.GetLength(0) == 2)
                        {
                            AddRecord(9, "$CUSTOMPROPERTYTAG");
                            AddRecord(1, vals[0]);

                            AddRecord(9, "$CUSTOMPROPERTY");
                            AddRecord(1, vals[1]);
                        }
                        else
                        {
                            AddRecord(9, "$CUSTOMPROPERTYTAG");
                            AddRecord(1, "");

                            AddRecord(9, "$CUSTOMPROPERTY");
                            AddRecord(1, val);
                        }
                    }
                }
            }

            AddRecord(9, "$INSBASE");
            AddRecord(10, MainDoc.BasePoint.x);
            AddRecord(20, MainDoc.BasePoint.y);
            AddRecord(30, MainDoc.BasePoint.z);

            // The extents come from the bounding box of the model entities. The minimum point
            // takes its z from LowerRight and the maximum from UpperLeft.
            bx = new Box(MainDoc.Model.Entities.GetBoundingBox(true, false));
            AddRecord(9, "$EXTMIN");
            AddRecord(10, bx.Left);
            AddRecord(20, bx.Bottom);
            AddRecord(30, bx.LowerRight.z);

            AddRecord(9, "$EXTMAX");
            AddRecord(10, bx.Right);
            AddRecord(20, bx.Top);
            AddRecord(30, bx.UpperLeft.z);

            // Limits are written in two dimensions only: x and y, with no z record.
            bx = new Box(MainDoc.Limits);
            AddRecord(9, "$LIMMIN");
            AddRecord(10, bx.Left);
            AddRecord(20, bx.Bottom);

            AddRecord(9, "$LIMMAX");
            AddRecord(10, bx.Right);
            AddRecord(20, bx.Top);

            AddRecord(9, "$ORTHOMODE");
            // For a bool, GetHashCode gives 1 for true and 0 for false, so this writes the flag as
            // 0 or 1. The same call turns the other bool and enum settings below into numbers.
            AddRecord(70, MainDoc.OrthoMode.GetHashCode().ToString());

            AddRecord(9, "$REGENMODE");
            AddRecord(70, "1");

            AddRecord(9, "$FILLMODE");
            AddRecord(70, MainDoc.GlobalRenderProperties.ShowHatches.GetHashCode().ToString());

            AddRecord(9, "$QTEXTMODE");
            AddRecord(70, "0");

            AddRecord(9, "$MIRRTEXT");
            AddRecord(70, "1");

            AddRecord(9, "$LTSCALE");
            AddRecord(40, MainDoc.LineTypeScale);

            AddRecord(9, "$ATTMODE");
            AddRecord(70, "1");

            AddRecord(9, "$TEXTSIZE");
            AddRecord(40, 0.2);
            
            AddRecord(9, "$TRACEWID");
            AddRecord(40, 0.05);

            AddRecord(9, "$TEXTSTYLE");
            AddRecord(7, StringToDXF(MainDoc.ActiveTextStyle.Name));

            AddRecord(9, "$CLAYER");
            AddRecord(8, StringToDXF(MainDoc.ActiveLayer.Name));

            AddRecord(9, "$CELTYPE");
            AddRecord(6, StringToDXF(GetLineTypeName(MainDoc.ActiveLineType)));

            AddRecord(9, "$CECOLOR");
            AddRecord(62, fixColor(MainDoc.ActivePenColor));

            AddRecord(9, "$CELTSCALE");
            AddRecord(40, MainDoc.LineTypeScale);

            AddRecord(9, "$DISPSILH");
            AddRecord(70, "0");

            AddRecord(9, "$DIMSCALE");
            AddRecord(40, MainDoc.ActiveDimStyle.ScaleFactor);

            AddRecord(9, "$DIMASZ");
            AddRecord(40, MainDoc.ActiveDimStyle.ArrowSize);

            AddRecord(9, "$DIMEXO");
            AddRecord(40, MainDoc.ActiveDimStyle.ExtLineDist1);

            AddRecord(9, "$DIMRND");
            AddRecord(40, 0);

            AddRecord(9, "$DIMDLE");
            AddRecord(40, 0);

            AddRecord(9, "$DIMEXE");
            AddRecord(40, MainDoc.ActiveDimStyle.ExtLineDist2);

            AddRecord(9, "$DIMTP");
            AddRecord(40, MainDoc.ActiveDimStyle.DimTp);

            AddRecord(9, "$DIMTM");
            AddRecord(40, MainDoc.ActiveDimStyle.DimTm);

            AddRecord(9, "$DIMTXT");
            AddRecord(40, MainDoc.ActiveDimStyle.TextHeight);

            AddRecord(9, "$DIMTSZ");
            AddRecord(40, "0.0");

            AddRecord(9, "$DIMTOL");
            AddRecord(70, MainDoc.ActiveDimStyle.DimTol.GetHashCode().ToString());

            AddRecord(9, "$DIMLIM");
            AddRecord(70, "0");

            AddRecord(9, "$DIMTIH");
            AddRecord(70, MainDoc.ActiveDimStyle.TextHorRotation.GetHashCode().ToString());

            AddRecord(9, "$DIMTOH");
            AddRecord(70, MainDoc.ActiveDimStyle.TextVerJust.GetHashCode().ToString());

            // $DIMSE1, $DIMSE2, $DIMSD1 and $DIMSD2 all take their value from the same
            // LineIsInvisible setting of the active dimension style.
            AddRecord(9, "$DIMSE1");
            AddRecord(70, MainDoc.ActiveDimStyle.LineIsInvisible.GetHashCode().ToString());

            AddRecord(9, "$DIMSE2");
            AddRecord(70, MainDoc.ActiveDimStyle.LineIsInvisible.GetHashCode().ToString());

            AddRecord(9, "$DIMTAD");
            AddRecord(70, "0");

            AddRecord(9, "$DIMZIN");
            AddRecord(70, MainDoc.ActiveDimStyle.DimZin.GetHashCode().ToString());

            AddRecord(9, "$DIMBLK");
            // With no arrow block on the active dimension style, an empty block name is written.
            if (MainDoc.ActiveDimStyle.ArrowBlock != null)
            {
                AddRecord(1, StringToDXF(MainDoc.ActiveDimStyle.ArrowBlock.Name));
            }
            else
                AddRecord(1, "");

            AddRecord(9, "$DIMASO");
            AddRecord(70, "1");

            AddRecord(9, "$DIMSHO");
            AddRecord(70, "1");

            AddRecord(9, "$DIMPOST");
            AddRecord(1, MainDoc.ActiveDimStyle.PostString);

            AddRecord(9, "$DIMAPOST");
            AddRecord(1, MainDoc.ActiveDimStyle.PostString);

            AddRecord(9, "$DIMALT");
            AddRecord(70, "0");

            AddRecord(9, "$DIMBLK1");
            AddRecord(1, "");

            AddRecord(9, "$DIMBLK2");
            AddRecord(1, "");

            AddRecord(9, "$DIMSTYLE");
            AddRecord(2, MainDoc.ActiveDimStyle.Name);


            AddRecord(9, "$DIMCLRD");
            AddRecord(70, fixColor(MainDoc.ActiveDimStyle.DimLineColor));

            AddRecord(9, "$DIMCLRE");
            AddRecord(70, fixColor(MainDoc.ActiveDimStyle.ExtLineColor));

            AddRecord(9, "$DIMCLRT");
            AddRecord(70, fixColor(MainDoc.ActiveDimStyle.TextColor));


            AddRecord(9, "$DIMTFAC");
            AddRecord(40, MainDoc.ActiveDimStyle.ScaleFactor);

            AddRecord(9, "$DIMSD1");
            AddRecord(70, MainDoc.ActiveDimStyle.LineIsInvisible.GetHashCode().ToString());

            AddRecord(9, "$DIMSD2");
            AddRecord(70, MainDoc.ActiveDimStyle.LineIsInvisible.GetHashCode().ToString());

            AddRecord(9, "$DIMTOLJ");
            AddRecord(70, "1");

            AddRecord(9, "$DIMTXSTY");
            AddRecord(7, StringToDXF(MainDoc.ActiveDimStyle.TextStyle.Name));

            AddRecord(9, "$DIMAUNIT");
            AddRecord(70, MainDoc.ActiveDimStyle.DimAunit.GetHashCode().ToString());

            AddRecord(9, "$DIMADEC");
            AddRecord(70, MainDoc.ActiveDimStyle.DimAdec + "");

            AddRecord(9, "$DIMAZIN");
            AddRecord(70, MainDoc.ActiveDimStyle.DimaZin.GetHashCode().ToString());

            AddRecord(9, "$DIMLUNIT");
            AddRecord(70, MainDoc.ActiveDimStyle.DimLunit.GetHashCode().ToString());

            AddRecord(9, "$LUNITS");
            AddRecord(70, MainDoc.lunits.UType.GetHashCode().ToString());

            AddRecord(9, "$LUPREC");
            AddRecord(70, MainDoc.lunits.Precision + "");

            AddRecord(9, "$FILLETRAD");
            AddRecord(40, 0.5);

            AddRecord(9, "$AUNITS");
            AddRecord(70, MainDoc.aunits.UType.GetHashCode().ToString());

            AddRecord(9, "$AUPREC");
            AddRecord(70, MainDoc.aunits.Precision + "");

            AddRecord(9, "$MENU");
            AddRecord(1, "");

            AddRecord(9, "$ELEVATION");
            AddRecord(40, 0);

            AddRecord(9, "$PELEVATION");
            AddRecord(40, 0);

            AddRecord(9, "$THICKNESS");
            AddRecord(40, 0);

            // AngBase is held in radians and written in degrees. For example, π/2 gives 90.
            m_ang = MainDoc.AngBase * 180 / Math.PI;
            AddRecord(9, "$ANGBASE");
            AddRecord(50, m_ang);

            AddRecord(9, "$ANGDIR");
            AddRecord(70, MainDoc.Angdir.GetHashCode().ToString());

            AddRecord(9, "$PDMODE");
            AddRecord(70, MainDoc.PointStyleMode.ToString());

            AddRecord(9, "$PDSIZE");
            AddRecord(40, MainDoc.PointStyleSize);

            AddRecord(9, "$PLINEWID");
            AddRecord(40, MainDoc.ActivePenWidth);

            AddRecord(9, "$SPLFRAME");
            AddRecord(70, "0");

            AddRecord(9, "$SPLINETYPE");
            AddRecord(70, "6");

            AddRecord(9, "$SPLINESEGS");
            AddRecord(70, "8");

            // The handle seed value is not known yet. The group code line is written by hand, and
            // the writer is flushed so that BaseStream.Position counts all text written so far.
            // That position, the start of the blank value line, is stored in maxhandlepos. The 17
            // spaces reserve room on that line.
            AddRecord(9, "$HANDSEED");
            file.WriteLine("  5");
            file.Flush();
            maxhandlepos = file.BaseStream.Position;
            file.WriteLine("                 ");
            
            

            AddRecord(9, "$SURFTAB1");
            AddRecord(70, "6");

            AddRecord(9, "$SURFTAB2");
            AddRecord(70, "6");

            AddRecord(9, "$SURFTYPE");
            AddRecord(70, "6");

            AddRecord(9, "$SURFU");
            AddRecord(70, "6");

            AddRecord(9, "$SURFV");
            AddRecord(70, "6");

            // The UCS variables below are written as fixed defaults: empty names, zero origins,
            // and unit x and y axes along world X and Y.
            AddRecord(9, "$UCSBASE");
            AddRecord(2, "");

            AddRecord(9, "$UCSNAME");
            AddRecord(2, "");

            AddRecord(9, "$UCSORG");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$UCSXDIR");
            AddRecord(10, 1);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$UCSYDIR");
            AddRecord(10, 0);
            AddRecord(20, 1);
            AddRecord(30, 0);
            
            AddRecord(9, "$UCSORGTOP");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$UCSORGBOTTOM");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$UCSORGLEFT");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$UCSORGRIGHT");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$UCSORGFRONT");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$UCSORGBACK");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);


            AddRecord(9, "$PUCSBASE");
            AddRecord(2, "");

            AddRecord(9, "$PUCSNAME");
            AddRecord(2, "");

            AddRecord(9, "$PUCSXDIR");
            AddRecord(10, 1);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$PUCSYDIR");
            AddRecord(10, 0);
            AddRecord(20, 1);
            AddRecord(30, 0);

            AddRecord(9, "$PUCSORGTOP");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$PUCSORGBOTTOM");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$PUCSORGLEFT");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$PUCSORGRIGHT");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$PUCSORGFRONT");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$PUCSORGBACK");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$USERI1");
            AddRecord(70, "0");

            AddRecord(9, "$USERI2");
            AddRecord(70, "0");

            AddRecord(9, "$USERI3");
            AddRecord(70, "0");

            AddRecord(9, "$USERI4");
            AddRecord(70, "0");

            AddRecord(9, "$USERI5");
            AddRecord(70, "0");

            AddRecord(9, "$USERR1");
            AddRecord(40, 0);

            AddRecord(9, "$USERR2");
            AddRecord(40, 0);

            AddRecord(9, "$USERR3");
            AddRecord(40, 0);

            AddRecord(9, "$USERR4");
            AddRecord(40, 0);

            AddRecord(9, "$USERR5");
            AddRecord(40, 0);

            // TILEMODE is 1 when the active layout is named "MODEL" in any letter case, and 0 for
            // any other layout.
            AddRecord(9, "$TILEMODE");
            if (MainDoc.ActiveLayOut.Name.ToUpper() == "MODEL")
                AddRecord(70, "1");
            else
                AddRecord(70, "0");

            AddRecord(9, "$PINSBASE");
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, 0);

            AddRecord(9, "$LWDISPLAY");
            AddRecord(290, MainDoc.LineWeightDisplay.GetHashCode().ToString());

            // InsUnits is written as the integer value of its enum.
            AddRecord(9,"$INSUNITS");
            AddRecord(70,((int)MainDoc.InsUnits).ToString());

            AddRecord(9,"$MEASUREMENT");
            AddRecord(70,"1");
            AddRecord(0, "ENDSEC");
        }
        #endregion

        /// <summary>
        /// Writes the CLASSES section. The loop emits six fixed class entries chosen by index, and
        /// each entry ends with the same trailing flag records.
        /// </summary>
        private void AddClasses()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "CLASSES");

            for (int i = 0; i < 6; i++)
            {
                AddRecord(0, "CLASS");
                switch (i)
                {
                    case 0:
                        AddRecord(1, "ACDBDICTIONARYWDFLT");
                        AddRecord(2, "AcDbDictionaryWithDefault");
                        AddRecord(3, "ObjectDBX Classes");
                        AddRecord(90, "0");
                        break;
                    case 1:
                        AddRecord(1, "IMAGEDEF");
                        AddRecord(2, "AcDbRasterImageDef");
                        AddRecord(3, "ISM");
                        AddRecord(90, "0");
                        break;
                    case 2:
                        AddRecord(1, "IMAGE");
                        AddRecord(2, "AcDbRasterImage");
                        AddRecord(3, "ISM");
                        AddRecord(90, "127");
                        break;
                    case 3:
                        AddRecord(1, "IMAGEDEF_REACTOR");
                        AddRecord(2, "AcDbRasterImageDefReactor");
                        AddRecord(3, "ObjectDBX Classes");
                        AddRecord(90, "1");
                        break;
                    case 4:
                        AddRecord(1, "ACDBPLACEHOLDER");
                        AddRecord(2, "AcDbPlaceHolder");
                        AddRecord(3, "ObjectDBX Classes");
                        AddRecord(90, "0");
                        break;
                    case 5:
                        AddRecord(1, "LAYOUT");
                        AddRecord(2, "AcDbLayout");
                        AddRecord(3, "ObjectDBX Classes");
                        AddRecord(90, "0");
                        break;
                }

                // Group 91 is added only for versions 2004 and later.
                if (version >= 2004)
                {
                    AddRecord(91, "1");
                }
                AddRecord(280, "0");

                // Only entry 2, the IMAGE class, gets 281 set to 1. The other five entries get 0.
                if (i == 2)
                {
                    AddRecord(281, "1");
                }
                else
                    AddRecord(281, "0");
            }

            // Three more section-related classes are written only when the model contains at least
            // one section. These three always include the 91 record, whatever the version.
            if (MainDoc.Model.Sections.Count != 0)
            {
                AddRecord(0, "CLASS");

                AddRecord(1, "SECTIONOBJECT");
                AddRecord(2, "AcDbSection");
                AddRecord(3, "ObjectDBX Classes");
                AddRecord(90, "1025");
                AddRecord(91, "1");
                AddRecord(280, "0");
                AddRecord(281, "1");

                AddRecord(0, "CLASS");

                AddRecord(1, "SECTION_MANAGER");
                AddRecord(2, "AcDbSectionManager");
                AddRecord(3, "ObjectDBX Classes");
                AddRecord(90, "1024");
                AddRecord(91, "1");
                AddRecord(280, "0");
                AddRecord(281, "0");

                AddRecord(0, "CLASS");
                AddRecord(1, "SECTION_SETTINGS");
                AddRecord(2, "AcDbSectionSettings");
                AddRecord(3, "ObjectDBX Classes");
                AddRecord(90, "1024");
                AddRecord(91, "1");
                AddRecord(280, "0");
                AddRecord(281, "0");
            }
            AddRecord(0, "ENDSEC");
        }

        #region "Tables"
        /// <summary>
        /// Opens the TABLES section only. The individual tables and the closing ENDSEC are written
        /// by other calls.
        /// </summary>
        private void StartTables()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "TABLES");
            
        }

        /// <summary>
        /// Writes the VPORT table with a single "*Active" viewport built from the model layout's
        /// render mode, view center, view size, focal length and view matrix.
        /// </summary>
        private void Addvport()
        {
            vdLayout pLayout = MainDoc.Model;
            string m_handle = "";

            int iview = 0;

            // Maps the render mode to the number written under group 281. Wire2d, Wire3d, Hide,
            // Shade and ShadeOn give 0, 1, 2, 3 and 5. Any other mode keeps the initial 0.
            if (pLayout.RenderMode == vdRender.Mode.Wire2d)
                iview = 0;
            else if (pLayout.RenderMode == vdRender.Mode.Wire3d)
                iview = 1;
            else if (pLayout.RenderMode == vdRender.Mode.Hide)
                iview = 2;
            else if (pLayout.RenderMode == vdRender.Mode.Shade)
                iview = 3;
            else if (pLayout.RenderMode == vdRender.Mode.ShadeOn)
                iview = 5;

            gPoint viewPos; Vector lookDir; double Rot;
            // Takes the view position, look direction and view rotation out of the layout's
            // world-to-view matrix. These feed groups 16/26/36, 17/27/37 and 51.
            MatrixViewProperties(pLayout.World2ViewMatrix, out viewPos, out lookDir, out Rot);


            AddRecord(0, "TABLE");
            AddRecord(2, "VPORT");
            // The table handle is kept in m_handle because the viewport record below names it as
            // its owner in group 330. Each CreateNewHandle call uses up a new handle.
            m_handle = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
            AddRecord(5, m_handle);
            AddRecord(330, "0");
            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, "2");

            AddRecord(0, "VPORT");
            AddRecord(5, (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue());
            AddRecord(330, m_handle);
            AddRecord(100, "AcDbSymbolTableRecord");
            AddRecord(100, "AcDbViewportTableRecord");
            AddRecord(2, "*Active");
            AddRecord(70, "0");

            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(11, 1.0);
            AddRecord(21, 1.0);
            AddRecord(12, pLayout.ViewCenter.x);
            AddRecord(22, pLayout.ViewCenter.y);
            AddRecord(13, 0.0);
            AddRecord(23, 0.0);
            AddRecord(14, 1.0);
            AddRecord(24, 1.0);
            AddRecord(15, 1.0);
            AddRecord(25, 1.0);
            AddRecord(16, lookDir.x);
            AddRecord(26, lookDir.y);
            AddRecord(36, lookDir.z);

            AddRecord(17, viewPos.x);
            AddRecord(27, viewPos.y);
            AddRecord(37, viewPos.z);

            AddRecord(40, pLayout.ViewSize);
            AddRecord(41, 1.0);
            AddRecord(42, pLayout.FocalLength);
            AddRecord(43, 0.0);
            AddRecord(44, 0.0);
            AddRecord(50, 0.0);
            // The view rotation comes back in radians and is written in degrees.
            AddRecord(51, Globals.RadiansToDegrees(Rot));
            AddRecord(71, "0");
            AddRecord(72, "100");
            AddRecord(73, "1");
            AddRecord(74, "3");
            AddRecord(75, "0");
            AddRecord(76, "0");
            AddRecord(77, "0");
            AddRecord(78, "0");
            AddRecord(281, iview.ToString());
            AddRecord(65, "1");
            AddRecord(110, 0.0);
            AddRecord(120, 0.0);
            AddRecord(130, 0.0);
            AddRecord(111, 1.0);
            AddRecord(121, 0.0);
            AddRecord(131, 0.0);
            AddRecord(112, 0.0);
            AddRecord(122, 1.0);
            AddRecord(132, 0.0);
            AddRecord(79, "0");
            AddRecord(146, 0.0);
            AddRecord(0, "ENDTAB");
        }

        /// <summary>
        /// Gives a line type's name for output, renaming only "SOLID" (exact case) to "Continuous".
        /// Every other name passes through as it is.
        /// </summary>
        private string GetLineTypeName(vdLineType ltype)
        {
            if (ltype.Name == "SOLID")
                return "Continuous";
            else
                return ltype.Name;
        }

        /// <summary>
        /// Writes the LTYPE table. The header count is the number of non-deleted line types, and
        /// each record is owned by the table handle made here.
        /// </summary>
        private void AddLinetypes()
        {
            AddRecord(0, "TABLE");
            AddRecord(2, "LTYPE");
            string m_handle = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
            AddRecord(5, m_handle);
            AddRecord(330, "0");
            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, MainDoc.LineTypes.GetNotDeletedItems().Length + "");

            
            foreach (vdLineType item in MainDoc.LineTypes)
            {
                // Deleted line types are skipped, and so is any line type whose Comment starts
                // with "SOLID".
                if (item.Deleted)
                    continue;
                if (item.Comment.StartsWith("SOLID"))
                    continue;
                

                AddRecord(0, "LTYPE");
                AddRecord(5, item.Handle.ToStringValue());
                AddRecord(330, m_handle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbLinetypeTableRecord");
                AddRecord(2, GetLineTypeName(item));

                // A "|" in the name adds flag value 16. Without it the flags are 0.
                if (item.Name.Contains("|"))
                    AddRecord(70, "16");
                else
                    AddRecord(70, "0");

                AddRecord(3, item.Comment);
                AddRecord(72, "65");

                // Group 73 gives the segment count and group 40 the total pattern length. One
                // group of records per segment follows.
                AddRecord(73, (item.Segments.Count) + "");

                AddRecord(40, item.Segments.OverAllLength);

                for (int i = 0; i < item.Segments.Count; i++)
                {
                    // Each segment writes its dash length first. Further records depend on its
                    // Flag, and a flag not handled here writes only the dash length.
                    AddRecord(49, item.Segments[i].DashLen);
                    switch (item.Segments[i].Flag)
                    {
                        case LineTypeSegment.LineTypeElementType.lt_Empty:

                            AddRecord(74, "0");
                            break;
                        case LineTypeSegment.LineTypeElementType.lt_Shape:

                            // A shape segment refers to its text style by handle. The style is
                            // looked up by ShapeStyleName, and when it is not found an empty
                            // handle is written.
                            vdTextstyle mvdstyle = (vdTextstyle)MainDoc.TextStyles.FindName(item.Segments[i].ShapeStyleName);
                            string hvdTextStyle = "";
                            if (mvdstyle != null)
                                hvdTextStyle = mvdstyle.Handle.ToStringValue();

                            AddRecord(74, "4");
                            AddRecord(75, item.Segments[i].Shapenumber.ToString());
                            AddRecord(340, hvdTextStyle);
                            AddRecord(46, item.Segments[i].ShapeScale);
                            // The shape rotation is held in radians and written in degrees, after
                            // the scale and before the x and y offsets.
                            AddRecord(50, Globals.RadiansToDegrees(item.Segments[i].ShapeRotation));
                            AddRecord(44, item.Segments[i].ShapeOffsetX);
                            AddRecord(45, item.Segments[i].ShapeOffsetY);
                            break;
                        case LineTypeSegment.LineTypeElementType.lt_Text:

                            // A text segment writes 74 as 2 and the shape number as 0, then the
                            // same style handle, scale, rotation and offsets as a shape. Its text
                            // goes last under group 9.
                            vdTextstyle stvdTextStyle = (vdTextstyle)MainDoc.TextStyles.FindName(item.Segments[i].ShapeStyleName);
                            string strv = "";
                            if (stvdTextStyle != null)
                                strv = stvdTextStyle.Handle.ToStringValue();

                            AddRecord(74, "2");
                            AddRecord(75, "0");
                            AddRecord(340, strv);
                            AddRecord(46, item.Segments[i].ShapeScale);
                            AddRecord(50, Globals.RadiansToDegrees(item.Segments[i].ShapeRotation));
                            AddRecord(44, item.Segments[i].ShapeOffsetX);
                            AddRecord(45, item.Segments[i].ShapeOffsetY);
                            AddRecord(9, item.Segments[i].ShapeText);

                            break;
                    }

                }

                // Extended properties go right after the segments of their own line type record,
                // and only when there are any.
                if (item.XProperties.Count > 0)
                {
                    Addxproperties(item);
                }
            }
            AddRecord(0, "ENDTAB");
        }

        /// <summary>
        /// Writes the LAYER table. The header count is the number of non-deleted layers, and each
        /// layer reports progress on MainDoc.MeterProgress.
        /// </summary>
        private void AddLayers()
        {
            string m_handle = "";
            int sflags = 0;
            // A handle is reserved in m_plothandle before the table handle is made. Every layer
            // record written for versions above 1999 points to it through group 390.
            m_plothandle = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();

            AddRecord(0, "TABLE");
            AddRecord(2, "LAYER");
            m_handle = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
            AddRecord(5, m_handle);
            AddRecord(330, "0");
            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, MainDoc.Layers.GetNotDeletedItems().Length + "");

            foreach (vdLayer item in MainDoc.Layers)
            {
                if (item.Deleted)
                    continue;

                MainDoc.MeterProgress.Progress();
                AddRecord(0, "LAYER");
                AddRecord(5, item.Handle.ToStringValue());
                AddRecord(330, m_handle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbLayerTableRecord");

                // The name is passed through ValidateTableName before StringToDXF. The frozen, "|"
                // and DEFPOINTS checks below still use the raw item.Name.
                string lname = ValidateTableName(item.Name);

                AddRecord(2, StringToDXF(lname));
                sflags = 0;

                // Layer flags add up. Frozen adds 1 unless the layer has the active layer's name,
                // locked adds 4, and a "|" in the name adds 16. A frozen, locked, non-active layer
                // named "x|y" gives 1 + 4 + 16 = 21.
                if (item.Frozen)
                    if (item.Name != MainDoc.ActiveLayer.Name)
                        sflags++;

                if (item.Lock)
                    sflags = sflags + 4;

                if (item.Name.Contains("|"))
                    AddRecord(70, (sflags + 16).ToString());
                else
                    AddRecord(70, sflags.ToString());

                // The index color is always written. A 420 true-color record is added only for a
                // directly set color when version is above 2003.
                AddRecord(62, item.PenColor.OldColorIndex.ToString());
                
                if (item.PenColor.ColorFlag == vdColor.Token.Direct && version > 2003)
                    AddRecord(420, GetRGB(item.PenColor));

                AddRecord(6, GetLineTypeName(item.LineType));
                // A layer named DEFPOINTS, in any letter case, gets group 290 set to 0. Other
                // layers get no 290 record.
                if (item.Name.ToUpper() == "DEFPOINTS")
                    AddRecord(290, "0");
                // Line weight is written as the hash code of its value. Extended properties follow
                // the layer record, as for line types.
                AddRecord(370, item.LineWeight.GetHashCode().ToString());

                if (version > 1999)
                {
                    AddRecord(390, m_plothandle);
                }

                if (item.XProperties.Count > 0)
                {
                    Addxproperties(item);
                }
            }

            AddRecord(0, "ENDTAB");
        }//AddLayers
        #endregion
        #endregion

    }
}
