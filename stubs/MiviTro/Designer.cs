// Stands in for the MiviTro CAD engine: the document members the Designer (007) calls, and the licence provider.
// The stand-in draws nothing: a redraw or zoom changes no held value; a document is written by the engine only.
using System;
using System.ComponentModel;
using MiviTro.Geometry;

namespace MiviTro.Professional.vdObjects
{
    public partial class vdDocument
    {
        /// <summary>The document itself (as every object names the document it belongs to).</summary>
        public vdDocument Document
        {
            get { return this; }
        }

        public string FileName { get; set; }

        /// <summary>Empties the document: its entities and tables.</summary>
        public void New()
        {
            Model.Entities.Clear();
            Layers.Clear();
            TextStyles.Clear();
            DimStyles.Clear();
            LineTypes.Clear();
            Blocks.Clear();
        }

        public void Redraw(bool refresh)
        {
        }

        public void ZoomExtents()
        {
        }

        public bool SaveAs(string fileName, object saveOptions, string version)
        {
            throw new NotSupportedException("The MiviTro stand-in does not write drawings.");
        }

        public string GetSaveFileNameDlg(string fileName, out string docType)
        {
            throw new NotSupportedException("The MiviTro stand-in has no file dialog.");
        }
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdLayout
    {
        public gPoint ViewCenter { get; set; } = new gPoint();
        public double ViewSize { get; set; }
    }
}

namespace MiviTro.Professional.vdCollections
{
    public partial class vdCollection<T>
    {
        public bool RemoveItem(T item)
        {
            return Remove(item);
        }
    }
}

namespace MiviTro.Professional.Components
{
    /// <summary>Stands in for the engine's licence-file provider, a licence server: it grants no licence.</summary>
    public class MyLicFileLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
                throw new LicenseException(type, instance, "No MiviTro licence.");
            return null;
        }
    }
}
