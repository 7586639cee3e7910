/*
 * Builds a vdDocument from a binary stream by reading every field in one fixed order.
 * LoadFromStream wraps a Stream in a vdfReader and calls ReadDocument. ReadDocument reads an
 * optional outer header with custom properties, then version data, palette, images, settings,
 * hatch patterns, linetypes, layers, text styles, dimension styles, blocks, the model layout,
 * lights and the other layouts. Each Read helper consumes exactly the bytes it expects from the
 * shared vdfReader, so calls must follow the byte order of the stream. The reader's Document
 * property gives every helper the target document for handles, table lookups, progress and the
 * Openflags recover checks.
 */
using System;
using System.IO;
using System.Drawing;

using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Exceptions;
using MiviTro.Professional.Utilities;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;


using MiviTro.Professional;

using MiviTro.Professional.Serialize;




namespace OpenVDF
{
	public partial class StreamReader
{

		/// <summary>
		/// Probes the start of the stream without throwing. It seeks to offset 0 and reads two
		/// Int32 version numbers and a string, and returns true only for version 5.1. For a
		/// non-memory stream the string must also equal "VectroDrawFormat", ignoring case. Any read
		/// failure, such as a stream shorter than the header, returns false. The position is left
		/// after the header, so a caller that reads on must seek back, as ReadDocument does.
		/// </summary>
		public static bool IsVdfValid(vdfReader stream, bool ismemorystream)
		{
			stream.BaseStream.Seek(0, SeekOrigin.Begin);
			int MajorVersion = 0;
			int MinorVersion = 0;
			string VDFHeaderString = "";
			try
			{
				MajorVersion = stream.ReadInt32();
				MinorVersion = stream.ReadInt32();
				VDFHeaderString = stream.ReadVDFString();
				if (ismemorystream)
					return MajorVersion == 5 && MinorVersion == 1;
				else
					return MajorVersion == 5 && MinorVersion == 1 && string.Compare(VDFHeaderString, "VectroDrawFormat", true) == 0;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads a plain Stream as a file stream, with ismemorystream false, so the outer header
		/// with custom properties is expected. Exceptions outside ReadDocument's own handler, such
		/// as one from the vdfReader constructor, are turned into false.
		/// </summary>
		public static bool LoadFromStream(MiviTro.Professional.vdObjects.vdDocument document, Stream stream)
		{
			try
			{
				vdfReader sr = new vdfReader(stream);
				return ReadDocument(sr, document, false);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Replaces the document's content with the stream's content. The document is cleared, undo
		/// recording is disabled and a freeze entry is pushed. After the try block both are popped
		/// and EnsureDefaults runs, whether the read succeeded or not, so a partly read document
		/// still gets its defaults. A null document returns false before anything is changed or
		/// pushed. Errors inside the body are reported through RaiseGenericError and give false.
		/// </summary>
		public static bool ReadDocument(vdfReader stream, MiviTro.Professional.vdObjects.vdDocument document, bool ismemorystream)
		{
			// Reading always restarts at offset 0, so a stream already probed by IsVdfValid can be
			// passed straight in.
			stream.BaseStream.Seek(0, SeekOrigin.Begin);
			if ((object)document == null)
				return false;
			bool ret = true;
			// Every helper reaches the target document through stream.Document, so this must be
			// set before any Read call.
			stream.Document = document;
			document.ClearAll();
			document.FreezeActionsStack.Push(true);
			document.UndoHistory.PushEnable(false);
			// Progress starts with a nominal 100 steps and is restarted below with the entity
			// count once that count has been read.
			document.MeterProgress.start("Importing Drawing", 100);
			try
			{


				int MajorVersion = 0;
				int MinorVersion = 0;

				// Only file streams carry this outer block: a version pair, a string, a byte
				// array, three Int32 values and the custom property strings. Memory streams start
				// directly at the inner version pair read below.
				if (!ismemorystream)
				{
					MajorVersion = stream.ReadInt32();
					MinorVersion = stream.ReadInt32();
					if ((MajorVersion != 5) || (MinorVersion != 1))
						throw new Exception("Usupported file version");
					else
					{
						// Get the header
						stream.ReadVDFString();
						// These header fields are read only to move past them; their values are
						// discarded.
						stream.ReadByteArray();
						stream.ReadInt32();
						stream.ReadInt32();
						stream.ReadInt32();


						document.FileProperties.Reset();
						// Custom properties are a flat list of length-prefixed ASCII strings that
						// alternate between name and value.
						int cnt = stream.ReadInt32();
						StringArray set = new StringArray();
						for (int i = 0; i < cnt; i++)
						{
							int length = stream.ReadInt32();
							string str;
							str = stream.ReadASCIIChars(length);
							set.AddItem(str);
						}
						// An odd count gets an empty string appended so the last name has a value.
						// For example, strings a, b, c become the pairs a=b and c=.
						int mod = 0;
						Math.DivRem(set.Count, 2, out mod);
						if (mod != 0)
							set.AddItem("");
						// Each pair becomes one "name=value" entry. Count is even at this point,
						// so j visits 0, 2, … up to Count-2.
						for (int j = 0; j < set.Count - 1; j = j + 2)
						{
							document.FileProperties.CustomProperties.AddItem(set[j] + "=" + set[j + 1]);
						}
					}
				}


				// The inner version pair is present in both file and memory streams and must again
				// be 5.1.
				MajorVersion = stream.ReadInt32();
				MinorVersion = stream.ReadInt32();
				if ((MajorVersion != 5) || (MinorVersion != 1))
					throw new Exception("Usupported file version");

				document.FileProperties.ExternalFileVersion = "VDF";
				stream.ReadVDFString();
				short svcp = stream.ReadInt16();
				int fileVersion = stream.ReadInt32();
				int MajorReleaseVersion = stream.ReadInt32();

				// The code page is applied to the reader before any further string is read, and it
				// is also stored as the document's default drawing code page.
				stream.SetEncoding(svcp);
				document.FileProperties.DefaultDrawingCodePage = (grTextStyle.VdConstCodePage)svcp;

				// Material data for the palette colors comes before the palette itself, so it is
				// buffered in parallel arrays. For each color these hold a texture scale, a
				// texture image name and an alpha fraction.
				int ColorCount = stream.ReadInt32();

				DoubleArray scales = new DoubleArray();

				StringArray texturenames = new StringArray();

				byte[] apacked = new byte[ColorCount];

				for (int i = 0; i < ColorCount; ++i)
				{
					scales.Add(stream.ReadDouble());
					texturenames.AddItem(stream.ReadVDFString());
					// The alpha is stored as a double and scaled to a byte by truncation: 1.0
					// gives 255 and 0.5 gives 127.
					apacked[i] = (byte)(stream.ReadDouble() * 255);
				}

				// The palette and the images must be loaded before the buffered material data is
				// applied, because the loop below indexes Palette and adds names to Images.
				ReadPalette(document.Palette, stream);

				ReadImages(document.Images, stream);

				
				// Only indexes present in both the buffered arrays and the palette are applied.
				// ReadPalette adds 255 colors, so any ColorCount entries past that are not
				// applied.
				for (int i = 0; i < Math.Min(ColorCount, document.Palette.Count); ++i)
				{
					vdColor col = (vdColor)document.Palette[i];
					// The image comes from Images.Add with the buffered name. A material matrix is
					// built only when that gives an image and the scale is not exactly 1;
					// otherwise MaterialMatrix is cleared.
					col.MaterialImage = document.Images.Add(texturenames[i]);
					double scale = scales[i];
					if (col.MaterialImage != null && scale != 1)
					{
						col.MaterialMatrix = new Matrix();
						col.SetMaterialScale(scale);
					}
					else
						col.MaterialMatrix = null;
					col.AlphaBlending = apacked[i];

				}



				// Document-wide settings follow in a fixed order. The width of each read (Int16,
				// Int32 or double) must match the stream layout, or every later field shifts.
				document.LineWeight = (VdConstLineWeight)stream.ReadInt16();
				document.LineWeightDisplay = stream.ReadInt16() != 0;
				document.AngBase = stream.ReadDouble();
				document.Angdir = (VdConstAngDir)stream.ReadInt16();

				document.aunits.UType = (AUnits.AUnitType)stream.ReadInt16();
				document.aunits.Precision = stream.ReadInt16();

				document.lunits.UType = (LUnits.LUnitType)stream.ReadInt16();
				document.lunits.Precision = stream.ReadInt16();

				// The current handle is stored as 8 raw bytes.
				document.SetCurrentHandle(vdHandle.ValueFrom8Bytes(stream.ReadBytes(8)));
				document.PointStyleMode = stream.ReadInt32();

				document.PointStyleSize = stream.ReadDouble();

				// A stored point size of 0 is replaced by 1.
				if (document.PointStyleSize == 0)
					document.PointStyleSize = 1;

				document.BasePoint = new gPoint(stream.ReadDouble(), stream.ReadDouble(), stream.ReadDouble());
				double tmpViewRotation = stream.ReadDouble();
				double tmpViewTilt = stream.ReadDouble();
				double tmpViewElevation = stream.ReadDouble();
				double tmpViewTwist = stream.ReadDouble();
				gPoint tmpViewTarget = stream.ReadPoint();
				int tmpViewProjectionMode = stream.ReadInt32();
				double tmpViewFocalLength = stream.ReadDouble();
				double tmpViewDepth = stream.ReadDouble();
				double tmpViewHeightFactor = stream.ReadDouble();
				VdConstViewportParams tmpViewPersp = (VdConstViewportParams)stream.ReadInt32();


				double[] gridhatchparams = new double[6];
				gridhatchparams[0] = stream.ReadDouble();
				gridhatchparams[1] = stream.ReadDouble();
				gridhatchparams[2] = stream.ReadDouble();
				gridhatchparams[3] = stream.ReadDouble();
				gridhatchparams[4] = stream.ReadDouble();
				gridhatchparams[5] = stream.ReadDouble();


				// Grid and snap values are only held in locals here. They are copied to the
				// document at the end of the body, after all tables and layouts have been read.
				int value = stream.ReadInt32();

				bool GridMode;
				if (value == 0)
					GridMode = false;
				else
					GridMode = true;

				double GridSpaceX = stream.ReadDouble();
				double GridSpaceY = stream.ReadDouble();

				value = stream.ReadInt32();
				bool SnapMode;
				if (value == 0)
					SnapMode = false;
				else
					SnapMode = true;

				double SnapSpaceX = stream.ReadDouble();
				double SnapSpaceY = stream.ReadDouble();
				double SnapAngle = stream.ReadDouble();
				short tmpSnapStyle = stream.ReadInt16();
				short tmpSnapIso = stream.ReadInt16();
				double tmpSnapX = stream.ReadDouble();
				double tmpSnapY = stream.ReadDouble();



				gPoint tmpMinLimit = new gPoint();
				gPoint tmpMaxLimit = new gPoint();
				tmpMinLimit.x = stream.ReadDouble();
				tmpMinLimit.y = stream.ReadDouble();
				tmpMaxLimit.x = stream.ReadDouble();
				tmpMaxLimit.y = stream.ReadDouble();




				// The limits are rebuilt from the two stored corners, replacing any previous
				// extent.
				document.Limits.Empty();
				document.Limits.AddPoint(tmpMinLimit);
				document.Limits.AddPoint(tmpMaxLimit);


				document.OrthoMode = stream.ReadInt32() != 0;

				document.LineTypeScale = stream.ReadDouble();
				// The active pen color is decoded into the document's existing color object.
				ReadColor(document.ActivePenColor, stream);


				// The active linetype, layer, text style and dimension style are stored as an
				// index or a name. They are resolved only after the matching tables are loaded
				// further down.
				short actLineType = stream.ReadInt16();

				string actLayer = stream.ReadVDFString();

				string actTextStyle = stream.ReadVDFString();

				string actDimStyle = stream.ReadVDFString();
				// The entity count becomes the new progress range. ReadHandle advances progress
				// once for each handle it reads.
				long EntitiesCount = stream.ReadInt32();

				document.MeterProgress.stop();
				document.MeterProgress.start("Importing Drawing", EntitiesCount);


				double ux = stream.ReadDouble();
				double uy = stream.ReadDouble();
				double uz = stream.ReadDouble();

				double vx = stream.ReadDouble();
				double vy = stream.ReadDouble();
				double vz = stream.ReadDouble();



				// Read HatchPatterns
				ReadHatchPatterns(document.HatchPatterns, stream);



				// Linetypes
				ReadLinetypes(document.LineTypes, stream);


				//create xrefs paths
				long vXRefsCount = stream.ReadInt32();
				// External reference entries are skipped; each is three strings and one Int32.
				for (long i = 0; i < vXRefsCount; ++i)
				{
					stream.ReadVDFString();
					stream.ReadVDFString();
					stream.ReadInt32();
					stream.ReadVDFString();
				}


				// Layers
				ReadLayers(document.Layers, stream);

				// Text styles
				ReadTextStyles(document.TextStyles, stream);

				// Dimstyles
				ReadDimstyles(document.DimStyles, stream);

				// Blocks
				ReadBlocks(document.Blocks, stream);

				// Model Layout
				ReadLayout(document.Model, stream);

				// The model layout is registered by its handle once its own handle has been read.
				document.AddObjectHandleToTable(document.Model);

				//Lights
				ReadLights(document.Lights, stream);

				// Layouts
				ReadLayouts(document.LayOuts, stream);

				// The stored index is mapped through the loaded linetype table. Values it does not
				// recognise give Solid.
				document.ActiveLineType = ConvertFromVDF(actLineType, document.LineTypes);

				// Any exception from the layer lookup is ignored so loading carries on with the
				// remaining fields.
				try
				{
					document.ActiveLayer = document.Layers.FindName(actLayer);
				}
				catch { }

				document.ActiveTextStyle = document.TextStyles.FindName(actTextStyle);
				document.ActiveDimStyle = document.DimStyles.FindName(actDimStyle);

				// The active layout name is stored after all layouts, so it can be looked up
				// directly.
				string actLayOut = stream.ReadVDFString();

				document.ActiveLayOut = document.LayOuts.FindName(actLayOut);

				// An 8-byte handle is read here to move past it.
				vdHandle handle = vdHandle.ValueFrom8Bytes(stream.ReadBytes(8));

				// The grid and snap settings buffered earlier are applied last.
				document.GridMode = GridMode;
				document.GridSpaceX = GridSpaceX;
				document.GridSpaceY = GridSpaceY;
				document.SnapMode = SnapMode;
				document.SnapSpaceX = SnapSpaceX;
				document.SnapSpaceY = SnapSpaceY;
				document.SnapAngle = SnapAngle;
				document.SnapStyle = (vdRender.VdConstSnapStyle)tmpSnapStyle;
				document.SnapIso = (vdRender.VdConstSnapIso)tmpSnapIso;
				document.SnapBase.x = tmpSnapX;
				document.SnapBase.y = tmpSnapY;


			}
			catch (Exception th)
			{
				// Any failure, including a version mismatch, stops the read. The document keeps
				// whatever was loaded up to that point.
				ret = false;
				document.RaiseGenericError("vdDocument.Open", th.Message);
			}
			// This cleanup runs on both success and failure and pops the freeze and undo entries
			// pushed at the start.
			document.MeterProgress.stop();

			document.EnsureDefaults();
			document.FreezeActionsStack.Pop();
			document.UndoHistory.PopEnable();

			return ret;
		}

		/// <summary>
		/// Reads one Int32 color and decodes it with FromInt32 into incolor, or into a new vdColor
		/// when incolor is null. The same object is returned, so a caller can either fill a color
		/// it owns in place or receive a fresh one.
		/// </summary>
		public static vdColor ReadColor(vdColor incolor, vdfReader stream)
		{
			MiviTro.Professional.vdObjects.vdColor ret = null;
			if ((object)incolor != null)
				ret = incolor;
			else
				ret = new MiviTro.Professional.vdObjects.vdColor();

			int val = stream.ReadInt32();

			ret.FromInt32(val);

			return ret;
		}

		/// <summary>
		/// Reads a hatch pattern block: an Int16 line count and an Int32 byte size, then pattern
		/// lines. Each line is five doubles, an Int16 element count and that many doubles. The byte
		/// budget datasize is checked before every field, so a short last line stops the loop
		/// without reading past the block. Leftover bytes are skipped, lines beyond lineCount are
		/// dropped, and null is returned when no line was read.
		/// </summary>
		public static MiviTro.Professional.vdPrimaries.vdHatchPattern ReadHatchPattern(MiviTro.Professional.vdPrimaries.vdHatchPattern inpattern, vdfReader stream)
		{
			MiviTro.Professional.vdPrimaries.vdHatchPattern ret = null;
			if ((object)inpattern != null)
				ret = inpattern;
			else
			{
				ret = new MiviTro.Professional.vdPrimaries.vdHatchPattern();
				ret.Name = "Unknown";
			}
			// Any lines already in a passed-in pattern are cleared, so the stream content replaces
			// them.
			ret.PatternLines.RemoveAll();

			short lineCount = stream.ReadInt16();

			int datasize = stream.ReadInt32();

			int seek = 0;
			int lastLoadSize = 0;
			// Each field's size is added to seek before the field is read; if that passes datasize
			// the loop breaks and the field is not read. A complete line with n elements costs 42
			// + 8n bytes, so a line with two elements takes 58.
			while (seek < datasize)
			{
				lastLoadSize = 8;
				seek += lastLoadSize;
				if (seek > datasize)
					break;

				double angle = stream.ReadDouble();
				lastLoadSize = 8;
				seek += lastLoadSize;
				if (seek > datasize)
					break;

				double x0 = stream.ReadDouble();
				lastLoadSize = 8;
				seek += lastLoadSize;
				if (seek > datasize)
					break;

				double y0 = stream.ReadDouble();

				lastLoadSize = 8;
				seek += lastLoadSize;
				if (seek > datasize)
					break;

				double dx = stream.ReadDouble();
				lastLoadSize = 8;
				seek += lastLoadSize;
				if (seek > datasize)
					break;

				double dy = stream.ReadDouble();

				lastLoadSize = 2;
				seek += lastLoadSize;
				if (seek > datasize)
					break;
				short elementCount = stream.ReadInt16();

				double[] elements = null;

				if (elementCount > 0)
				{
					elements = new double[elementCount];
					// An element that would pass datasize breaks only this inner loop. The line is
					// still added, and the elements not read stay 0.
					for (int i = 0; i < elementCount; ++i)
					{
						lastLoadSize = 8;
						seek += lastLoadSize;
						if (seek > datasize)
							break;

						elements[i] = stream.ReadDouble();
					}
				}

				ret.PatternLines.AddItem(new MiviTro.DrawElements.grPatternLine(angle, x0, y0, dx, dy, elements, false));
			}

			// A refused field was counted in seek but never read, so seek - lastLoadSize is the
			// byte count actually consumed, and the rest of the block is read and discarded.
			// Example: datasize is 46 after one 42-byte line. The next double pushes seek to 50
			// and is refused, so 46 - 42 = 4 bytes are skipped.
			if ((seek != datasize) && (lastLoadSize > 0) && ((seek - lastLoadSize) < datasize))
			{
				var v = stream.ReadBytes(datasize - (seek - lastLoadSize));
			}

			int extra = ret.PatternLines.Count;

			// Lines read beyond the declared lineCount are removed from the end; 3 lines read with
			// lineCount 2 leaves 2.
			if ((extra > 0) && (extra > lineCount))
			{
				for (int i = extra; i > lineCount; --i)
				{
					ret.PatternLines.RemoveAt(ret.PatternLines.Count - 1);
				}
			}

			// A pattern with no lines gives null, even when inpattern was supplied.
			if (ret.PatternLines.Count > 0)
				return ret;
			else
				return null;

		}

		/// <summary>
		/// Reads a fill description: an Int16 flag word, fill and background colors, a name, scale,
		/// angle and a hatch pattern. Bits 64 and 1024 are removed from the flag word and the
		/// remainder becomes FillMode; bit 64 also turns DrawBoundary off. The name is then used
		/// according to the fill mode: as the pattern name, as an image added to Images, or as a
		/// block added to Blocks.
		/// </summary>
		public static vdHatchProperties ReadHatchProperties(vdfReader stream)
		{
			vdHatchProperties ret = new vdHatchProperties();
			((vdBaseObject)ret).SetUnRegisterDocument(stream.Document);
			int VertexFlag = stream.ReadInt16();
			// Example: a flag word of 64 + 1024 + 3 turns DrawBoundary off and leaves FillMode
			// cast from 3.
			if ((VertexFlag & 64) > 0)
			{
				ret.DrawBoundary = false;
				VertexFlag -= 64;
			}

			if ((VertexFlag & 1024) > 0)
			{
				VertexFlag -= 1024;
			}

			ReadColor(ret.FillColor, stream);
			ReadColor(ret.FillBkColor, stream);

			string name = stream.ReadVDFString();
			ret.HatchScale = stream.ReadDouble();

			ret.HatchAngle = stream.ReadDouble();

			// The pattern block is always read, whatever the fill mode, because it is always
			// present in the stream.
			ret.HatchPattern.CopyFrom(ReadHatchPattern(null, stream));

			ret.FillMode = (VdConstFill)VertexFlag;

			if (ret.FillMode == VdConstFill.VdFillModePattern)
			{
				if (name != "")
				{
					ret.HatchPattern.Name = name;
				}
			}

			// For image fills the name goes to Images.Add even when it is empty; for block fills
			// an empty name is skipped.
			if (ret.FillMode == VdConstFill.VdFillModeImage)
			{
				ret.HatchImage = stream.Document.Images.Add(name);
			}
			else if (ret.FillMode == VdConstFill.VdFillModeHatchBlock)
			{
				if (name != "")
				{
					ret.HatchBlock = stream.Document.Blocks.Add(name);
				}
			}

			return ret;
		}

		/// <summary>
		/// Replaces the palette with a background color and 255 colors. Each is an Int32 whose low
		/// three bytes are red, green and blue, starting with the low byte. If color index 6 then
		/// equals the background, it is set to white when the background's ARGB value is 0 and to
		/// black otherwise.
		/// </summary>
		public static vdPalette ReadPalette(vdPalette ret, vdfReader stream)
		{
			ret.RemoveAll();

			int val = stream.ReadInt32();
			// Byte order example: 0x00336699 gives red 0x99, green 0x66 and blue 0x33.
			ret.Background = Color.FromArgb((byte)val, (byte)(val >> 8), (byte)(val >> 16));

			for (int i = 0; i < 255; ++i)
			{
				val = stream.ReadInt32();
				vdColor col = new vdColor();
				col.FromRGB((byte)val, (byte)(val >> 8), (byte)(val >> 16));
				ret.AddItem(col);
			}

			if (ret.Background.Equals(ret[6].AsSystemColor()))
				if (ret.Background.ToArgb() == 0)
					ret[6].FromRGB(255, 255, 255);
				else
					ret[6].FromRGB(0, 0, 0);

			return ret;
		}

		/// <summary>
		/// Reads one named extended property: a length-prefixed ASCII name, an Int32 type and an
		/// Int16 payload size. Fixed-size types are accepted only with their matching size: 4 for
		/// integer and layer, 8 for the double types, 24 for points and vectors. Byte arrays read
		/// propSize bytes, and strings and handles read propSize characters. Any other combination
		/// throws, which aborts the whole document read.
		/// </summary>
		public static MiviTro.Professional.vdObjects.vdXProperty ReadXproperty(vdfReader stream)
		{
			MiviTro.Professional.vdObjects.vdXProperty ret = new MiviTro.Professional.vdObjects.vdXProperty();


			ret.Name = stream.ReadASCIIChars(stream.ReadInt32());
			VdConstXPropType proptype = (VdConstXPropType)stream.ReadInt32();
			short propSize = stream.ReadInt16();


			if ((propSize == 4) && ((proptype == VdConstXPropType.VdConstXInteger) || (proptype == VdConstXPropType.VdConstXLayer)))
			{
				ret.PropValue = stream.ReadInt32();
			}
			else if ((propSize == 8) && ((proptype == VdConstXPropType.VdConstXDouble) || (proptype == VdConstXPropType.VdConstXKeySnapExtension) || (proptype == VdConstXPropType.VdConstkeySnapAlignment)))
			{
				ret.PropValue = stream.ReadDouble();
			}
			else if ((propSize == 24) && ((proptype == VdConstXPropType.VdConstXPoint3d) || (proptype == VdConstXPropType.VdConstXPoint2d) || (proptype == VdConstXPropType.VdConstXVector3d) || (proptype == VdConstXPropType.VdConstXVector2d)))
			{
				gPoint pt = new gPoint();
				pt.x = stream.ReadDouble();
				pt.y = stream.ReadDouble();
				pt.z = stream.ReadDouble();
				ret.PropValue = pt;
			}
			else if (proptype == VdConstXPropType.VdConstXByteArray)
			{
				ByteArray aret = new ByteArray();
				for (short i = 0; i < propSize; ++i)
				{
					aret.AddItem(stream.ReadByte());
				}
				ret.PropValue = aret;
			}
			else if (proptype == VdConstXPropType.VdConstXString)
			{
				ret.PropValue = stream.ReadASCIIChars((int)propSize);
			}
			else if (proptype == VdConstXPropType.VdConstXHandle)
			{
				// A handle is stored as propSize ASCII characters of text.
				ret.PropValue = new vdHandle(stream.ReadASCIIChars((int)propSize));
			}
			else
			{
				throw new Exception("Stream Reader error.");
			}


			return ret;
		}

		/// <summary>
		/// Replaces the attribute list. Each attribute must be preceded by an Int32 object code of
		/// COD_ATTRIBDEF; any other code throws.
		/// </summary>
		public static void ReadAttribs(vdAttribs attribs, vdfReader stream)
		{
			attribs.RemoveAll();

			ObjectCode code;

			int count = stream.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				code = (ObjectCode)stream.ReadInt32();
				if (code != ObjectCode.COD_ATTRIBDEF)
				{
					throw new Exception("Stream ReadAttribs Reader error.");
				}
				attribs.AddItem(ReadAttrib(stream));
			}
		}

		/// <summary>
		/// Uses the same code-checked list form for blocks, with COD_BLOCK before each record.
		/// EnsureDefaults runs on the table after the records are loaded.
		/// </summary>
		public static void ReadBlocks(vdBlocks blocks, vdfReader stream)
		{
			blocks.RemoveAll();

			ObjectCode code;
			int count = stream.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				code = (ObjectCode)stream.ReadInt32();
				if (code != ObjectCode.COD_BLOCK)
				{
					throw new Exception("Stream Reader error.");
				}
				blocks.AddItem(ReadBlock(stream));
			}

			blocks.EnsureDefaults();
		}

		/// <summary>
		/// Uses the same code-checked list form as the block table, with COD_DIMSTYLE before each
		/// record.
		/// </summary>
		public static void ReadDimstyles(vdDimstyles styles, vdfReader stream)
		{
			styles.RemoveAll();

			ObjectCode code;
			int count = stream.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				code = (ObjectCode)stream.ReadInt32();
				if (code != ObjectCode.COD_DIMSTYLE)
				{
					throw new Exception("Stream Reader error.");
				}
				styles.AddItem(ReadDimstyle(stream));
			}

			styles.EnsureDefaults();
		}

		/// <summary>
		/// Reads count figures. Each begins with an Int32 object code that selects the reader for
		/// that type. Unlike the table readers this method does not clear ents first, so figures
		/// are appended. An unknown code throws unless bit 4 of the document's Openflags is set.
		/// </summary>
		public static void ReadEntities(vdEntities ents, vdfReader stream)
		{
			vdFigure fig = null;
			ObjectCode code;

			int count = stream.ReadInt32();
			for (int i = 0; i < count; ++i)
			{

				code = (ObjectCode)stream.ReadInt32();
				// fig is reset on each pass so a figure from an earlier pass is not added again.
				fig = null;

				switch (code)
				{
					case ObjectCode.COD_3DFACE:
						fig = Read3DFace(stream);
						break;
					case ObjectCode.COD_ARC:
						fig = ReadArc(stream);
						break;
					case ObjectCode.COD_ATTRIBDEF:
						fig = ReadAttribDef(stream);
						break;
					case ObjectCode.COD_CIRCLE:
						fig = ReadCircle(stream);
						break;
					case ObjectCode.COD_ELLIPSE:
						fig = ReadEllipse(stream);
						break;
					case ObjectCode.COD_IMAGE:
						fig = ReadImage(stream);
						break;
					case ObjectCode.COD_INSERT:
						fig = ReadInsert(stream);
						break;
					case ObjectCode.COD_LINE:
						fig = ReadLine(stream);
						break;
					case ObjectCode.COD_POINT:
						fig = ReadPoint(stream);
						break;
					case ObjectCode.COD_POLYFACE:
						fig = ReadPolyface(stream);
						break;
					case ObjectCode.COD_POLYHATCH:
						fig = ReadPolyhatch(stream);
						break;
					case ObjectCode.COD_POLYLINE:
						fig = ReadPolyline(stream);
						break;
					case ObjectCode.COD_RECT:
						fig = ReadRect(stream);
						break;
					case ObjectCode.COD_TEXT:
						fig = ReadText(stream);
						break;
					case ObjectCode.COD_VIEWPORT:
						fig = ReadViewport(stream);
						break;
					case ObjectCode.COD_DIMENSION:
						fig = ReadDimension(stream);
						break;
					default:
						if (((int)stream.Document.Openflags & 4) != 4)
						{
							throw new Exception("Stream Reader error.");
						}
						break;
				}

				ents.AddItem(fig);
			}

		}

		/// <summary>
		/// Each pattern is a fixed 32-character name followed by its pattern block. In recover mode
		/// a name that fails IsTableNameValid is replaced by a unique name built from "Recover".
		/// AddStandards runs after the stored patterns are loaded.
		/// </summary>
		public static void ReadHatchPatterns(vdHatchPatterns patterns, vdfReader stream)
		{
			patterns.RemoveAll();

			int crc = stream.ReadInt32();
			for (int i = 0; i < crc; ++i)
			{
				vdHatchPattern pattern = new MiviTro.Professional.vdPrimaries.vdHatchPattern();
				string patternname = stream.ReadASCIIChars(32);
				if ((stream.Document.Openflags & OpenFlags.DM_Recover) == OpenFlags.DM_Recover)
				{
					if (!InvalidTableNameException.IsTableNameValid(patternname))
					{
						patternname = patterns.getUniqueTableName("Recover");
					}
				}

				pattern.Name = patternname;
				ReadHatchPattern(pattern, stream);
				patterns.AddItem(pattern);
			}

			patterns.AddStandards();

		}

		/// <summary>
		/// Reads image definitions and merges duplicates by name. A valid image replaces an
		/// existing invalid one of the same name, which is disposed. A valid image whose name
		/// already holds a valid one is disposed and dropped. An invalid image is always added,
		/// even when its name already exists.
		/// </summary>
		public static void ReadImages(vdImages images, vdfReader stream)
		{
			images.RemoveAll();

			int crc = stream.ReadInt32();
			for (int i = 0; i < crc; ++i)
			{
				vdImageDef imageDef = ReadImageDef(stream);
				if (imageDef.Image.IsValid())
				{
					vdImageDef curimagedef =  images.FindName(imageDef.Name);
					if (curimagedef != null)
					{
						if (!curimagedef.Image.IsValid())
						{
							images.RemoveItem(curimagedef);
							((MiviTro.Serialize.BaseObject)curimagedef).Dispose();
							images.AddItem(imageDef);
						}
						else
						{
							((MiviTro.Serialize.BaseObject)imageDef).Dispose();
						}
					}
					else
						images.AddItem(imageDef);
				}
				else
				{
					images.AddItem(imageDef);
				}


			}
		}

		/// <summary>
		/// Uses the same code-checked list form with COD_LAYER. Layers read their linetype by
		/// index, so ReadLinetypes must have run first.
		/// </summary>
		public static void ReadLayers(vdLayers layers, vdfReader stream)
		{
			layers.RemoveAll();

			ObjectCode code;

			int count = stream.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				code = (ObjectCode)stream.ReadInt32();
				if (code != ObjectCode.COD_LAYER)
				{
					throw new Exception("Stream Reader error.");
				}
				layers.AddItem(ReadLayer(stream));
			}

			layers.EnsureDefaults();
		}

