namespace talveRia {
	using MiviTro.Generics;

	//----------------------------------- BlkRecord-----------

	public class BlkRecord {
		public string name = "";
		public string handle = "";
	    //--------------Constructor-----------

		public BlkRecord(string _name, string _handle) {
			this.name = _name;
			this.handle = _handle;
		}
	}
	//------------------------------------- RecordList------------------
	public class RecordList: vdArray<BlkRecord> {

	    //-------------------------------- FindHandleFromBlockTable------
		/// <summary>
		/// When you click on a dwg the blockname is refrenced is the blockTable(owner or the record).
		/// TO find the block element that correspond to this name we read the handle property of 
		/// the blockrecord. 
		/// This functions returns the handle of the BlockRecord
		/// </summary>
		public string FindHandleFromBlockTable(string name) {
			foreach (BlkRecord brecord in this) {
				// The match is exact and case-sensitive, and the first record with the name wins
				// if names repeat.
				if (brecord.name == name) {
					return brecord.handle;
				}
			}
			// An empty string means no record has this name, so callers cannot tell a missing
			// block from a record stored with an empty handle.
			return "";
		}
	}


	//------------------------------ImageRecord----------

public class ImageRecord {
	public string Handle="";
	public string ImageHandle="";
	public string DefName = "";
	public string ImageFilename="";

	//---------------------constructor---------

	public ImageRecord(string _Handle, string _ImageHandle, string _DefName, string _ImageFilename) {
		this.Handle = _Handle;
		this.ImageHandle = _ImageHandle;
		this.DefName = _DefName;
		this.ImageFilename = _ImageFilename;
	}
}

	//--------------------------- ImageRecordList----------- 
public class ImageRecordList : vdArray<ImageRecord> {

	//-----------------FindHandle----------------

	public bool FindHandle(string handle) {
		foreach (ImageRecord img in this) {
			// The scan is linear, so each call costs the full list length when there is no match.
			if (img.Handle == handle) {
				return true;
			}
		}
		return false;
	}
	//---------------------FindDefName----------

	public ImageRecord FindDefName(string name) {
		foreach (ImageRecord img in this) {
			if (img.DefName == name) {
				return img;
			}
		}
		// Null means no image has this definition name; with duplicate names only the first added
		// is returned.
		return null;
	}
}
}
