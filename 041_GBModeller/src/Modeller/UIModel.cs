/*
 * Builds the finite-element model of each rack in a RackList, regenerating its joints, supports
 * and bars from the rack's beams. BuildModel walks the racks in order with a matrix stack. For
 * every rack, BuildFrameTrans builds a flat cross frame in local coordinates and maps it into
 * world space. BuildLongBeam and BuildBrace then join that frame to the previous rack, and a rack
 * flagged Is4Cols gets a second frame that BuildLongBeam4Cols links to the first. Long and
 * transverse beam definitions are not drawn in the frame; they are queued and consumed later, one
 * per column pair, to supply the sections of the connecting bars.
 */
#region

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Media.Media3D;
using FEMModelAdapter;
using FEMModelUI;
using GUIT;
using GUITAdapter;
using UIData;
using Section = FEMModelUI.Section;

#endregion

namespace Modeller {
    /// <summary>
    /// 从UI模型创建FEM模型
    /// </summary>
    public static class UIModel {
        /// <summary>
        /// 建立数据模型
        /// </summary>
        /// <param name="rackList">The rack list.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void BuildModel(RackList rackList) {
            // The matrix is never reset between racks, so each rack's Spacing translation adds to
            // the ones before it and every rack is placed relative to the previous one.
            var stack = new MatrixT.MSM();
            stack.Matrix.SetIdentity();

            Rack rackPrev = null;
            LinkedList<Bar> barPipePrevList = null;

            // barPipeList receives every frame bar of the current frame. The queues are created
            // once and shared by all racks, so beams queued by BuildFrameTrans are taken in
            // first-in, first-out order by the linking methods.
            LinkedList<Bar> barPipeList = new LinkedList<Bar>();
            Queue<Beam> beamLongQueue = new Queue<Beam>();
            Queue<Beam> barTransQueue = new Queue<Beam>();
            Queue<Beam> beam4ColQueue = new Queue<Beam>();

            foreach (Rack rack in rackList) {
                rack.JointList.Clear();
                rack.SupportList.Clear();
                rack.BarList.Clear();
                rack.BarLayer1List.Clear();
                rack.BarLayer2List.Clear();

                var is4Cols = rack.Is4Cols;

                // Receives only the BeamClass.Beam bars of this rack; at the end of the loop body
                // it becomes the list the next rack links to.
                var barPipeList4Cols = new LinkedList<Bar>();

                stack.Matrix.Translate(new Vector3D(rack.Spacing, 0d, 0d));
                stack.Push();

                // The axis change sits between Push and Pop so that it applies only to this frame
                // build, while the Spacing translation was applied before Push.
                stack.Matrix.Prepend(MatrixT.UnitMatrix.XYZToYZX);
                // barPipeList is passed as the method's barTransList and barPipeList4Cols as its
                // barPipeList; BuildFrameTrans clears both before filling them.
                BuildFrameTrans(rack, barPipeList, barPipeList4Cols, beamLongQueue, barTransQueue, beam4ColQueue,
                                stack.Matrix);
                stack.Pop();

                if (rack.IsLongBeamRack) {
                    // For the first rack there is no previous rack, and barPipePrevList is still
                    // null.
                    if (rack.IsNotFirstInList) {
                        BuildLongBeam(rack, barPipePrevList, barPipeList4Cols, beamLongQueue, barTransQueue);
                    }
                    if (rack.IsValidBraceCol) {
                        // Uses the last Beam-class bar of the previous and current racks and the
                        // previous rack's supports, so it also needs a previous rack.
                        BuildBrace(rackPrev, barPipePrevList.Last.Value, rack, barPipeList4Cols.Last.Value);
                    }
                }

                if (is4Cols) {
                    // The first frame's bars are kept so the second frame can be paired with them
                    // by index.
                    var barPipeListPrev = barPipeList;
                    barPipeList = new LinkedList<Bar>();
                    var beamLong4ColQueue = new Queue<Beam>();

                    stack.Matrix.Translate(new Vector3D(rack.LengthLong, 0d, 0d));
                    stack.Push();
                    stack.Matrix.Prepend(MatrixT.UnitMatrix.XYZToYZX);
                    // In this call beam4ColQueue takes the long and transverse roles, and
                    // beamLong4ColQueue gets one entry per far-frame beam, exactly what
                    // BuildLongBeam4Cols dequeues. barPipeList4Cols is cleared and refilled with
                    // the far frame's Beam bars, so the next rack links to the far side.
                    BuildFrameTrans(rack, barPipeList, barPipeList4Cols, beam4ColQueue, beam4ColQueue,
                                    beamLong4ColQueue, stack.Matrix);
                    stack.Pop();

                    BuildLongBeam4Cols(rack, barPipeListPrev, barPipeList, beamLong4ColQueue);
                }

                rackPrev = rack;
                // For a four-column rack this holds the far frame's bars.
                barPipePrevList = barPipeList4Cols;
            }
        }

