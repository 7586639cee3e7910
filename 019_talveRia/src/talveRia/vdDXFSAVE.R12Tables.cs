/*
 * Writes drawing data as DXF group-code/value pairs through AddRecord: the R12-style symbol
 * tables, the BLOCKS section and the ENTITIES section. Each table follows the same shape: 0/TABLE,
 * 2/table name and 70/entry count, then one 0/entry-type group per entry that is not deleted, then
 * 0/ENDTAB. Entities are routed by GetFigureType to the per-type AddXxx12 writers. Every writer
 * must be called right after its own 0 record, because addcommonproperties12 emits the handle,
 * paper-space flag, layer and optional overrides that follow the type. The methods share MainDoc,
 * generalhandle, version, equality, BlockHandles and the handles MainDoc.CreateNewHandle hands out
 * as they write.
 */
using System;
using System.Linq;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.MemoryManagement;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using Microsoft.VisualBasic;

namespace talveRia
{
	public partial class vdDXFSAVE
	{
		/// <summary>
		/// Emits the group codes that every entity writer puts right after its 0 record: handle
		/// (5), optional paper-space flag (67) and layer (8), then linetype, colour, linetype scale
		/// and visibility only when they differ from their defaults. Leaving out ByLayer values, a
		/// scale of 1 and the visible state keeps the output to non-default data.
		/// </summary>
		private void addcommonproperties12(vdFigure entity,string owner,bool add67)
		{
			// An entity with an empty handle still gets a code 5 here, from a freshly created
			// document handle. The new handle is only written; this method does not assign it to
			// the entity.
			if (entity.Handle.ToStringValue()=="")
				AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
			else
				AddRecord(5, entity.Handle.ToStringValue());

			// Code 67 needs both conditions: the owner must differ from generalhandle and add67
			// must be true. With owner equal to generalhandle, no 67 is written whatever add67
			// says.
			if (generalhandle!=owner)
				if (add67)
					AddRecord(67, "1");

			AddRecord(8, StringToDXF(entity.Layer.Name));

			if (!entity.LineType.IsByLayer())
				AddRecord(6, entity.LineType.Name);
			if (!entity.PenColor.ByLayer)
				AddRecord(62, fixColor(entity.PenColor));
			if (entity.LineTypeScale!=1)
				AddRecord(48, entity.LineTypeScale);
			if (entity.visibility==vdFigure.VisibilityEnum.Invisible)
				AddRecord(60, "1");
		}
		
		/// <summary>
		/// Hatch variant of the common properties. It writes the stored handle with no fallback for
		/// an empty one, and it writes no linetype scale or visibility. For an IvdHatchFigure,
		/// colour 62 comes from the fill colour, or from the pen colour when the fill is ByBlock.
		/// For any other figure, no 62 is written at all.
		/// </summary>
		private void addhatchcommonproperties12(vdFigure entity,string owner,bool add67)
		{
			IvdHatchFigure hatch;

			hatch = entity as IvdHatchFigure;
			AddRecord(5, entity.Handle.ToStringValue());

			if (generalhandle!=owner)
				if (add67)
					AddRecord(67, "1");

			AddRecord(8, StringToDXF(entity.Layer.Name));

			if (!entity.LineType.IsByLayer())
				AddRecord(6, entity.LineType.Name);

			if (hatch!=null)
			{
				if (hatch.HatchProperties.FillColor.ByBlock)
					AddRecord(62, fixColor(entity.PenColor));
				else
					AddRecord(62, fixColor(hatch.HatchProperties.FillColor));
			}
		}

		/// <summary>
		/// Writes the VPORT table with a single *Active entry built from the model layout.
		/// MatrixViewProperties splits World2ViewMatrix into the view target (17/27/37), the view
		/// direction (16/26/36) and the twist angle (51). The layout itself supplies the centre
		/// (12/22), height (40) and lens length (42).
		/// </summary>
		private void Addvport12()
		{
			vdLayout MyView = this.MainDoc.Model;
			
			gPoint MyCenter;
			Vector Direction;
			double TwistAngle;
			// Must run before any record is written, because the direction, target and twist it
			// returns feed the entry below.
			MatrixViewProperties(MyView.World2ViewMatrix, out MyCenter, out Direction, out TwistAngle);
			
			AddRecord(0, "TABLE");
			AddRecord(2, "VPORT");
			AddRecord(70, "2");

			AddRecord(0, "VPORT");
			AddRecord(2, "*Active");
			AddRecord(70, "0");
			AddRecord(10, 0);
			AddRecord(20, 0);

			AddRecord(11, 1);
			AddRecord(21, 1);
			AddRecord(12, MyView.ViewCenter.x);
			AddRecord(22, MyView.ViewCenter.y);

			AddRecord(13, 0);
			AddRecord(23, 0);
			AddRecord(14, 1);
			AddRecord(24, 1);
			AddRecord(15, 1);
			AddRecord(25, 1);

			AddRecord(16, Direction.x);
			AddRecord(26, Direction.y);
			AddRecord(36, Direction.z);
			AddRecord(17, MyCenter.x);
			AddRecord(27, MyCenter.y);
			AddRecord(37, MyCenter.z);
			AddRecord(40, MyView.ViewSize );
			AddRecord(41, 1);
			AddRecord(42, MyView.FocalLength);
			AddRecord(43, 0);
			AddRecord(44, 0);
			AddRecord(50, 0);
			AddRecord(51, TwistAngle );
			AddRecord(71, "0");
			AddRecord(72, "100");
			AddRecord(73, "1");
			AddRecord(74, "3");
			AddRecord(75, "0");
			AddRecord(76, "0");
			AddRecord(77, "0");
			AddRecord(78, "0");

			AddRecord(0, "ENDTAB");
		}