		/// <summary>
		/// Uses the same code-checked list form with COD_LAYOUT. A layout stored with Wire3d
		/// rendering is loaded as Wire2d.
		/// </summary>
		public static void ReadLayouts(vdLayouts layouts, vdfReader stream)
		{
			layouts.RemoveAll();

			ObjectCode code;

			int count = stream.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				code = (ObjectCode)stream.ReadInt32();
				if (code != ObjectCode.COD_LAYOUT)
				{
					throw new Exception("Stream Reader error.");
				}
				vdLayout ret = ReadLayout(null, stream);
				if (ret.RenderMode == vdRender.Mode.Wire3d)
					ret.RenderMode = vdRender.Mode.Wire2d;
				layouts.AddItem(ret);
			}
		}

		/// <summary>
		/// The default light comes first and is read into the existing Default object. An Int32
		/// count of further lights follows, each read into a new object.
		/// </summary>
		public static void ReadLights(vdLights lights, vdfReader stream)
		{
			lights.RemoveAll();

			ReadLight(lights.Default, stream);

			int count = stream.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				lights.AddItem(ReadLight(null, stream));
			}


		}

		/// <summary>
		/// Each linetype is a fixed-size record: an Int32 segment count, a 512-character name, a
		/// 512-character comment, skipped bytes, 30 segment slots and a trailing double. All 30
		/// slots are read even when fewer are used, and only the first segcount slots go into
		/// Segments.
		/// </summary>
		public static void ReadLinetypes(vdLineTypes linetypes, vdfReader stream)
		{
			linetypes.RemoveAll();

			int crc = stream.ReadInt32();

			int presegsize = 0;
			// presegsize is the number of bytes skipped inside each segment slot. The second call
			// is given 30 slots of geomsize plus fixed sizes, and returns vdInt32Size, the bytes
			// skipped after the comment.
			int geomsize = vdfReader.GetStructAddMemSize(174, ref presegsize);

			int vdInt32Size = 0;
			vdfReader.GetStructAddMemSize((geomsize * 30) + 4 + 1024 + 8, ref vdInt32Size);

			for (int i = 0; i < crc; ++i)
			{
				int segcount = stream.ReadInt32();
				vdLineType ret = new vdLineType();
				// In recover mode an invalid name gets a unique "Recover" name from the document's
				// LineTypes table.
				string linetypename =  stream.ReadASCIIChars(512);
				if ((stream.Document.Openflags & OpenFlags.DM_Recover) == OpenFlags.DM_Recover)
				{
					if (!InvalidTableNameException.IsTableNameValid(linetypename))
					{
						linetypename = stream.Document.LineTypes.getUniqueTableName("Recover");
					}
				}

				ret.Name = linetypename;
				ret.Comment = stream.ReadASCIIChars(512);
				stream.ReadBytes(vdInt32Size);
				for (int j = 0; j < 30; ++j)
				{
					LineTypeSegment seg = new MiviTro.Render.LineTypeSegment();

					seg.DashLen = stream.ReadDouble();
					stream.ReadByte();
					stream.ReadByte();
					seg.Flag = (LineTypeSegment.LineTypeElementType)stream.ReadInt16();
					seg.Shapenumber = stream.ReadUInt16();
					stream.ReadBytes(presegsize);
					seg.ShapeScale = stream.ReadDouble();
					seg.ShapeRotation = stream.ReadDouble();
					seg.ShapeOffsetX = stream.ReadDouble();
					seg.ShapeOffsetY = stream.ReadDouble();
					seg.shapefontfilename = stream.ReadASCIIChars(64);
					seg.ShapeText = stream.ReadASCIIChars(64);

					// Slots at or beyond segcount are read and discarded; with segcount 4, slots 0
					// to 3 are kept and 26 are dropped.
					if (j < segcount)
						ret.Segments.AddItem(seg);
					else
						seg = null;
				}

				stream.ReadDouble();
				linetypes.AddItem(ret);

			}
			linetypes.EnsureDefaults();

		}

		/// <summary>
		/// Replaces the clips with an Int32 count of section clips. These records carry no object
		/// codes.
		/// </summary>
		public static void ReadSectionClips(vdSectionClips clips, vdfReader stream)
		{
			clips.RemoveAll();

			int count = stream.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				clips.AddItem(ReadSectionClip(stream));
			}
		}

		/// <summary>
		/// Uses the same code-checked list form with COD_TEXTSTYLE, then EnsureDefaults.
		/// </summary>
		public static void ReadTextStyles(vdTextstyles styles, vdfReader stream)
		{
			styles.RemoveAll();

			ObjectCode code;

			int count = stream.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				code = (ObjectCode)stream.ReadInt32();
				if (code != ObjectCode.COD_TEXTSTYLE)
				{
					throw new Exception("Stream Reader error.");
				}
				styles.AddItem(ReadTextstyle(stream));
			}
			styles.EnsureDefaults();

		}

		/// <summary>
		/// Replaces the properties with count records, each preceded by a COD_XPROPERTY code; any
		/// other code throws.
		/// </summary>
		public static void ReadXproperties(vdXProperties props, vdfReader stream)
		{
			props.RemoveAll();

			int count = stream.ReadInt32();
			ObjectCode code;
			for (int i = 0; i < count; ++i)
			{
				code = (ObjectCode)stream.ReadInt32();
				if (code != ObjectCode.COD_XPROPERTY)
				{
					throw new Exception("Stream Reader error.");
				}
				props.AddItem(ReadXproperty(stream));
			}
		}


		/// <summary>
		/// Advances the progress meter and reads the handle as a string into handle. When obj is
		/// given, the handle is passed to obj.ModifyHandle with the document. Every figure and
		/// table record reads its handle through this method, so progress advances once per record.
		/// </summary>
		public static void ReadHandle(vdObject obj, vdHandle handle, vdfReader stream)
		{
			stream.Document.MeterProgress.Progress();
			string tmphandlev = stream.ReadVDFString();
			handle.SetValueFromString(tmphandlev);
			if (obj != null)
				obj.ModifyHandle(handle, stream.Document);
		}

		/// <summary>
		/// Reverses ConvertFromVDF. The built-in linetypes map to values from -2 to 5 and any solid
		/// linetype maps to 0. Other linetypes map to 100 plus their position in linetypes, found
		/// by reference, so the third item gives 102. A linetype not found in the collection gives
		/// 0.
		/// </summary>
		public static int ConvertToVDF(vdLineType linetype, vdLineTypes linetypes)
		{
			if ((object)linetype == null)
				return 0;
			else if (object.ReferenceEquals(linetype, linetypes.Solid))
			{
				return 0;
			}
			else if (object.ReferenceEquals(linetype, linetypes.ByLayer))
			{
				return -1;
			}
			else if (object.ReferenceEquals(linetype, linetypes.ByBlock))
			{
				return -2;
			}
			else if (object.ReferenceEquals(linetype, linetypes.DPIDash))
			{
				return 1;
			}
			else if (object.ReferenceEquals(linetype, linetypes.DPIDot))
			{
				return 2;
			}
			else if (object.ReferenceEquals(linetype, linetypes.DPIDashDot))
			{
				return 3;
			}
			else if (object.ReferenceEquals(linetype, linetypes.DPIDashDotDot))
			{
				return 4;
			}
			else if (object.ReferenceEquals(linetype, linetypes.Invisible))
			{
				return 5;
			}
			else if (linetype.GetgrLineType().IsSolid())
			{
				return 0;
			}
			else
			{
				int i = 100;
				foreach (vdLineType lt in linetypes)
				{
					if (object.ReferenceEquals(lt, linetype))
					{
						return i;
					}
					i++;
				}
				return 0;
			}
		}

		/// <summary>
		/// Values -2 to 5 select built-in linetypes. Values from 100 up index linetypes at penstyle
		/// - 100, so 102 gives linetypes[2]. Any other value, or an index past the end, gives
		/// Solid.
		/// </summary>
		public static vdLineType ConvertFromVDF(int penstyle, vdLineTypes linetypes)
		{
			vdLineType ret = linetypes.Solid;
			switch (penstyle)
			{
				case -1:
					return linetypes.ByLayer;
				case -2:
					return linetypes.ByBlock;
				case 0:
					return ret;
				case 1:
					return linetypes.DPIDash;
				case 2:
					return linetypes.DPIDot;
				case 3:
					return linetypes.DPIDashDot;
				case 4:
					return linetypes.DPIDashDotDot;
				case 5:
					return linetypes.Invisible;
				default:
					if (penstyle >= 100)
					{
						penstyle -= 100;
						if (penstyle < linetypes.Count)
							return linetypes[penstyle];
					}
					break;
			}

			return ret;
		}


		/// <summary>
		/// Reads the common header shared by several figure types: line weight, linetype scale, an
		/// extrusion vector that is read and dropped, visibility, URL, tooltip, label, handle, pen,
		/// linetype, a double, the layer name and extended properties. The layer is attached by
		/// name and also returned for callers that need it.
		/// </summary>
		public static string ReadVdFigure(vdFigure fig, vdfReader stream)
		{

			fig.LineWeight = (VdConstLineWeight)stream.ReadInt16();
			fig.LineTypeScale = stream.ReadDouble();
			stream.ReadVector();


			// Only the value 1 means visible; any other value makes the figure invisible.
			short visibilityFlag = stream.ReadInt16();

			if (visibilityFlag == 1)
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible;
			else
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;

			fig.URL = stream.ReadVDFString();


			fig.ToolTip = stream.ReadVDFString();

			fig.Label = stream.ReadVDFString();


			ReadHandle(fig, fig.Handle, stream);

			fig.PenWidth = stream.ReadDouble();
			ReadColor(fig.PenColor, stream);
			// The linetype is resolved by index at read time, so ReadLinetypes must run before any
			// figure is read.
			fig.LineType = ConvertFromVDF(stream.ReadInt16(), stream.Document.LineTypes);

			stream.ReadDouble();


			string layer = stream.ReadVDFString();
			// The layer reference is registered by name with AddResolveProperty rather than set
			// directly.
			stream.Document.Layers.AddResolveProperty(fig, "Layer", layer);
			ReadXproperties(fig.XProperties, stream);

			return layer;
		}

		/// <summary>
		/// After the common header come the edge visibility and exactly four vertices.
		/// </summary>
		public static vdFigure Read3DFace(vdfReader stream)
		{
			vd3DFace fig = new vd3DFace();
			ReadVdFigure(fig, stream);

			fig.EdgeVisibility = stream.ReadInt16();

			fig.VertexList[0] = stream.ReadPoint();
			fig.VertexList[1] = stream.ReadPoint();
			fig.VertexList[2] = stream.ReadPoint();
			fig.VertexList[3] = stream.ReadPoint();


			return fig;
		}


		/// <summary>
		/// Fills an existing text object so attributes and attribute definitions can reuse it. The
		/// header matches ReadVdFigure except that the extrusion vector and thickness are kept. The
		/// style is attached by name, and the width factor is assigned after the alignment point.
		/// </summary>
		public static void ReadText(vdText text, vdfReader stream)
		{

			text.LineWeight = (VdConstLineWeight)stream.ReadInt16();
			text.LineTypeScale = stream.ReadDouble();
			text.ExtrusionVector = stream.ReadVector();

			short visibilityFlag = stream.ReadInt16();
			if (visibilityFlag == 1)
				text.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible;
			else
				text.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;

			text.URL = stream.ReadVDFString();
			text.ToolTip = stream.ReadVDFString();

			text.Label = stream.ReadVDFString();


			ReadHandle(text, text.Handle, stream);
			text.PenWidth = stream.ReadDouble();
			ReadColor(text.PenColor, stream);
			text.LineType = ConvertFromVDF(stream.ReadInt16(), stream.Document.LineTypes);
			text.Thickness = stream.ReadDouble();

			string layer = stream.ReadVDFString();
			stream.Document.Layers.AddResolveProperty(text, "Layer", layer);
			ReadXproperties(text.XProperties, stream);


			text.InsertionPoint = stream.ReadPoint();
			text.Height = stream.ReadDouble();
			text.Rotation = stream.ReadDouble();
			text.TextString = stream.ReadVDFString();
			string textstyle = stream.ReadVDFString();
			stream.Document.TextStyles.AddResolveProperty(text, "Style", textstyle);
			text.HorJustify = (VdConstHorJust)stream.ReadInt16();
			text.VerJustify = (VdConstVerJust)stream.ReadInt16();
			text.Flag = (VdConstTextstyleFlag)stream.ReadInt16();
			double tmpWidthFactor = stream.ReadDouble();
			text.AlignmentPoint = stream.ReadPoint();

			text.WidthFactor = tmpWidthFactor;
		}
		/// <summary>
		/// Reads the text fields, then an invisibility flag, the tag, a prompt string that is
		/// discarded, and the value.
		/// </summary>
		public static vdAttrib ReadAttrib(vdfReader stream)
		{
			vdAttrib fig = new vdAttrib();

			ReadText(fig, stream);

			fig.InVisibleMode = stream.ReadInt32() != 0;
			fig.TagString = stream.ReadVDFString();
			stream.ReadVDFString();
			fig.ValueString = stream.ReadVDFString();

			return fig;
		}
		/// <summary>
		/// Reads the same layout as ReadAttrib, but keeps the prompt string.
		/// </summary>
		public static vdAttribDef ReadAttribDef(vdfReader stream)
		{
			vdAttribDef fig = new vdAttribDef();

			ReadText(fig, stream);

			fig.InVisibleMode = stream.ReadInt32() != 0;
			fig.TagString = stream.ReadVDFString();
			fig.PromptString = stream.ReadVDFString();
			fig.ValueString = stream.ReadVDFString();

			return fig;
		}
		/// <summary>
		/// Reads the curve header. Unlike ReadVdFigure it does not attach the layer; it returns the
		/// name through layername so the caller can attach it after the geometry and fill are read.
		/// </summary>
		public static void ReadCurve(vdCurve curve, vdfReader stream, out string layername)
		{
			curve.LineWeight = (VdConstLineWeight)stream.ReadInt16();
			curve.LineTypeScale = stream.ReadDouble();
			curve.ExtrusionVector = stream.ReadVector();


			short visibilityFlag = stream.ReadInt16();

			if (visibilityFlag == 1)
				curve.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible;
			else
				curve.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;

			curve.URL = stream.ReadVDFString();
			curve.ToolTip = stream.ReadVDFString();

			curve.Label = stream.ReadVDFString();



			ReadHandle(curve, curve.Handle, stream);

			curve.PenWidth = stream.ReadDouble();
			ReadColor(curve.PenColor, stream);
			curve.LineType = ConvertFromVDF(stream.ReadInt16(), stream.Document.LineTypes);
			curve.Thickness = stream.ReadDouble();


			layername = stream.ReadVDFString();
			ReadXproperties(curve.XProperties, stream);

		}

		/// <summary>
		/// Reads the fill block that follows a curve's geometry. An integer VD_SOLID_FILL_TRANSP
		/// extended property, read with the header, sets the solid transparency truncated to a
		/// byte, so 300 becomes 44. The properties are attached only when the fill mode is not None
		/// and the curve implements IvdHatchFigure. The same curve is returned.
		/// </summary>
		public static vdFigure ReadCurveHatchProperties(vdCurve curve, vdfReader stream)
		{
			vdHatchProperties hatchprop = ReadHatchProperties(stream);
			MiviTro.Professional.vdObjects.vdXProperty xprop = curve.XProperties.FindName("VD_SOLID_FILL_TRANSP");
			if (xprop != null)
			{
				if (xprop.PropValue is int)
					hatchprop.Solid2dTransparency = (byte)(int)xprop.PropValue;
			}


			if (hatchprop.FillMode != VdConstFill.VdFillModeNone)
			{
				if (curve is IvdHatchFigure)
					((IvdHatchFigure)curve).HatchProperties = hatchprop;
			}
			return curve;
		}

		/// <summary>
		/// Reads the curve header, center, radius, start and end angles, then the fill block. The
		/// layer is attached last.
		/// </summary>
		public static vdFigure ReadArc(vdfReader stream)
		{
			vdArc fig = new vdArc();

			string layername;
			ReadCurve(fig, stream, out layername);


			fig.Center = stream.ReadPoint();
			fig.Radius = stream.ReadDouble();
			fig.StartAngle = stream.ReadDouble();
			fig.EndAngle = stream.ReadDouble();

			vdFigure ret = ReadCurveHatchProperties(fig, stream);

			stream.Document.Layers.AddResolveProperty(ret, "Layer", layername);

			return ret;
		}

		/// <summary>
		/// Reads the curve header, center and radius, then the fill block. The layer is attached
		/// last.
		/// </summary>
		public static vdFigure ReadCircle(vdfReader stream)
		{
			vdCircle fig = new vdCircle();

			string layername;
			ReadCurve(fig, stream, out layername);


			fig.Center = stream.ReadPoint();
			fig.Radius = stream.ReadDouble();

			vdFigure ret = ReadCurveHatchProperties(fig, stream);

			stream.Document.Layers.AddResolveProperty(ret, "Layer", layername);

			return ret;
		}

		/// <summary>
		/// Reads the curve header, center, major angle and length, minor length, start and end
		/// angles, then the fill block.
		/// </summary>
		public static vdFigure ReadEllipse(vdfReader stream)
		{
			vdEllipse fig = new vdEllipse();

			string layername;
			ReadCurve(fig, stream, out layername);


			fig.Center = stream.ReadPoint();
			fig.MajorAngle = stream.ReadDouble();
			fig.MajorLength = stream.ReadDouble();
			fig.MinorLength = stream.ReadDouble();
			fig.StartAngle = stream.ReadDouble();
			fig.EndAngle = stream.ReadDouble();

			vdFigure ret = ReadCurveHatchProperties(fig, stream);

			stream.Document.Layers.AddResolveProperty(ret, "Layer", layername);

			return ret;
		}

		/// <summary>
		/// Reads an image figure with its own copy of the header, keeping the extrusion vector.
		/// After the placement, the fill block and the transparency property are read, then the
		/// image name, display flags, scale, two skipped doubles and the clip boundary. The
		/// definition is taken from Images.Add by name.
		/// </summary>
		public static vdImage ReadImage(vdfReader stream)
		{
			vdImage fig = new vdImage();

			fig.LineWeight = (VdConstLineWeight)stream.ReadInt16();
			fig.LineTypeScale = stream.ReadDouble();
			fig.ExtrusionVector = stream.ReadVector();

			short visibilityFlag = stream.ReadInt16();

			if (visibilityFlag == 1)
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible;
			else
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;

			fig.URL = stream.ReadVDFString();
			fig.ToolTip = stream.ReadVDFString();

			fig.Label = stream.ReadVDFString();

			ReadHandle(fig, fig.Handle, stream);

			fig.PenWidth = stream.ReadDouble();
			ReadColor(fig.PenColor, stream);
			fig.LineType = ConvertFromVDF(stream.ReadInt16(), stream.Document.LineTypes);
			stream.ReadDouble();
			string layer;
			layer = stream.ReadVDFString();
			stream.Document.Layers.AddResolveProperty(fig, "Layer", layer);
			ReadXproperties(fig.XProperties, stream);

			fig.InsertionPoint = stream.ReadPoint();
			fig.Rotation = stream.ReadDouble();
			fig.Width = stream.ReadDouble();
			fig.Height = stream.ReadDouble();

			vdHatchProperties hatchprop = ReadHatchProperties(stream);


			vdXProperty xprop = fig.XProperties.FindName("VD_SOLID_FILL_TRANSP");
			if (xprop != null)
			{
				if (xprop.PropValue is int)
					hatchprop.Solid2dTransparency = (byte)(int)xprop.PropValue;
			}

			string ImageName = stream.ReadVDFString();

			fig.Display = (VdConstImg)stream.ReadInt16();
			fig.ImageScale = stream.ReadDouble();
			stream.ReadDouble();
			stream.ReadDouble();

			fig.ClipBoundary = stream.ReadPointsInt32();
			fig.ImageDefinition = stream.Document.Images.Add(ImageName);

			return fig;
		}

		/// <summary>
		/// A line's geometry is just its two endpoints; no fill block follows.
		/// </summary>
		public static vdLine ReadLine(vdfReader stream)
		{
			vdLine fig = new vdLine();

			string Layername;
			ReadCurve(fig, stream, out Layername);


			fig.StartPoint = stream.ReadPoint();
			fig.EndPoint = stream.ReadPoint();

			stream.Document.Layers.AddResolveProperty(fig, "Layer", Layername);
			return fig;
		}

		/// <summary>
		/// Polyline fill fields are interleaved with the geometry. The flag word, colors, name and
		/// scale come before the vertex list, and the angle and pattern come after it, so
		/// ReadHatchProperties cannot be used here. The flag bits and the transparency rule match
		/// ReadHatchProperties. The fill is attached only when its mode is not None.
		/// </summary>
		public static vdFigure ReadPolyline(vdfReader stream)
		{
			vdPolyline fig = new vdPolyline();

			string Layername;
			ReadCurve(fig, stream, out Layername);


			fig.SPlineFlag = (VdConstSplineFlag)stream.ReadInt32();
			fig.Flag = (VdConstPlineFlag)stream.ReadInt16();

			vdHatchProperties hatchprop = new vdHatchProperties();
			int VertexFlag = stream.ReadInt16();
			if ((VertexFlag & 64) > 0)
			{
				hatchprop.DrawBoundary = false;
				VertexFlag -= 64;
			}

			if ((VertexFlag & 1024) > 0)
			{
				VertexFlag -= 1024;
			}

			ReadColor(hatchprop.FillColor, stream);
			ReadColor(hatchprop.FillBkColor, stream);

			string HatchName = stream.ReadVDFString();


			// The fill name is looked up as a block at once with FindName, whatever the fill mode.
			hatchprop.HatchBlock = stream.Document.Blocks.FindName(HatchName);
			hatchprop.HatchScale = stream.ReadDouble();

			fig.VertexList = stream.ReadVertexesSHORT();
			hatchprop.HatchAngle = stream.ReadDouble();
			hatchprop.HatchPattern.CopyFrom(ReadHatchPattern(null, stream));

			hatchprop.FillMode = (VdConstFill)VertexFlag;

			if (hatchprop.FillMode == VdConstFill.VdFillModePattern)
			{
				if (HatchName != "")
				{
					hatchprop.HatchPattern.Name = HatchName;
				}
			}

			MiviTro.Professional.vdObjects.vdXProperty xprop = fig.XProperties.FindName("VD_SOLID_FILL_TRANSP");
			if (xprop != null)
			{
				if (xprop.PropValue is int)
					hatchprop.Solid2dTransparency = (byte)(int)xprop.PropValue;
			}

			if (hatchprop.FillMode != VdConstFill.VdFillModeNone)
				fig.HatchProperties = hatchprop;

			stream.Document.Layers.AddResolveProperty(fig, "Layer", Layername);
			return fig;
		}

		public static vdFigure ReadRect(vdfReader stream)
		{
			vdRect fig = new vdRect();

			string Layername;
			ReadCurve(fig, stream, out Layername);


			fig.InsertionPoint = stream.ReadPoint();
			fig.Rotation = stream.ReadDouble();
			fig.Width = stream.ReadDouble();
			fig.Height = stream.ReadDouble();

			vdFigure ret = ReadCurveHatchProperties(fig, stream);

			stream.Document.Layers.AddResolveProperty(ret, "Layer", Layername);

			return ret;
		}

		/// <summary>
		/// Returns true when every bit of overridevalue is also set in TestValue. A mask of 0b0110
		/// gives true against 0b0111 and false against 0b0100.
		/// </summary>
		internal static bool HasDimOverrideValue(int TestValue, vdDimension.DimOverWrite overridevalue)
		{
			return (TestValue & (int)overridevalue) == (int)overridevalue;
		}


		/// <summary>
		/// After its own copy of the header, an Int32 holds the dimension type, with bit 128
		/// marking a non-default text position. A second Int32 is a bit mask of overrides. Every
		/// override field is read in a fixed order, but it is assigned only when its bit is set, so
		/// fields that are not set still use up their bytes. Gaps of 4, 6, 7 and 1 bytes between
		/// fields are skipped to match the stored layout.
		/// </summary>
		public static vdDimension ReadDimension(vdfReader stream)
		{
			vdDimension fig = new vdDimension();

			fig.LineWeight = (VdConstLineWeight)stream.ReadInt16();
			fig.LineTypeScale = stream.ReadDouble();
			fig.ExtrusionVector = stream.ReadVector();

			short visibilityFlag = stream.ReadInt16();

			if (visibilityFlag == 1)
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible;
			else
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;

			fig.URL = stream.ReadVDFString();
			fig.ToolTip = stream.ReadVDFString();

			fig.Label = stream.ReadVDFString();

			ReadHandle(fig, fig.Handle, stream);

			fig.PenWidth = stream.ReadDouble();
			ReadColor(fig.PenColor, stream);
			fig.LineType = ConvertFromVDF(stream.ReadInt16(), stream.Document.LineTypes);
			stream.ReadDouble();

			string layer = stream.ReadVDFString();
			stream.Document.Layers.AddResolveProperty(fig, "Layer", layer);
			ReadXproperties(fig.XProperties, stream);



			int overridevalue = stream.ReadInt32();
			// Example: 128 + 2 turns UsingDefaultTextPosition off and leaves dimType cast from 2.
			if ((overridevalue & 128) > 0)
			{
				fig.UsingDefaultTextPosition = false;
				overridevalue -= 128;
			}
			fig.dimType = (VdConstDimType)overridevalue;

			fig.Rotation = stream.ReadDouble();

			fig.DefPoint1 = stream.ReadPoint();
			fig.DefPoint2 = stream.ReadPoint();
			fig.DefPoint3 = stream.ReadPoint();
			fig.DefPoint4 = stream.ReadPoint();
			fig.TextPosition = stream.ReadPoint();
			fig.LinePosition = stream.ReadPoint();
			fig.dimText = stream.ReadVDFString();
			string dimestyle = stream.ReadVDFString();
			stream.Document.DimStyles.AddResolveProperty(fig, "Style", dimestyle);

			overridevalue = stream.ReadInt32();

			stream.ReadBytes(4);
			double tmpValue = stream.ReadDouble();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimScalfOverride))
				fig.ScaleFactor = tmpValue;

			double tmpArrowSizeOverride = stream.ReadDouble();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimArrowSizeOverride))
				fig.ArrowSize = tmpArrowSizeOverride;

			double tmpTextHeightOverride = stream.ReadDouble();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimTextHeightOverride))
				fig.TextHeight = tmpTextHeightOverride;

			double tmpTextDistOverride = stream.ReadDouble();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimTextDistOverride))
				fig.TextDist = tmpTextDistOverride;

			short tmpTextHorJustOverride = stream.ReadInt16();

			var tmpTextVerJustOverride = (VdConstDimTextVerJust)stream.ReadInt16();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimTextVerJustOverride))
				fig.TextVerJust = tmpTextVerJustOverride;

			var tmpTextHorRotOverride = (VdConstDimTextHorRot)stream.ReadInt16();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimTextHorAngleOverride))
				fig.TextHorRotation = tmpTextHorRotOverride;

			short tmpTextColorOverride = stream.ReadInt16();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimTextColorOverride))
				fig.TextColor.OldColorIndex = tmpTextColorOverride;

			short tmpExtLineColorOverride = stream.ReadInt16();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimExtLineColorOverride))
				fig.ExtLineColor.OldColorIndex = tmpExtLineColorOverride;

			stream.ReadBytes(6);

			double tmpExtLineDist1 = stream.ReadDouble();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimExtLineDist1Override))
				fig.ExtLineDist1 = tmpExtLineDist1;

			double tmpExtLineDist2 = stream.ReadDouble();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimExtLineDist2Override))
				fig.ExtLineDist2 = tmpExtLineDist2;

			bool tmpExtLineVisible = stream.ReadInt16() != 0;
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimExtLineVisibleOverride))
				fig.ExtLineVisible = tmpExtLineVisible;

			short tmpPrecisionOverride = stream.ReadInt16();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimPrecisionOverride))
				fig.DecimalPrecision = tmpPrecisionOverride;

			stream.ReadBytes(4);
			double tmpDimLfacOverride = stream.ReadDouble();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimLfacOverride))
				fig.LinearScaleFactor = tmpDimLfacOverride;

			bool tmpLineIsInvisibleOverride = stream.ReadInt16() != 0;
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimLineIsInvOverride))
				fig.LineIsInvisible = tmpLineIsInvisibleOverride;

			short tmpDimlunitOverride = stream.ReadInt16();
			LUnits.LUnitType tmplunittype = (LUnits.LUnitType)tmpDimlunitOverride;
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimlunitOverride))
				fig.DimLunit = tmplunittype;

			AUnits.AUnitType tmpdimaunitOverride = (AUnits.AUnitType)stream.ReadInt16();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimAunitOverride))
				fig.DimAunit = tmpdimaunitOverride;

			short tmpdimadecOverride = stream.ReadInt16();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimadecOverride))
				fig.DimAdec = tmpdimadecOverride;

			bool tmpdimtolOverride = stream.ReadByte() != 0;
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimTolOverride))
				fig.DimTol = tmpdimtolOverride;

			stream.ReadBytes(7);
			double tmpDimtpOverride = stream.ReadDouble();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimtpOverride))
				fig.DimTp = tmpDimtpOverride;

			// The arrow block override is a fixed 512-character name that the block table resolves
			// later.
			string tmpDimblkOverride = stream.ReadASCIIChars(512);
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimBlkOverride))
				stream.Document.Blocks.AddResolveProperty(fig, "ArrowBlock", tmpDimblkOverride);

			int tmpDimzinOverride = stream.ReadInt32();
			LUnits.LZeroSuppression lzerotype = (LUnits.LZeroSuppression)tmpDimzinOverride;
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimzinOverride))
				fig.DimZin = lzerotype;

			AUnits.AZeroSuppression tmpaZinOverride = (AUnits.AZeroSuppression)stream.ReadInt32();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimazinOverride))
				fig.DimaZin = tmpaZinOverride;

			double tmpDimTmOverride = stream.ReadDouble();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimTmOverride))
				fig.DimTm = tmpDimTmOverride;

			short tmpDimLineColorOverride = stream.ReadInt16();
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimLineColorOverride))
				fig.DimLineColor.OldColorIndex = tmpDimLineColorOverride;

			stream.ReadBytes(6);

			// The post string override is a fixed 255-character field.
			string tmpDumStrOverride = stream.ReadASCIIChars(255);
			if (HasDimOverrideValue(overridevalue, vdDimension.DimOverWrite.DimDumstrOverride))
				fig.PostString = tmpDumStrOverride;

			stream.ReadBytes(1);
			return fig;
		}

		/// <summary>
		/// Reads a block reference: the header, the block name, insertion point, rotation, three
		/// scales, array rows and columns with their spacing, then its attributes. The block is
		/// taken from Blocks.Add only when the name passes IsTableNameValid; otherwise Block is not
		/// set here.
		/// </summary>
		public static vdInsert ReadInsert(vdfReader stream)
		{
			vdInsert fig = new vdInsert();

			fig.LineWeight = (VdConstLineWeight)stream.ReadInt16();
			fig.LineTypeScale = stream.ReadDouble();
			fig.ExtrusionVector = stream.ReadVector();

			short visibilityFlag = stream.ReadInt16();

			if (visibilityFlag == 1)
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible;
			else
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;

			fig.URL = stream.ReadVDFString();
			fig.ToolTip = stream.ReadVDFString();

			fig.Label = stream.ReadVDFString();



			ReadHandle(fig, fig.Handle, stream);


			fig.PenWidth = stream.ReadDouble();
			ReadColor(fig.PenColor, stream);
			fig.LineType = ConvertFromVDF(stream.ReadInt16(), stream.Document.LineTypes);
			stream.ReadDouble();

			string layer;
			layer = stream.ReadVDFString();
			stream.Document.Layers.AddResolveProperty(fig, "Layer", layer);
			ReadXproperties(fig.XProperties, stream);

			string Blockname = stream.ReadVDFString();
			if (InvalidTableNameException.IsTableNameValid(Blockname))
				fig.Block = stream.Document.Blocks.Add(Blockname);

			fig.InsertionPoint = stream.ReadPoint();
			fig.Rotation = stream.ReadDouble();
			fig.Xscale = stream.ReadDouble();
			fig.Yscale = stream.ReadDouble();
			fig.Zscale = stream.ReadDouble();
			fig.Rows = stream.ReadInt16();
			fig.Columns = stream.ReadInt16();
			fig.RowDist = stream.ReadDouble();
			fig.ColumnDist = stream.ReadDouble();



			ReadAttribs(fig.Attributes, stream);

			return fig;
		}

		/// <summary>
		/// Reads a light into inlight or a new object. The record holds a 32-character name, an
		/// enable byte, and position, diffuse and ambient arrays of four doubles each. A skipped
		/// array, a target point and five doubles follow, the second of which is phi. A position[3]
		/// of 0 gives a directional light. Otherwise a phi of exactly 180 gives a position light,
		/// and any other phi a spot light aimed from the position toward the target.
		/// </summary>
		public static vdLight ReadLight(vdLight inlight, vdfReader stream)
		{
			vdLight ret = null;

			if ((object)inlight != null)
				ret = inlight;
			else
				ret = new MiviTro.Professional.vdFigures.vdLight();

			ret.Name = stream.ReadASCIIChars(32);
			ret.Enable = stream.ReadByte() != 0;
			DoubleArray position = stream.ReadDoubleArray(4);
			DoubleArray diffuse = stream.ReadDoubleArray(4);
			DoubleArray ambient = stream.ReadDoubleArray(4);

			// Ambient components are made non-negative and capped at 1, so the 255 scaling below
			// stays within 0 to 255.
			ambient[0] = Math.Min(Math.Abs(ambient[0]), (double)1.0);
			ambient[1] = Math.Min(Math.Abs(ambient[1]), (double)1.0);
			ambient[2] = Math.Min(Math.Abs(ambient[2]), (double)1.0);
			ambient[3] = Math.Min(Math.Abs(ambient[3]), (double)1.0);

			stream.ReadDoubleArray(4);
			gPoint at = stream.ReadVector();
			stream.ReadDouble();
			double phi = stream.ReadDouble();
			stream.ReadDouble();
			stream.ReadDouble();
			stream.ReadDouble();

			vdLight.LightIntensity intensity = vdLight.LightIntensity.Weak;

			// Intensity is chosen from the average of the diffuse red, green and blue. For
			// example, 0.5, 0.5 and 0.2 average 0.4, which falls in the Medium band.
			double ins = (diffuse[0] + diffuse[1] + diffuse[2]) / 3;
			if (ins <= 0.125)
				intensity = vdLight.LightIntensity.VeryWeak;
			else if (ins <= 0.375)
				intensity = vdLight.LightIntensity.Weak;
			else if (ins <= 0.625)
				intensity = vdLight.LightIntensity.Medium;
			else if (ins <= 0.875)
				intensity = vdLight.LightIntensity.High;
			else
				intensity = vdLight.LightIntensity.VeryHigh;

			// The light color is built from the clamped ambient values; ambient 1.0, 0.5 and 0
			// give the color 255, 127, 0.
			Color m_diffuse = System.Drawing.Color.FromArgb((int)(Math.Abs(ambient[0] * 255)), (int)(Math.Abs(ambient[1] * 255)), (int)(Math.Abs(ambient[2] * 255)));

			if (position[3] == 0)
			{
				Vector direction = new Vector(position[0], position[1], position[2]);
				direction.Normalize();
				ret.SetDirectionalLight(direction, intensity, m_diffuse);
			}
			else
			{
				if (phi == 180)
					ret.SetPositionlLight(new gPoint(position[0], position[1], position[2]), intensity, m_diffuse);
				else
				{
					Vector direction = new Vector(new gPoint(position[0], position[1], position[2]), new gPoint(at.x, at.y, at.z));
					direction.Normalize();
					ret.SetSpotLight(new gPoint(position[0], position[1], position[2]), direction, phi, intensity, m_diffuse);
				}
			}

			return ret;
		}

		/// <summary>
		/// A point figure is its own copy of the header followed by one insertion point.
		/// </summary>
		public static vdPoint ReadPoint(vdfReader stream)
		{
			vdPoint fig = new vdPoint();

			fig.LineWeight = (VdConstLineWeight)stream.ReadInt16();
			fig.LineTypeScale = stream.ReadDouble();
			fig.ExtrusionVector = stream.ReadVector();

			short visibilityFlag = stream.ReadInt16();

			if (visibilityFlag == 1)
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible;
			else
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;

			fig.URL = stream.ReadVDFString();


			fig.ToolTip = stream.ReadVDFString();


			fig.Label = stream.ReadVDFString();


			ReadHandle(fig, fig.Handle, stream);

			fig.PenWidth = stream.ReadDouble();
			ReadColor(fig.PenColor, stream);
			fig.LineType = ConvertFromVDF(stream.ReadInt16(), stream.Document.LineTypes);
			stream.ReadDouble();


			string layer = stream.ReadVDFString();
			stream.Document.Layers.AddResolveProperty(fig, "Layer", layer);
			ReadXproperties(fig.XProperties, stream);

			fig.InsertionPoint = stream.ReadPoint();

			return fig;
		}


		/// <summary>
		/// Reads vertices and a flat face list, then normalizes the list five entries at a time:
		/// four vertex references and a color. A vertex reference that is zero or whose absolute
		/// value exceeds the vertex count becomes -1. In the color slot, 0 becomes -1 for a ByLayer
		/// pen and the layer's color index otherwise. A color of 256 becomes -1, and any other
		/// value is lowered by one, so 7 becomes 6.
		/// </summary>
		public static vdPolyface ReadPolyface(vdfReader stream)
		{
			vdPolyface fig = new vdPolyface();

			string layer = ReadVdFigure(fig, stream);

			fig.VertexList = stream.ReadPointsInt32();
			fig.FaceList = stream.ReadInt32Array();


			for (int i = 0; i < fig.FaceList.Count; ++i)
			{
				int tmpcolor = Math.Abs(fig.FaceList[i]);
				if (tmpcolor == 0 || tmpcolor > fig.VertexList.Count)
					fig.FaceList[i] = -1;

				++i;
				tmpcolor = Math.Abs(fig.FaceList[i]);
				if (tmpcolor == 0 || tmpcolor > fig.VertexList.Count)
					fig.FaceList[i] = -1;

				++i;
				tmpcolor = Math.Abs(fig.FaceList[i]);
				if (tmpcolor == 0 || tmpcolor > fig.VertexList.Count)
					fig.FaceList[i] = -1;

				++i;
				tmpcolor = Math.Abs(fig.FaceList[i]);
				if (tmpcolor == 0 || tmpcolor > fig.VertexList.Count)
					fig.FaceList[i] = -1;

				++i;
				tmpcolor = Math.Abs(fig.FaceList[i]);
				if (tmpcolor == 0)
				{
					if (fig.PenColor.ByLayer)
					{
						fig.FaceList[i] = -1;
						continue;
					}
					else
					{
						// The layer is found by the name returned from the header; a missing layer
						// gives -1.
						vdLayer lay = stream.Document.Layers.FindName(layer);
						if (lay != null)
						{
							fig.FaceList[i] = lay.PenColor.ColorIndex;
						}
						else
							fig.FaceList[i] = -1;
					}
				}
				else if (tmpcolor == 256)
					fig.FaceList[i] = -1;
				else
					fig.FaceList[i]--;

			}

			return fig;
		}
		/// <summary>
		/// Reads a hatch bounded by polylines. Each boundary is an Int16 vertex count and that many
		/// vertices, copied into a new polyline that takes the hatch's properties and is
		/// transformed by the inverse of the hatch's ECS matrix. Each boundary goes into its own
		/// vdCurves group with operation VdRedif, and an Int32 after it is skipped. The fill block
		/// follows all the boundaries.
		/// </summary>
		public static vdPolyhatch ReadPolyhatch(vdfReader stream)
		{
			vdPolyhatch fig = new vdPolyhatch();


			fig.LineWeight = (VdConstLineWeight)stream.ReadInt16();
			fig.LineTypeScale = stream.ReadDouble();
			fig.ExtrusionVector = stream.ReadVector();

			short visibilityFlag = stream.ReadInt16();

			if (visibilityFlag == 1)
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible;
			else
				fig.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;

			fig.URL = stream.ReadVDFString();
			fig.ToolTip = stream.ReadVDFString();
			fig.Label = stream.ReadVDFString();
			ReadHandle(fig, fig.Handle, stream);
			fig.PenWidth = stream.ReadDouble();
			ReadColor(fig.PenColor, stream);
			fig.LineType = ConvertFromVDF(stream.ReadInt16(), stream.Document.LineTypes);
			fig.Thickness = stream.ReadDouble();
			string layer = stream.ReadVDFString();
			stream.Document.Layers.AddResolveProperty(fig, "Layer", layer);
			ReadXproperties(fig.XProperties, stream);


			int CurveCount = stream.ReadInt32();
			// The inverse matrix is computed once, after the header with its extrusion vector has
			// been read, and reused for every boundary.
			Matrix mat = fig.ECSMatrix.GetInvertion();
			for (int i = 0; i < CurveCount; ++i)
			{
				vdPolyline CurCurve = new vdPolyline();

				short vertexCount = stream.ReadInt16();

				for (short j = 0; j < vertexCount; ++j)
				{
					Vertex ver = stream.ReadVertex();
					CurCurve.VertexList.Add(ver);
				}

				CurCurve.MatchProperties(fig, null);

				CurCurve.Transformby(mat);


				vdCurves curves = new vdCurves();
				fig.PolyCurves.AddItem(curves);

				curves.AddItem(CurCurve);
				stream.ReadInt32();
				curves.Operation = GpcWrapper.ClippingOperation.VdRedif;

			}
			vdHatchProperties hatchprop = ReadHatchProperties(stream);

			vdXProperty xprop = fig.XProperties.FindName("VD_SOLID_FILL_TRANSP");
			if (xprop != null)
			{
				if (xprop.PropValue is int)
					hatchprop.Solid2dTransparency = (byte)(int)xprop.PropValue;
			}

			if (hatchprop.FillMode != VdConstFill.VdFillModeNone)
				fig.HatchProperties = hatchprop;


			return fig;
		}
		public static vdText ReadText(vdfReader stream)
		{
			vdText fig = new vdText();

			ReadText(fig, stream);

			return fig;
		}

		/// <summary>
		/// Reads a viewport: the header, center and size, a render mode code, then the view center
		/// and size. The view target and three angles in degrees build World2ViewMatrix. A clip
		/// handle, frozen layer names, section clips and a background color follow. Codes 8, 16,
		/// 32, 40 and 64 select Wire3d, Hide, Shade, ShadeOn and Render; any other code gives
		/// Wire2d.
		/// </summary>
		public static vdViewport ReadViewport(vdfReader stream)
		{
			vdViewport fig = new vdViewport();

			ReadVdFigure(fig, stream);

			fig.Center = stream.ReadPoint();
			fig.Width = stream.ReadDouble();
			fig.Height = stream.ReadDouble();

			int renderMode = stream.ReadInt32();

			fig.RenderMode = vdRender.Mode.Wire2d;


			switch (renderMode)
			{
				case 2:
				case 3:
				case 4:
					fig.RenderMode = vdRender.Mode.Wire2d;
					break;
				case 8:
					fig.RenderMode = vdRender.Mode.Wire3d;
					break;
				case 16:
					fig.RenderMode = vdRender.Mode.Hide;
					break;
				case 32:
					fig.RenderMode = vdRender.Mode.Shade;
					break;
				case 40:
					fig.RenderMode = vdRender.Mode.ShadeOn;
					break;
				case 64:
					fig.RenderMode = vdRender.Mode.Render;
					break;
			};



			fig.ShowHidenEdges = stream.ReadInt32() != 0;

			fig.ViewCenter = stream.ReadPoint();
			fig.ViewSize = stream.ReadDouble();
			gPoint tmpViewTarget = stream.ReadPoint();
			double tmpViewRotation = stream.ReadDouble();
			double tmpViewTwist = stream.ReadDouble();
			double tmpViewElevation = stream.ReadDouble();



			// The matrix moves the target to the origin, then rotates about Z by the elevation, Y
			// by the twist and X by the rotation, each angle negated. With all angles 0 and the
			// target at the origin it is the identity, and a Wire3d viewport with that matrix is
			// loaded as Wire2d.
			Matrix mat = new Matrix();
			mat.TranslateMatrix(-tmpViewTarget.x, -tmpViewTarget.y, -tmpViewTarget.z);
			mat.RotateZMatrix(-Globals.DegreesToRadians(tmpViewElevation));
			mat.RotateYMatrix(-Globals.DegreesToRadians(tmpViewTwist));
			mat.RotateXMatrix(-Globals.DegreesToRadians(tmpViewRotation));
			fig.World2ViewMatrix = mat;

			if (fig.RenderMode == vdRender.Mode.Wire3d && fig.World2ViewMatrix.IsUnitMatrix())
				fig.RenderMode = vdRender.Mode.Wire2d;


			vdHandle clipHandle = new vdHandle();
			// The clip handle is read with no owning object, so ModifyHandle is not called; the
			// handle is only stored on the viewport.
			ReadHandle(null, clipHandle, stream);
			fig.SetClipHandle(clipHandle);



			int flayerCount = stream.ReadInt32();
			for (int i = 0; i < flayerCount; ++i)
			{
				// Frozen layer names are matched against the loaded layer table, and names that
				// are not found are dropped.
				vdLayer ly = stream.Document.Layers.FindName(stream.ReadVDFString());
				if (ly != null)
					fig.FrozenLayerList.AddItem(ly.Name);
			}

			ReadSectionClips(fig.Sections, stream);

			vdColor colback = ReadColor(null, stream);

			// A background that is neither an index color nor a true color becomes Color.Empty.
			if (colback.IsColorIndexOrTrueColor)
				fig.BkColorEx = colback.AsSystemColor();
			else
				fig.BkColorEx = Color.Empty;

			return fig;
		}
		/// <summary>
		/// A section clip is a name, an Int32 enable flag, an origin point and a direction vector.
		/// </summary>
		public static vdSectionClip ReadSectionClip(vdfReader stream)
		{
			vdSectionClip ret = new vdSectionClip();
			ret.Name = stream.ReadVDFString();
			ret.Enable = stream.ReadInt32() != 0;
			ret.OriginPoint = stream.ReadPoint();
			ret.Direction = stream.ReadVector();
			return ret;

		}


		/// <summary>
		/// Reads a block record: label, handle, extended properties, name, origin, a skipped Int32,
		/// an external flag and a path. Entities are read only for blocks not marked external. In
		/// recover mode an invalid name is replaced by a unique "Recover" name, as in the other
		/// table readers.
		/// </summary>
		public static vdBlock ReadBlock(vdfReader stream)
		{
			vdBlock ret = null;

			ret = new vdBlock();

			string label;

			label = stream.ReadVDFString();

			vdHandle blockhandle = new vdHandle();
			ReadHandle(ret, blockhandle, stream);
			ReadXproperties(ret.XProperties, stream);
			string blockname = stream.ReadVDFString();

			if ((stream.Document.Openflags & OpenFlags.DM_Recover) == OpenFlags.DM_Recover)
			{
				if (!InvalidTableNameException.IsTableNameValid(blockname))
				{
					blockname = stream.Document.Blocks.getUniqueTableName("Recover");
				}
			}

			ret.Name = blockname;
			((MiviTro.Professional.vdObjects.vdPrimary)ret).Label = label;
			ret.Origin = stream.ReadPoint();
			stream.ReadInt32();
			bool isExternal = stream.ReadInt32() != 0;
			ret.ExternalReferencePath = stream.ReadVDFString();

			if (!isExternal)
				ReadEntities(ret.Entities, stream);


			return ret;
		}

		/// <summary>
		/// Reads a dimension style in a fixed field order. The arrow block, whose table is read
		/// later in the document, and the text style are attached by name through
		/// AddResolveProperty. A text, extension line or dimension line color that is neither an
		/// index color nor a true color is set to ByBlock.
		/// </summary>
		public static vdDimstyle ReadDimstyle(vdfReader stream)
		{
			MiviTro.Professional.vdPrimaries.vdDimstyle ret;

			ret = new MiviTro.Professional.vdPrimaries.vdDimstyle();

			ret.Label = stream.ReadVDFString();
			ReadHandle(ret, ret.Handle, stream);
			ReadXproperties(ret.XProperties, stream);


			string dimstylename = stream.ReadVDFString();

			if ((stream.Document.Openflags & OpenFlags.DM_Recover) == OpenFlags.DM_Recover)
			{
				if (!InvalidTableNameException.IsTableNameValid(dimstylename))
				{
					dimstylename = stream.Document.DimStyles.getUniqueTableName("Recover");
				}
			}

			ret.Name = dimstylename;




			ret.ScaleFactor = stream.ReadDouble();
			// ArrowBlock
			string ArrowBlockName = stream.ReadVDFString();
			stream.Document.Blocks.AddResolveProperty(ret, "ArrowBlock", ArrowBlockName);


			ret.ArrowSize = stream.ReadDouble();


			//Text Style

			string textstyle = stream.ReadVDFString();

			stream.Document.TextStyles.AddResolveProperty(ret, "TextStyle", textstyle);


			ret.TextHeight = stream.ReadDouble();
			ret.TextDist = stream.ReadDouble();
			stream.ReadInt16();
			ret.TextVerJust = (VdConstDimTextVerJust)stream.ReadInt16();
			ret.TextHorRotation = (VdConstDimTextHorRot)stream.ReadInt16();

			ReadColor(ret.TextColor, stream);

			if (!ret.TextColor.IsColorIndexOrTrueColor)
				ret.TextColor.ByBlock = true;

			ReadColor(ret.ExtLineColor, stream);

			if (!ret.ExtLineColor.IsColorIndexOrTrueColor)
				ret.ExtLineColor.ByBlock = true;

			ret.ExtLineDist1 = stream.ReadDouble();
			ret.ExtLineDist2 = stream.ReadDouble();


			ret.ExtLineVisible = stream.ReadInt16() != 0;
			ret.DecimalPrecision = stream.ReadInt16();
			ret.LinearScaleFactor = stream.ReadDouble();

			ret.LineIsInvisible = stream.ReadInt16() != 0;

			ret.DimLunit = (LUnits.LUnitType)stream.ReadInt16();
			ret.DimAunit = (AUnits.AUnitType)stream.ReadInt16();

			ret.DimAdec = stream.ReadInt16();

			ret.DimTol = stream.ReadByte() != 0;
			ret.DimTp = stream.ReadDouble();
			ret.DimTm = stream.ReadDouble();

			ret.DimZin = (LUnits.LZeroSuppression)stream.ReadInt32();
			ret.DimaZin = (AUnits.AZeroSuppression)stream.ReadInt32();

			ReadColor(ret.DimLineColor, stream);

			if (!ret.DimLineColor.IsColorIndexOrTrueColor)
				ret.DimLineColor.ByBlock = true;


			ret.PostString = stream.ReadVDFString();



			return ret;
		}

		/// <summary>
		/// Reads a file name, a skipped Int32, a transparency color and the image bytes. The
		/// definition's name is taken from FileName by vdGlobals.GetFileName, and in recover mode
		/// it is replaced when invalid. A negative transparency value leaves Transparency unset;
		/// otherwise its low three bytes are red, green and blue.
		/// </summary>
		public static vdImageDef ReadImageDef(vdfReader stream)
		{
			MiviTro.Professional.vdPrimaries.vdImageDef ret = new MiviTro.Professional.vdPrimaries.vdImageDef();


			ret.FileName = stream.ReadVDFString();

			string fname = vdGlobals.GetFileName(ret.FileName);
			if ((stream.Document.Openflags & OpenFlags.DM_Recover) == OpenFlags.DM_Recover)
			{
				if (!InvalidTableNameException.IsTableNameValid(fname))
				{
					fname = stream.Document.Images.getUniqueTableName("Recover");
				}
			}

			ret.Name = fname;
			stream.ReadInt32();

			int tranparentcol = stream.ReadInt32();

			if (tranparentcol >= 0)
			{
				ret.Transparency = Color.FromArgb((byte)tranparentcol, (byte)(tranparentcol >> 8), (byte)(tranparentcol >> 16));
			}

			ret.InternalSetBytes(stream.ReadByteArray());


			return ret;
		}

		/// <summary>
		/// Reads a layer: line weight, label, handle, pen color, linetype index, name, extended
		/// properties and a flag word. Bit 1 of the flag word sets Frozen and bit 4 sets Lock.
		/// </summary>
		public static vdLayer ReadLayer(vdfReader stream)
		{
			MiviTro.Professional.vdPrimaries.vdLayer ret = new MiviTro.Professional.vdPrimaries.vdLayer();

			ret.LineWeight = (VdConstLineWeight)stream.ReadInt16();
			ret.Label = stream.ReadVDFString();
			ReadHandle(ret, ret.Handle, stream);

			ReadColor(ret.PenColor, stream);
			ret.LineType = ConvertFromVDF(stream.ReadInt16(), stream.Document.LineTypes);
			string layername = stream.ReadVDFString();

			if ((stream.Document.Openflags & OpenFlags.DM_Recover) == OpenFlags.DM_Recover)
			{
				if (!InvalidTableNameException.IsTableNameValid(layername))
				{
					layername = stream.Document.Layers.getUniqueTableName("Recover");
				}
			}

			ret.Name = layername;
			ReadXproperties(ret.XProperties, stream);

			short tmpflags = stream.ReadInt16();
			ret.Frozen = ((tmpflags & 1) == 1);

			ret.Lock = ((tmpflags & 4) == 4);

			return ret;
		}

		/// <summary>
		/// Reads a layout into inlayout, such as the document's model, or into a new one. The
		/// record holds identifiers, view center and size, a view matrix, render mode, a
		/// hidden-edge flag, perspective, focal length, lens angle, limits, printer, section clips,
		/// background and entities. Render codes map as in ReadViewport. Every layout read here
		/// ends in paper space with no active viewport, including the model passed in by
		/// ReadDocument.
		/// </summary>
		public static vdLayout ReadLayout(vdLayout inlayout, vdfReader stream)
		{

			vdLayout ret = null;
			if ((object)inlayout != null)
				ret = inlayout;
			else
				ret = new MiviTro.Professional.vdPrimaries.vdLayout();

			ret.Label = stream.ReadVDFString();
			ReadHandle(ret, ret.Handle, stream);
			ReadXproperties(ret.XProperties, stream);

			string laytoutName = stream.ReadVDFString();

			if ((stream.Document.Openflags & OpenFlags.DM_Recover) == OpenFlags.DM_Recover)
			{
				if (!InvalidTableNameException.IsTableNameValid(laytoutName))
				{
					laytoutName = stream.Document.LayOuts.getUniqueTableName("Recover");
				}
			}

			ret.Name = laytoutName;
			ret.ViewCenter = stream.ReadPoint();
			ret.ViewSize = stream.ReadDouble();

			gPoint tempvar = stream.ReadPoint();
			double tempvar2 = stream.ReadDouble();
			double tempvar3 = stream.ReadDouble();
			double tempvar4 = stream.ReadDouble();

			// All three angles become radians before the matrix is built. Z uses the first angle
			// read, Y the third and X the second.
			tempvar3 = Globals.DegreesToRadians(tempvar3);
			tempvar4 = Globals.DegreesToRadians(tempvar4);
			tempvar2 = Globals.DegreesToRadians(tempvar2);

			Matrix matT = new Matrix();
			matT.TranslateMatrix(-tempvar.x, -tempvar.y, -tempvar.z);
			matT.RotateZMatrix(-tempvar2);
			matT.RotateYMatrix(-tempvar4);
			matT.RotateXMatrix(-tempvar3);

			ret.World2ViewMatrix = matT;

			int t = stream.ReadInt32();


			ret.RenderMode = vdRender.Mode.Wire2d;

			switch (t)
			{
				case 2:
				case 3:
				case 4:
					ret.RenderMode = vdRender.Mode.Wire2d;
					break;
				case 8:
					ret.RenderMode = vdRender.Mode.Wire3d;
					break;
				case 16:
					ret.RenderMode = vdRender.Mode.Hide;
					break;
				case 32:
					ret.RenderMode = vdRender.Mode.Shade;
					break;
				case 40:
					ret.RenderMode = vdRender.Mode.ShadeOn;
					break;
				case 64:
					ret.RenderMode = vdRender.Mode.Render;
					break;
			}

			// Only the value 1 enables hidden edges here.
			ret.ShowHidenEdges = stream.ReadInt32() == 1;

			ret.PerspectiveMod = (vdRender.VdConstPerspectiveMod)stream.ReadInt32();
			ret.FocalLength = stream.ReadDouble();

			ret.LensAngle = stream.ReadDouble();

			gPoint ll = new gPoint();
			gPoint ur = new gPoint();

			ll.x = stream.ReadDouble();
			ll.y = stream.ReadDouble();
			ur.x = stream.ReadDouble();
			ur.y = stream.ReadDouble();

			ret.Limits.Empty();
			ret.Limits.AddPoint(ll);
			ret.Limits.AddPoint(ur);

			ReadPrinter(ret.Printer, stream);
			ReadSectionClips(ret.Sections, stream);
			MiviTro.Professional.vdObjects.vdColor colback = ReadColor(null, stream);
			if (!colback.IsColorIndexOrTrueColor)
			{
				ret.BkColorEx = Color.Empty;
			}
			else
			{
				ret.BkColorEx = colback.AsSystemColor();
			}

			ReadEntities(ret.Entities, stream);



			// Paper space is set only after the entities have been read.
			ret.SpaceMode = VdConstSpaceMode.vdPaper;
			ret.ActiveViewPort = null;

			return ret;
		}

		/// <summary>
		/// Reads a text style: identifiers, name, font file, height, a skipped double, a style
		/// word, the big font file and a flag. In the style word bit 2 sets bold, bit 4 the default
		/// obliquing angle, bit 8 underline and bit 16 overline. Bits combine, so 10 gives bold and
		/// underline.
		/// </summary>
		public static vdTextstyle ReadTextstyle(vdfReader stream)
		{
			MiviTro.Professional.vdPrimaries.vdTextstyle ret = new MiviTro.Professional.vdPrimaries.vdTextstyle();

			ret.Label = stream.ReadVDFString();
			ReadHandle(ret, ret.Handle, stream);
			ReadXproperties(ret.XProperties, stream);
			string tsname = stream.ReadVDFString();


			if ((stream.Document.Openflags & OpenFlags.DM_Recover) == OpenFlags.DM_Recover)
			{
				if (!InvalidTableNameException.IsTableNameValid(tsname))
				{
					tsname = stream.Document.TextStyles.getUniqueTableName("Recover");
				}
			}

			ret.Name = tsname;
			ret.FontFile = stream.ReadVDFString();
			ret.Height = stream.ReadDouble();
			stream.ReadDouble();
			
			
			// The style is stored as an Int32, but only its low 16 bits are kept.
			Int16 tmpstyle = (Int16)stream.ReadInt32();
			
			if ((tmpstyle & 2) == 2)
			{
				ret.Extra.Bold = true;
			}
			if ((tmpstyle & 4) == 4)
			{
				ret.Extra.ObliquingAngle = grTextStyleExtra.DefaultObliquingAngle;
			}
			if ((tmpstyle & 8) == 8)
			{
                ret.Extra.TextLine |= grTextStyleExtra.TextLineFlags.underlined;
			}
			if ((tmpstyle & 16) == 16)
			{
                ret.Extra.TextLine |= grTextStyleExtra.TextLineFlags.overlined;
			}
			
			ret.BigFontFile = stream.ReadVDFString();
			ret.Flag = (VdConstTextstyleFlag)stream.ReadInt16();


			return ret;
		}



	}

}
