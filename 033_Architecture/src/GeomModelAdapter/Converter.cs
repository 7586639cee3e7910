/*
 * Converts UI model data (routes, pipelines, frames, racks, and joint and bar loads) into
 * geometric primitives placed in world space. Routes and pipelines become vertex chains by adding
 * each journey's size to a running point. Frames map joints and bars to nodes and bars; racks also
 * move them by the rack coordinate-system matrix. The static label callbacks, when assigned, set
 * the label of each pipeline, node or bar produced. Loads become force and moment primitives whose
 * vectors are rotated by the frame the load direction selects and then scaled by the caller's
 * factors.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

using CommonT;
using GUIT;
using GUITAdapter;
using MatrixT;
using StructureGeomModel;
using StructureGeomModelAdapter;

using IGeneric  = StructureGeomModel.IGenericPrimitiveProvider;

#endregion

namespace GeomModelAdapter
{
  public static class Converter
    {
    #region static fields

    /// <summary>
    /// When null, pipelines get no label from this converter; the same holds for the bar and node
    /// handlers below.
    /// </summary>
    public static Func<ModelData.Pipeline, String> PipelineLabelHandler;

    public static Func<FEMModelUI.Bar, String> BarLabelHandler;

    public static Func<FEMModelUI.Joint, String> NodeLabelHandler;

    #endregion

    /// <summary>
    /// Returns Count + 1 points: the start point, then a running sum of the journey sizes. For
    /// example, start (0,0,0) with journeys (1,0,0) and (0,2,0) gives (0,0,0), (1,0,0) and (1,2,0).
    /// An empty collection yields only the start point.
    /// </summary>
    private static Point3D[] Convert(this ICollection<ModelData.Journey> journeys, Point3D start)
      {
      Point3D[] points = new Point3D[journeys.Count + 1];
      points[0] = start;
      int index = 0;
      journeys.ForAll(journey =>
        {
        start += GUITAdapter.Converter.ToVector3D(journey.Size);
        // The pre-increment puts the first journey's end in slot 1, after the start point.
        points[++index] = start;
        });
      return points;
      }

    public static GeomModel.Route Convert(this ModelData.Route routeUI)
      {
      // A bare route always starts at the origin, while a pipeline starts at its own position.
      return new GeomModel.Route
        {
        Vertexes = Convert(routeUI.Journeys, new Point3D())
        };
      }

    public static GeomModel.Pipeline Convert(this ModelData.Pipeline pipelineUI)
      {
      GeomModel.Pipeline pipeline = new GeomModel.Pipeline();

      ModelData.Pipe pipeData = pipelineUI.Pipe;
      if (pipeData != null)
        {
        // The radius is the insulation thickness plus half the standard outer diameter, both in
        // millimetres and then scaled to metres. For example, 50 + 0.5 * 100 = 100 mm gives 0.1.
        // Without pipe data the radius keeps its default.
        pipeline.Radius = pipeData.ThicknessInsulating;

        HdbkBoilerRm.Pipe pipeStandard = pipeData.Standard;
        if (pipeStandard != null)
          {
          pipeline.Radius += 0.5 * pipeStandard.DiamExt;
          }

        pipeline.Radius *= 0.001;	// mm to m
        }

      pipeline.Vertexes = Convert(pipelineUI.Route.Journeys, pipelineUI.Position.ToPoint3D());

      if (PipelineLabelHandler != null)
        {
        pipeline.Label = PipelineLabelHandler(pipelineUI);
        }

      return pipeline;
      }

    public static StructureGeomModel.Node Convert(this FEMModelUI.Joint jointUI)
      {
      StructureGeomModel.Node node = jointUI.ToNode();

      if (NodeLabelHandler != null)
        {
        node.Label = NodeLabelHandler(jointUI);
        }

      return node;
      }

    public static StructureGeomModel.Bar Convert(this FEMModelUI.Bar barUI)
      {
      StructureGeomModel.Bar bar = barUI.ToBar();

      if (BarLabelHandler != null)
        {
        bar.Label = BarLabelHandler(barUI);
        }

      return bar;
      }

    public static GeomModel.Frame Convert(this ModelData.Frame frameUI)
      {
      // A plain frame gets an identity matrix as its own coordinate system, so its nodes and bars
      // stay where the joints and bars put them.
      return new GeomModel.Frame
        {
        OCS = new StructureGeomModel.CS { Matrix = new Matrix3D(), LengthAxis = 1 },
        Nodes = frameUI.Joints.Select(jointUI => jointUI.Convert()).ToArray(),
        Bars = frameUI.Bars.Select(bar => bar.Convert()).ToArray()
        };
      }

    public static GeomModel.Frame Convert(this ModelData.Rack rackUI)
      {
      FEMModelUI.CS cs = rackUI.CS;
      Matrix3D matrix = cs.Matrix.ToMatrix();

      // The frame is converted first, so label handlers see the UI objects, and the node and bar
      // geometry is then moved by the rack matrix in place.
      var frame = rackUI.Frame.Convert();

      frame.OCS = new StructureGeomModel.CS { Matrix = matrix, LengthAxis = 1, Label = cs.Name };
      frame.Nodes.ForAll(node => matrix.Transform(node));
      frame.Bars.ForAll(bar => matrix.Transform(bar));

      frame.AxisMark = Tool.GetAxisMark(rackUI);

      return frame;
      }
	
    public static IEnumerable<IGeneric> Convert(
      this ModelData.LoadItem<FEMModelUI.Joint, ModelData.JointLoad> loadItem,
      double scaleForce, double scaleMoment)
      {
      // local function declarations

      Func<Vector3D, Vector3D> transform;

      // An invalid item or load yields an empty sequence, not null, so callers can always
      // enumerate the result.
      IEnumerable<IGeneric> dummy = new IGeneric[] { };
      if (!loadItem.IsValid()) return dummy;

      ModelData.JointLoad load = loadItem.Load;
      if (!load.IsValid()) return dummy;

      Matrix3D matrixRCS = loadItem.Rack.CS.Matrix.ToMatrix();

      // The direction chooses the matrix that rotates each load vector. Any other direction leaves
      // vectors as entered.
      switch(load.Direction)
        {
        case ModelData.JointLoadDirection.RCS:
          transform = matrixRCS.Transform;
          break;
        case ModelData.JointLoadDirection.OCS:
          transform = load.CS.Matrix.ToMatrix().Transform;
          break;
        default:
          transform = null;
          break;
        }

      // Each vector is transformed first and scaled afterwards.
      Func<GUIT.ThreeTuple<double>, double, Vector3D> GetVector = (vectorUI, scale) =>
      {
      Vector3D vector = vectorUI.ToVector3D();
      if (transform != null) { vector = transform(vector); }
      return scale * vector;
      };

      // The joint's node is moved by the rack matrix so that every arrow sits at the joint's world
      // position.
      var node = loadItem.Member.ToNode();
      matrixRCS.Transform(node);

      Point3D position = node.Position;

      Func<GUIT.SixTuple<double>, StructureGeomModel.Force> CreateForce = forceUI => new StructureGeomModel.Force
        {
        Position = position,
        Vector = GetVector(forceUI.Axial, scaleForce)
        };

      Func<GUIT.SixTuple<double>, StructureGeomModel.Moment> CreateMoment = forceUI => new StructureGeomModel.Moment
        {
        Position = position,
        Vector = GetVector(forceUI.Rotary, scaleMoment)
        };

      // Gives one Force for each entry with a nonzero axial part and one Moment for each entry
      // with a nonzero rotary part, forces first. The query runs lazily when enumerated.
      return
        (from f in load.Forces where !f.Axial.IsZero() select CreateForce(f)).Concat<IGeneric>
        (from f in load.Forces where !f.Rotary.IsZero() select CreateMoment(f));
      }

    public static IEnumerable<IGeneric> Convert(
      this ModelData.LoadItem<FEMModelUI.Bar, ModelData.BarLoad> loadItem,
      double scaleForce, double scaleMoment)
      {
      // local function declarations

      Func<Vector3D, Vector3D> transform;

      IEnumerable<IGeneric> dummy = new IGeneric[]{};
      if (!loadItem.IsValid()) return dummy;

      ModelData.BarLoad load = loadItem.Load;
      if (!load.IsValid()) return dummy;

      StructureGeomModel.Bar bar = loadItem.Member.ToBar();

      Matrix3D matrixRCS = loadItem.Rack.CS.Matrix.ToMatrix();

      // The bar is moved into world space before its OToWCS matrix is read, so the OCS direction
      // and start point reflect the rack placement.
      matrixRCS.Transform(bar);

      Matrix3D matrixOCCS = bar.OToWCS;

      switch(load.Direction)
        {
        case ModelData.BarLoadDirection.RCS:
          transform = matrixRCS.Transform;
          break;
        case ModelData.BarLoadDirection.CS:
          transform = load.CS.Matrix.ToMatrix().Transform;
          break;
        case ModelData.BarLoadDirection.OCS:
          transform = matrixOCCS.Transform;
          break;
        default:
          transform = null;
          break;
        }

      // The translation part of the bar's own coordinate-system matrix is the base point for every
      // load position along the bar.
      Point3D start = matrixOCCS.GetOffset();

      var delta = bar.Delta;
      double length = delta.Length;

      bool isActualPosition = load.PositionType == FEMModelUI.LoadPositionType.Actual;

      // Relative positions are fractions along the bar. Actual positions are first divided by the
      // bar length. For example, length 4 and position 1 give 0.25, so the point is start + 0.25 *
      // delta.
      Func<double, Point3D> GetPosition = pos =>     // func declaration
        {
        double newPos = pos;
        if(isActualPosition) { newPos /= length; }
        return start + newPos * delta;
        };

      Func<GUIT.ThreeTuple<double>, double, Vector3D> GetVector = (vectorUI, scale) =>     // func declaration
        {
        Vector3D vector = vectorUI.ToVector3D();
        if (transform != null) { vector = transform(vector); }
        return scale * vector;
        };
      
      Func<FEMModelUI.ForceConcLine, StructureGeomModel.Force> CreateForce = forceUI => new StructureGeomModel.Force
        {
        Position = GetPosition(forceUI.Position),
        Vector = GetVector(forceUI.Force.Axial, scaleForce)
        };

      Func<FEMModelUI.ForceConcLine, StructureGeomModel.Moment> CreateMoment = forceUI => new StructureGeomModel.Moment
        {
        Position = GetPosition(forceUI.Position),
        Vector = GetVector(forceUI.Force.Rotary, scaleMoment)
        };
      
      // Concentrated loads skip zero components. Any other mode returns exactly two primitives:
      // one force distribution and one moment distribution, each built from every entry.
      if (load.DistrMode == FEMModelUI.LoadDistrMode.Concentrated)
        {
          return 
          (from f in load.Forces where !f.Force.Axial.IsZero() select CreateForce(f)).Concat<IGeneric>
          (from f in load.Forces where !f.Force.Rotary.IsZero() select CreateMoment(f));
        }
      else
        {
        return new IGeneric[]
          {
          new StructureGeomModel.ForceDistr()
            {
            // Select is lazy, so the forces and moments are created each time these sequences are
            // enumerated.
            Forces = load.Forces.Select(f => CreateForce(f))
            },
          new StructureGeomModel.MomentDistr()
            {
            Moments = load.Forces.Select(f => CreateMoment(f))
            }
          };

        }
      }
    }
  }