		/// <summary>
		/// Writes the DIMSTYLE table. Each non-deleted style gets a flag of 16 when its name
		/// contains "|", and 0 otherwise; the layer, linetype and text style tables use the same
		/// rule. Dimension extension distances, arrow size, text height, scale factors and the
		/// three colours come from the style; the other codes are fixed values.
		/// </summary>
		private void AddDimStyles12()
		{
			AddRecord(0, "TABLE");
			AddRecord(2, "DIMSTYLE");
			AddRecord(70, MainDoc.DimStyles.Count.ToString());
			foreach (vdDimstyle dimstyle in MainDoc.DimStyles)
			{
				if (!dimstyle.Deleted)
				{
					AddRecord(0, "DIMSTYLE");
					AddRecord(2, StringToDXF(dimstyle.Name ));
					if (dimstyle.Name.Contains ("|"))
						AddRecord (70, "16");
					else
						AddRecord (70, "0");
					
					// PostString is written to both 3 and 4. The arrow block name goes to 5, 6 and
					// 7 in turn, with an empty string for each when no ArrowBlock is set, so the
					// record count stays the same either way.
					AddRecord(3, dimstyle.PostString);
					AddRecord(4, dimstyle.PostString );
					if (dimstyle.ArrowBlock!=null) 
						AddRecord(5, dimstyle.ArrowBlock.Name) ;
					else 
						AddRecord(5,"");
						
					if (dimstyle.ArrowBlock!=null) 
						AddRecord(6, dimstyle.ArrowBlock.Name);
					else 
						AddRecord(6,"");

					if (dimstyle.ArrowBlock!=null) 
						AddRecord(7, dimstyle.ArrowBlock.Name);
					else 
						AddRecord(7,"");

					AddRecord(40, dimstyle.ScaleFactor);
					AddRecord(41, dimstyle.ArrowSize);

					AddRecord(42, dimstyle.ExtLineDist2);
					AddRecord(43, 3.75 );
					AddRecord(44, dimstyle.ExtLineDist1);

					AddRecord(45, 0);
					AddRecord(46, 0);
					AddRecord(47, dimstyle.DimTp);
					AddRecord(48, dimstyle.DimTm);

					AddRecord(140, dimstyle.TextHeight);
					AddRecord(141, 0.09 );
					AddRecord(142, 0);
					AddRecord(143, 25.4 );
					AddRecord(144, dimstyle.LinearScaleFactor );
					AddRecord(145, 0);
					AddRecord(146, 1);
					AddRecord(147, dimstyle .TextDist);

					AddRecord(71, dimstyle.DimTol.GetHashCode().ToString()); 
					AddRecord(72, "0");
					AddRecord(73, dimstyle.TextHorRotation.GetHashCode().ToString()); 
					AddRecord(74, "1");

					// A single flag drives both extension-line codes. When ExtLineVisible is
					// false, 75 and 76 are both set to 1; the two lines are never controlled
					// separately.
					if (dimstyle.ExtLineVisible)
					{
						AddRecord(75, "0");
						AddRecord(76, "0");
					}
					else
					{
						AddRecord(75, "1");
						AddRecord(76, "1");
					}

					AddRecord(77, dimstyle.TextVerJust.GetHashCode().ToString()); 
					AddRecord(78, dimstyle.DimZin.GetHashCode().ToString()); 

                    // Colours pass through fixColor, as entity colours do in
                    // addcommonproperties12.
                    AddRecord(176, fixColor(dimstyle.DimLineColor)); 
					AddRecord(177, fixColor(dimstyle.ExtLineColor));
                    AddRecord(178, fixColor(dimstyle.TextColor)); 

                    AddRecord(170, "0");
					AddRecord(171, "2");
					AddRecord(172, "0");
					AddRecord(173, "0");
					AddRecord(174, "0");
					AddRecord(175, "0");
				}
			}
			AddRecord(0, "ENDTAB");
		}

