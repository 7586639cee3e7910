using System;
using System.Drawing;
using System.IO;

using MiviTro.Professional.Serialize;
using MiviTro.Professional.vdObjects;

namespace OpenVDF
{
	/// <summary>
	/// File-level VDF services the CAD control calls: save a document as a .vdf file, load a .vdf file into a
	/// stream for StreamReader, the preview bitmap stored in a .vdf header. The older .vdi/.vdp formats and
	/// Windows metafiles have no reader here: those calls report that and return false.
	/// </summary>
	public static class ConversionUtilities
	{
		static void Report(Delegate percent, short value)
		{
			if (percent != null)
				percent.DynamicInvoke(value);
		}

		public static bool OpenVdf_SaveFromStream(string fileName, vdDocument document, Delegate percent)
		{
			if (!fileName.EndsWith(".vdf", StringComparison.CurrentCultureIgnoreCase))
			{
				document.RaiseGenericError("vdDocument.Save", "FileUnsupported File Format");
				return false;
			}
			bool success;
			using (FileStream file = File.Create(fileName))
			{
				vdfWriter writer = new vdfWriter(file);
				success = StreamWriter.Write(writer, document, false);
				writer.Flush();
			}
			Report(percent, 100);
			return success;
		}

		public static MemoryStream OpenVdf_ConvertToStream(vdDocument document, string fileName, Delegate percent)
		{
			if (!fileName.EndsWith(".vdf", StringComparison.CurrentCultureIgnoreCase) || !File.Exists(fileName))
			{
				document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
				return null;
			}
			MemoryStream ret = new MemoryStream(File.ReadAllBytes(fileName));
			Report(percent, 100);
			return ret;
		}

		public static bool OpenMetafile(string fileName, vdDocument document)
		{
			document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
			return false;
		}

		public static bool OpenVdp(string fileName, vdDocument document, Delegate percent)
		{
			document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
			return false;
		}

		/// <summary>
		/// The preview bitmap that StreamWriter.Write puts in the file header, or null.
		/// </summary>
		public static Image OpenVdf_FilePreview(string fileName)
		{
			try
			{
				using (FileStream file = File.OpenRead(fileName))
				{
					vdfReader reader = new vdfReader(file);
					if (!StreamReader.IsVdfValid(reader, false))
						return null;
					byte[] bytes = reader.ReadByteArray().ToArray();
					if (bytes.Length == 0)
						return null;
					return Image.FromStream(new MemoryStream(bytes));
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
