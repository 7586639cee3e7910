/*
 * Writes a drawing document out as a DXF text file through AddRecord, one group code and value per
 * call, so every record lands in the file in call order. SaveDXF picks the target version and
 * number format, then for versions above 12 runs the section writers in a fixed sequence ending
 * with AddDictionary, which writes the OBJECTS section. AddDictionary hands out fresh handles for
 * the root dictionary's entries first and reuses them as owner links when writing each dictionary
 * and its objects. AddPolyface and AddEntityViewport write single entities, and AddEntityViewport
 * is given its viewport number by the caller. The shared state is the document, the version and
 * the open writer, all set in SaveDXF.
 */
using System;
using System.IO;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace talveRia {
	public partial class vdDXFSAVE {

		/// <summary>
		/// Writes a polyface as a POLYLINE header, one VERTEX per point, one face-record VERTEX per
		/// face, then SEQEND, all owned by the polyface's handle.
		/// </summary>
		private void AddPolyface(vdFigure entity, System.String owner, bool add67) {
			var polyface = entity as vdPolyface;
			gPoints points = polyface.VertexList;
			Int32Array Faces = polyface.FaceList;
			// An empty vertex list writes nothing at all, not even the POLYLINE header.
			if (points.Count == 0) {
				return;
			}

			// The header's elevation is taken from the first vertex's z value.
			double elevation = points[0].z;

			AddRecord(0, "POLYLINE");
			addcommonproperties(polyface, owner, "AcDbPolyFaceMesh", add67, "");
			AddRecord(66, "1");
			AddRecord(10, 0.0);
			AddRecord(20, 0.0);
			AddRecord(30, elevation);
			AddRecord(70, "64");
			AddRecord(71, points.Count.ToString());
			// FaceList holds five integers per face, four vertex indices and a colour, so 15
			// entries give 3 faces; integer division drops any trailing partial group.
			var _Faces = Faces.Count/5;
			AddRecord(72, _Faces.ToString());

			// Extended data, URL/tooltip and extra parameters are written after the header codes
			// and before the first VERTEX, so they belong to the POLYLINE entity.
			if (polyface.XProperties.Count != 0)
				Addxproperties(entity);

			if (entity.URL != "" || entity.ToolTip != "")
				AddURLTool(entity);
			if (entity.Label != "" || !entity.PenWidth.Equals(0.0))
				AddVDEXTRAPARAM(entity, owner, add67);

			gPoint p;
			int i;
			// Each point gets its own newly created handle, so these vertex handles are new on
			// every save.
			for (i = 0; i < points.Count; i++) {
				AddRecord(0, "VERTEX");
				AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
				AddRecord(330, polyface.Handle.ToStringValue());
				AddRecord(100, "AcDbEntity");
				AddRecord(8, polyface.Layer.Name);

				AddRecord(100, "AcDbVertex");
				AddRecord(100, "AcDbPolyFaceMeshVertex");

				p = new gPoint(points[i]);

				AddRecord(10, p.x);
				AddRecord(20, p.y);
				AddRecord(30, p.z);
				AddRecord(70, "192");
			}
			int j;
			// Steps through FaceList five entries at a time; entries j..j+3 are the face's vertex
			// indices and j+4 is its colour.
			for (j = 0; j < Faces.Count; j += 5) {
				AddRecord(0, "VERTEX");
				AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
				AddRecord(330, polyface.Handle.ToStringValue());
				AddRecord(100, "AcDbEntity");
				AddRecord(8, polyface.Layer.Name);
				var k = Faces[j + 4];
				var _fix_color = fixColor(polyface.PenColor);
				// A colour of -1 falls back to the polyface pen colour; any other value k is
				// written as k+1, so 0 is written as colour 1.
				if (k == -1)
					AddRecord(62, _fix_color);
				else
					AddRecord(62, (k + 1).ToString());
				AddRecord(100, "AcDbFaceRecord");
				AddRecord(10, 0.0);
				AddRecord(20, 0.0);
				AddRecord(30, 0.0);
				AddRecord(70, "128");
				// The four indices are copied unchanged into codes 71 to 74.
				AddRecord(71, Faces[j].ToString());
				AddRecord(72, Faces[j + 1].ToString());
				AddRecord(73, Faces[j + 2].ToString());
				AddRecord(74, Faces[j + 3].ToString());
			}
			// SEQEND closes the vertex sequence and also gets a fresh handle owned by the
			// polyface.
			AddRecord(0, "SEQEND");
			AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
			AddRecord(330, polyface.Handle.ToStringValue());
			AddRecord(100, "AcDbEntity");
			AddRecord(8, StringToDXF(polyface.Layer.Name));
		}

		/// <summary>
		/// Writes a VIEWPORT entity; count is the caller's running viewport number, and a figure
		/// that is not a vdViewport is skipped.
		/// </summary>
		private void AddEntityViewport(vdFigure entity, string owner, int count, bool add67) {
		  var viewport = entity as vdViewport;
		  if (viewport == null)
		    return;

		  int num = count + 1;
		  // Splits the view matrix into the view direction, up vector and twist angle written
		  // later as codes 16/26/36, 17/27/37 and 51.
		  MatrixViewProperties(viewport.World2ViewMatrix, out gPoint worldUpVector, out Vector zAxis, out double twistAngle);
			AddRecord(0, "VIEWPORT");
			addcommonproperties(viewport, owner, "AcDbViewport", add67, "");

			gPoint p = viewport.Center;
			AddRecord(10, p.x);
			AddRecord(20, p.y);
			AddRecord(30, p.z);
			AddRecord(40, viewport.Width);
			AddRecord(41, viewport.Height);

			// A switched-off viewport writes status 0; an active one writes count+1, so count 2
			// gives 3, while code 69 keeps count itself.
			if (!viewport.IsOn)
				AddRecord(68, 0.0);
			else
				AddRecord(68, num.ToString());

			AddRecord(69, count.ToString());

			p = viewport.ViewCenter;
			AddRecord(12, p.x);
			AddRecord(22, p.y);
			AddRecord(13, 0.0);
			AddRecord(23, 0.0);
			AddRecord(14, 1.0);
			AddRecord(24, 1.0);
			AddRecord(15, 0.0);
			AddRecord(25, 0.0);
			AddRecord(16, zAxis.x);
			AddRecord(26, zAxis.y);
			AddRecord(36, zAxis.z);
			AddRecord(17, worldUpVector.x);
			AddRecord(27, worldUpVector.y);
			AddRecord(37, worldUpVector.z);
			AddRecord(42, 0.0);
			AddRecord(43, 0.0);
			AddRecord(44, 0.0);
			AddRecord(45, viewport.ViewSize);
			AddRecord(50, 0.0);
			AddRecord(51, Globals.RadiansToDegrees(twistAngle));
			AddRecord(72, "100");
			// Frozen layers are stored by name and resolved to layer handles here; names with no
			// matching layer are silently dropped.
			foreach (var layerName in viewport.FrozenLayerList
			) {
				vdLayer layer = MainDoc.Layers.FindName(layerName);
				if (layer != null)
					AddRecord(331, layer.Handle.ToStringValue());
			}
			// The flag word differs depending on whether a clip object exists, and only then is
			// its handle written under 340.
			if (viewport.ClipObj != null) {
				AddRecord(90, "98336");
				AddRecord(340, viewport.ClipObj.Handle.ToStringValue());
			}
			else
				AddRecord(90, "32800");

			AddRecord(1, "");
			int num2 = 0;
			// Maps the render mode to code 281: Wire2d 0, Wire3d 1, Hide 2, Shade 3, ShadeOn 5;
			// any other mode stays 0.
			if (viewport.RenderMode == MiviTro.Render.vdRender.Mode.Wire2d)
				num2 = 0;
			else if (viewport.RenderMode == MiviTro.Render.vdRender.Mode.Wire3d)
				num2 = 1;
			else if (viewport.RenderMode == MiviTro.Render.vdRender.Mode.Hide)
				num2 = 2;
			else if (viewport.RenderMode == MiviTro.Render.vdRender.Mode.Shade)
				num2 = 3;
			else if (viewport.RenderMode == MiviTro.Render.vdRender.Mode.ShadeOn)
				num2 = 5;
			AddRecord(281, num2.ToString());
			AddRecord(71, "0");
			AddRecord(74, "0");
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
		}
		/// <summary>
		/// Writes the OBJECTS section: the root dictionary, image reactors, the child dictionaries,
		/// groups, image definitions, layouts, multiline styles and the closing XRECORDs.
		/// </summary>
		private void AddDictionary() {

			// Stays empty until the loop's case 5 fills it; the first XRECORD near the end uses it
			// as its own handle.
			System.String linkrelationshiphandle = "";
			AddRecord(0, "SECTION");
			AddRecord(2, "OBJECTS");
			AddRecord(0, "DICTIONARY");
			System.String objecthandle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
			AddRecord(5, objecthandle);
			AddRecord(330, "0");
			AddRecord(100, "AcDbDictionary");
			AddRecord(281, "1");

			// Slots hold the child dictionary handles: 0 groups, 1 layouts, 2 multiline styles, 3
			// plot settings, 4 plot style names, 5 MIVITRO_OBJECTS, 6 images, 7 DWGPROPS; slots 4
			// and 6 stay null when their entry is not written.
			System.String[] dictionaryhandle = new System.String[9];

			AddRecord(3, "ACAD_GROUP");
			dictionaryhandle[0] = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
			AddRecord(350, dictionaryhandle[0]);

			if (MainDoc.Images.Count > 0) {
				AddRecord(3, "ACAD_IMAGE_DICT");
				dictionaryhandle[6] = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
				AddRecord(350, dictionaryhandle[6]);
			}

			AddRecord(3, "ACAD_LAYOUT");
			dictionaryhandle[1] = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
			AddRecord(350, dictionaryhandle[1]);
			AddRecord(3, "ACAD_MLINESTYLE");
			dictionaryhandle[2] = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
			AddRecord(350, dictionaryhandle[2]);
			AddRecord(3, "ACAD_PLOTSETTINGS");
			dictionaryhandle[3] = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
			AddRecord(350, dictionaryhandle[3]);

			// The plot style name entry is written only for versions above 1999, and the loop
			// below skips index 4 under the same test.
			if (version > 1999) {
				AddRecord(3, "ACAD_PLOTSTYLENAME");
				dictionaryhandle[4] = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
				AddRecord(350, dictionaryhandle[4]);
			}

			AddRecord(3, "MIVITRO_OBJECTS");
			dictionaryhandle[5] = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
			AddRecord(350, dictionaryhandle[5]);

			AddRecord(3, "DWGPROPS");
			dictionaryhandle[7] = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
			AddRecord(350, dictionaryhandle[7]);



			var handleI = "";
			// One reactor per entry in imagedefarray, owned by the image entity's handle; IMAGEDEF
			// objects later list these handles by matching DefName.
			foreach (ImageRecord item in imagedefarray) {
				AddRecord(0, "IMAGEDEF_REACTOR");
				handleI = item.Handle;
				AddRecord(5, handleI);
				AddRecord(330, item.ImageHandle);
				AddRecord(100, "AcDbRasterImageDefReactor");
				AddRecord(90, 2.0);
				AddRecord(330, item.ImageHandle);
			}

			// write the fixed and osolete items in the Dictionary objects section
			int z = 5;
			if (MainDoc.Images.Count > 0) {
				z = 6;
			}
			int AfterLayoutLoop;
			for (AfterLayoutLoop = 0; AfterLayoutLoop <= z; AfterLayoutLoop++) {
				MainDoc.MeterProgress.Progress();
				// Index 4 is written as a dictionary-with-default and only above version 1999;
				// index 3 has no case, so the plot settings dictionary is written with no entries.
				if (version > 1999 || AfterLayoutLoop != 4) {
					if (AfterLayoutLoop != 4) {
						AddRecord(0, "DICTIONARY");
					}
					else {
						AddRecord(0, "ACDBDICTIONARYWDFLT");
					}
					AddRecord(5, dictionaryhandle[AfterLayoutLoop]);
					AddRecord(102, "{ACAD_REACTORS");
					AddRecord(330, objecthandle);
					AddRecord(102, "}");
					AddRecord(330, objecthandle);
					AddRecord(100, "AcDbDictionary");
					AddRecord(281, "1");
					switch (AfterLayoutLoop) {
					case 0: {
							// ACAD_GROUP
							foreach (vdGroup gr in MainDoc.Groups) {
								if (!gr.Deleted) {
									AddRecord(3, StringToDXF(gr.Name));
									AddRecord(350, gr.Handle.ToStringValue());
								}
							}
							break;
						}
					case 1: {
							// ACAD_LAYOUT
							foreach (vdLayout temploop in MainDoc.LayOuts) {
								AddRecord(3, temploop.Name);
								AddRecord(350, temploop.Handle.ToStringValue());
								if (version == 14) {
									break;
								}
							}
							AddRecord(3, MainDoc.Model.Name);
							AddRecord(350, MainDoc.Model.Handle.ToStringValue());
							break;
						}
					case 2: {
							//ACAD_MLINESTYLE
							foreach (vdMultilineStyle multistyle in MainDoc.MultilineStyles) {
								AddRecord(3, multistyle.Name);
								AddRecord(350, multistyle.Handle.ToStringValue());
							}
							break;
						}
					case 4: {
							//ACAD_PLOTSTYLENAME
							if (version > 1999) {
								AddRecord(3, "Normal");
								AddRecord(350, m_plothandle);
								AddRecord(100, "AcDbDictionaryWithDefault");
								AddRecord(340, m_plothandle);
							}
							break;
						}
					case 5: {
							//MIVITRO_OBJECTS
							AddRecord(3, "SERIALNO");
							// The handle made here is needed by the first XRECORD written after
							// the multiline styles; since z is at least 5, this case always runs.
							linkrelationshiphandle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
							AddRecord(350, linkrelationshiphandle);
							break;
						}
					case 6: {
							//ACAD_IMAGE _DICT
							string _name;
							foreach (vdImageDef imgdef in MainDoc.Images) {
								if (!imgdef.Deleted && !imgdef.IsEmbeded) {
									// Dots in image names become underscores, so "site.png" is
									// listed as "site_png"; deleted and embedded images are left
									// out here and in the IMAGEDEF loop.
									_name = imgdef.Name.Replace('.', '_');
									AddRecord(3, _name);
									AddRecord(350, imgdef.Handle.ToStringValue());
								}
							}
							break;
						}
					}
				}
			}

			// Each non-deleted group points back to the group dictionary and lists its members'
			// handles under 340.
			foreach (vdGroup gp in MainDoc.Groups) {
				if (!gp.Deleted) {
					AddRecord(0, "GROUP");
					AddRecord(5, gp.Handle.ToStringValue());
					AddRecord(102, "{ACAD_REACTORS");
					AddRecord(330, dictionaryhandle[0]);
					AddRecord(102, "}");
					AddRecord(330, dictionaryhandle[0]);
					AddRecord(100, "AcDbGroup");
					AddRecord(300, StringToDXF(gp.Description));
					// Names starting with "*" write flag 1, all others 0.
					if (gp.Name.StartsWith("*"))
						AddRecord(70, "1");
					else
						AddRecord(70, "0");
					if (gp.Selectable)
						AddRecord(71, "1");
					else
						AddRecord(71, "0");

					foreach (vdFigure fig in gp) {
						AddRecord(340, fig.Handle.ToStringValue());
					}
				}
			}


			// Reactor handles from imagedefarray are listed inside the reactor block only when
			// their DefName equals this image's name.
			foreach (vdImageDef imd in MainDoc.Images) {
				if (!imd.Deleted && !imd.IsEmbeded) {
					AddRecord(0, "IMAGEDEF");
					AddRecord(5, imd.Handle.ToStringValue());
					AddRecord(102, "{ACAD_REACTORS");
					AddRecord(330, dictionaryhandle[6]);
					foreach (ImageRecord item in imagedefarray) {
						if (item.DefName == imd.Name)
							AddRecord(330, item.Handle);
					}
					AddRecord(102, "}");
					AddRecord(330, dictionaryhandle[6]);

					AddRecord(100, "AcDbRasterImageDef");
					AddRecord(90, "0");
					AddRecord(1, imd.FileName);
					AddRecord(10, imd.Width.ToString());
					AddRecord(20, imd.Height.ToString());
					AddRecord(280, "1");
					AddRecord(281, "0");
				}
			}


			// write layout from file object
			int i = 1;
			int vportcounter = 0;
			foreach (MiviTro.Professional.vdPrimaries.vdLayout vl in MainDoc.LayOuts) {
				if (vl.Deleted == false) {
					MainDoc.MeterProgress.Progress();
					AddRecord(0, "LAYOUT");
					AddRecord(5, vl.Handle.ToStringValue());
					AddRecord(102, "{ACAD_REACTORS");
					AddRecord(330, dictionaryhandle[1]);
					AddRecord(102, "}");
					AddRecord(330, dictionaryhandle[1]);
					AddRecord(100, "AcDbPlotSettings");
					AddRecord(1, "");
					AddRecord(2, vl.Printer.PrinterName);
					AddRecord(4, "");
					AddRecord(6, "");
					// Margins and paper size are scaled by 0.254, so a stored 100 is written as
					// 25.4.
					AddRecord(40, vl.Printer.margins.Left*0.254);
					AddRecord(41, vl.Printer.margins.Bottom*0.254);
					AddRecord(42, vl.Printer.margins.Right*0.254);
					AddRecord(43, vl.Printer.margins.Top*0.254);
					AddRecord(44, vl.Printer.paperSize.Width*0.254);
					AddRecord(45, vl.Printer.paperSize.Height*0.254);
					AddRecord(46, 0.0);
					AddRecord(47, 0.0);
					AddRecord(48, vl.Printer.PrintWindow.Min.x);
					AddRecord(49, vl.Printer.PrintWindow.Min.y);
					AddRecord(140, vl.Printer.PrintWindow.Max.x);
					AddRecord(141, vl.Printer.PrintWindow.Max.y);
					AddRecord(142, vl.Printer.PrintScale.Numerator);
					AddRecord(143, vl.Printer.PrintScale.Denumerator);
					AddRecord(70, "688");
					AddRecord(72, "1");
					AddRecord(73, (vl.Printer.LandScape ? "1" : "0"));
					AddRecord(74, "4");

					// The style sheet name is read from the active layout's properties for every
					// layout written, not from vl.
					var prop = MainDoc.ActiveLayOut.XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET");
					if (prop != null)
						AddRecord(7, prop.PropValue.ToString());
					AddRecord(75, "16");
					AddRecord(147, 1.0);
					AddRecord(148, -vl.Printer.PrintWindow.Min.x);
					AddRecord(149, -vl.Printer.PrintWindow.Min.y);
					//******************AcDbLayout
					AddRecord(100, "AcDbLayout");
					AddRecord(1, vl.Name);

					if (vl.ViewportLTScale == MiviTro.Render.vdRender.ViewportLTScaleFlag.PaperspaceLTScale)
						AddRecord(70, "1");
					else
						AddRecord(70, "0");
					AddRecord(71, i.ToString());

					Box limit = vl.Limits;
					AddRecord(10, limit.Left);
					AddRecord(20, limit.Bottom);
					AddRecord(11, limit.Right);
					AddRecord(21, limit.Top);
					AddRecord(12, 0d);
					AddRecord(22, 0d);
					AddRecord(32, 0d);
					// The extents come from the layout's entity bounding box, written as min
					// corner under 14/24/34 and max under 15/25/35.
					Box _ext = vl.Entities.GetBoundingBox(true, false);
					AddRecord(14, _ext.Left);
					AddRecord(24, _ext.Bottom);
					AddRecord(34, _ext.Min.z);
					AddRecord(15, _ext.Right);
					AddRecord(25, _ext.Top);
					AddRecord(35, _ext.Max.z);
					AddRecord(146, 0.0);

					AddRecord(13, 0.0);
					AddRecord(23, 0.0);
					AddRecord(33, 0.0);
					AddRecord(16, 1.0);
					AddRecord(26, 0.0);
					AddRecord(36, 0.0);
					AddRecord(17, 0.0);
					AddRecord(27, 1.0);
					AddRecord(37, 0.0);
					AddRecord(76, "0");
					// Picks the block owner: the active layout, or the first layout when the model
					// is active, gets "*Paper_Space"; every other layout gets "*Paper_Space" plus
					// the counter and also its viewport handle under 331. With model active and
					// layouts A, B, C, they get *Paper_Space, *Paper_Space0 and *Paper_Space1.
					if (MainDoc.ActiveLayOut.Name.ToLowerInvariant() == "model") {
						if (i != 1) {
							AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space" + vportcounter.ToString()));
							AddRecord(331, viewporthandles.FindHandleFromBlockTable("*Paper_Space" + vportcounter.ToString()));
							vportcounter++;
						}
						else
							AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space"));
					}
					else if (vl.Name != MainDoc.ActiveLayOut.Name) {
						AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space" + vportcounter.ToString()));
						AddRecord(331, viewporthandles.FindHandleFromBlockTable("*Paper_Space" + vportcounter.ToString()));
						vportcounter++;
					}
					else {
						AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space"));
					}
					i++;
					// Version 14 writes only the first non-deleted layout before the model layout.
					if (version == 14)
						break;
				}
			}
			// The model layout is always written last, with tab order 0 and owned by the
			// "*Model_Space" block.
			AddRecord(0, "LAYOUT");
			AddRecord(5, MainDoc.Model.Handle.ToStringValue());
			AddRecord(102, "{ACAD_REACTORS");
			AddRecord(330, dictionaryhandle[1]);
			AddRecord(102, "}");
			AddRecord(330, dictionaryhandle[1]);
			AddRecord(100, "AcDbPlotSettings");
			AddRecord(1, "MiviTro Printer Drawing");
			AddRecord(2, MainDoc.Model.Printer.PrinterName);
			AddRecord(4, "");
			AddRecord(6, "");
			AddRecord(40, MainDoc.Model.Printer.margins.Left*0.254);
			AddRecord(41, MainDoc.Model.Printer.margins.Bottom*0.254);
			AddRecord(42, MainDoc.Model.Printer.margins.Right*0.254);
			AddRecord(43, MainDoc.Model.Printer.margins.Top*0.254);
			AddRecord(44, MainDoc.Model.Printer.paperSize.Width*0.254);
			AddRecord(45, MainDoc.Model.Printer.paperSize.Height*0.254);
			AddRecord(46, 0.0);
			AddRecord(47, 0.0);
			AddRecord(48, MainDoc.Model.Printer.PrintWindow.Min.x);
			AddRecord(49, MainDoc.Model.Printer.PrintWindow.Min.y);
			AddRecord(140, MainDoc.Model.Printer.PrintWindow.Max.x);
			AddRecord(141, MainDoc.Model.Printer.PrintWindow.Max.y);
			AddRecord(142, MainDoc.Model.Printer.PrintScale.Numerator);
			AddRecord(143, MainDoc.Model.Printer.PrintScale.Denumerator);
			AddRecord(72, "1");
			AddRecord(73, (MainDoc.Model.Printer.LandScape ? "1" : "0"));
			AddRecord(74, "4");
			var _item = MainDoc.ActiveLayOut.XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET");
			if (_item != null)
				AddRecord(7, _item.PropValue.ToString());
			AddRecord(75, "0");
			AddRecord(147, 1.0);
			AddRecord(148, -MainDoc.Model.Printer.PrintWindow.Min.x);
			AddRecord(149, -MainDoc.Model.Printer.PrintWindow.Min.y);
			//******************AcDbLayout
			AddRecord(100, "AcDbLayout");
			AddRecord(1, MainDoc.Model.Name);
			AddRecord(70, "1");
			AddRecord(71, "0");
			Box modelLimit = MainDoc.Model.Limits;
			AddRecord(10, modelLimit.Left);
			AddRecord(20, modelLimit.Bottom);
			AddRecord(11, modelLimit.Right);
			AddRecord(21, modelLimit.Top);
			AddRecord(12, 0.0);
			AddRecord(22, 0.0);
			AddRecord(32, 0.0);
			Box modelExt = MainDoc.Model.Entities.GetBoundingBox(true, false);
			AddRecord(14, modelExt.Left);
			AddRecord(24, modelExt.Bottom);
			AddRecord(34, modelExt.Min.z);
			AddRecord(15, modelExt.Right);
			AddRecord(25, modelExt.Top);
			AddRecord(35, modelExt.Max.z);
			AddRecord(146, 0.0);

			AddRecord(13, 0.0);
			AddRecord(23, 0.0);
			AddRecord(33, 0.0);
			AddRecord(16, 1.0);
			AddRecord(26, 0.0);
			AddRecord(36, 0.0);
			AddRecord(17, 0.0);
			AddRecord(27, 1.0);
			AddRecord(37, 0.0);
			AddRecord(76, "0");
			AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Model_Space"));
			if (MainDoc.Model.XProperties.Count != 0)
				Addxproperties(MainDoc.Model);

			//ACAD_MLINESTYLE 
			foreach (vdMultilineStyle multstyle in MainDoc.MultilineStyles) {
				AddRecord(0, "MLINESTYLE");
				AddRecord(5, multstyle.Handle.ToStringValue());
				AddRecord(102, "{ACAD_REACTORS");
				AddRecord(330, dictionaryhandle[2]);
				AddRecord(102, "}");
				AddRecord(330, dictionaryhandle[2]);
				AddRecord(100, "AcDbMlineStyle");
				AddRecord(2, multstyle.Name);
				// The flags enum is written through GetHashCode, which yields its integer value.
				AddRecord(70, multstyle.Flags.GetHashCode().ToString());
				AddRecord(3, multstyle.Description);
				AddRecord(62, fixColor(multstyle.FillColor));
				AddRecord(51, Globals.RadiansToDegrees(multstyle.StartAngle));
				AddRecord(52, Globals.RadiansToDegrees(multstyle.EndAngle));
				AddRecord(71, multstyle.Elements.Count.ToString());
				//49     value of the multiline element offset
				//62     value of the multiline element color
				//6      name of the multiline element linetype
				foreach (vdMultilineStyleElement mle in multstyle.Elements) {
					AddRecord(49, mle.Offset);
					AddRecord(62, fixColor(mle.ElementColor));
					AddRecord(6, GetLineTypeName(mle.ElementLineType));
				}
			}

			// The placeholder reuses m_plothandle, the same handle the plot style name dictionary
			// listed as its default entry.
			if (version > 1999) {
				//ACAD_PLOTSTYLENAME
				AddRecord(0, "ACDBPLACEHOLDER");

				AddRecord(5, m_plothandle);

				AddRecord(102, "{ACAD_REACTORS");
				AddRecord(330, dictionaryhandle[4]);
				AddRecord(102, "}");
				AddRecord(330, dictionaryhandle[4]);
			}

			// Its handle is the one listed under "SERIALNO" in the MIVITRO_OBJECTS dictionary, and
			// that dictionary is its owner.
			AddRecord(0, "XRECORD");
			AddRecord(5, linkrelationshiphandle);

			AddRecord(102, "{ACAD_REACTORS");
			AddRecord(330, dictionaryhandle[5]);
			AddRecord(102, "}");
			AddRecord(330, dictionaryhandle[5]);
			AddRecord(100, "AcDbXrecord");
			AddRecord(280, "1");
			AddRecord(1000, "udnjVM6OT3ptXXPNDrqErnGX8");
			AddRecord(1070, "5");
			AddRecord(1070, "1");

			// Uses slot 7's handle, so the root dictionary's "DWGPROPS" entry points here; the
			// property fields are written as empty strings and zeros.
			AddRecord(0, "XRECORD");
			AddRecord(5, dictionaryhandle[7]);
			AddRecord(102, "{ACAD_REACTORS");
			AddRecord(330, objecthandle);
			AddRecord(102, "}");
			AddRecord(330, objecthandle);
			AddRecord(100, "AcDbXrecord");
			AddRecord(280, "1");
			AddRecord(1, "DWGPROPS COOKIE");
			AddRecord(2, "");//$TITLE
			AddRecord(3, "");//$Subject
			AddRecord(4, "");//$AUTHOR
			AddRecord(6, "");//$KEYWORDS
			AddRecord(7, "");//$COMMENTS
			AddRecord(8, "");//$LastSavedBy
			AddRecord(9, "");//$REVISIONNUMBER
			AddRecord(40, 0.0);//$UPDATE
			AddRecord(41, 0.0);//$TOTALEDITINGTIME
			AddRecord(42, 0.0);//$PLACEHOLDER
			AddRecord(1, "");//$AppString
			AddRecord(90, "0");//$APP^

			AddRecord(0, "ENDSEC");
		}

		/// <summary>
		/// Writes the whole document to cFilename and returns true only when every step succeeds;
		/// any exception closes the writer and returns false.
		/// </summary>
		public bool SaveDXF(vdDocument input_MainDoc, string cFilename) {
			// Precision above 15 uses the round-trip "R" format; otherwise a fixed pattern with
			// that many decimals, so 4 gives "0.0000".
			if (input_MainDoc.FileProperties.DoublePrecision > 15)
				doubleformat = "R";
			else
				doubleformat = string.Format("0.{0}", new string('0', input_MainDoc.FileProperties.DoublePrecision));

			file = null;
			try {
				// FileMode.Create replaces an existing file; other readers may open it while it is
				// being written.
				file = new StreamWriter(new FileStream(cFilename, FileMode.Create, FileAccess.Write, FileShare.Read, 4096, FileOptions.SequentialScan));
				MainDoc = input_MainDoc;
				// A document with no layouts gets one created before the progress total is
				// computed from it.
				if (MainDoc.LayOuts.Count == 0)
					Create1Layout();

				long total = calcall();
				MainDoc.MeterProgress.start("Exporting Drawing", total);
				shxfonts = MainDoc.GetSHXFonts();
				ttffonts = MainDoc.GetTTFFonts();

				// The version string selects the output version; unknown strings fall back to
				// 2004, and versions 10 to 12 share the version 12 writer.
				switch (input_MainDoc.FileProperties.ExternalFileVersion) {
				case "DXFMinimum":
				case "DXF10":
				case "DXF11":
				case "DXF12":
					version = 12;
					break;
				case "DXF13":
				case "DXF14":
					version = 14;
					break;
				case "DXF2000":
					version = 2000;
					break;
				case "DXF2004":
					version = 2004;
					break;
				case "DXF2010":
					version = 2010;
					break;
				case "DXF2013":
					version = 2013;
					break;
				default:
					version = 2004;
					break;
				}

				bool success = true;
				if (version == 12) {
					success = SaveDXF12();
				}
				else {
					// Sections run in file order: header, classes, tables, blocks, model entities,
					// then objects. AddDictionary looks up handles of the block table records and
					// viewports by name, so it runs after the tables and blocks.
					Handlelist = MainDoc.GetSortedHandleTable();
					AddHeader();
					AddClasses();
					StartTables();
					Addvport();
					AddLinetypes();
					AddLayers();
					AddTextStyles();
					AddView_UCS();
					AddAPPID();
					AddBlockRecords();
					AddDimStyles();
					EndTables();
					AddBlocks();
					addentities(MainDoc.Model.Entities, generalhandle, true, true);
					AddDictionary();
					System.Reflection.Assembly assembly = GetType().Assembly;
					System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(assembly.FullName);
					// A 999 comment records the assembly version that wrote the file.
					AddRecord(999, "Created By MiviTro :" + assemblyName.Version.ToString());
					EndFile();
				}
				MainDoc.MeterProgress.stop();
				// The maximum-handle step and file closing run only when writing succeeded.
				if (success) {
					AddMaxHandle_CloseFile();
					return true;
				}
				return false;
			}
			catch {
				if (file != null)
					file.Close();
				return false;
			}
		}

	}
}
