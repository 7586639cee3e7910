/*
 * Exposes a Windows Forms IDataObject to COM callers as an indexed list of its available formats.
 * Count, GetItem and FindItemType all index into the array returned by GetFormats, so an index
 * stays meaningful only while the wrapped object's format list is unchanged. GetItem turns the
 * known formats into values COM can marshal: byte arrays, a picture object and string arrays.
 * VdrawClipboardFormat supplies the registered id of the drawing format, which callers can pass to
 * FindItemType. A null wrapped object makes Count 0 and FindItemType return 0xFFFF.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Specialized;
using VDrawI5;
using MiviTro.Professional.vdObjects;
using MiviTro.Geometry;
using IxreNia.STDOLE;

namespace IxreNia
{
	/// <summary>
	/// Summary description for cvdDataObject.
	/// </summary>
	[
		Guid("4C233268-CAAA-41cc-B13E-0EF530E73EF5"),
		ComDefaultInterface(typeof(VDrawI5.vdDataObject)),
		ComVisible (true),
		ClassInterface(ClassInterfaceType.None)
    ]
	public class cvdDataObject: VDrawI5.vdDataObject
	{
		protected System.Windows.Forms.IDataObject dataObject=null;

        public cvdDataObject(System.Windows.Forms.IDataObject  obj)
        {
            dataObject = obj;
        }

		#region vdDataObject Members

		public int Count
		{
			get
			{
				if (dataObject==null) return 0;
				return dataObject.GetFormats().Length;
			}
		}

		/// <summary>
		/// ItemType receives the registered numeric id of formats[Index]. The format name is
		/// matched exactly, in this order: Text, VDML bytes, VDML stream, Bitmap, FileDrop. An
		/// Index outside the format array throws from the array access.
		/// </summary>
		public object  GetItem(int Index, ref int ItemType)
		{
			if (dataObject==null)return null;
			string[] formats=dataObject.GetFormats();
			DataFormats.Format cbform=DataFormats.GetFormat(formats[Index]);
			ItemType=cbform.Id;
			object data=dataObject.GetData(formats[Index]);
			if (cbform.Name.CompareTo(DataFormats.Text)==0)
			{
				return data;
			}
			if (cbform.Name.CompareTo(MiviTro.Professional.vdObjects.vdDocument.ClipboardVDMLBytesFormat)==0)
			{
				byte[] res=(byte[])data;
				return res;
			}
			if (cbform.Name.CompareTo(MiviTro.Professional.vdObjects.vdDocument.ClipboardVDMLFormat)==0)
			{
				// VDML data is expected as a MemoryStream and is returned as a byte copy of it;
				// any other payload in this format yields null.
				System.IO.MemoryStream res=data as System.IO.MemoryStream;
				if (res==null) return null;
				return res.ToArray();
			}
			if (cbform.Name.CompareTo(DataFormats.Bitmap)==0)
			{
				// The raw payload is rewrapped in a new DataObject so that GetImage can extract a
				// Bitmap, which is then converted for COM.
				System.Windows.Forms.DataObject dao=new System.Windows.Forms.DataObject(DataFormats.Bitmap,data);
				return Utilities.BitmapToIPictureDisp(dao.GetImage() as System.Drawing.Bitmap);
			}
			if (cbform.Name.CompareTo(DataFormats.FileDrop)==0)
			{
				// The same rewrap lets GetFileDropList parse the payload, and the StringCollection
				// is copied into a plain string[].
				System.Windows.Forms.DataObject dObject=new System.Windows.Forms.DataObject(DataFormats.FileDrop,data);
				StringCollection strs=dObject.GetFileDropList();
				string[]fn=new string[strs.Count];
				strs.CopyTo(fn,0);
				return fn;
			}
			#region Get MemoryStream data
			// Any other format holding a MemoryStream is flattened to bytes; every other payload
			// is returned unchanged.
			if (data!=null && data is System.IO.MemoryStream)
			{
				byte[] res=((System.IO.MemoryStream)data).ToArray();
				return res;
			}
			#endregion
			return data;
		}

		/// <summary>
		/// Resolves the id to a format name and compares it case-insensitively with each available
		/// format, returning the first matching index. For example, with formats {"Text","Bitmap"}
		/// and the Bitmap id, it returns 1; with no match, or with no data object, it returns
		/// 0xFFFF (65535).
		/// </summary>
		public int FindItemType(int ItemType)
		{
			if (dataObject==null) return 0xFFFF;
			DataFormats.Format cf=DataFormats.GetFormat(ItemType);
			string[] forms=dataObject.GetFormats();
			int ret=0xFFFF;
			int i=0;
			foreach (string s in forms)
			{
				if (String.Compare(s,cf.Name,true)==0)
				{
					return i;
				}
				i++;
			}
			return ret;
		}

		public int VdrawClipboardFormat
		{
			get
			{
				DataFormats.Format f=DataFormats.GetFormat(MiviTro.Professional.vdObjects.vdDocument.ClipboardVDMLFormat);
				return f.Id;
			}
		}

		#endregion
	}
}
