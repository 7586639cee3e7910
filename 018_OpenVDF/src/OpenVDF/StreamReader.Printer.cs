/*
 * Reads one layout's print settings field by field. Each read advances the stream, so the order of
 * reads is the file layout, and a changed order misreads every later field.
 */
using System.Drawing.Printing;

using MiviTro.Professional.Serialize;
using MiviTro.Professional.vdObjects;

namespace OpenVDF
{
	public partial class StreamReader
	{
		/// <summary>
		/// Reads a layout's printer settings, as StreamWriter.Write(vdfWriter, vdPrint) writes them.
		/// </summary>
		public static void ReadPrinter(vdPrint printer, vdfReader stream)
		{
			printer.MaxBitmapSize = stream.ReadInt16();
			printer.PrintAsAPIWhenPossible = stream.ReadInt16() != 0;
			printer.DocumentName = stream.ReadVDFString();

			// Margins are stored in millimetres and converted to hundredths of an inch, so 25.4
			// becomes 100. Margins takes left, right, top, bottom, hence the reordering.
			int left = (int)System.Math.Round(stream.ReadDouble() * 100 / 25.4);
			int top = (int)System.Math.Round(stream.ReadDouble() * 100 / 25.4);
			int right = (int)System.Math.Round(stream.ReadDouble() * 100 / 25.4);
			int bottom = (int)System.Math.Round(stream.ReadDouble() * 100 / 25.4);
			printer.margins = new Margins(left, right, top, bottom);

			printer.OutInBlackWhite = stream.ReadInt32() != 0;

			printer.Penwidth.Clear();
			// Exactly 256 pen widths follow.
			for (int i = 0; i < 256; i++)
			{
				printer.Penwidth.Add(stream.ReadDouble());
			}

			MiviTro.Geometry.gPoint min = new MiviTro.Geometry.gPoint(stream.ReadDouble(), stream.ReadDouble());
			MiviTro.Geometry.gPoint max = new MiviTro.Geometry.gPoint(stream.ReadDouble(), stream.ReadDouble());
			// Emptied first so the window is only the two stored corners.
			printer.PrintWindow.Empty();
			printer.PrintWindow.AddPoint(min);
			printer.PrintWindow.AddPoint(max);

			printer.PrintScale.Numerator = stream.ReadInt32();
			printer.PrintScale.Denumerator = stream.ReadInt32();
		}
	}
}
