/*
 * Base for renderers that write drawings to a stream or file instead of a screen. It is in scan
 * mode until InitializeStream supplies a stream, and derived classes turn their output off on that
 * test. It holds document metadata, the number format for coordinates, page counters and an image
 * cache. TempImageBinding maps each image key to a file name, writes image files to ImagePath or
 * the temp directory, and EndDraw clears the cache, deleting temp files when no ImagePath was set.
 */
using System;
using System.Collections.Generic;
using MiviTro.Render;
using MiviTro.Serialize;
using System.Drawing;
using MiviTro.Geometry;
using System.IO;
using System.Drawing.Imaging;
using System.Collections;
using MiviTro.Generics;

namespace RenderFormats
{
    public abstract class RenderFormat :vdRender
    {
        protected const string DoublePrecisionFormat8 = "0.00000000";
        protected const string DoublePrecisionFormat2 = "0.00";
        protected const string DoublePrecisionFormat4 = "0.0000";

        /// <summary>
        /// The image cache for one drawing pass. It is emptied in EndDraw whenever the renderer is
        /// not in scan mode.
        /// </summary>
        internal TempImageBinding ImageBinds = new TempImageBinding(); 
        private Stream mInitializeStream;
        private int mDoublePrecision = 6;
        private string mDoublePrecisionFormat = "0.000000";
        private bool mDrawOutlineText;
        private string mTitle ="MiviTro Document";
        private string mSubject="";
        private string mAuthor = "";
        private int mResolution = 96;
        private int mNumPages =1;
        /// <summary>
        /// Stays −1 until a derived class counts pages, because only subclasses can set it.
        /// </summary>
        protected int mCurrentPage = -1;
        
        #region TempImageBinding
        /// <summary>
        /// Maps each image key to a file key "Im" plus an id or a name. The key is the sender when
        /// the sender is a string, and the ImageBind otherwise. Enumerating gives
        /// KeyValuePair&lt;object, string&gt; entries.
        /// </summary>
        internal class TempImageBinding : System.Collections.IEnumerable
        {
            private vdArray<string> mTempFiles = new vdArray<string>();
            private Dictionary<object, string> mImages = new Dictionary<object, string>();
            private string mImagePath = "";
            public TempImageBinding()
            { 
            }
            public string ImagePath
            {
                get { return mImagePath; }
                set { mImagePath = value; }
            }
            private RenderFormat mowner; 
            internal RenderFormat Owner
            {
                get { return mowner; }
                set { mowner = value; }
            }
          
