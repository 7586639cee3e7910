/*
 * Converts blocks both ways between UIData.Block and vdBlock. Each To method creates an empty
 * target and fills it through the matching Adapt overload, so the fields copied are defined only
 * in the Adapt methods. The Adapt methods overwrite an existing target in place.
 */
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;
namespace Renderer
{
    internal static class BlockExtensions
    {
        public static void Adapt(this UIData.Block block, vdBlock vdblock, ToVDAssist context)
        {
            vdblock.Name = block.Name;
            // The origin is converted through TogPoints with the same context rather than assigned
            // directly.
            vdblock.Origin = block.Origin.TogPoints(context);
            vdblock.Deleted = block.Deleted;
            vdblock.ExternalReferencePath = block.ExternalReferencePath;
            vdblock.IsXrefUnloaded = block.IsXrefUnloaded;
            vdblock.VisibleOnForms = block.VisibleOnForms;
        }
        public static vdBlock ToVdBlock(this UIData.Block block, ToVDAssist context)
        {
            vdBlock vdBlock = new vdBlock();
            // The new block gets context.Doc through SetUnRegisterDocument before Adapt copies any
            // fields into it.
            vdBlock.SetUnRegisterDocument(context.Doc);
            block.Adapt(vdBlock, context);
            return vdBlock;
        }

        public static void Adapt(this vdBlock vdBlock, UIData.Block block, FromVDAssist context)
        {
            var m = context.Model;
            block.Name = vdBlock.Name;
            // The origin goes through the model's AddPoint with context.scalePoint instead of
            // being assigned as is.
            block.Origin = m.AddPoint(vdBlock.Origin, context.scalePoint);
            block.ExternalReferencePath = vdBlock.ExternalReferencePath;
            block.IsXrefUnloaded = vdBlock.IsXrefUnloaded;
            block.VisibleOnForms = vdBlock.VisibleOnForms;
        }
        public static UIData.Block ToBlock(this vdBlock vdBlock, FromVDAssist context)
        {
            UIData.Block block = new UIData.Block();
            vdBlock.Adapt(block, context);
            return block;
        }

    }

}