		/// <summary>
		/// Writes the LTYPE table. For each non-deleted linetype it writes its handle, name,
		/// comment, segment count (73) and overall pattern length (40), then one 49 dash length per
		/// segment in segment order. The number of 49 records therefore always equals the value
		/// given in 73.
		/// </summary>
		private void AddLinetypes12()
		{
			AddRecord(0, "TABLE");
			AddRecord(2, "LTYPE");
			AddRecord(70, MainDoc.LineTypes.Count.ToString()); 
			
			foreach (vdLineType curentmlinetype in MainDoc.LineTypes )
			{
				if (!curentmlinetype.Deleted)
				{
					AddRecord(0, "LTYPE"); 
					AddRecord(5, curentmlinetype.Handle.ToStringValue()); 
					AddRecord(2, curentmlinetype.Name);
					if (curentmlinetype.Name.Contains ("|"))
						AddRecord (70, "16");
					else
						AddRecord(70, "0"); 
					
					AddRecord(3, curentmlinetype.Comment); 
					AddRecord(72, "65");
					AddRecord(73, curentmlinetype.Segments.Count.ToString()); 
					AddRecord(40, curentmlinetype.Segments .OverAllLength); 

					for (int i = 0; i < curentmlinetype.Segments.Count; i++)
					{
						AddRecord(49, curentmlinetype.Segments[i].DashLen); 
					}
				}
			}
			AddRecord(0, "ENDTAB");
		}

		/// <summary>
		/// Writes the APPID table. It always writes four fixed application names, then one entry
		/// for each extended-property name in the document. RefCount starts at 4 to account for the
		/// fixed entries and adds the number of property names.
		/// </summary>
		private void AddAPPID12()
		{
            int RefCount = 4;

            MiviTro.Professional.vdCollections.StringArray props = MainDoc.GetAllXpropertiesNames();
            RefCount += props.Count;


			AddRecord(0, "TABLE");
			AddRecord(2, "APPID");
			AddRecord(70,RefCount.ToString());
			AddRecord(0, "APPID");
			AddRecord(2, "VDEXTRAPARAM");
			AddRecord(70, "0");
			AddRecord(0, "APPID");
			AddRecord(2, "VD_TEMPHATCH");
			AddRecord(70, "0");
			AddRecord(0, "APPID");
			AddRecord(2, "ACAD");
			AddRecord(70, "0");
			AddRecord(0, "APPID");
			AddRecord(2, "PE_URL");
			AddRecord(70, "0");
				foreach (string curproperty in props)
				{
                    // ACAD is skipped here because it is already among the fixed entries above, so
                    // it never appears twice.
                    if (!curproperty.Equals("ACAD"))
                    {
                        AddRecord(0, "APPID");
                        AddRecord(2, StringToDXF(curproperty));
                        AddRecord(70, "0");
                    }
				}
			AddRecord(0, "ENDTAB");
		}

		/// <summary>
		/// Writes the LAYER table. Before anything else it stores a newly created handle in the
		/// shared field m_plothandle. The flag is built bit by bit: frozen adds 1, locked adds 4,
		/// and a "|" in the name adds 16. For example, a frozen, locked layer named "x|a" that is
		/// not active gets 1+4+16 = 21.
		/// </summary>
		private void AddLayers12()
		{
			int flag;
            m_plothandle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();

			AddRecord(0, "TABLE");
			AddRecord(2, "LAYER");
			AddRecord(70, MainDoc.Layers.Count.ToString());
			
			foreach (vdLayer CurrentLayer in MainDoc.Layers)
			{
				if (!CurrentLayer.Deleted)
				{
					AddRecord(0, "LAYER");
					AddRecord(2, StringToDXF (CurrentLayer.Name ));
					flag = 0;
					// The active layer is never written as frozen, even when its Frozen property
					// is set.
					if (CurrentLayer.Frozen && CurrentLayer.Name != MainDoc.ActiveLayer.Name)
						flag++;

					if (CurrentLayer.Lock)
						flag = flag + 4;

					if (CurrentLayer.Name.Contains ("|"))
						AddRecord (70,(flag+16).ToString());
					else
						AddRecord(70, flag.ToString());
					
					// 62 always holds the indexed colour, from OldColorIndex. A 420 RGB value is
					// added only when the ColorFlag's numeric value is 194 and the target version
					// is above 2003.
					AddRecord(62, CurrentLayer.PenColor.OldColorIndex.ToString());
                    if ((int)CurrentLayer.PenColor.ColorFlag == 194 && version > 2003)
                    {
                        AddRecord(420, GetRGB(CurrentLayer.PenColor));
                    }
					AddRecord(6, CurrentLayer.LineType.Name );
				}
			}
			AddRecord(0, "ENDTAB");
		}

