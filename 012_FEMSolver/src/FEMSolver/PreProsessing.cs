/*
 * Writes the model as a keyword-structured text input file for the external solver. The public
 * Import clears a shared line buffer, writes a SYSTEM header, then one keyword section per model
 * collection and END, and saves the buffer with CRLF line breaks. Every private Import overload
 * only appends lines to that buffer through AddLine, with items separated by spaces and sub-items
 * by commas. They produce a valid file only in the order the public Import calls them.
 * Concentrated and distributed element loads are not written as element loads; they are first
 * reduced to equivalent node loads.
 */
namespace FEMSolver
{
    using CommonT;
    using FEMModel;
    using MatrixT;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Media.Media3D;

    internal static class PreProsessing
    {
        #region Methods (34) 

        // Public Methods (1) 

        public static void Import(this Model model, string path)
        {
            // Concatenating doubles and formatting the timestamp use the current culture. The
            // culture is switched to invariant to get '.' decimals, then restored in finally even
            // if writing throws.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
            // The buffer is static and keeps its contents between calls, so it must be emptied
            // before each export.
            _lines.Clear();

            InitHeader();

            // The order of these calls fixes the section order: JOINT, RESTRAINT, CONSTRAINT,
            // SPRING, MATERIAL, FRAME SECTION, FRAME, LOAD.
            Import(model.Nodes);
            Import(model.Supports);
            Import(model.Joints);
            Import(model.Springs);
            Import(model.Materials);
            Import(model.Sections);
            Import(model.Elements);
            Import(model.Cases);

            AddLine("END");

            // Nothing goes to disk until every section has been built.
            WriteFile(path);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // Private Methods (33) 

        private static void AddLine(params object[] items)
        {
            // Items may mix numbers and strings; their ToString runs under the culture Import has
            // set.
            AddLine(JoinItem(items));
        }

        private static void AddLine(string value)
        {
            _lines.AddLast(value);
        }

        private static void Import(this ElementLine element)
        {
            // ANG is the owning beam's local rotation angle in degrees; e.g. the line "5 J=1,2
            // SEC=S1 ANG=-90".
            Beam beam = element.OwnerBeam;
            double angle = GetAngleLocal(beam);
            // A NaN angle leaves the element out of FRAME without any error.
            if (double.IsNaN(angle))
            {
                return;
            }
            AddLine(element.Number,
                    "J=" + JoinSubItem(element.Start.Number, element.End.Number),
                    "SEC=" + beam.Section.Name,
                    "ANG=" + angle);
        }

        private static void Import(this ElementLineLoadConc load)
        {
            // Writes one element-load line with the load position RD and six force components.
            ForceConcLine forceConc = load.Load;
            SixDouble force = forceConc.Force;
            Vector3D axial = force.Axial;
            Vector3D rotary = force.Rotary;

            AddLine("ADD=" + load.Element.Number,
                    "RD=" + forceConc.Position,
                    "UX=" + axial.X,
                    "UY=" + axial.Y,
                    "UZ=" + axial.Z,
                    "RX=" + rotary.X,
                    "RY=" + rotary.Y,
                    "RZ=" + rotary.Z);
        }

        private static void Import(this FEMModel.Material material)
        {
            // W is written as density multiplied by 9.8. E and A use the "E" format, e.g. 2.06e11
            // becomes 2.060000E+011.
            AddLine("NAME=" + material.Name, "W=" + material.Density * 9.8);
            AddLine("E=" + material.E.ToString("E"),
                    "U=" + material.Nu,
                    "A=" + material.Alpha.ToString("E"));
        }

        private static void Import(this Node node)
        {
            Point3D pt = node.Position;
            AddLine(node.Number, "X=" + pt.X, "Y=" + pt.Y, "Z=" + pt.Z);
        }

        private static void Import(this SectionLine section)
        {
            // The shape is always written as SH=R with T=1,1, while area, torsion constant,
            // bending inertias (Iyy,Izz) and shear areas (Asy,Asz) are given explicitly.
            AddLine("NAME=" + section.Name,
                    "MAT=" + section.Material.Name,
                    "SH=R",
                    "T=" + JoinSubItem(1, 1),
                    "A=" + section.Area,
                    "J=" + section.Jxx,
                    "I=" + JoinSubItem(section.Iyy, section.Izz),
                    "AS=" + JoinSubItem(section.Asy, section.Asz));
        }

        private static void Import(this ElementLineLoadDistr load)
        {
            // Start and end values are written as comma pairs, e.g. "RD=0,1 UX=0,-5".
            ForceDistrLine forceDistr = load.Load;

            ForceConcLine start = forceDistr.Start;
            ForceConcLine end = forceDistr.End;
            SixDouble forceStart = start.Force;
            SixDouble forceEnd = end.Force;
            Vector3D axial1 = forceStart.Axial;
            Vector3D axial2 = forceEnd.Axial;
            Vector3D rotary1 = forceStart.Rotary;
            Vector3D rotary2 = forceEnd.Rotary;

            AddLine("ADD=" + load.Element.Number,
                    "RD=" + JoinSubItem(start.Position, end.Position),
                    "UX=" + JoinSubItem(axial1.X, axial2.X),
                    "UY=" + JoinSubItem(axial1.Y, axial2.Y),
                    "UZ=" + JoinSubItem(axial1.Z, axial2.Z),
                    "RX=" + JoinSubItem(rotary1.X, rotary2.X),
                    "RY=" + JoinSubItem(rotary1.Y, rotary2.Y),
                    "RZ=" + JoinSubItem(rotary1.Z, rotary2.Z));
        }

        private static void Import(this LoadCase loadCase)
        {
            // Each collection is written only when non-null, and the collection overloads also
            // skip empty ones, so a case without loads is just its NAME line.
            AddLine("NAME=" + loadCase.Name);
            var loads = loadCase.NodeLoads;
            if (loads != null)
            {
                Import(loads);
            }
            var loadsConc = loadCase.ElementConcLoads;
            if (loadsConc != null)
            {
                Import(loadsConc);
            }
            var loadsDistr = loadCase.ElementDistrLoads;
            if (loadsDistr != null)
            {
                Import(loadsDistr);
            }
        }

        private static void Import(this Joint joint)
        {
            // An EQUAL constraint in global axes (CSYS=0) on the rigid DOFs, followed by one ADD
            // line for the master node and one for the slave node.
            AddLine("NAME=" + joint.Number,
                    "TYPE=EQUAL",
                    ToText(joint.Property),
                    "CSYS=0");
            AddLine("ADD=" + joint.Master.Number);
            AddLine("ADD=" + joint.Slave.Number);
        }

        private static void Import(this NodeLoad load)
        {
            SixDouble data = load.Load;
            Vector3D axial = data.Axial;
            Vector3D rotary = data.Rotary;

            AddLine("ADD=" + load.Node.Number,
                    "UX=" + axial.X,
                    "UY=" + axial.Y,
                    "UZ=" + axial.Z,
                    "RX=" + rotary.X,
                    "RY=" + rotary.Y,
                    "RZ=" + rotary.Z);
        }

        private static void Import(this Spring spring)
        {
            // One line per node the spring is attached to, all with the same stiffness, e.g.
            // "ADD=7 U1=1000,U2=0,U3=0,R1=0,R2=0,R3=0".
            spring.Positions.ForAll(position =>
            {
                AddLine("ADD=" + position.Number, ToText(spring.Stiffness));
            });
        }

        private static void Import(this Support support)
        {
            AddLine("ADD=" + support.Node.Number, support.Condition.ToText());
        }

        /// <summary>
        /// Lists only the fixed DOFs, in U1..R3 order. Fixed translations only give "DOF=U1,U2,U3",
        /// and a support with nothing fixed gives "DOF=" with an empty list.
        /// </summary>
        private static string ToText(this SixTuple<SupportCondition> condition)
        {
            List<string> dofs = new List<string>(6);
            SupportCondition restrained = SupportCondition.Fixed;
            if (condition.Axial.X == restrained)
            {
                dofs.Add("U1");
            }
            if (condition.Axial.Y == restrained)
            {
                dofs.Add("U2");
            }
            if (condition.Axial.Z == restrained)
            {
                dofs.Add("U3");
            }
            if (condition.Rotary.X == restrained)
            {
                dofs.Add("R1");
            }
            if (condition.Rotary.Y == restrained)
            {
                dofs.Add("R2");
            }
            if (condition.Rotary.Z == restrained)
            {
                dofs.Add("R3");
            }
            return "DOF=" + JoinSubItem(dofs);
        }

        /// <summary>
        /// Same scheme for joints: it lists the components whose type is Rigid, using UX..RZ names.
        /// </summary>
        private static string ToText(this SixTuple<JointInfo> condition)
        {
            List<string> dofs = new List<string>(6);
            JointType linked = JointType.Rigid;
            if (condition.Axial.X.Type == linked)
            {
                dofs.Add("UX");
            }
            if (condition.Axial.Y.Type == linked)
            {
                dofs.Add("UY");
            }
            if (condition.Axial.Z.Type == linked)
            {
                dofs.Add("UZ");
            }
            if (condition.Rotary.X.Type == linked)
            {
                dofs.Add("RX");
            }
            if (condition.Rotary.Y.Type == linked)
            {
                dofs.Add("RY");
            }
            if (condition.Rotary.Z.Type == linked)
            {
                dofs.Add("RZ");
            }
            return "DOF=" + JoinSubItem(dofs);
        }

        /// <summary>
        /// The six stiffness values are comma-joined into one item, so the enclosing line keeps
        /// them as a single space-free token.
        /// </summary>
        private static string ToText(this SixDouble condition)
        {
            Vector3D axial = condition.Axial;
            Vector3D rotary = condition.Rotary;
            return JoinSubItem("U1=" + axial.X,
                               "U2=" + axial.Y,
                               "U3=" + axial.Z,
                               "R1=" + rotary.X,
                               "R2=" + rotary.Y,
                               "R3=" + rotary.Z);
        }

        /// <summary>
        /// Returns the rotation in degrees of the beam's YAxis about its axis Vector, measured from
        /// a reference direction perpendicular to the beam.
        /// </summary>
        private static double GetAngleLocal(this Beam beam)
        {
            Vector3D v1 = beam.Vector;
            Vector3D v2 = beam.YAxis;
            // v1 + Z is used so that v1 × vPartern equals v1 × Z, which is zero only when the beam
            // lies along global Z.
            Vector3D vPartern = v1;
            vPartern.Z += 1;
            Vector3D vPartern2 = Vector3D.CrossProduct(v1, vPartern);
            if (0 == vPartern2.Length)
            {
                // Vertical beam: adding X gives v1 × (X + Z); for v1=(0,0,1) this is (0,1,0), and
                // the reference becomes (1,0,0).
                vPartern.X += 1;
                vPartern2 = Vector3D.CrossProduct(v1, vPartern);
            }
            // Reference direction: the part of the helper direction perpendicular to the beam; for
            // v1=(1,0,0) it is (0,0,1).
            Vector3D vBenchmark = Vector3D.CrossProduct(vPartern2, v1);

            // AngleBetween gives 0 to 180 degrees, so the sign comes from the triple product. With
            // reference (0,0,1) and YAxis (0,1,0), reference × YAxis = (-1,0,0), its dot with
            // v1=(1,0,0) is -1, and -90 is returned.
            double angle = Vector3D.AngleBetween(vBenchmark, v2);
            if (0 > Vector3D.DotProduct(v1, Vector3D.CrossProduct(vBenchmark, v2)))
            {
                angle = -angle;
            }
            return angle;
        }

        private static string JoinItem(params object[] items)
        {
            return string.Join(_separatorItem, items);
        }

        private static string JoinSubItem(params object[] items)
        {
            return string.Join(_separatorSubItem, items);
        }

        /// <summary>
        /// This overload lets a list be joined element by element; the params overload would treat
        /// the list as one object.
        /// </summary>
        private static string JoinSubItem<T>(IEnumerable<T> items)
        {
            return string.Join(_separatorSubItem, items);
        }

        private static void WriteFile(string path)
        {
            // Lines are joined with CRLF, and no line break follows the final END.
            var contents = string.Join("\r\n", _lines);
            File.WriteAllText(path, contents, Solver.Encoding);
        }

        private static void Import(this IEnumerable<Joint> joints)
        {
            // CONSTRAINT is written only for at least one joint, whereas JOINT, RESTRAINT,
            // MATERIAL, FRAME SECTION, FRAME and LOAD headers are written even for empty
            // collections.
            if (0 < joints.Count())
            {
                AddLine("CONSTRAINT");
                joints.ForAll(item =>
                {
                    Import(item);
                });
            }
        }

        private static void Import(this IEnumerable<Node> nodes)
        {
            AddLine("JOINT");
            nodes.ForAll(item =>
            {
                Import(item);
            });
        }

        private static void Import(this IEnumerable<LoadCase> cases)
        {
            AddLine("LOAD");
            cases.ForAll(item =>
            {
                Import(item);
            });
        }

        private static void Import(this IEnumerable<ElementLineLoadConc> loads)
        {
            if (loads.Count() > 0)
            {
                AddLine("TYPE=FORCE");
                loads.ForAll(load =>
                {
                    // Each concentrated element load is replaced by its two equivalent node loads,
                    // so it appears as two ADD=<node> lines.
                    Tuple<NodeLoad, NodeLoad> item = load.ToEquivalentNodeLoad();
                    Import(item.Item1);
                    Import(item.Item2);
                });
            }
        }

        private static void Import(this IEnumerable<ElementLineLoadDistr> loads)
        {
            if (loads.Count() > 0)
            {
                // Distributed loads are first split into equivalent concentrated loads, which are
                // then written by the matching collection overload under its own TYPE=FORCE line.
                var items = loads.SelectMany(load => load.ToEquivalentConcLoads());
                Import(items);
            }
        }

        private static void Import(this IEnumerable<FEMModel.Material> materials)
        {
            AddLine("MATERIAL");
            materials.ForAll(item =>
            {
                Import(item);
            });
        }

        private static void Import(this IEnumerable<SectionLine> sections)
        {
            AddLine("FRAME SECTION");
            sections.ForAll(item =>
            {
                Import(item);
            });
        }

        private static void Import(this IEnumerable<ElementLine> elements)
        {
            AddLine("FRAME");
            elements.ForAll(item =>
            {
                Import(item);
            });
        }

        private static void Import(this IEnumerable<Support> supports)
        {
            AddLine("RESTRAINT");
            supports.ForAll(item => Import(item));
        }

        private static void Import(this IEnumerable<Spring> springs)
        {
            // A null spring collection omits the SPRING section; an empty one still writes the
            // header.
            if (null == springs)
            {
                return;
            }
            AddLine("SPRING");
            springs.ForAll(item =>
            {
                Import(item);
            });
        }

        private static void Import(this IEnumerable<NodeLoad> loads)
        {
            if (loads.Count() > 0)
            {
                AddLine("TYPE=FORCE");
                loads.ForAll(item => Import(item));
            }
        }

        private static void InitHeader()
        {
            // The first line is a ';'-prefixed comment with the local time, formatted in invariant
            // culture because Import has switched it. SYSTEM then declares six DOFs and metre and
            // newton units.
            AddLine(';', DateTime.Now);
            AddLine("SYSTEM");
            AddLine("DOF=UX,UY,UZ,RX,RY,RZ", "LENGTH=m", "FORCE=N");
        }

        #endregion Methods 

        #region Fields (4) 

        /// <summary>
        /// Output buffer for one export: cleared by Import, appended by AddLine, saved by
        /// WriteFile.
        /// </summary>
        private static LinkedList<string> _lines = new LinkedList<string>();

        private static readonly string _separatorItem = " ";

        private static readonly string _separatorLine = "\r\n";

        private static readonly string _separatorSubItem = ",";

        #endregion Fields 
    }
}
