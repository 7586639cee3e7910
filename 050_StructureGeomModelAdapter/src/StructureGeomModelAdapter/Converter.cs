/*
 * Extension methods that turn UI joints and bars into structural model nodes and bars via the
 * geometry adapters; a bar gets a local frame built from its start point, unit axis and normal,
 * plus its full start-to-end offset.
 */
using System;
using System.Text;

using GUITAdapter;
using GeometryAdapter;
using GeometryUI;

using MatrixT;

using StructureGeomModel;

namespace StructureGeomModelAdapter
{
    public static class Converter
    {
        public static Node ToNode(this FEMModelUI.Joint jointUI)
        {
            Node node = new Node();
            node.Position = jointUI.Position.ToPoint3D();
            return node;
        }

        public static Bar ToBar(this FEMModelUI.Bar barUI)
        {
            var start_point = barUI.Start.Position.ToPoint3D();
            var end_point = barUI.End.Position.ToPoint3D();
            var start_to_end = end_point - start_point;
            // Vector3D is a struct, so this is a copy and Normalize leaves start_to_end at full
            // length for Delta; e.g. (3,4,0) gives axis (0.6,0.8,0) and Delta (3,4,0).
            var normalized_center_line = start_to_end;
            normalized_center_line.Normalize();
            var normal = barUI.Normal.ToVector3D();
            var section = barUI.Section;

            Bar bar = new Bar();

            bar.OToWCS = normalized_center_line.NewMatrix(normal, System.Windows.Media.Media3D.Vector3D.CrossProduct(normalized_center_line, normal), start_point);
            bar.Delta = start_to_end;
            // A bar without a section gets a null shape.
            bar.Shape = (section != null)? section.Shape.Convert() : null;

            return bar;
        }
    }
}
