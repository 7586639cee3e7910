/*
 * Copies layer settings between UIData.Layer and the drawing library's vdLayer. By this file's
 * convention, source.Adapt(target) writes into target, and each To method wraps Adapt around a new
 * object. Going to vdLayer, the name, color and line type come from the shared
 * UIData.LayerDictRead tables rather than from the layer itself. The reverse direction copies the
 * vdLayer fields straight across.
 */
using System;
using System.Linq;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Interface;
using System.Windows;
using GUIT;

namespace Renderer
{
    public static class LayerExtensions
    {


        /// <summary>
        /// The first step looks the name up in LayerDictRead.Layers, and a hit marks the layer as
        /// known. A known layer takes the Mean, color and line type of the LayersNew entry whose
        /// Name matches, so it is renamed to that Mean.
        /// </summary>
        public static void Adapt(this UIData.Layer layer, vdLayer vdLayer)
        {
            Boolean DefaultColorFlag = false;
            int LayerIndex = -1;
            for (int i = 0; i < UIData.LayerDictRead.Layers.Count; i++)
            {                
                if (layer.Name == UIData.LayerDictRead.Layers[i].Name)
                {
                    DefaultColorFlag = true;
                    break;
                }

            }
            if (DefaultColorFlag)
            {
                vdLayer.Name = layer.Name;
                foreach (var item in UIData.LayerDictRead.LayersNew)
                {
                    LayerIndex++;
                    if (item.Name == vdLayer.Name)
                    {
                        vdLayer.Name = item.Mean;
                        break;
                    }
                }
                UIData.LayerDictRead.LayersNew[LayerIndex].Color.Adapt(vdLayer.PenColor);
                if (UIData.LayerDictRead.LayersNew[LayerIndex].LineType != null)
                {
                    vdLayer.LineType = (UIData.LayerDictRead.LayersNew[LayerIndex].LineType).ToVdLineType();
                }
            }
            else
            {
                // An unknown layer falls back to LayersNew[0], which must exist. Its original name
                // is collected in LayerCheck, one name per line.
                vdLayer.Name = UIData.LayerDictRead.LayersNew[0].Mean;
                string LayerName = layer.Name;
                // Contains tests for a substring, so a name that already appears inside a longer
                // recorded name is not added again.
                if (!UIData.LayerDictRead.LayerCheck.Contains(LayerName))
                {
                    UIData.LayerDictRead.LayerCheck = UIData.LayerDictRead.LayerCheck + LayerName + "\n";
                }
                UIData.LayerDictRead.LayersNew[0].Color.Adapt(vdLayer.PenColor);
                if (UIData.LayerDictRead.LayersNew[0].LineType != null)
                {
                    vdLayer.LineType = UIData.LayerDictRead.LayersNew[0].LineType.ToVdLineType();
                }
            }
            vdLayer.Frozen = layer.Frozen;
            vdLayer.Lock = layer.Lock;
        }

        public static vdLayer TovdLayer(this UIData.Layer layer)
        {
            vdLayer vdLayer = new vdLayer();
            layer.Adapt(vdLayer);
            return vdLayer;
        }
        /// <summary>
        /// No name lookup happens here, so a vdLayer produced by TovdLayer comes back carrying the
        /// mapped Mean as its name.
        /// </summary>
        public static void Adapt(this vdLayer vdLayer, UIData.Layer layer)
        {
            layer.Name = vdLayer.Name;
            vdLayer.PenColor.Adapt(layer.Color);
            layer.LineWeight = vdLayer.LineWeight.ToLineWeight();
            layer.LineType = vdLayer.LineType.ToLineType();
            layer.Frozen = vdLayer.Frozen;
            layer.Lock = vdLayer.Lock;
        }
        public static UIData.Layer ToLayer(this vdLayer vdLayer)
        {
            UIData.Layer layer = new UIData.Layer();
            vdLayer.Adapt(layer);
            return layer;
        }
    }
}
