/*
 * Extension methods that hand model geometry to a shared Manager. Each one sets the pen colour on
 * Manager and then calls Register, so each element kind is drawn in its own colour and labels in
 * white. SetSimpleProvider or Set3DProvider must run first. They set _is3D and build the
 * _registerPrimitives delegate that RegPipe and RegBar call. Collection methods walk their items
 * with ForAll and call the single-item overload on each.
 */
using Geometry.Primitive;
using GeomModel;
using StructureGeomModel;
using VDHelper;
using CommonT;

using Media = System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Drawing;
using System.Collections.Generic;

namespace GeomModelRender
{
    public static class Render
    {
        /// <summary>
        /// Passed to GetLabel for pipes and bars, and kept as the opposite of the isSimple flag
        /// last given.
        /// </summary>
        static bool _is3D = false;

        /// <summary>
        /// Starts null, so pipes and bars can only be registered after a provider mode is chosen.
        /// </summary>
        static System.Action<IPrimitiveProvider> _registerPrimitives = null;
        public static void SetSimpleProvider(bool isSimple)
        {
            _is3D = !isSimple;
            // The lambda captures isSimple. In 3D mode, a provider that lacks I3DPrimitiveProvider
            // falls back to the simple cast. A provider implementing neither interface makes the
            // cast throw.
            _registerPrimitives = (provider) =>
            {
                I3DPrimitiveProvider ppp = provider as I3DPrimitiveProvider;
                if (isSimple || ppp == null)
                {
                    Manager.Register(((ISimplePrimitiveProvider)provider).GetPrimitives());
                }
                else
                {
                    Manager.Register(ppp.GetPrimitives());
                }
            };
        }

        public static void Set3DProvider(bool is3D)
        {
            // Inverts the flag, so Set3DProvider(true) does the same as SetSimpleProvider(false).
            SetSimpleProvider(!is3D);
        }    

        public static void RegRoute(this GeomModel.Route route)
        {
            Manager.SetPenColor(Color.Yellow);
            Manager.Register(route.GetPrimitives());
        }

        public static void RegPipe(this GeomModel.Pipeline pipe)
        {
            Manager.SetPenColor(Color.DarkGreen);
            _registerPrimitives(pipe);
            // Reset to white after the geometry, so the label is registered in white.
            Manager.SetPenColor(Color.White);
            Manager.Register(pipe.GetLabel(_is3D));
        }

        public static void RegNode(this StructureGeomModel.Node node, Matrix3D cs)
        {
            Manager.SetPenColor(Color.Red);
            Manager.Register(node.GetPrimitives());
            Manager.SetPenColor(Color.White);
            Manager.Register(node.GetLabel(cs));
        }

        public static void RegNodes(this GeomModel.Frame frame)
        {
            // Read once from the frame's OCS and shared by every node label in the loop.
            Matrix3D cs = frame.OCS.Matrix;

            frame.Nodes.ForAll(node =>
            {
                node.RegNode(cs);
            });
        }

        public static void RegBar(this StructureGeomModel.Bar bar)
        {
            Manager.SetPenColor(Color.Teal);
            _registerPrimitives(bar);
            
            Manager.SetPenColor(Color.White);
            Manager.Register(bar.GetLabel(_is3D));
        }

        public static void RegFrame(this GeomModel.Frame frame)
        {
            frame.Bars.ForAll(bar => bar.RegBar());
        }

        public static void RegCS(this StructureGeomModel.CS cs)
        {
            // Expects a PrimitiveCollection of at least three items. The first three are drawn
            // red, green and blue in that order; any further items are not registered.
            PrimitiveCollection prims = cs.GetPrimitives() as PrimitiveCollection;
            Manager.SetPenColor(Color.Red);
            Manager.Register(prims[0]);

            Manager.SetPenColor(Color.Green);
            Manager.Register(prims[1]);

            Manager.SetPenColor(Color.Blue);
            Manager.Register(prims[2]);


            Manager.SetPenColor(Color.White);
            Manager.Register(cs.GetLabel());
        }

        public static void RegCS(this StructureGeomModel.Bar bar)
        {
            bar.GetCS().RegCS();
        }

        public static void RegMemberCS(this GeomModel.Frame frame)
        {
            frame.Bars.ForAll(bar =>
            {
                bar.RegCS();
            });
        }

        public static void RegFrameCS(this GeomModel.Frame frame)
        {
            frame.OCS.RegCS();
        }

        public static void RegAxisMark(this StructureGeomModel.AxisMark axisMark)
        {
            // A frame with no axis mark registers nothing here.
            if (axisMark == null)
            {
                return;
            }
            // Expects at least three items: the first two are drawn green, the third white.
            PrimitiveCollection prims = axisMark.GetPrimitives() as PrimitiveCollection;
            Manager.SetPenColor(Color.Green);
            Manager.Register(prims[0]);
            Manager.Register(prims[1]);

            Manager.SetPenColor(Color.White);
            Manager.Register(prims[2]);
        }

        public static void RegAxisMark(this GeomModel.Frame frame)
        {
            frame.AxisMark.RegAxisMark();
        }

        /// <summary>
        /// Every force provider is drawn red, while internal-force diagrams below use yellow.
        /// </summary>
        public static void RegForce(this IGenericPrimitiveProvider force)
        {
            Manager.SetPenColor(Color.Red);
            Manager.Register(force.GetPrimitives());
        }

        public static void RegForce(this IEnumerable<IGenericPrimitiveProvider> forces)
        {
            forces.ForAll(force =>
            {
                force.RegForce();
            });
        }

        public static void RegIntForce(this BarIntForceDiagram force)
        {
            Manager.SetPenColor(Color.Yellow);
            Manager.Register(force.GetPrimitives());
        }

        public static void RegIntForce(this IEnumerable<BarIntForceDiagram> forces)
        {
            forces.ForAll(force =>
            {
                force.RegIntForce();
            });
        }
    }
}
