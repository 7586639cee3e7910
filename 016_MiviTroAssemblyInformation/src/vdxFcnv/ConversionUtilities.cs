/*
 * Connects the document model to a native conversion library that is loaded at run time. Each
 * conversion method follows the same path under one shared lock: Validate looks in registry
 * settings and folders for an installed converter, GetNewDwgModule loads and caches the 32- or
 * 64-bit library, GetProcAddress finds a named export, and Marshal.GetDelegateForFunctionPointer
 * wraps it in one of the private delegates before the call. Native results come back as booleans,
 * COM objects, or memory handles that are turned into byte arrays and released with GlobalFree.
 * Some methods report failures through document.RaiseGenericError; the rest, and every missing
 * export, just return null or false.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.WinMessages;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Utilities;
using MiviTro.Geometry;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using System.Reflection;
using MiviTro.Serialize;
using MiviTro.Generics;

namespace vdxFcnv
{
	/// <summary>
	/// ConversionUtilities static class
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity()]
	static public class ConversionUtilities
	{

		#region "Member Variables"
		/// <summary>
		/// Every conversion method locks on this object, so only one native call runs at a time. It
		/// also guards the lazy load of DwgModuleNew, which is read and written only under this
		/// lock.
		/// </summary>
		static object lockThreadObj = new object();
		/// <summary>
		/// Handle of the loaded native library. It stays zero until a load succeeds, so a failed
		/// load is tried again on the next call.
		/// </summary>
		static IntPtr DwgModuleNew = IntPtr.Zero;
		#endregion

		#region "Delegates"
		/// <summary>
		/// Each delegate must match the native export it wraps in parameter order, type and
		/// marshalling: documents cross as COM interfaces and strings as BSTR. Creating the
		/// delegate does not check the signature, so a mismatch only shows when the call is made.
		/// </summary>
		private delegate IntPtr ACISDataToProxyFunc(byte[] satData, int length);
		private delegate bool DocumentToDwg([MarshalAs(UnmanagedType.Interface)] object document, [MarshalAs(UnmanagedType.BStr)] string filename);
		private delegate bool Dwg2Dxf([MarshalAs(UnmanagedType.Interface)] object document, [MarshalAs(UnmanagedType.BStr)] string dwgfilename, [MarshalAs(UnmanagedType.BStr)] string dxffilename, DxfVersion version, bool purgeUnusedBlocks);
		private delegate bool DwgToDocument([MarshalAs(UnmanagedType.Interface)] object document, [MarshalAs(UnmanagedType.BStr)] string filename);
		private delegate bool Dxf2Dwg([MarshalAs(UnmanagedType.Interface)] object document, [MarshalAs(UnmanagedType.BStr)] string dxffilename, [MarshalAs(UnmanagedType.BStr)] string dwgfilename);
		private delegate bool Export([MarshalAs(UnmanagedType.Interface)] object document, [MarshalAs(UnmanagedType.BStr)] string filename);
		private delegate bool GetThumbnailImage([MarshalAs(UnmanagedType.Interface)] object document, [MarshalAs(UnmanagedType.BStr)] string filename, out ByteArray bytes);
		private delegate bool LoadFromMemoryDelegate([MarshalAs(UnmanagedType.Interface)] object document, byte[] satData, int length);
		private delegate bool OleBytesFromImageBytesFunc([MarshalAs(UnmanagedType.Interface)] object image, [MarshalAs(UnmanagedType.Interface)] object dxfbytes);
		/// <summary>
		/// The returned COM object is cast back to vdImageDef by OleBytesToImageBytes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		private delegate object OleBytesToImageBytesFunc([MarshalAs(UnmanagedType.Interface)] object document, [MarshalAs(UnmanagedType.Interface)] object dxfbytes, double width, double height);
		private delegate IntPtr SaveToMemoryDelegate([MarshalAs(UnmanagedType.Interface)] object document, bool asDxf);
		private delegate IntPtr ToleranceDataToProxyFunc(string text, double px, double py, double pz, double vx, double vy, double vz, double dx, double dy, double dz, int TextColor, double TextHeight, double ScaleFactor, int DimLineColor);
		#endregion

		#region "LoadModuleLibrary"

		/// <summary>
		/// Returns IntPtr.Zero when the file does not exist or the load throws; a path that does
		/// not exist never reaches LoadLibrary.
		/// </summary>
		static IntPtr LoadModuleLibrary(string filename)
		{
			try
			{
				if (File.Exists(filename))
				{
					return Kernel32.LoadLibrary(filename);
				}
			}
			catch { }
			return IntPtr.Zero;
		}
		#endregion

		#region "GetNewDwgModule"
		/// <summary>
		/// Returns the cached handle when one is set. Otherwise it resolves and loads the library
		/// and caches the result, which stays zero on failure.
		/// </summary>
		static IntPtr GetNewDwgModule()
		{
			if (DwgModuleNew != IntPtr.Zero)
			{
				return DwgModuleNew;
			}

			// Picks the file for the process bitness: with 8-byte pointers the name is
			// xFiles64.dll, otherwise xFiles.dll.
			string filename = "xFiles" + ((IntPtr.Size == 8)? "64" : "" ) + ".dll";
			string rootpath = MiviTro.Serialize.Activator.FindFile(filename);
            // When the first lookup gives no existing file, it tries again with an x64 or x86
            // subfolder prefix.
            if (!File.Exists(rootpath)) rootpath = MiviTro.Serialize.Activator.FindFile(((IntPtr.Size == 8) ? "\\x64\\" : "\\x86\\") + filename);
            DwgModuleNew = LoadModuleLibrary(rootpath);
			return DwgModuleNew;
		}
		#endregion

		#region "ISFileExist"

		/// <summary>
		/// Checks a folder, not a file. It returns true when the folder holds a td_root*.dll whose
		/// product name matches one of the fixed names (ignoring case) or contains the fixed
		/// substring.
		/// </summary>
		private static bool ISFileExist(string path)
		{
			if (path == null)
				path = "";

			path = path.Trim();
			// A null or blank path falls back to the current directory.
			if (path == "")
				path = Environment.CurrentDirectory;

			try
			{
				// Appending a separator makes GetDirectoryName return the whole path as the
				// folder, e.g. C:\lib becomes C:\lib\ and then C:\lib. If the path is invalid,
				// GetDirectoryName throws and the method returns false.
				path = Path.GetDirectoryName(path + Path.DirectorySeparatorChar);
			}
			catch { return false; }

			if (!Directory.Exists(path))
				return false;

			// Only the top folder is searched, and the first matching DLL ends the loop.
			string[] allfiles = Directory.GetFiles(path, "td_root*.dll", SearchOption.TopDirectoryOnly);

			FileVersionInfo fileVersionInfo;
			foreach (String file in allfiles)
			{
				fileVersionInfo = FileVersionInfo.GetVersionInfo(file);
				if (string.Compare(fileVersionInfo.ProductName, "DWGdirect", true) == 0)
				{
					return true;
				}
				if (string.Compare(fileVersionInfo.ProductName, "Teigha™ for .dwg files", true) == 0)
				{
					return true;
				}
				if (fileVersionInfo.ProductName.IndexOf("Teigha") > -1)
				{
					return true;
				}
			}

			return false;
		}
		#endregion
        /// <summary>
        /// Returns true as soon as any source points to an installed converter. It checks, in
        /// order: four registry path values that must name an existing file; four candidate folders
        /// passed to ISFileExist; and whether the entry assembly's own path is listed under
        /// ddroot_vd. It runs on every conversion call and reads the registry and disk each time,
        /// because nothing here is cached.
        /// </summary>
        public static bool Validate()
        {
            string filename = "";

            // The versioned value name is tried before the unversioned one, and the hive order
            // differs between them: LocalMachine comes first for the versioned name, CurrentUser
            // first for the other.
            filename = vdGlobals.getuservalue(Microsoft.Win32.Registry.LocalMachine, "DrawingConvertAppPath6", "");
			if (filename != null && filename != "" && System.IO.File.Exists(filename))
            {
                return true;
            }
			filename = vdGlobals.getuservalue(Microsoft.Win32.Registry.CurrentUser, "DrawingConvertAppPath6", "");
			if (filename != null && filename != "" && System.IO.File.Exists(filename))
            {
                return true;
            }

			filename = vdGlobals.getuservalue(Microsoft.Win32.Registry.CurrentUser, "DrawingConvertAppPath", "");
            if (filename != null && filename != "" && System.IO.File.Exists(filename))
            {
                return true;
            }

			filename = vdGlobals.getuservalue(Microsoft.Win32.Registry.LocalMachine, "DrawingConvertAppPath", "");
			if (filename != null && filename != "" && System.IO.File.Exists(filename))
			{
				return true;
			}

			// An exception while checking folders ends this stage silently, and the method moves
			// on to the entry-assembly check.
			try
			{
				string rootpath;

				rootpath = vdGlobals.getuservalue(Microsoft.Win32.Registry.CurrentUser, "ddroot", "");
				if (ISFileExist(rootpath))
				{
					return true;
				}
				rootpath = vdGlobals.getuservalue(Microsoft.Win32.Registry.LocalMachine, "ddroot", "");
				if (ISFileExist(rootpath))
				{
					return true;
				}
				rootpath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
				if (ISFileExist(rootpath))
				{
					return true;
				}



				Assembly vAssembly = typeof(MiviTro.Serialize.Activator).Assembly;
				AssemblyName an = vAssembly.GetName();
				// CodeBase is a URI. Fragment is appended to LocalPath so that a path containing
				// '#', which Uri treats as the start of a fragment, is rebuilt in full.
				Uri absoluteUri = new Uri(an.CodeBase);
				rootpath = System.IO.Path.GetDirectoryName(absoluteUri.LocalPath + absoluteUri.Fragment);
				if (ISFileExist(rootpath))
				{
					return true;
				}


			}
			catch { }


            try
            {
                // When there is no entry assembly, this whole stage is skipped.
                Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
				if (assembly != null)
				{
					Uri p1 = new Uri(assembly.GetName().CodeBase);
					Uri p2 = null;
					String path = "";
					// The ddroot_vd key is looked up in four places, stopping at the first one
					// that exists: LocalMachine, its Wow6432Node view, and then the same two paths
					// under CurrentUser.
					RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\MiviTro\UserValues\ddroot_vd", false);
					if (key == null)
					{
						key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\MiviTro\UserValues\ddroot_vd", false);
					}
					if (key == null)
					{
						key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\MiviTro\UserValues\ddroot_vd", false);
					}
					if (key == null)
					{
						key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Wow6432Node\MiviTro\UserValues\ddroot_vd", false);
					}

					if (key != null)
					{
						bool retfound = false;
						string[] allvalues = key.GetValueNames();
						if (allvalues != null)
						{
							// Every value under the key is treated as a path. The entry assembly
							// is accepted when one of them is a file URI naming the same local
							// path, compared without regard to case. Empty and non-string values
							// are skipped.
							foreach (string valuename in allvalues)
							{
								path = key.GetValue(valuename) as string;
								if (path == null || path == "")
									continue;

								// A value that cannot be parsed as a Uri throws and ends this
								// stage, so Validate returns false.
								p2 = new Uri(path);
								if (p2.IsFile)
								{
									if (string.Compare(p1.LocalPath, p2.LocalPath, true) == 0)
									{
										retfound = true;
										break;
									}
								}
							}
						}
						key.Close();
						if (retfound)
						{
							return true;
						}
					}

					// Finally, the single ddroot_vd user value is checked, CurrentUser before
					// LocalMachine. Here the paths are compared without the IsFile test.
					path = vdGlobals.getuservalue(Microsoft.Win32.Registry.CurrentUser, "ddroot_vd", "");
					if (path == "")
						path = vdGlobals.getuservalue(Microsoft.Win32.Registry.LocalMachine, "ddroot_vd", "");

					if (path != "")
					{
						p2 = new Uri(path);
						if (string.Compare(p1.LocalPath, p2.LocalPath, true) == 0)
						{
							return true;
						}
					}
				}
            }
            catch { }
            return false;
        }

		#region "SaveToMemoryStream"
		/// <summary>
		/// Save Document data to memorystream
		/// </summary>
		/// <param name="document">The vdDocument to save</param>
		/// <param name="asDxf">if true the documents will be saved as Dxf to memorystream else as Dwg </param>
		/// <returns></returns>
		static public MemoryStream SaveToMemoryStream(vdDocument document, bool asDxf)
		{
			// The lock is held across validation, loading and the native call, so concurrent saves
			// and opens run one after another.
			lock (lockThreadObj)
			{
				// The two setup failures raise an error on the document, but a missing
				// SaveToMemory export returns null silently.
				if (!Validate())
				{
					document.RaiseGenericError("vdDocument.Save", "FileUnsupported File Format");
					return null;
				}
				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					document.RaiseGenericError("vdDocument.Save", "Missing Libraries");
					return null;
				}
				// Each call looks the export up again; only the module handle is cached.
				IntPtr fnc = Kernel32.GetProcAddress(module, "SaveToMemory");
				if (fnc == IntPtr.Zero)
					return null;

				SaveToMemoryDelegate saveMemory = (SaveToMemoryDelegate) Marshal.GetDelegateForFunctionPointer(fnc, typeof(SaveToMemoryDelegate));

				try
				{
					byte[] array = null;
					IntPtr ptr = IntPtr.Zero;

					// asDxf is passed straight through to the native call. A zero handle means
					// nothing was produced.
					ptr = saveMemory(document, asDxf);
					if (ptr == IntPtr.Zero)
						return null;

					// The bytes must be read from the handle before GlobalFree releases it.
					array = Kernel32.HandleToBytes(ptr);
					Kernel32.GlobalFree(ptr);

					// The new stream wraps the array and starts at position 0, ready to read.
					return new MemoryStream(array);
				}
				catch (Exception ex)
				{
					document.RaiseGenericError("vdDocument.Save", ex.Message);
					return null;
				}
			}
		}
		#endregion

		#region "LoadFromStream"
		/// <summary>
		/// Open Document data from a stream (dxf os dwg)
		/// </summary>
		/// <param name="document">The vdDocument to read</param>
		/// <param name="stream">The dxf or dwg</param>
		/// <returns></returns>
		static public bool LoadFromStream(vdDocument document, Stream stream)
		{
			lock (lockThreadObj)
			{
				if (!Validate())
				{
					document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
					return false;
				}
				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
					return false;
				}
				IntPtr fnc = Kernel32.GetProcAddress(module, "LoadFromMemory");
				if (fnc == IntPtr.Zero)
					return false;

				LoadFromMemoryDelegate loadmemory = (LoadFromMemoryDelegate) Marshal.GetDelegateForFunctionPointer(fnc, typeof(LoadFromMemoryDelegate));
				try
				{
					// A null stream is checked only after validation and library loading, and it
					// returns false without raising an error.
					if (stream == null)
						return false;

					// The whole stream is read from the start, whatever its current position. The
					// stream must be seekable, and its length must fit in an int.
					int size = (int)stream.Length;
					stream.Seek(0, SeekOrigin.Begin);
					byte[] array = new byte[size];
					stream.Read(array, 0, size);

					// The byte count is passed explicitly, since the native side receives the
					// array without its length.
					return loadmemory(document, array, size);
				}
				catch (Exception ex)
				{
					document.RaiseGenericError("vdDocument.Open", ex.Message);
				}
				return false;
			}
		}
		#endregion

		#region "getThumbnailImage"
		/// <summary>
		/// Reads thumbnail image from a dwg file
		/// </summary>
		/// <param name="document"></param>
		/// <param name="filename"></param>
		/// <returns></returns>
		static public ByteArray getThumbnailImage(vdDocument document, string filename)
		{
			lock (lockThreadObj)
			{
				if (!Validate())
				{
					document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
					return null;
				}
				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
					return null;
				}

				String funcName = "GetThumbnailImage";
				IntPtr fnc = Kernel32.GetProcAddress(module, funcName);
				if (fnc == IntPtr.Zero)
					return null;

				GetThumbnailImage fnPointer = (GetThumbnailImage) Marshal.GetDelegateForFunctionPointer(fnc, typeof(GetThumbnailImage));
				try
				{
					ByteArray array = null;
					// The out ByteArray is returned only when the native call reports success;
					// otherwise the method returns null.
					if (fnPointer(document, filename, out array))
					{
						return array;
					}

				}
				catch (Exception ex)
				{
					document.RaiseGenericError("vdDocument.Open", ex.Message);
				}
				return null;
			}
		}
		#endregion

		#region "Convert_ToDocument"
		/// <summary>
		/// Reads  a .dwg or .dgn file into document and loads all document data into document
		/// </summary>
		/// <param name="document">the empty document to read the file into</param>
		/// <param name="filename">the .dwg or .dgn file to be read</param>
		/// <returns></returns>
		static public bool OpenDwg(vdDocument document, string filename)
		{
			lock (lockThreadObj)
			{
				if (!Validate())
				{
					document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
					return false;
				}

				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
					return false;
				}

				String funcName = "OpenDwg";
				// The export is chosen by extension, ignoring case: e.g. plan.DGN calls OpenDgn,
				// while plan.dwg or any other name calls OpenDwg.
				if (filename.EndsWith(".dgn", StringComparison.InvariantCultureIgnoreCase))
					funcName = "OpenDgn";
				
				IntPtr fnc = Kernel32.GetProcAddress(module, funcName);
				if (fnc == IntPtr.Zero)
					return false;

				DwgToDocument fnPointer = (DwgToDocument) Marshal.GetDelegateForFunctionPointer(fnc, typeof(DwgToDocument));

				bool res = false;

				try
				{
					// Only a boolean comes back. An exception from the call is reported on the
					// document and turned into false.
					res = fnPointer(document, filename);
				}
				catch (Exception ex)
				{
					document.RaiseGenericError("vdDocument.Open", ex.Message);
					res = false;
				}
				return res;
			}
		}
		#endregion

		#region "Document_ToDwgFile"
		/// <summary>
		/// Writes a document as .dwg or .dgn file contained by the filename if the filename contents .dwg then the file will be saved as dwg anyway the
		/// file will be saved as .dgn file.If document has an filename the filename parameter is not important and will be ignored. 
		/// </summary>
		/// <param name="document"></param>
		/// <param name="filename"></param>
		/// <returns></returns>
		static public bool SaveDwg(vdDocument document, string filename)
		{
			lock (lockThreadObj)
			{
				if (!Validate())
				{
					document.RaiseGenericError("vdDocument.Save", "FileUnsupported File Format");
					return false;
				}
				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					document.RaiseGenericError("vdDocument.Save", "Missing Libraries");
					return false;
				}

				String funcName = "SaveDwg";
				// As in OpenDwg, a .dgn ending selects SaveDgn, and every other name uses SaveDwg.
				if (filename.EndsWith(".dgn", StringComparison.InvariantCultureIgnoreCase))
					funcName = "SaveDgn";

				IntPtr fnc = Kernel32.GetProcAddress(module, funcName);
				if (fnc == IntPtr.Zero)
					return false;

				DocumentToDwg fnPointer = (DocumentToDwg) Marshal.GetDelegateForFunctionPointer(fnc, typeof(DocumentToDwg));

				bool res = false;

				try
				{
					res = fnPointer(document, filename);
				}
				catch (Exception ex)
				{
					document.RaiseGenericError("vdDocument.Save", ex.Message);
					res = false;
				}
				return res;
				
			}
		}
		#endregion
        #region "ToleranceDataToProxyRecords"
        /// <summary>
        /// No error is raised on any document here, so every failure, including an exception from
        /// the native call, just yields null.
        /// </summary>
        static public byte[] ToleranceDataToProxyRecords(string text, gPoint inspt, Vector normal, Vector direction, vdColor TextColor, double TextHeight, double ScaleFactor, vdColor DimLineColor)
        {
			lock (lockThreadObj)
			{
				if (!Validate())
				{
					return null;
				}
				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					return null;
				}


				IntPtr fnc = Kernel32.GetProcAddress(module, "ToleranceDataToProxy");
				if (fnc == IntPtr.Zero)
					return null;

				ToleranceDataToProxyFunc toleranceDataToProxy = (ToleranceDataToProxyFunc)Marshal.GetDelegateForFunctionPointer(fnc, typeof(ToleranceDataToProxyFunc));
				try
				{
					byte[] array = null;
					IntPtr ptr = IntPtr.Zero;

					// Points and vectors are flattened into separate doubles and colors into ints
					// via ToInt32. This follows the delegate's parameter order: position, normal,
					// direction, text color, text height, scale, line color.
					ptr = toleranceDataToProxy(text, inspt.x, inspt.y, inspt.z, normal.x, normal.y, normal.z, direction.x, direction.y, direction.z,
						TextColor.ToInt32(), TextHeight, ScaleFactor, DimLineColor.ToInt32());
					if (ptr == IntPtr.Zero)
						return null;

					// Same read-then-free order as SaveToMemoryStream: the handle is copied into
					// the array before GlobalFree.
					array = Kernel32.HandleToBytes(ptr);
					Kernel32.GlobalFree(ptr);

					return array;
				}
				catch
				{
				}
				return null;
			}
        }
        #endregion

        #region "OleBytesToImageBytes"
        /// <summary>
        /// Returns null on any failure, without raising an error on the document.
        /// </summary>
        static public vdImageDef OleBytesToImageBytes(vdDocument document, ByteArray dxfbytes, double width, double height)
        {
			lock (lockThreadObj)
			{
				object imageDef = null;
				if (!Validate())
				{
					return null;
				}
				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					return null;
				}


				IntPtr fnc = Kernel32.GetProcAddress(module, "OleBytesToImageBytes");
				if (fnc == IntPtr.Zero)
					return null;

				OleBytesToImageBytesFunc fnPointer = (OleBytesToImageBytesFunc)Marshal.GetDelegateForFunctionPointer(fnc, typeof(OleBytesToImageBytesFunc));

				try
				{
					imageDef = fnPointer(document, dxfbytes, width, height);
				}
				catch
				{
					imageDef = null;
				}
				// The native result is cast with as, so an object of any other type also gives
				// null.
				return imageDef as vdImageDef;
			}
        }
        #endregion

        #region "OleBytesFromImageBytes"
        static public ByteArray OleBytesFromImageBytes(vdImage image)
        {
			lock (lockThreadObj)
			{
				ByteArray dxfbytes = null;
				if (!Validate())
				{
					return null;
				}
				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					return null;
				}


				IntPtr fnc = Kernel32.GetProcAddress(module, "OleBytesFromImageBytes");
				if (fnc == IntPtr.Zero)
					return null;

				OleBytesFromImageBytesFunc fnPointer = (OleBytesFromImageBytesFunc)Marshal.GetDelegateForFunctionPointer(fnc, typeof(OleBytesFromImageBytesFunc));

				try
				{
					// The ByteArray is created here and handed to the native call. It is returned
					// only if the call reports true; otherwise the method returns null.
					dxfbytes = new ByteArray();
					bool result = fnPointer(image, dxfbytes);
					if (!result)
						dxfbytes = null;
				}
				catch
				{
					dxfbytes = null;
				}
				return dxfbytes;
			}
        }
        #endregion

        #region "AcisDataToProxyRecords"
        /// <summary>
        /// Joins all chunks into one buffer, with each chunk followed by a carriage return and line
        /// feed, and passes the buffer to the ACISDataToProxy export.
        /// </summary>
        static public byte[] AcisDataToProxyRecords(vdArray<byte[]> data)
        {
			lock (lockThreadObj)
			{
				if (!Validate())
				{
					return null;
				}
				// Each chunk needs two extra bytes for its line ending: e.g. chunks of 3 and 5
				// bytes give 3+2+5+2 = 12.
				int newsize = 0;
				foreach (byte[] b in data)
				{
					newsize += b.Length + 2;
				}

				byte[] newData = new byte[newsize];
				// newsize is reused as the write index and ends equal to the buffer length.
				newsize = 0;
				//copying acis binary buffer to newData
				foreach (byte[] b in data)
				{
					foreach (byte c in b)
					{
						newData[newsize] = c;
						newsize++;
					}
					// 13 and 10 are the carriage return and line feed that end each chunk.
					newData[newsize] = 13;
					newsize++;
					newData[newsize] = 10;
					newsize++;
				}

				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					return null;
				}


				IntPtr fnc = Kernel32.GetProcAddress(module, "ACISDataToProxy");
				if (fnc == IntPtr.Zero)
					return null;

				ACISDataToProxyFunc acisToProxy = (ACISDataToProxyFunc)Marshal.GetDelegateForFunctionPointer(fnc, typeof(ACISDataToProxyFunc));
				try
				{
					byte[] array = null;
					IntPtr ptr = IntPtr.Zero;

					// The full buffer length is passed along with the array.
					ptr = acisToProxy(newData, newData.Length);
					if (ptr == IntPtr.Zero)
						return null;

					array = Kernel32.HandleToBytes(ptr);
					Kernel32.GlobalFree(ptr);

					return array;
				}
				catch
				{
				}
				return null;
			}
        }
        #endregion

		#region "ExportSVG_DWF"
		/// <summary>
		/// Calls the DwfExport export for every file name. Any failure returns false without
		/// raising an error on the document.
		/// </summary>
		public static bool ExportSVG_DWF(string FileName, vdDocument doc,Delegate Percent)
        {
			lock (lockThreadObj)
			{
				if (!Validate())
				{
					return false;
				}
				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				string funcName = "DwfExport";
				if (module == IntPtr.Zero)
				{
					return false;
				}

				IntPtr fnc = Kernel32.GetProcAddress(module, funcName);
				if (fnc == IntPtr.Zero)
					return false;

				Export fnPointer = (Export)Marshal.GetDelegateForFunctionPointer(fnc, typeof(Export));
				bool res = false;
				try
				{
					res = fnPointer(doc, FileName);

				}
				catch
				{
					res = false;

				}
				return res;
			}
        }
		#endregion

        #region "Convert_ToDocument"
		/// <summary>
		/// These numeric values go straight to the native DWG2DXF call, so they must not change.
		/// </summary>
		[ComVisible(true)]
		public enum DxfVersion { Default = 0, DXF12 = 1, DXF2000 = 2, DXF2004 = 3 }

        /// <summary>
        /// Reads  a .dwg  file into document and saves  all document data into the dxf file
        /// </summary>
        /// <param name="document">the document with loaded data </param>
        /// <param name="dwgfilename">the filename of the dwg file loaded into the document</param>
        /// <param name="dxffilename">the filename to be written without any content</param>
        /// <param name="version">the Dxf version to save as</param>
        /// <param name="purgeUnusedBlocks">flag used by DwgToDxf cad converter, to purge unusd blocks device layouts etc..</param>
        /// <returns></returns>
        static public bool ConvertDwg2Dxf(vdDocument document, string dwgfilename, string dxffilename, DxfVersion version, bool purgeUnusedBlocks)
        {
			// Errors from every step are raised under the vdDocument.Open label, even though this
			// call writes a file.
			lock (lockThreadObj)
			{

				if (!Validate())
				{
					document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
					return false;
				}

				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
					return false;
				}

				// The export name is fixed; unlike OpenDwg, there is no .dgn choice.
				String funcName = "DWG2DXF";

				IntPtr fnc = Kernel32.GetProcAddress(module, funcName);
				if (fnc == IntPtr.Zero)
					return false;

				Dwg2Dxf fnPointer = (Dwg2Dxf)Marshal.GetDelegateForFunctionPointer(fnc, typeof(Dwg2Dxf));

				bool res = false;

				try
				{
					res = fnPointer(document, dwgfilename, dxffilename, version, purgeUnusedBlocks);
				}
				catch (Exception ex)
				{
					document.RaiseGenericError("vdDocument.Open", ex.Message);
					res = false;
				}
				return res;
			}
		}
        #endregion

        #region "ConvertDxf2Dwg"

        /// <summary>
        /// Reads a .dxf  file into document and saves all document data into the dwg file
        /// </summary>
        /// <param name="document">the document with loaded data</param>
        /// <param name="dxffilename">the filename of the dxf file loaded into the document</param>
        /// <param name="dwgfilename">the filename to be written without any content</param>
        /// <returns></returns>
        static public bool ConvertDxf2Dwg(vdDocument document, string dxffilename, string dwgfilename)
        {
			// Same sequence as ConvertDwg2Dxf but with the DXF2DWG export. The file names are
			// passed DXF first, then DWG, matching the Dxf2Dwg delegate.
			lock (lockThreadObj)
			{
				if (!Validate())
				{
					document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
					return false;
				}

				IntPtr module = IntPtr.Zero;
				module = GetNewDwgModule();
				if (module == IntPtr.Zero)
				{
					document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
					return false;
				}

				String funcName = "DXF2DWG";

				IntPtr fnc = Kernel32.GetProcAddress(module, funcName);
				if (fnc == IntPtr.Zero)
					return false;

				Dxf2Dwg fnPointer = (Dxf2Dwg)Marshal.GetDelegateForFunctionPointer(fnc, typeof(Dxf2Dwg));

				bool res = false;

				try
				{
					res = fnPointer(document, dxffilename, dwgfilename);
				}
				catch (Exception ex)
				{
					document.RaiseGenericError("vdDocument.Open", ex.Message);
					res = false;
				}
				return res;
			}
		}
		#endregion

	}
}