        /// <summary>
        /// 建立对列梁及横梁上的点与线
        /// </summary>
        /// <param name="rack">The rack.</param>
        /// <param name="barPipePrevList">The bar pipe previous list.</param>
        /// <param name="barPipeList">The bar pipe list.</param>
        /// <param name="beamLongQueue">The beam long queue.</param>
        /// <param name="beamTransQueue">The beam trans queue.</param>
        private static void BuildLongBeam(Rack rack, LinkedList<Bar> barPipePrevList, LinkedList<Bar> barPipeList,
                                          Queue<Beam> beamLongQueue, Queue<Beam> beamTransQueue) {
            var barList = rack.BarList;
            var jointList = rack.JointList;

            // Walks both lists in step by index and stops at the end of the current list, so the
            // previous list needs at least as many entries. Each iteration dequeues one long and
            // one transverse beam; if a queue runs out, Dequeue throws InvalidOperationException.
            var prevCol = barPipePrevList.First;
            var curCol = barPipeList.First;
            while (curCol != null) {
                var barPipePrev = prevCol.Value;
                var barPipe = curCol.Value;

                var jointStart = barPipePrev.Start;
                var jointEnd = barPipePrev.End;

                var jointNext = barPipe.Start;
                var jointNextEnd = barPipe.End;

                var section = beamLongQueue.Dequeue().Section;

                Joint jointAM = jointStart.Center(jointNext, "AMiddle");
                Joint jointBM = jointEnd.Center(jointNextEnd, "BMiddle");
                jointList.Add(jointAM);
                jointList.Add(jointBM);

                LinkedList<Joint> joints = new LinkedList<Joint>();
                joints.AddLast(jointStart);
                joints.AddLast(jointAM);
                joints.AddLast(jointNext);

                // Append receives one ordered chain: the previous rack's start joint, the middle
                // joint, then this rack's start joint. The B side below repeats it with the end
                // joints and the same section.
                barList.Append(joints, "LongBeam", MatrixT.UnitVector.ZAxis.ToThreeDouble(), section);

                joints.Clear();
                joints.AddLast(jointEnd);
                joints.AddLast(jointBM);
                joints.AddLast(jointNextEnd);

                barList.Append(joints, "LongBeam", MatrixT.UnitVector.ZAxis.ToThreeDouble(), section);

                // The transverse bar spans the two middle joints, tying the A-side and B-side long
                // beams together.
                var bar = new Bar("TransBeam", BarType.Transmissible, jointAM, jointBM,
                                  MatrixT.UnitVector.ZAxis.ToThreeDouble(),
                                  beamTransQueue.Dequeue().Section);
                barList.Add(bar);

                curCol = curCol.Next;
                prevCol = prevCol.Next;
            }
        }

        /// <summary>
        /// 建立斜撑
        /// </summary>
        /// <param name="rackPrev">The rack prev.</param>
        /// <param name="barPipePrev">The bar pipe prev.</param>
        /// <param name="rack">The rack.</param>
        /// <param name="barPipe">The bar pipe.</param>
        private static void BuildBrace(Rack rackPrev, Bar barPipePrev, Rack rack, Bar barPipe) {
            var sectionBrace = rack.SectionBrace;
            var barList = rack.BarList;

            // Supports are indexed in the order BuildFrameTrans adds them: 0 and 1 are the first
            // frame's A and B feet, and 2 and 3 belong to a four-column rack's second frame.
            // Picking 2 and 3 starts the braces at the previous rack's far frame.
            var supporListPrev = rackPrev.SupportList;

            var is4Cols = rackPrev.Is4Cols;

            // A-side braces get a downward normal and B-side braces an upward one.
            ThreeTuple<double> axisUpward = MatrixT.UnitVector.YAxis.ToThreeDouble();
            ThreeTuple<double> axisDownward = MatrixT.UnitVector.YNegAxis.ToThreeDouble();
            const BarType barType = BarType.Braceable;

            // 对角线 11-34
            barList.Add(new Bar("ABrace", barType, supporListPrev[is4Cols ? 2 : 0], barPipe.Start, axisDownward,
                                sectionBrace));
            barList.Add(new Bar("BBrace", barType, supporListPrev[is4Cols ? 3 : 1], barPipe.End, axisUpward,
                                sectionBrace));

            // 对角线 22-33            
            barList.Add(new Bar("ABrace", barType, barPipePrev.Start, rack.SupportList[0], axisDownward, sectionBrace));
            // BuildBrace runs before the current rack's second frame is built, so indices 0 and 1
            // are its first frame's feet.
            barList.Add(new Bar("BBrace", barType, barPipePrev.End, rack.SupportList[1], axisUpward, sectionBrace));
        }

