// Stands in for the MiviTro CAD engine: what the drawing conversions (vdxFcnv, the native xFiles library) call:
// the Windows kernel calls that load a native library, the engine's file search and user values, byte arrays,
// vectors, image definitions and the document's error report.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace MiviTro.WinMessages
{
    /// <summary>The Windows kernel calls (kernel32.dll: Windows only).</summary>
    public static partial class Kernel32
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32")]
        public static extern IntPtr GlobalFree(IntPtr hMem);

        [DllImport("kernel32")]
        private static extern UIntPtr GlobalSize(IntPtr hMem);

        [DllImport("kernel32")]
        private static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32")]
        private static extern bool GlobalUnlock(IntPtr hMem);

        /// <summary>The bytes of a global memory handle.</summary>
        public static byte[] HandleToBytes(IntPtr handle)
        {
            int size = (int)GlobalSize(handle).ToUInt32();
            byte[] bytes = new byte[size];
            IntPtr data = GlobalLock(handle);
            Marshal.Copy(data, bytes, 0, size);
            GlobalUnlock(handle);
            return bytes;
        }
    }
}

namespace MiviTro.Serialize
{
    public static partial class Activator
    {
        /// <summary>The full path of a file found beside the engine or the program, or null.</summary>
        public static string FindFile(string filename)
        {
            string name = filename.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
            foreach (string folder in new[] { Path.GetDirectoryName(typeof(Activator).Assembly.Location), AppDomain.CurrentDomain.BaseDirectory })
            {
                string path = Path.Combine(folder, name);
                if (File.Exists(path))
                {
                    return path;
                }
            }
            return null;
        }
    }
}

namespace MiviTro.Professional.Utilities
{
    public static partial class vdGlobals
    {
        /// <summary>A value of the engine's user values (SOFTWARE\MiviTro\UserValues), or the default.</summary>
        public static string getuservalue(RegistryKey root, string name, string defaultvalue)
        {
            try
            {
                using (RegistryKey key = root.OpenSubKey(@"SOFTWARE\MiviTro\UserValues", false))
                {
                    string value = key == null ? null : key.GetValue(name) as string;
                    return value ?? defaultvalue;
                }
            }
            catch
            {
                return defaultvalue;
            }
        }
    }
}

namespace MiviTro.Generics
{
    public partial class vdArray<T> : List<T>
    {
        public void AddItem(T item)
        {
            Add(item);
        }

    }
}

namespace MiviTro.Geometry
{
    public partial class ByteArray : List<byte>
    {
        public ByteArray() { }

        public ByteArray(byte[] bytes) : base(bytes) { }

        public void AddItem(byte item)
        {
            Add(item);
        }
    }

    public partial class Vector : gPoint
    {
        public Vector() { }

        public Vector(double x, double y, double z) : base(x, y, z) { }
    }
}

namespace MiviTro.Professional.vdObjects
{
    public partial class vdDocument
    {
        public delegate void GenericErrorEventHandler(object sender, string Membername, string errormessage);

        /// <summary>Raised by <see cref="RaiseGenericError"/>: the engine's report of a failed call.</summary>
        public event GenericErrorEventHandler GenericError;

        public void RaiseGenericError(string membername, string errormessage)
        {
            GenericError?.Invoke(this, membername, errormessage);
        }
    }

    public partial class vdColor
    {
        /// <summary>The colour as the engine packs it and <see cref="FromInt32"/> reads it: by layer, by block, an index
        /// with its flag, or red, green and blue in the low bytes (0x00BBGGRR).</summary>
        public int ToInt32()
        {
            if (ByLayer)
                return ByLayerValue;
            if (ByBlock)
                return ByBlockValue;
            if (ByColorIndex && ColorFlag == ColorType.vdcByEntity)
                return IndexFlag | (ushort)ColorIndex;
            return Red | (Green << 8) | (Blue << 16);
        }
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdImageDef : MiviTro.Professional.vdObjects.vdPrimary
    {
    }
}

namespace MiviTro.Professional.vdFigures
{
    public partial class vdImage : MiviTro.Professional.vdFigures.vdRect
    {
    }
}