		/// <summary>
		/// Writes the STYLE table: height, width factor, obliquing angle taken from Extra, and the
		/// flag value. It also writes a fixed 0.2 for 42 and the font and big-font file names, both
		/// passed through StringToDXF. The .shx test leads to the same two records in either
		/// branch.
		/// </summary>
		private void AddTextStyles12()
		{
			AddRecord(0, "TABLE");
			AddRecord(2, "STYLE");
			AddRecord(70, MainDoc.TextStyles.Count.ToString());
			foreach (vdTextstyle textstyle in MainDoc.TextStyles)
			{
				if (!textstyle.Deleted)
				{
					AddRecord(0, "STYLE");
					AddRecord(2, StringToDXF(textstyle.Name ));
					if (textstyle.Name.Contains ("|"))
						AddRecord (70, "16");
					else
						AddRecord(70, "0");
					
					AddRecord(40, textstyle.Height);
					AddRecord(41, textstyle.WidthFactor);
					AddRecord(50, textstyle.Extra.ObliquingAngle);
					AddRecord(71, textstyle.Flag.GetHashCode().ToString()); 
					AddRecord(42, 0.2 );
					if (textstyle.FontFile.ToLower().EndsWith(".shx"))
					{
						AddRecord(3, StringToDXF(textstyle.FontFile));
						AddRecord(4, StringToDXF(textstyle.BigFontFile ));
					}
					else
					{
						AddRecord(3, StringToDXF(textstyle.FontFile)); 
						AddRecord(4, StringToDXF(textstyle.BigFontFile));
					}

				}
			}
			AddRecord(0, "ENDTAB");
		}

		/// <summary>
		/// Writes the VIEW and UCS tables with an entry count of 0, each closed at once, so the
		/// table sequence is complete without any entries.
		/// </summary>
		private void AddView_UCS12()
		{
			AddRecord(0, "TABLE");
			AddRecord(2, "VIEW");
			AddRecord(70, "0");
			AddRecord(0, "ENDTAB");
			AddRecord(0, "TABLE");
			AddRecord(2, "UCS");
			AddRecord(70, "0");
			AddRecord(0, "ENDTAB");
		}

		/// <summary>
		/// Writes the entities of a block body without a section header. Each non-deleted figure is
		/// routed by type. viewportcount starts at 1 and grows only when a viewport is written, so
		/// successive viewports receive 1, 2, 3 and so on. This routing has no attrib case, so only
		/// attdef figures reach AddAttrib12. Proxy and unknown types both go through
		/// AddProxyEntity12.
		/// </summary>
		private void addblkentities12(vdEntities FromWhere,string owner,bool add67)
		{
			int viewportcount=1;
			vdDXFSAVE.figuretype FigureType;


            foreach (vdFigure Item in FromWhere)
            {
                if (!Item.Deleted)
                {
                    FigureType = GetFigureType(Item);
                    switch (FigureType)
                    {
                        case vdDXFSAVE.figuretype.line:
                            AddLine12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.circle:
                            AddCircle12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.arc:
                            AddArc12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.ellipse:
                            AddEllipse12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.polyline:
                            AddPolyline12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.attdef:
                            AddAttrib12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.text:
                            AddText12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.dimension:
                            AddDimension12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.insert:
                            AddInsert12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.rect:
                            AddRect12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.point:
                            AddPoint12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.vd3dface:
                            Add3DFace12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.polyface:
                            AddPolyface12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.Mtext:
                            AddMtext12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.viewport:
                            AddEntityViewport12(Item, owner, viewportcount, add67);
                            viewportcount += 1;
                            break;
                        case vdDXFSAVE.figuretype.Proxy:
                        case vdDXFSAVE.figuretype.unknown:
                            AddProxyEntity12(Item, owner, viewportcount, add67);
                            break;
                    }
                }
            }
		}

		/// <summary>
		/// Writes the BLOCKS section. It opens with empty $Model_Space and $Paper_Space blocks; the
		/// paper one is marked with 67 both on BLOCK and after ENDBLK. Each of the document's other
		/// non-deleted blocks follows. Every ENDBLK receives its own newly created handle, so one
		/// call uses at least two handles, plus one for each block written.
		/// </summary>
		private void AddBlocks12()
		{
			AddRecord(0, "SECTION");
			AddRecord(2, "BLOCKS");

			AddRecord(0, "BLOCK");
			AddRecord(8, MainDoc.ActiveLayer.Name); 
			AddRecord(2, "$Model_Space" ); 
			AddRecord(70, "0" ); 
			AddRecord(10, 0 ); 
			AddRecord(20, 0 ); 
			AddRecord(30, 0 ); 
			AddRecord(3, "$Model_Space" ); 
			AddRecord(1, "" ); 
			AddRecord(0, "ENDBLK" ); 
			AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue()); 
			AddRecord(8, MainDoc.ActiveLayer.Name); 

