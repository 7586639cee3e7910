/*
 * COM-facing wrappers that expose drawing figures through the VDrawI5 interfaces. Each wrapper
 * keeps the wrapped figure in the inherited mObj, and cvdPoint and cvdArc add a narrower typed
 * Wrapper view of it. The static factories pick a wrapper class in one of three ways: from a
 * lower-cased type string (building a new figure), from runtime type tests, or from the exact
 * runtime class name. Members convert between COM variants and points, boxes or index arrays
 * through Variants, then forward to the figure. Move, Rotate and Scale each build a Matrix and
 * hand it to Transformby. cvdFillFigure creates hatch properties on first use for the fill-related
 * members.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Generics;
using MiviTro.Professional.vdCollections;
using MiviTro.Geometry;
using MiviTro.Serialize;
using MiviTro.Professional.vdPrimaryCollection;
using OpenVDF;
using MiviTro.Professional.vdCollections._3DMesh;
using MiviTro.Professional.Exceptions;
using MiviTro.Render;

namespace IxreNia
{
  /// <summary>
  /// Also serves as the fallback wrapper: CreateCommonType and CreateEx return a plain cvdFigure
  /// for figures that match none of their specific cases.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(VDrawI5.vdFigure))]
  [ComVisible(true)]
  [Guid("03A9B6AF-12CD-4d68-86EA-3D9832DB9B75")]
  public class cvdFigure: cvdPrimary,VDrawI5.vdFigure
  {
		#region Constructor
		/// <summary>
		/// Assigns no wrapped object itself, so members that read Wrapper need mObj to hold a
		/// vdFigure before they are used.
		/// </summary>
		internal cvdFigure()
			: base()
		{

		}

		#endregion

		#region Internal Constructor
		internal cvdFigure(MiviTro.Professional.vdPrimaries.vdFigure wrapObj)
    { mObj = wrapObj; }

    /// <summary>
    /// cvdPoint and cvdArc declare their own Wrapper with a narrower type. That hides this property
    /// rather than overriding it, so code in this class and in cvdFillFigure always sees this
    /// vdFigure view.
    /// </summary>
    internal MiviTro.Professional.vdPrimaries.vdFigure Wrapper
    {
      get { return (MiviTro.Professional.vdPrimaries.vdFigure)mObj; }
    }
    #endregion

    #region Static Utility Functions
    /// <summary>
    /// Matching ignores case because the input is lower-cased first; "VdLine" becomes "vdline" and
    /// yields a cvdLine around a new vdLine. Both "vdattribdef" and "vdattrib" give a cvdAttrib. An
    /// unknown name returns null, with no proxy or generic fallback. A null string throws
    /// NullReferenceException at ToLower.
    /// </summary>
    static public cvdFigure Create(string primarytype)
    {
      switch (primarytype.ToLower())
      {
        case "vdattribdef":
          return new cvdAttrib(new vdAttribDef());
        case "vdattrib":
          return new cvdAttrib(new vdAttrib());
        case "vdimage":
          return new cvdImage(new vdImage());
        case "vd3dface":
          return new cvd3DFace(new vd3DFace());
        case "vdarc":
          return new cvdArc(new vdArc());
        case "vdcircle":
          return new cvdCircle(new vdCircle());
        case "vddimension":
          return new cvdDimension(new vdDimension());
        case "vdellipse":
          return new cvdEllipse(new vdEllipse());
        case "vdinsert":
          return new cvdInsert(new vdInsert());
        case "vdline":
          return new cvdLine(new vdLine());
        case "vdpoint":
          return new cvdPoint(new vdPoint());
        case "vdpolyface":
          return new cvdPolyface(new vdPolyface());
        case "vdpolyhatch":
          return new cvdPolyhatch(new vdPolyhatch());
        case "vdpolyline":
          return new cvdPolyline(new vdPolyline());
        case "vdrect":
          return new cvdRect(new vdRect());
        case "vdtext":
          return new cvdText(new vdText());
        case "vdviewport":
          return new cvdViewport(new vdViewport());
        default:
          return null;
      }

    }

    /// <summary>
    /// Returns the figure itself when it already implements the COM interface. Otherwise it defers
    /// to CreateEx, so the result may be the same object passed in rather than a new wrapper.
    /// </summary>
    static public VDrawI5.vdFigure Create(MiviTro.Professional.vdPrimaries.vdFigure wrapObj)
    {
      if (wrapObj == null)
        return null;
      if (wrapObj is VDrawI5.vdFigure)
        return wrapObj as VDrawI5.vdFigure;
      return CreateEx(wrapObj);
    }

    /// <summary>
    /// Tests run in order and the first match wins, so a figure passing more than one test gets the
    /// wrapper of the earlier one. Because these are is-tests, subclasses of the listed types also
    /// get the specific wrapper. Proxy figures come next, and anything else becomes a plain
    /// cvdFigure.
    /// </summary>
    static public cvdFigure CreateCommonType(MiviTro.Professional.vdPrimaries.vdFigure wrapObj)
    {
      if (wrapObj == null)
        return null;
      if (wrapObj is vdAttribDef)
        return new cvdAttrib((vdAttribDef)wrapObj);
      if (wrapObj is vdAttrib)
        return new cvdAttrib((vdAttrib)wrapObj);
      if (wrapObj is vdImage)
        return new cvdImage((vdImage)wrapObj);
      if (wrapObj is vd3DFace)
         return new cvd3DFace((vd3DFace)wrapObj);
      if (wrapObj is vdArc)
         return new cvdArc((vdArc)wrapObj);
      if (wrapObj is vdCircle)
        return new cvdCircle((vdCircle)wrapObj);
      if (wrapObj is vdDimension)
        return new cvdDimension((vdDimension)wrapObj);
      if (wrapObj is vdEllipse)
        return new cvdEllipse((vdEllipse)wrapObj);
      if (wrapObj is vdInsert)
        return new cvdInsert((vdInsert)wrapObj);
      if (wrapObj is vdLine)
     return new cvdLine((vdLine)wrapObj);
      if (wrapObj is vdPoint)
        return new cvdPoint((vdPoint)wrapObj);
      if (wrapObj is vdPolyface)
        return new cvdPolyface((vdPolyface)wrapObj);
      if (wrapObj is vdPolyhatch)
        return new cvdPolyhatch((vdPolyhatch)wrapObj);
      if (wrapObj is vdPolyline)
        return new cvdPolyline((vdPolyline)wrapObj);
      if (wrapObj is vdRect)
        return new cvdRect((vdRect)wrapObj);
      if (wrapObj is vdText)
        return new cvdText((vdText)wrapObj);
      if (wrapObj is vdViewport)
        return new cvdViewport((vdViewport)wrapObj);
      if (wrapObj is IvdProxyFigure)
        return new cvdProxyFigure(wrapObj);
      return new cvdFigure(wrapObj);
    }

    /// <summary>
    /// Unlike CreateCommonType, this matches the exact, case-sensitive runtime class name. A class
    /// derived from vdLine under another name therefore misses every case and falls to the default
    /// branch. There it becomes a cvdProxyFigure if it implements IvdProxyFigure, or else a plain
    /// cvdFigure.
    /// </summary>
    static public cvdFigure CreateEx(MiviTro.Professional.vdPrimaries.vdFigure wrapObj)
    {
      if (wrapObj == null)
        return null;
      String tpye = wrapObj.GetType().Name;
      switch (tpye)
      {
        case "vdAttribDef":
          return new cvdAttrib((vdAttribDef)wrapObj);
        case "vdAttrib":
          return new cvdAttrib((vdAttrib)wrapObj);
        case "vdImage":
          return new cvdImage((vdImage)wrapObj);
        case "vd3DFace":
          return new cvd3DFace((vd3DFace)wrapObj);
        case "vdArc":
          return new cvdArc((vdArc)wrapObj);
        case "vdCircle":
          return new cvdCircle((vdCircle)wrapObj);
        case "vdDimension":
          return new cvdDimension((vdDimension)wrapObj);
        case "vdEllipse":
          return new cvdEllipse((vdEllipse)wrapObj);
        case "vdInsert":
          return new cvdInsert((vdInsert)wrapObj);
        case "vdLine":
          return new cvdLine((vdLine)wrapObj);
        case "vdPoint":
          return new cvdPoint((vdPoint)wrapObj);
        case "vdPolyface":
          return new cvdPolyface((vdPolyface)wrapObj);
        case "vdPolyhatch":
          return new cvdPolyhatch((vdPolyhatch)wrapObj);
        case "vdPolyline":
          return new cvdPolyline((vdPolyline)wrapObj);
        case "vdRect":
          return new cvdRect((vdRect)wrapObj);
        case "vdText":
          return new cvdText((vdText)wrapObj);
        case "vdViewport":
          return new cvdViewport((vdViewport)wrapObj);
        default:
          if (wrapObj is IvdProxyFigure)
            return new cvdProxyFigure(wrapObj);
          break;
      }
      return new cvdFigure(wrapObj);
    }
    #endregion 

    #region vdFigure Members

    /// <summary>
    /// Routes through Create, so callers get the figure itself if it implements the interface, or
    /// the most specific wrapper CreateEx can build, rather than this instance.
    /// </summary>
    public override object GetDefaultInterface()
    {
      return Create(Wrapper);
    }

    public string LayerName
    {
      get
      {
        return Wrapper.Layer.Name;
      }
      set
      {
        // Renaming to the current layer name in any letter case returns early without a lookup. A
        // name FindName cannot resolve throws a vdGeneralException and leaves the layer unchanged.
        if (String.Compare(value, Wrapper.Layer.Name, true) == 0)
          return;
        vdLayer lay = Wrapper.Document.Layers.FindName(value);
        if (lay == null)
          throw new vdGeneralException("Table Name does not exist.");
        Wrapper.Layer = lay;
      }
    }

    /// <summary>
    /// Three-state mapping. An invisible figure reports vdFalse even when its HighLight flag is
    /// set, because visibility is tested first.
    /// </summary>
    public VDrawI5.VdConstHighLight HighLight
    {
      get
      {
        if (Wrapper.visibility == vdFigure.VisibilityEnum.Invisible)
          return VDrawI5.VdConstHighLight.vdFalse;
        if (Wrapper.HighLight)
          return VDrawI5.VdConstHighLight.vdTrue;
        return VDrawI5.VdConstHighLight.vdNull;
      }
      set
      {
        // vdFalse only hides the figure and leaves the HighLight flag untouched. vdTrue only sets
        // the flag and leaves visibility untouched, so setting vdTrue on a hidden figure still
        // reads back as vdFalse. Any other value shows the figure and clears the flag.
        if (value == VDrawI5.VdConstHighLight.vdFalse)
          Wrapper.visibility = vdFigure.VisibilityEnum.Invisible;
        else if (value == VDrawI5.VdConstHighLight.vdTrue)
          Wrapper.HighLight = true;
        else
        {
          Wrapper.visibility = vdFigure.VisibilityEnum.Visible;
          Wrapper.HighLight = false;
        }
      }
    }

    public VDrawI5.vdColor PenColor
    {
      get
      {
        // Builds a new cvdColor around the figure's pen color on every read.
        return new cvdColor(this.Wrapper.PenColor);
      }
    }

    public VDrawI5.VdConstPen PenStyle
    {
      get
      {
        int penstyle = OpenVDF.StreamReader.ConvertToVDF(Wrapper.LineType, Wrapper.Document.LineTypes);

        // Negative style codes are shifted into the high range: -1 becomes 999 and -2 becomes 998.
        if (penstyle < 0)
          penstyle = 1000 + penstyle;

        return (VDrawI5.VdConstPen)penstyle;
      }
      set
      {
        int penstyle = 0;
        // Reverses the shift for 999 and 998 only; every other value is passed to ConvertFromVDF
        // unchanged.
        if ((int)value == 999)
          penstyle = -1;
        else if ((int)value == 998)
          penstyle = -2;
        else
          penstyle = (int)value;

        Wrapper.LineType = OpenVDF.StreamReader.ConvertFromVDF(penstyle, Wrapper.Document.LineTypes);
      }

    }

    public double PenWidth
    {
      get
      {
        return Wrapper.PenWidth;
      }
      set
      {
        Wrapper.PenWidth = value;
      }
    }

    /// <summary>
    /// All three checks must pass, in order: the figure's own visibility, then whether its bounding
    /// box passes IsBoundaryClip in the active render, then the 3D section test with a freshly
    /// constructed Matrix. The first failure returns false.
    /// </summary>
    public bool VisibleOnScreen
    {
      get
      {
        if (!Wrapper.IsVisible())
          return false;
        if (!Wrapper.Document.ActiveActionRender.IsBoundaryClip(Wrapper.BoundingBox))
          return false;
        if (!Wrapper.Is3dSectionVisible(new Matrix()))
          return false;
        return true;
      }
    }

    public bool Visible
    {
      get
      {
        return Wrapper.IsVisible();
      }
    }

    public void Invalidate()
    {
      Wrapper.Invalidate();
    }

    public object GetBoundingBox()
    {
      return Variants.Box2variant(Wrapper.BoundingBox);
    }

    /// <summary>
    /// Translates by the difference of the two points. Moving from (1,1,0) to (4,5,0) shifts the
    /// figure by (3,4,0).
    /// </summary>
    public void Move(object FromPoint, object ToPoint)
    {
      gPoint p1 = Variants.Variant2GPoint(FromPoint);
      gPoint p2 = Variants.Variant2GPoint(ToPoint);
      Matrix mat = new Matrix();
      mat.TranslateMatrix(p2 - p1);
      Wrapper.Transformby(mat);
    }

    /// <summary>
    /// Translates by minus the base point, rotates about Z, then translates back, so the figure
    /// turns around the base point instead of the origin.
    /// </summary>
    public void Rotate(object BasePoint, double RotAngle)
    {
      Matrix mat = new Matrix();
      gPoint bp = Variants.Variant2GPoint(BasePoint);
      gPoint p1 = new gPoint(-bp.x, -bp.y, -bp.z);
      mat.TranslateMatrix(p1);
      mat.RotateZMatrix(RotAngle);
      mat.TranslateMatrix(bp);
      Wrapper.Transformby(mat);
    }

    /// <summary>
    /// Uses the same translate, apply, translate-back sequence as Rotate, with a uniform factor on
    /// all three axes. With base (1,1,0) and factor 2, a point at (2,1,0) goes to (3,1,0).
    /// </summary>
    public void Scale(object BasePoint, double ScaleFactor)
    {
      Matrix mat = new Matrix();
      gPoint bp = Variants.Variant2GPoint(BasePoint);
      gPoint p1 = new gPoint(-bp.x, -bp.y, -bp.z);
      mat.TranslateMatrix(p1);
      mat.ScaleMatrix(ScaleFactor, ScaleFactor, ScaleFactor);
      mat.TranslateMatrix(bp);
      Wrapper.Transformby(mat);
    }

    /// <summary>
    /// The other entity's WrapperObject is cast with as, so a non-vdFigure object reaches the
    /// underlying call as null. When that call reports no intersection, the method returns null
    /// rather than an empty array.
    /// </summary>
    public object IntersectWith(VDrawI5.vdFigure pEntity, VDrawI5.VdConstInters intersectOption)
    {
      gPoints pntarr = new gPoints();
      bool retval = Wrapper.IntersectWith(pEntity.WrapperObject as vdFigure, intersectOption, pntarr);
      if (!retval)
        return null;
      return Variants.GPoints2Variant(pntarr);
    }

    /// <summary>
    /// thisEntity is assigned before the curve check, so a non-curve figure returns false with
    /// thisEntity still set and newEntity null.
    /// </summary>
    public bool Break(object p1, object p2, ref VDrawI5.vdFigure thisEntity, ref VDrawI5.vdFigure newEntity)
    {
      newEntity = null;
      thisEntity = Create(this.Wrapper);
      vdCurve vcurve = this.Wrapper as vdCurve;
      if (vcurve == null)
        return false;
      gPoint gp1 = Variants.Variant2GPoint(p1);
      gPoint gp2 = Variants.Variant2GPoint(p2);
      vdFigure wn = null;
      bool retval= vcurve.Break(gp1, gp2, out wn);
      if (!retval)
        return false;
      if (wn != null)
      {
        newEntity = Create(wn);
      }
      // If the break deleted the original figure, thisEntity is cleared, so callers must not
      // assume the original survives a successful break.
      if (this.Wrapper.Deleted)
        thisEntity = null;
      return retval;

    }

    /// <summary>
    /// Same as Scale.
    /// </summary>
    public void ScaleEntity(object BasePoint, double ScaleFactor)
    {
      Scale(BasePoint, ScaleFactor);
    }

    public bool ShowGrips
    {
      get
      {
        return Wrapper.ShowGrips;
      }
      set
      {
        Wrapper.ShowGrips = value;
      }
    }

    public object Grips
    {
      get
      {
        return Variants.GPoints2Variant(Wrapper.GetGripPoints());
      }
    }

    /// <summary>
    /// Works both inside and outside a drawing pass. If the render has not started, it starts one
    /// here and ends and refreshes it afterwards; otherwise it draws into the pass in progress.
    /// </summary>
    public void DrawGrips()
    {
      vdDocument doc = this.Wrapper.Document;
      bool IsBeginDrawed = doc.ActiveActionRender.Started;
      if (!IsBeginDrawed)
        doc.ActiveActionRender.StartDraw(true);
      // The mix mode, pen style and clip are changed as a stack: the pushes happen before drawing
      // and the pops run in reverse order after it. The previous mix mode returned here is
      // restored last.
      MiviTro.Render.GDIDraw.drawingMode dmode = doc.ActiveActionRender.SetMixMode(MiviTro.Render.GDIDraw.drawingMode.R2_COPYPEN);
      doc.ActiveActionRender.PushPenstyle(doc.ActiveActionRender.GlobalProperties.GripColor, 0, null);
      doc.ActiveActionRender.PushClipPerigram(new Matrix(), null, MiviTro.Geometry.GpcWrapper.ClippingOperation.GPC_UNION);
      Wrapper.DrawGrips(doc.ActiveActionRender);
      doc.ActiveActionRender.PopClipPerigram();
      doc.ActiveActionRender.PopPenstyle();
      doc.ActiveActionRender.SetMixMode(dmode);
      if (!IsBeginDrawed)
      {
        doc.ActiveActionRender.EndDraw();
        doc.ActiveActionRender.Refresh();
      }
    }

    /// <summary>
    /// The indexes variant is converted to an Int32Array, and the same dx, dy, dz offset is applied
    /// to each listed grip.
    /// </summary>
    public void MoveGripPointsAt(object Indexes, double dx, double dy, double dz)
    {
      Int32Array ia = Variants.Variant2Int32Array(Indexes);
      Wrapper.MoveGripPointsAt(ia, dx, dy, dz);
    }

    /// <summary>
    /// Base defaults: reads return 0 and the setter discards the value. cvdArc overrides Thickness,
    /// Area and Length with real values.
    /// </summary>
    public virtual double Thickness
    {
      get { return 0; }
      set { }
    }

    public virtual double Area
    {
      get { return 0; }
    }

    public virtual double Length
    {
      get { return 0; }
    }

    public string URL
    {
      get { return Wrapper.URL; }
      set { Wrapper.URL = value; }
    }

    public string ToolTip
    {
      get { return Wrapper.ToolTip; }
      set { Wrapper.ToolTip = value; }
    }

    public VDrawI5.vdLayer LayerEntity
    {
      get { return new cvdLayer(Wrapper.Layer); }
    }

    /// <summary>
    /// Returns null when explosion yields no figures.
    /// </summary>
    public object Explode(bool KeepEntity)
    {
      vdEntities entities = Wrapper.Explode();
      if (entities == null || entities.Count == 0)
        return null;
      // The exploded figures are added to the owner, and the original is deleted when KeepEntity
      // is false, only if the owner is a vdEntities. Otherwise the pieces are returned without
      // being added anywhere, and the original stays whatever KeepEntity says.
      vdEntities own = Wrapper.Owner as vdEntities;
      if (own != null)
      {
        if (!KeepEntity)
          Wrapper.Deleted = true;
        foreach (vdFigure f in entities)
          own.AddItem(f);
      }
      // Each piece is returned through Create, so the array holds VDrawI5.vdFigure items in
      // explosion order.
      Array ret = Array.CreateInstance(typeof(VDrawI5.vdFigure), entities.Count);
      int i = 0;
      foreach (vdFigure f in entities)
        ret.SetValue(Create(f), i++);
      return ret;
    }

    public double LineTypeScale
    {
      get { return Wrapper.LineTypeScale; }
      set { Wrapper.LineTypeScale = value; }
    }

    /// <summary>
    /// Both directions cast between the two enums by their underlying numeric value.
    /// </summary>
    public VDrawI5.VdConstLineWeight LineWeight
    {
      get { return (VDrawI5.VdConstLineWeight)Wrapper.LineWeight; }
      set { Wrapper.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)value ; }
    }

    /// <summary>
    /// The base reports a fixed (0,0,1) and ignores assignments; cvdPoint and cvdArc override both
    /// accessors.
    /// </summary>
    virtual public object ExtrusionVector
    {
      get
      {
        return Variants.GPoint2Variant(new gPoint(0, 0, 1));
      }
      set
      {

      }
    }

    public void Transformby(VDrawI5.vdmatrix mat)
    {
      // The argument is cast to cvdmatrix, so any other vdmatrix implementation throws
      // InvalidCastException.
      Wrapper.Transformby(((cvdmatrix)mat).Wrapper);
    }

    virtual public Object GetSamplePoints(int CurveResolution, double PixelSize)
    {
      // Figures without their own sampling return an empty array rather than null.
      return new object[0];
    }

    /// <summary>
    /// Only curves and polyhatches are meshed, using the given segment count; every other figure
    /// yields null.
    /// </summary>
    virtual public VDrawI5.vdPolyface GetPolyFace(int numCurveSegmnets)
    {
      if (Wrapper is vdCurve)
        return new cvdPolyface(((vdCurve)Wrapper).ToMesh(numCurveSegmnets));
      if (Wrapper is vdPolyhatch)
        return new cvdPolyface(((vdPolyhatch)Wrapper).ToMesh(numCurveSegmnets));
      return null;
    }

    #endregion
  };

  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(VDrawI5.vdPoint))]
  [ComVisible(true)]
  [Guid("4CBC49AA-AF68-4933-AF4E-ED52B17DDF2D")]
  public class cvdPoint : cvdFigure, VDrawI5.vdPoint
  {
    /// <summary>
    /// Hides the base Wrapper with the vdPoint type for this class's members.
    /// </summary>
    internal MiviTro.Professional.vdFigures.vdPoint Wrapper
    {
      get { return (MiviTro.Professional.vdFigures.vdPoint)mObj; }
    }
    internal cvdPoint(MiviTro.Professional.vdFigures.vdPoint wrapObj)
    { mObj = wrapObj; }

    override public object ExtrusionVector
    {
      get
      {
        return Variants.GPoint2Variant(Wrapper.ExtrusionVector);
      }
      set
      {
        // The variant is read as a point, then wrapped in a Vector before being stored.
        Wrapper.ExtrusionVector = new Vector(Variants.Variant2GPoint(value));
      }
    }

    public object InsertionPoint
    {
      get
      {
        return Variants.GPoint2Variant(Wrapper.InsertionPoint);
      }
      set
      {
        Wrapper.InsertionPoint = Variants.Variant2GPoint(value);
      }
    }
  }

  /// <summary>
  /// Not exposed to COM; it only supplies fill members to subclasses. Every member requires the
  /// wrapped figure to implement IvdHatchFigure.
  /// </summary>
  [ComVisible(false)]
  abstract public class cvdFillFigure : cvdFigure
  {
    /// <summary>
    /// A figure that is not an IvdHatchFigure throws a vdGeneralException. Missing hatch properties
    /// are created and assigned on first access. For getter calls on a figure with a document,
    /// EnableAll is pushed onto the lock-layer method stack only around that assignment and popped
    /// straight after. Setter calls skip the push.
    /// </summary>
    private vdHatchProperties getHatchProperties(bool isForGetMethod)
    {
      IvdHatchFigure fig = Wrapper as IvdHatchFigure;
      if (fig == null)
        throw new vdGeneralException("Invalid Property");
      if (fig.HatchProperties == null)
      {
        bool IsLockLayerMethodDefined = false;
        if (isForGetMethod && Wrapper.Document != null)
        {
          Wrapper.Document.LockLayerMethodStack.Push(vdDocument.LockLayerMethodEnum.EnableAll);
          IsLockLayerMethodDefined = true;
        }
        fig.HatchProperties = new vdHatchProperties();
        if (IsLockLayerMethodDefined)
          Wrapper.Document.LockLayerMethodStack.Pop();
      }
      return fig.HatchProperties;
    }

    public VDrawI5.vdColor FillBkColor
    {
      get
      {
        return new cvdColor(getHatchProperties(true).FillBkColor);
      }
    }

    public VDrawI5.vdColor FillColor
    {
      get { return new cvdColor(getHatchProperties(true).FillColor); }
    }

    public VDrawI5.VdConstFill FillMode
    {
      get
      {
        return (VDrawI5.VdConstFill)getHatchProperties(true).FillMode;
      }
      set
      {
        vdHatchProperties hp = getHatchProperties(false);
        if (hp == null)
          return;
        hp.FillMode = (MiviTro.Professional.Constants.VdConstFill)value;
      }
    }

    public String hatchBlock
    {
      get 
      {
        vdHatchProperties hp = getHatchProperties(true);
        string ret = "";
        // The returned name comes from the block, image or pattern, depending on FillMode. Any
        // other mode, or a mode whose source is unset, returns an empty string.
        switch (hp.FillMode)
        {
          case MiviTro.Professional.Constants.VdConstFill.VdFillModeHatchBlock:
            if (hp.HatchBlock != null)
              ret = hp.HatchBlock.Name;
            break;
          case MiviTro.Professional.Constants.VdConstFill.VdFillModeImage:
            if (hp.HatchImage != null)
              ret = hp.HatchImage.Name;
            break;
          case MiviTro.Professional.Constants.VdConstFill.VdFillModePattern:
            if (hp.HatchPattern != null)
              ret = hp.HatchPattern.Name;
            break;
        }
        return ret;
      }
      set
      {
        vdHatchProperties hp = getHatchProperties(false);
        if (hp == null)
          return;
        // Dispatches on the current FillMode, so FillMode must be set before this property. In any
        // other mode the value is ignored. Image mode calls Images.Add with the name, while block
        // and pattern modes look up an existing entry by name.
        switch (hp.FillMode)
        {
          case (MiviTro.Professional.Constants.VdConstFill.VdFillModeHatchBlock):
            hp.HatchBlock = Wrapper.Document.Blocks.FindName(value);
            break;
          case (MiviTro.Professional.Constants.VdConstFill.VdFillModeImage):
            hp.HatchImage = Wrapper.Document.Images.Add(value);
            break;
          case (MiviTro.Professional.Constants.VdConstFill.VdFillModePattern):
            hp.HatchPattern = Wrapper.Document.HatchPatterns.FindName(value);
            break;
        }
      }
    }

    public double hatchScale
    {
      get
      {
        return getHatchProperties(true).HatchScale;
      }
      set
      {
        vdHatchProperties hp = getHatchProperties(false);
        if (hp == null)
          return;
        hp.HatchScale = value;
      }
    }

    public double hatchAngle
    {
      get
      {
        return getHatchProperties(true).HatchAngle;
      }
      set
      {
        vdHatchProperties hp = getHatchProperties(false);
        if (hp == null)
          return;
        hp.HatchAngle = value;
      }
    }

    public void SetHatchPattern(VDrawI5.vdHatchPattern pattern)
    {
      vdHatchProperties hp = getHatchProperties(false);
      if (hp == null)
        return;
      hp.HatchPattern = ((cvdHatchPattern)pattern).Wrapper;
    }

    public VDrawI5.vdHatchPattern GetHatchPattern()
    {
      // Builds a new cvdHatchPattern around the current pattern on every call.
      return new cvdHatchPattern(getHatchProperties(true).HatchPattern);
    }


    public bool ShowBoundary
    {
      get
      {
        return getHatchProperties(true).DrawBoundary;
      }
      set
      {
        vdHatchProperties hp = getHatchProperties(false);
        if (hp == null)
          return;
        hp.DrawBoundary = value;
      }
    }

    /// <summary>
    /// Always reports true; assignments are ignored.
    /// </summary>
    public bool DrawPatternMethod2
    {
      get
      {
        return true;
      }
      set
      {
      }
    }

    public int SolidFillTransparency
    {
      get
      {
        return this.getHatchProperties(true).Solid2dTransparency;
      }
      set
      {
        vdHatchProperties hp = getHatchProperties(false);
        if (hp == null)
          return;
        // The int is narrowed with a plain byte cast. Under default unchecked arithmetic,
        // out-of-range values wrap, so 300 is stored as 44.
        hp.Solid2dTransparency = (byte)value;
      }
    }
  }

  /// <summary>
  /// Arc wrapper. Fill members come from cvdFillFigure; geometry properties forward directly to the
  /// vdArc.
  /// </summary>
  [Guid("F78D3410-A5C8-4609-B8A3-E2A62492C7A9")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ComDefaultInterface(typeof(VDrawI5.vdArc))]
  public class cvdArc : cvdFillFigure, VDrawI5.vdArc
  {
    /// <summary>
    /// Hides the base Wrapper with the vdArc type, which the members below rely on.
    /// </summary>
    internal vdArc Wrapper
    {
      get { return (vdArc)mObj; }
    }

    internal cvdArc(MiviTro.Professional.vdFigures.vdArc wrapObj)
    { mObj = wrapObj; }

    public object CenterPoint
    {
      get
      {
        return Variants.GPoint2Variant(Wrapper.Center);
      }
      set
      {
        Wrapper.Center = Variants.Variant2GPoint(value);
      }
    }

    public double Radius
    {
      get
      {
        return Wrapper.Radius;
      }
      set
      {
        Wrapper.Radius = value;
      }
    }

    public double EndAngle
    {
      get
      {
        return Wrapper.EndAngle;
      }
      set
      {
        Wrapper.EndAngle = value;
      }
    }

    public double StartAngle
    {
      get
      {
        return Wrapper.StartAngle;
      }
      set
      {
        Wrapper.StartAngle = value;
      }
    }

    public override double Area
    {
      get
      {
        // Math.Abs drops the sign of the underlying area, so a value of -12.5 is reported as 12.5.
        return Math.Abs(Wrapper.Area());
      }
    }

    public override double Length
    {
      get
      {
        return Wrapper.Length();
      }
    }

    public override double Thickness
    {
      get
      {
        return ((vdCurve)Wrapper).Thickness;
      }
      set
      {
        ((vdCurve)Wrapper).Thickness = value;
      }
    }

    override public object ExtrusionVector
    {
      get
      {
        return Variants.GPoint2Variant(((vdCurve)Wrapper).ExtrusionVector);
      }
      set
      {
        ((vdCurve)Wrapper).ExtrusionVector = new Vector(Variants.Variant2GPoint(value));
      }
    }

    override public Object GetSamplePoints(int CurveResolution, double PixelSize)
    {
      // The sample points are transformed by the figure's ECSMatrix before conversion to a
      // variant.
      gPoints pnts = ((vdCurve)Wrapper).GetSamplePoints(CurveResolution, PixelSize);
      ((vdFigure)Wrapper).ECSMatrix.Transform(pnts);
      return Variants.GPoints2Variant(pnts);
    }
  }
}