        /// <summary>
        /// 建立4柱的对列梁及横梁上的点与线
        /// </summary>
        /// <param name="rack">The rack.</param>
        /// <param name="barTransPrevList">The bar trans prev list.</param>
        /// <param name="barTransList">The bar trans list.</param>
        /// <param name="beamTransFrameQueue">The beam trans frame queue.</param>
        private static void BuildLongBeam4Cols(Rack rack, LinkedList<Bar> barTransPrevList, LinkedList<Bar> barTransList,
                                               Queue<Beam> beamTransFrameQueue) {
            var barList = rack.BarList;

            // Both lists come from the same rack.BeamList with the same filter, so index i is the
            // same beam in the near and far frame. One section is dequeued per pair, matching the
            // one entry per far-frame beam queued by BuildFrameTrans.
            var prevCol = barTransPrevList.First;
            var curCol = barTransList.First;
            while (curCol != null) {
                var section = beamTransFrameQueue.Dequeue().Section;

                var barPipePrev = prevCol.Value;
                var barPipe = curCol.Value;

                // Start joints are linked to start joints and end joints to end joints, giving one
                // A-side and one B-side bar, each named after the far-frame bar.
                barList.Add(new Bar(barPipe.Name, BarType.Transmissible, barPipePrev.Start, barPipe.Start,
                                    MatrixT.UnitVector.ZAxis.ToThreeDouble(), section));
                barList.Add(new Bar(barPipe.Name, BarType.Transmissible, barPipePrev.End, barPipe.End,
                                    MatrixT.UnitVector.ZAxis.ToThreeDouble(), section));

                curCol = curCol.Next;
                prevCol = prevCol.Next;
            }
        }