            internal void ClearBinds()
            {
                // Clears the image selected on every cached ImageBind before the map is cleared.
                foreach (KeyValuePair<object, string> kv in mImages)
                {
                    if (kv.Key is ImageBind)
                        ((ImageBind)kv.Key).SelectImage(null);
                }
                mImages.Clear();

                // Files are deleted only when ImagePath is empty. Files under a set ImagePath are
                // kept on disk, but the list is cleared in either case.
                if (IsTemporaryImages)
                {
                    foreach (string filename in mTempFiles)
                    {
                        if(File.Exists(filename))
                            File.Delete(filename);
                    }
                } 
                mTempFiles.RemoveAll();
            }
            private bool IsTemporaryImages { get { return ImagePath == ""; } }
            private string SaveImagePath
            {
                get
                {
                    if (ImagePath!= "")
                        return ImagePath;
                    return System.IO.Path.GetTempPath();
                }
            }
            private string GetTempPrintImageFile(string filekey)
            {
                // The parts are joined with a backslash. For example, key "Im5" with JPEG output
                // gives <SaveImagePath>\Im5.jpg.
                return string.Format("{0}\\{1}{2}", SaveImagePath,filekey,Owner.ImageExtension);
            }
            public MemoryStream GetImageBind(object key, out int width, out int height)
            {
                width =0; height = 0;
                if (key is string)
                {
                    // String keys are read back from the file written by AddImage and re-encoded
                    // in the owner's image format. A missing file returns null with a width and
                    // height of 0.
                    string ch = GetTempPrintImageFile( "Im" + key.ToString());
                    if (File.Exists(ch))
                    {
                      
                        MemoryStream file = new MemoryStream();
                        Bitmap img = new Bitmap(ch);
                        width = img.Width;
                        height = img.Height;
                        img.Save(file, Owner.imageFormat);
                        file.Flush();
                        img.Dispose();
                        return file;
                    }
                }
                else if (key is ImageBind)
                {
                    // ImageBind keys are always encoded as JPEG, whatever the owner's format. If
                    // saving throws, Export at 24bpp over the palette background is tried. Any
                    // later failure is ignored, and the stream may be returned empty with sizes of
                    // 0.
                    MemoryStream file = new MemoryStream();
                        ImageBind imgb = key as ImageBind;
                        if (imgb != null && imgb.IsValid())
                        {
                            width = imgb.Width;
                            height = imgb.Height;
                            try
                            {
                            if (imgb.Image!=null)
                                imgb.Image.Save(file, ImageFormat.Jpeg);
                            else
                            imgb.Save(file, ImageFormat.Jpeg,Owner.Palette.Background);
                            }
                            catch 
                            {
                                try
                                {
                                    imgb.Export(file, ImageFormat.Jpeg, PixelFormat.Format24bppRgb, Owner.Palette.Background);
                                }
                                catch
                                { }
                            }
                        }
                    
                    file.Flush();
                    
                    return file;
                }
                return null;
            }
            private object GetBind(object sender ,ImageBind cImage)
            {
                object key = null; 
                if (sender is string)
                    key = sender;
                else
                    key = cImage;
                return key;
            }
            public string getImageName(object sender, ImageBind cImage)
            {
                object key = GetBind(sender, cImage);
                if (!mImages.ContainsKey(key))
                    return null;
                return mImages[key];
            }
            public void AddImage(object sender, ImageBind cImage)
            {
                object key = GetBind(sender, cImage);
                // A key already in the cache is left as it is, so each image is written at most
                // once per pass.
                if (mImages.ContainsKey(key))return;
                string fileKey = "Im";
                if (key is ImageBind)
                {
                    fileKey += ((ImageBind)key).Id.ToString();
                    // An ImageBind is saved to a file only when ImagePath is set. In temporary
                    // mode GetImageBind encodes it from memory.
                    if (!IsTemporaryImages)
                    {
                        string filename = GetTempPrintImageFile(fileKey);
                        ((ImageBind)key).Save(filename);
                        mTempFiles.AddItem(filename);
                    }
                }
                else if (key is string)
                {
                    fileKey += key.ToString();
                    if (cImage != null)
                    {
                        string filename = GetTempPrintImageFile(fileKey);
                        // In temporary mode an old file with the same name is deleted before the
                        // new one is saved. The image is then released with SelectImage(null).
                        if (IsTemporaryImages)
                            File.Delete(filename);
                        cImage.Save(filename);
                        mTempFiles.AddItem(filename);
                        cImage.SelectImage(null);
                    }
                }
                mImages.Add(key, fileKey); 
            }

            #region IEnumerable Members


            public System.Collections.IEnumerator GetEnumerator()
            {
                return (IEnumerator)mImages.GetEnumerator();
            }

            #endregion

           
        }