            int blocklayoutscount=0;
			string pname="$Paper_Space"; 
			AddRecord(0, "BLOCK" );
			AddRecord(67, "1"); 
			AddRecord(8, MainDoc.ActiveLayer.Name); 
			AddRecord(2, pname); 
			AddRecord(70, "0");
			AddRecord(10, "0.0"); 
			AddRecord(20, "0.0"); 
			AddRecord(30, "0.0"); 
			AddRecord(3, pname); 
			AddRecord(1, "" ); 
			AddRecord(0, "ENDBLK" );
			AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue()); 
			AddRecord(67, "1"); 
			AddRecord(8, MainDoc.ActiveLayer.Name);

			int i = MainDoc.Blocks.Count;
			blocklayoutscount=0;
			foreach ( vdBlock item in MainDoc.Blocks )
			{
				if (!item.Deleted )
				{
					// Blocks whose names match the two space blocks are skipped, comparing in
					// upper case; for example "$model_space" is matched. This avoids writing them
					// a second time after the fixed ones above.
					if (!(item.Name.ToUpper() == "$MODEL_SPACE" ||
						item.Name.ToUpper() == "$PAPER_SPACE"))
					{
						AddRecord(0, "BLOCK");
						AddRecord(8, "0"); 
						AddRecord(2, item.Name); 
						// An external reference gets flag 4 and its path in code 1, and none of
						// its entities are written. A normal block gets an empty code 1 and its
						// entities, written with an empty owner and add67 false.
						if (item.IsXref)
							AddRecord(70, "4"); 
						else
							AddRecord(70, "0"); 
						gPoint origin = item.Origin;
						AddRecord(10, origin.x); 
						AddRecord(20, origin.y);
						AddRecord(30, origin.z); 
						AddRecord(3, item.Name); 
						if(item.IsXref)
						{
							AddRecord(1, item.ExternalReferencePath); 
						}
						else
						{
							AddRecord(1, "" ); 
                            string courntspaceowner_blkhandle = "";
							addblkentities12(item.Entities,courntspaceowner_blkhandle,false);
						}
						AddRecord(0, "ENDBLK");
						AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue()); 
						AddRecord(8, "0");
                        blocklayoutscount += 1;
					}
				}
			}
			AddRecord(0, "ENDSEC");
		}

		/// <summary>
		/// Writes a list of entities. When AddInitial is true, the list is wrapped in a full
		/// ENTITIES section, with the active paper-space viewport and its entities appended before
		/// ENDSEC. When it is false, only the entity records are written into the section already
		/// open, which is how AddProxyEntity12 adds exploded pieces inline.
		/// </summary>
		private void addentities12(vdEntities FromWhere,string owner,bool add67,bool AddInitial)
		{
			int viewportcount=1;
			vdDXFSAVE.figuretype FigureType;
			
            
            if (AddInitial)
			{
				AddRecord(0, "SECTION");
				AddRecord(2, "ENTITIES");
			}


            foreach (vdFigure Item in FromWhere)
            {
                // The progress meter advances once for each item, deleted ones included.
                MainDoc.MeterProgress.Progress();
                if (!Item.Deleted)
                {
                    FigureType = GetFigureType(Item);
                    switch (FigureType)
                    {
                        case vdDXFSAVE.figuretype.line:
                            AddLine12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.circle:
                            AddCircle12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.arc:
                            AddArc12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.ellipse:
                            AddEllipse12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.polyline:
                            AddPolyline12(Item, owner, add67);
                            break;
                        // Both attrib and attdef figures are written by AddAttrib12, and so come
                        // out as ATTDEF records.
                        case vdDXFSAVE.figuretype.attrib:
                        case vdDXFSAVE.figuretype.attdef:
                            AddAttrib12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.text:
                            AddText12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.Mtext:
                            AddMtext12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.dimension:
                            AddDimension12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.insert:
                            AddInsert12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.rect:
                            AddRect12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.point:
                            AddPoint12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.vd3dface:
                            Add3DFace12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.polyface:
                            AddPolyface12(Item, owner, add67);
                            break;
                        case vdDXFSAVE.figuretype.viewport:
                            AddEntityViewport12(Item, owner, viewportcount, add67);
                            viewportcount += 1;
                            break;
                        case vdDXFSAVE.figuretype.Proxy:
                            AddProxyEntity12(Item, owner, viewportcount, add67);
                            break;
                        case vdDXFSAVE.figuretype.unknown:
                            AddProxyEntity12(Item, owner, viewportcount, add67);
                            break;
                    }
                }
            }
			
			bool m_addpaperspace = AddInitial;
            if (m_addpaperspace)
            {

                vdLayout curpapesspace = MainDoc.ActiveLayOut;

                // When the active layout is named "model" in any letter case, the first entry of
                // LayOuts is used in its place. At least one layout must exist here.
                if (curpapesspace.Name.ToLower() == "model")
                    curpapesspace = MainDoc.LayOuts[0];

                    string paper_space_viewport_belongs_to = "*Paper_Space";
                    {
                        // The viewport and the paper-space entities both use the handle
                        // BlockHandles holds for "*Paper_Space". The entities are written by
                        // addblkentities, not addblkentities12, with add67 true.
                        string paper_space_handle = BlockHandles.FindHandleFromBlockTable(paper_space_viewport_belongs_to);
                        AddViewport12(curpapesspace, paper_space_viewport_belongs_to, 0, paper_space_handle);
                        addblkentities(curpapesspace.Entities, paper_space_handle, true);
                    }
                AddRecord(0, "ENDSEC");
            }
			
		}


		/// <summary>
		/// Writes a figure with no direct R12 writer by exploding it and writing the pieces as
		/// ordinary entities in the current section, with AddInitial false so no new section opens.
		/// Nothing is written when Explode returns null or an empty list, or when
		/// ExplodeCustomObjectsOnSave is off. Explode is called before that setting is checked.
		/// </summary>
		private void AddProxyEntity12(vdFigure entity,string owner,int viewportcount,bool add67)
		{
			vdEntities curentities;
			
			curentities = entity.Explode();
			if (curentities!=null )
				if (curentities.Count >0)
					if ( MainDoc.ExplodeCustomObjectsOnSave )
						addentities12(curentities,owner,add67,false);
		}

		/// <summary>
		/// Writes a VIEWPORT entity with its geometry, then the view data as ACAD "MVIEW" extended
		/// data inside braces. A figure that is not a vdViewport returns without writing anything,
		/// so no empty 0 record is left behind. For example, count 1 gives 68 = "2" and 69 = "1".
		/// </summary>
		private void AddEntityViewport12(vdFigure entity,string owner,int count,bool add67)
		{
			vdViewport vport;
			int int_vp_id;
			gPoint ViewCenter;
			Vector ViewDirection;
			double ViewTwist;

			vport = entity as vdViewport;
			if (vport == null)
				return;

			int_vp_id = count + 1;
			// View target, direction and twist come from the viewport's own World2ViewMatrix. The
			// 1010–1030 point and the first 1040 twist take their values from it.
			MatrixViewProperties(vport.World2ViewMatrix, out ViewCenter, out ViewDirection, out ViewTwist);
			
			AddRecord(0, "VIEWPORT" );

			addcommonproperties12(vport, owner,add67);
			
			gPoint center = vport.Center;
			AddRecord(10, center.x);
			AddRecord(20, center.y);
			AddRecord(30, center.z);

			AddRecord(40, vport.Width);
			AddRecord(41, vport.Height);
			AddRecord(68, int_vp_id.ToString());
			AddRecord(69, count.ToString());

			AddRecord(1001, "ACAD");
			AddRecord(1000, "MVIEW");
			AddRecord(1002, "{");

			// The extended data is read by position, so the order and number of these 1070/1040
			// values and the brace groups must stay exactly as written. The inner "{" "}" pair
			// stays empty, and the last "}" closes the group opened above.
			AddRecord(1070, "16");
			AddRecord(1010, ViewCenter.x);
			AddRecord(1020, ViewCenter.y);
			AddRecord(1030, ViewCenter.z);
			AddRecord(1040, ViewTwist);
			AddRecord(1040, vport.ViewSize );
			AddRecord(1040, vport.ViewCenter.x);
			AddRecord(1040, vport.ViewCenter.y);
			AddRecord(1040, 0);
			AddRecord(1040, 0);
			AddRecord(1040, 0);
			AddRecord(1070, "0");
			AddRecord(1070, "1000");
			AddRecord(1070, "0");
			AddRecord(1070, "1");
			AddRecord(1070, "0");
			AddRecord(1070, "0");
			AddRecord(1070, "0");
			AddRecord(1070, "0");
			AddRecord(1040, 0);
			AddRecord(1040, 0);
			AddRecord(1040, 0);
			AddRecord(1040, 1);
			AddRecord(1040, 1);
			AddRecord(1040, 1);
			AddRecord(1040, 1);
			AddRecord(1070, "0");
			AddRecord(1002, "{");
			AddRecord(1002, "}");
			AddRecord(1002, "}");
		}


		/// <summary>
		/// Writes the overall paper-space VIEWPORT for a layout, returning early when the layout is
		/// null. It always writes 67 = 1, layer "0", and 68 and 69 both as "1". Centre and view
		/// size come from the layout, and the target and twist from its matrix. The MVIEW extended
		/// data has the same fixed layout as AddEntityViewport12, with 50 as the fifth 1040 value.
		/// </summary>
		private void AddViewport12(vdLayout lay,string name,int count,string belongs)
		{
			vdLayout pa = lay;
			if (pa == null)
				return;
			
			gPoint paper_orgx;
			Vector paper_direction;
			double paper_twist;
			MatrixViewProperties(pa.World2ViewMatrix, out paper_orgx, out paper_direction, out paper_twist);
			//******************************************************
			//Writting header info of paper space
			AddRecord(0, "VIEWPORT" );
			
			// Paper space used
			AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue()); 
			// 67 is written unconditionally here, unlike addcommonproperties12, which depends on
			// the owner and add67.
			AddRecord(67, "1");

			AddRecord(8, "0");
			
			gPoint ViewCenter = pa.ViewCenter;
			AddRecord(10, ViewCenter.x);
			AddRecord(20, ViewCenter.y);
			AddRecord(30, ViewCenter.z);
			
			AddRecord(40, 24.97 );
			AddRecord(41, pa.ViewSize);

			AddRecord(68, "1"); 
			AddRecord(69, "1"); 

			AddRecord(1001, "ACAD" );  
			AddRecord(1000, "MVIEW" );  
			AddRecord(1002, "{" );  

			AddRecord(1070, "16"); 

			AddRecord(1010, paper_orgx.x); 
			AddRecord(1020, paper_orgx.y); 
			AddRecord(1030, paper_orgx.z); 

			AddRecord(1040, paper_twist); 
			AddRecord(1040, pa.ViewSize); 
			AddRecord(1040, pa.ViewCenter.x); 
			AddRecord(1040, pa.ViewCenter.y); 
			AddRecord(1040, 50); 
			AddRecord(1040, 0); 
			AddRecord(1040, 0); 
			AddRecord(1070, "0"); 
			AddRecord(1070, "1000"); 
			AddRecord(1070, "1"); 
			AddRecord(1070, "1"); 
			AddRecord(1070, "0"); 
			AddRecord(1070, "0"); 
			AddRecord(1070, "0"); 
			AddRecord(1070, "0"); 
			AddRecord(1040, 0); 
			AddRecord(1040, 0); 
			AddRecord(1040, 0); 
			AddRecord(1040, 1); 
			AddRecord(1040, 1); 
			AddRecord(1040, 1); 
			AddRecord(1040, 1); 
			AddRecord(1070, "0"); 
			AddRecord(1002, "{" ); 
			AddRecord(1002, "}" ); 


			AddRecord(1002, "}" ); 
		}


		/// <summary>
		/// Writes an ATTDEF record with justification, alignment points, rotation, style,
		/// extrusion, prompt, tag and flags. The entity is cast to vdAttribDef and then used
		/// without a null check, so it must be a vdAttribDef.
		/// </summary>
		private void AddAttrib12(vdFigure entity,string owner,bool add67)
		{
			vdAttribDef attdef;
			int Hor_Justify;
			int Ver_Justify;
			int flags;
			Matrix mat;
			Vector din1;
			gPoint dpoint, apoint;
			bool need_second;
			double rotingr;

			attdef = entity as vdAttribDef;
			
			AddRecord(0, "ATTDEF");
			addcommonproperties12(attdef, owner, add67);
			
			if (!attdef.Thickness.Equals(0))
				AddRecord(39, attdef.Thickness);

			din1 = attdef.ExtrusionVector;
			dpoint = attdef.InsertionPoint;
			apoint = attdef.AlignmentPoint;
			Hor_Justify = 0;
			Ver_Justify = 0;
			// The insertion and alignment points are turned from world coordinates into the
			// entity's coordinate system, derived from the extrusion vector, before they are
			// written.
			mat = new Matrix();
			mat.ApplyWCS2ECS(din1);
			dpoint = mat.Transform(dpoint);
			apoint = mat.Transform(apoint);

			// Left-baseline, aligned and fit text are placed by the insertion point: it goes to 10
			// and the alignment point to 11. Any other justification swaps them, with the
			// alignment point in 10 and the insertion point in 11. Both points are written either
			// way.
			if ((attdef.VerJustify == VdConstVerJust.VdTextVerBaseLine && attdef.HorJustify==VdConstHorJust.VdTextHorLeft) || (attdef.HorJustify==VdConstHorJust.VdTextHorAligned || attdef.HorJustify==VdConstHorJust.VdTextHorFit) )
				need_second = false;
			else
				need_second = true;

			// Horizontal mapping: left 0, center 1, right 2, aligned 3, fit 5. Center combined
			// with vertical centre becomes 4. Vertical mapping: baseline 0, bottom 1, centre 2,
			// top 3. Example: center/top writes 72 = 1 and 74 = 3; center/centre writes 72 = 4 and
			// 74 = 2.
			switch (attdef.HorJustify)
			{
				case VdConstHorJust.VdTextHorAligned:
					Hor_Justify = 3;
					break;
				case VdConstHorJust.VdTextHorCenter:
					Hor_Justify = 1;
					if (attdef.VerJustify ==VdConstVerJust.VdTextVerCen )
						Hor_Justify = 4;

					break;
				case VdConstHorJust.VdTextHorFit :
					Hor_Justify = 5;
					break;
				case VdConstHorJust.VdTextHorLeft:
					Hor_Justify = 0;
					break;
				case VdConstHorJust.VdTextHorRight:
					Hor_Justify = 2;
					break;
			}
			switch (attdef.VerJustify)
			{
				case VdConstVerJust.VdTextVerBaseLine:
					Ver_Justify = 0;
					if (Hor_Justify == 4 ) 
						Ver_Justify = 2;
					
					break;
				case VdConstVerJust.VdTextVerBottom:
					Ver_Justify = 1;
					break;
				case VdConstVerJust.VdTextVerCen:
					Ver_Justify = 2;
					break;
				case VdConstVerJust.VdTextVerTop:
					Ver_Justify = 3;
					break;
			}
			if (need_second)
			{
				AddRecord(10, apoint.x);
				AddRecord(20, apoint.y);
				AddRecord(30, apoint.z);
			}
			else
			{
				AddRecord(10, dpoint.x);
				AddRecord(20, dpoint.y);
				AddRecord(30, dpoint.z);
			}
			AddRecord(40, attdef.Height);
			// "\r\n" is replaced before "\n", so each Windows line break becomes a single space
			// rather than two.
			AddRecord(1, attdef.ValueString.Replace("\r\n", " ").Replace("\n", " "));
			// Rotation is converted from radians to degrees; for example, 1.5707963 gives about
			// 90. 50 is left out when the result is within equality of 0, and 41 when the width
			// factor is within equality of 1.
			rotingr = attdef.Rotation*180/3.1415926535898;

			if (!MiviTro.Geometry.Globals.AreEqual(rotingr, 0, equality))
			AddRecord(50, rotingr);

			if (!MiviTro.Geometry.Globals.AreEqual(attdef.WidthFactor, 1, equality))
			AddRecord(41, attdef.WidthFactor);

			// Defaults are omitted. 71 is written only for a non-STANDARD flag and 72 only for a
			// non-zero horizontal value. 7 is written only when the style name is not "STANDARD"
			// in any case. 210–230 are written only when the extrusion is not exactly (0,0,1).
			if (attdef.Flag != VdConstTextstyleFlag.STANDARD)
				AddRecord(71, attdef.Flag.GetHashCode().ToString()); 
			if (Hor_Justify != 0)
				AddRecord(72, Hor_Justify.ToString()); 

			if (!attdef.Style.Name.ToUpper().Equals("STANDARD"))
				AddRecord(7, attdef.Style.Name);

			if (need_second)
			{
			  AddRecord(11, dpoint.x);
			  AddRecord(21, dpoint.y);
			  AddRecord(31, dpoint.z);
			}
			else
			{
				AddRecord(11, apoint.x);
				AddRecord(21, apoint.y);
				AddRecord(31, apoint.z);
			}

			if (!(din1.x.Equals(0) && din1.y.Equals(0) && din1.z.Equals(1)))
			{
				AddRecord(210, din1.x);
				AddRecord(220, din1.y);
				AddRecord(230, din1.z);
			}

			AddRecord(3, attdef.TextString );
			AddRecord(2, attdef.TagString);
			// Flags add 1 for invisible and 2 for constant, so an invisible constant attribute
			// gets 3.
			flags = 0;
			
			if ( attdef.InVisibleMode )
				flags ++ ;
			if ( attdef.IsConstant )
				flags = flags + 2;

			AddRecord(70, flags.ToString());
			AddRecord(74, Ver_Justify.ToString());

			// Trailing data follows the main record in this order: extended properties when any
			// exist, URL/tooltip data when either is non-empty, then the extra-parameter block
			// when there is a label or a non-zero pen width.
			if (entity.XProperties.Count !=0)
				Addxproperties(entity );

			if (entity.URL != "" || entity.ToolTip!="")
				AddURLTool(entity);

			if (entity.Label != "" || !entity.PenWidth.Equals(0))
				AddVDEXTRAPARAM (entity, owner, add67);


		}
	}
}