        /// <summary>
        /// 建立横梁及单柱上的点与线
        /// </summary>
        /// <param name="rack">The rack.</param>
        /// <param name="barTransList">The bar trans list.</param>
        /// <param name="barPipeList">The bar pipe list.</param>
        /// <param name="beamLongQueue">The beam long queue.</param>
        /// <param name="beamTransQueue">The beam trans queue.</param>
        /// <param name="beam4ColQueue">The beam4 column queue.</param>
        /// <param name="objectToWorld">The matrix in 3d.</param>
        private static void BuildFrameTrans(Rack rack, LinkedList<Bar> barTransList, LinkedList<Bar> barPipeList,
                                            Queue<Beam> beamLongQueue,
                                            Queue<Beam> beamTransQueue, Queue<Beam> beam4ColQueue,
                                            Matrix3D objectToWorld) {
            // Everything is built in a local plane first, with X running from 0 to LengthTrans
            // across the frame and Y as beam elevation. These collections hold only this frame, so
            // the transform below touches nothing else.
            BusinessCollection<Joint> jointFrameTransList = new BusinessCollection<Joint>();
            BusinessCollection<Bar> barFrameTransList = new BusinessCollection<Bar>();

            LinkedList<Joint> jointBarList = new LinkedList<Joint>();
            LinkedList<Joint> jointBarList2 = new LinkedList<Joint>();

            barTransList.Clear();
            barPipeList.Clear();

            string prefixA = "A";
            string prefixB = "B";

            double lengthTrans = rack.LengthTrans;

            // The two foot joints at elevation 0 are both the column bases and the entries
            // appended to rack.SupportList; a second call for the same rack appends two more.
            var jointStart = new Joint(prefixA,
                                       new ThreeTuple<double>());
            var jointEnd = new Joint(prefixB,
                                     new ThreeTuple<double>(lengthTrans, 0.0d, 0.0d));
            jointFrameTransList.Add(jointStart);
            jointFrameTransList.Add(jointEnd);

            var jointForceList = rack.SupportList;
            jointForceList.Add(jointStart);
            jointForceList.Add(jointEnd);

            jointBarList.AddLast(jointStart);
            jointBarList2.AddLast(jointEnd);

            foreach (Beam beam in rack.BeamList) {
                if (!beam.IsValid) {
                    continue;
                }

                // Long and transverse beams are only queued for the linking methods and add no
                // joints or bars here.
                if (beam.Class == BeamClass.BeamLong) {
                    beamLongQueue.Enqueue(beam);
                    continue;
                }

                if (beam.Class == BeamClass.BeamTrans) {
                    beamTransQueue.Enqueue(beam);
                    continue;
                }

                // Other beams become a horizontal bar at elevation EL, with joint names built from
                // the side prefix and the EL text. For example, EL 2 gives A2 at (0, 2, 0) and B2
                // at (LengthTrans, 2, 0).
                double el = beam.EL;
                string strID;
                var jointA = new Joint(prefixA + (strID = el.ToString()),
                                       new ThreeTuple<double>(0.0d, el, 0.0d));
                var jointB = new Joint(prefixB + strID, new ThreeTuple<double>(lengthTrans, el, 0.0d));
                var bar = new Bar(beam.Name, BarType.Transmissible, jointA, jointB,
                                  MatrixT.UnitVector.YAxis.ToThreeDouble(), beam.Section);

                jointFrameTransList.Add(jointA);
                jointFrameTransList.Add(jointB);

                barFrameTransList.Add(bar);

                // Every frame beam is queued on beam4ColQueue and kept in barTransList, while only
                // BeamClass.Beam bars reach barPipeList and the layer lists.
                beam4ColQueue.Enqueue(beam);
                barTransList.AddLast(bar);
                jointBarList.AddLast(jointA);
                jointBarList2.AddLast(jointB);

                if (beam.Class == BeamClass.Beam) {
                    barPipeList.AddLast(bar);
                    if (beam.Postion == BeamPostion.Layer1) {
                        rack.BarLayer1List.Add(bar);
                    } else if (beam.Postion == BeamPostion.Layer2) {
                        rack.BarLayer2List.Add(bar);
                    }
                }
            }

            // 支架构件
            var sectionFrameCol = rack.SectionCol;
            // Columns are added after the beams so they can run through every beam joint; the A
            // side faces negative X and the B side positive X.
            AppendCol(barFrameTransList, jointBarList, prefixA, MatrixT.UnitVector.XNegAxis, sectionFrameCol);
            AppendCol(barFrameTransList, jointBarList2, prefixB, MatrixT.UnitVector.XAxis, sectionFrameCol);

            // Columns are transformed too, since AppendCol adds them to barFrameTransList and
            // their joints are already in jointFrameTransList.
            ModelHelper.Transform(jointFrameTransList, objectToWorld);
            ModelHelper.TransformBarNormal(barFrameTransList, objectToWorld);

            // Copied only after the transform, so the rack's lists hold world positions.
            foreach (var joint in jointFrameTransList) {
                rack.JointList.Add(joint);
            }

            foreach (var bar in barFrameTransList) {
                rack.BarList.Add(bar);
            }
        }

        /// <summary>
        /// 建立构件
        /// </summary>
        /// <param name="barList">The bar list.</param>
        /// <param name="jointColList">The column joint list.</param>
        /// <param name="axis">The name prefix.</param>
        /// <param name="normal">The normal.</param>
        /// <param name="section">The section.</param>
        private static void AppendCol(BusinessCollection<Bar> barList, LinkedList<Joint> jointColList, string axis,
                                      Vector3D normal,
                                      Section section) {
            // Sorting by local Y, before the world transform, makes the chain rise from the foot
            // through each beam joint by elevation whatever the BeamList order. For example, beams
            // at EL 3 then EL 1 give the order A, A1, A3.
            barList.Append(jointColList.OrderBy(joint => joint.Position.Y), axis + "Col",
                           normal.ToThreeDouble(), section);
        }
    }
}