        #endregion
        public RenderFormat()
        {
            this.ImageBinds.Owner = this;
        }
        protected virtual ImageFormat imageFormat
        {
            get
            {
            return ImageFormat.Jpeg;
            }
        }
        protected string ImageExtension
        {
            get
            {
                // Formats are compared by reference. A Gif format gives ".png", and any format not
                // listed, or an equal one built separately, gives ".bmp".
                if (object.ReferenceEquals(imageFormat, ImageFormat.Png))
                    return ".png";
                else if (object.ReferenceEquals(imageFormat, ImageFormat.Bmp))
                    return ".bmp";
                else if (object.ReferenceEquals(imageFormat, ImageFormat.Jpeg))
                    return ".jpg";
                else if (object.ReferenceEquals(imageFormat, ImageFormat.Gif))
                    return ".png";
                else if (object.ReferenceEquals(imageFormat, ImageFormat.Tiff))
                    return ".tif";
                else return ".bmp";
            }
        }
        public override void StartDraw(bool updateproperties )
        {
            base.StartDraw(updateproperties);
        }
        public override void EndDraw()
        {
            base.EndDraw();
            // The cache is not cleared after a scan pass, so images added while scanning stay
            // until a writing pass ends.
            if (!IsScanMode)
                ImageBinds.ClearBinds();
        }
        public override bool IsWire2d
        {
            get
            {
                return RenderMode == Mode.kWire2d || RenderMode == Mode.kWireFrame2d;
            }
        }
        public override DisplayMode Display
        {
            get
            {
                return DisplayMode.kFlat;
            }
        }
        protected virtual string DoublePrecisionFormat
        {
            get
            {
                return mDoublePrecisionFormat;
            }
        }
        public int DoublePrecision
        {
            get
            {
                return mDoublePrecision;
            }
            set
            {
                // Clamps the value to 2..17, which makes the final Max(0) have no effect. Above 15
                // the round-trip format "R" is used. Otherwise the format is "0." followed by n
                // zeros, so 1 gives "0.00", 4 gives "0.0000" and 16 gives "R".
                mDoublePrecision = Math.Max(value, 2);
                mDoublePrecision = Math.Min(17,mDoublePrecision);
                mDoublePrecision = Math.Max(0, mDoublePrecision);
                if (mDoublePrecision>15)
                    mDoublePrecisionFormat = "R";
                else
                mDoublePrecisionFormat = string.Format("0.{0}", new string('0', mDoublePrecision));
            }
        }
      
        public bool DrawOutlineText
        {
            get
            {
                return mDrawOutlineText;
            }
            set
            {
                mDrawOutlineText = value;
            }
        }
      
        

        

        public string Title
        {
            get
            {
                return mTitle;
            }
            set
            {
                mTitle = value;
            }
        }

        public string Subject
        {
            get
            {
                return mSubject;
            }
            set
            {
                mSubject = value;
            }
        }

        public string Author
        {
            get
            {
                return mAuthor;
            }
            set
            {
                mAuthor = value;
            }
        }
        
        public virtual int Resolution
        {
            get
            {
                return  mResolution;
            }
            set
            {
                mResolution = value;
            }
        }

        public virtual Color BackGroundColor
        {
            get
            {
                return Color.White;
            }
        }
        public virtual bool StreamToFile(MemoryStream stream, string filename)
        {
            try
            {
                // Rewinds the memory stream and copies it in 4096-byte blocks, stopping when Read
                // returns 0. Any exception returns false.
                FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read);
                stream.Seek(0, SeekOrigin.Begin);
                byte[] buffer = new byte[4096];
                int cindex=0;
                while (cindex < stream.Length)
                {
                    int cread = stream.Read(buffer, 0, buffer.Length);
                    if (cread == 0)
                        break;
                    fs.Write(buffer, 0, cread);
                    // cindex grows by a full buffer each time and not by cread. The loop ends
                    // either when cindex passes the length or when Read returns 0.
                    cindex += buffer.Length;
                }
                fs.Close();
                return true;
            }
            catch
            { }

            return false;
        }

        public virtual bool IsScanMode
        {
            get
            {
                return mInitializeStream == null;
            }
        }

        public virtual string PathFileName
        {
            get
            {
                // A fixed relative path, and the setter ignores its value. Derived classes
                // override both to keep a real name.
                return @".\\";
            }
            set
            {
            }
        }
        public virtual void InitializeStream(Stream stream)
        {
            // A null stream puts the renderer back into scan mode.
            mInitializeStream = stream;
        }

        /// <summary>
        /// A hook left empty here. Derived classes override it to map view space to paper size
        /// before drawing.
        /// </summary>
        public virtual void IntializePaper(gPoint upperleft, double width, double height)
        {
        }
        public int NumPages
        {
            get
            {
                return this.mNumPages;
            }
            set
            {
                this.mNumPages = value;
            }
        }
        public int CurrentPage
        {
            get
            {
                return this.mCurrentPage;
            }
        }
        /// <summary>
        /// Page hooks that do nothing in this class. NumPages and mCurrentPage are kept for the
        /// subclasses that override them.
        /// </summary>
        public virtual void StartPage()
        {
        }
        public virtual void EndPage()
        {
        }
    }
}
