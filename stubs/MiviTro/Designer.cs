// Stands in for the MiviTro CAD engine: the document members the Designer (007) calls that the other stand-in files
// lack. The stand-in draws nothing (a zoom changes no held value) and writes no drawing files.
namespace MiviTro.Professional.vdObjects
{
    public partial class vdDocument
    {
        /// <summary>The stand-in computes no extents to zoom to.</summary>
        public void ZoomExtents()
        {
        }

        /// <summary>The stand-in writes no drawing file: it reports the error.</summary>
        public bool SaveAs(string fileName, object saveOptions, string version)
        {
            return SaveAs(fileName);
        }
    }
}
