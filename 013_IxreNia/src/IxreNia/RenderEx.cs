/*
 * Holds a vdRender passed in at construction and exposes it read-only as OriginalRender, alongside
 * a public moveToPt point that starts as a new gPoint.
 */
namespace IxreNia
{
    using MiviTro.Render;
    using MiviTro.Geometry;

    class RenderEx
    {
        vdRender mRender;
        public vdRender OriginalRender
        {
            get { return this.mRender; }
        }
        public gPoint moveToPt = new gPoint();
        public RenderEx(vdRender render)
        {
            this.mRender = render;
        }
    }
}
