/*
 * Gives COM callers a drawing surface over a library render object. SelectWrapper first binds a
 * render and a document; after that, coordinate conversion, pen, matrix and drawing calls are
 * forwarded to that render. Wrappers are cached per render in RenderList, so selecting the same
 * render again reuses its RenderEx and its current point. Drawing methods bracket their work with
 * StartDraw and EndDraw, which set up graphics only when the render is not already started and
 * undo only what they set up. Most members throw through TestValid until a render and a document
 * have been selected.
 */
using System.Runtime.InteropServices;
using System;
using MiviTro.Professional.vdObjects;
using MiviTro.Render;
using MiviTro.Geometry;
using MiviTro.Actions;
using System.Drawing;
using VDrawI5;
using IxreNia.STDOLE;
using OpenVDF;
using MiviTro.Professional.vdFigures;
using MiviTro.Render.GDIDraw;
using System.Collections.Generic;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Serialize;

namespace IxreNia
{
	#region RENDER
	[Guid("87319526-DA2A-4475-AC6A-69C7072421FD")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdRender))]
	[ComVisible(true)]
	public class cvdRender : VDrawI5.vdRender
	{
		/// <summary>
		/// Supplies the line types, palette and graphics sources used by the pen and draw calls. It
		/// is replaced on every SelectWrapper.
		/// </summary>
		MiviTro.Professional.vdObjects.vdDocument mDocumet;
		/// <summary>
		/// Keeps one RenderEx per library render, so switching between renders keeps each render's
		/// own current point.
		/// </summary>
		internal Dictionary<MiviTro.Render.vdRender, RenderEx> RenderList = new Dictionary<MiviTro.Render.vdRender, RenderEx>();

		RenderEx mRender;
		/// <summary>
		/// Set by StartDraw and read by the EndDraw later in the same method, recording what that
		/// call has to undo.
		/// </summary>
		bool needDisposeGraphics;
		bool needEndDraw;

		internal RenderEx Wrapper
		{
			get
			{
				return mRender;
			}
		}
		public void SelectWrapper(MiviTro.Render.vdRender wrapObj, MiviTro.Professional.vdObjects.vdDocument document)
		{
			mDocumet = document;
			// A render seen before gets its cached wrapper back; a new render gets a fresh
			// RenderEx, which is added to the cache.
			if (RenderList.Count == 0 || !RenderList.ContainsKey(wrapObj))
			{
				mRender = new RenderEx(wrapObj);
				RenderList.Add(wrapObj, mRender);
			}
			else
			{
				mRender = RenderList[wrapObj];
			}
		}
		public cvdRender()
		{
		}

		bool IsValid
		{
			get
			{
				return (Wrapper != null && mDocumet != null);
			}
		}
		void TestValid()
		{
			if (!IsValid)
			{
				throw new System.Exception("UnInitialized object.");
			}
		}

		public void ViewToPixel(double x1, double y1, ref int xx, ref int yy)
		{
			TestValid();
			Point p = Wrapper.OriginalRender.View2PixelI(new gPoint(x1, y1));
			xx = p.X;
			yy = p.Y;
		}

		public void PixelToView(int x, int y, ref double xx, ref double yy)
		{
			TestValid();
			gPoint p = Wrapper.OriginalRender.Pixel2View(new Point(x, y));
			xx = p.x;
			yy = p.y;
		}

		public double PixelSize
		{
			get
			{
				TestValid();
				return Wrapper.OriginalRender.PixelSize;
			}
		}

		public int Left
		{
			get
			{
				TestValid();
				return Wrapper.OriginalRender.UpperLeft.X;
			}
		}

		public int Top
		{
			get
			{
				TestValid();
				return Wrapper.OriginalRender.UpperLeft.Y;
			}
		}

		public int Width
		{
			get
			{
				TestValid();
				return Wrapper.OriginalRender.Width;
			}
		}

		public int Height
		{
			get
			{
				TestValid();
				return Wrapper.OriginalRender.Height;
			}
		}

		public void Select_Pen(VDrawI5.VdConstPen PenStyle, int color, double PenWidth)
		{
			TestValid();
			vdGdiPenStyle oldpenStyle = new vdGdiPenStyle();
			MiviTro.Professional.vdPrimaries.vdLineType lt = StreamReader.ConvertFromVDF((int)PenStyle,
				(MiviTro.Professional.vdCollections.vdLineTypes)mDocumet.LineTypes);
			if (lt != null)
				oldpenStyle.LineType = lt.GetgrLineType();
			// color is a 1-based palette index, so 3 uses Palette[2]. A value of 0 or below keeps
			// the new pen style's own color.
			if (color > 0)
				oldpenStyle.color = mDocumet.Palette[color - 1].SystemColor;
			oldpenStyle.SetStdWidth(PenWidth);
			// The pen is pushed onto the render's pen stack rather than replacing the current one.
			Wrapper.OriginalRender.PushPenstyle(oldpenStyle);
		}

		public void Moveto(double x, double y, double z)
		{
			TestValid();
			// Only records the current point; nothing is drawn until Lineto or another draw call.
			Wrapper.moveToPt.x = x;
			Wrapper.moveToPt.y = y;
			Wrapper.moveToPt.z = z;
		}

		public void Lineto(double x, double y, double z)
		{
			TestValid();
			// Unlike Drawline, this calls neither StartDraw nor EndDraw. After drawing, the end
			// point becomes the new current point.
			Wrapper.OriginalRender.DrawLine(this, Wrapper.moveToPt, new gPoint(x, y, z));
			Wrapper.moveToPt.x = x;
			Wrapper.moveToPt.y = y;
			Wrapper.moveToPt.z = z;
		}

		public VDrawI5.VdConstMixMode Setrop(VDrawI5.VdConstMixMode newRop)
		{
			TestValid();
			// Only the OR request selects DM_OR; every other request selects normal drawing. The
			// value returned is mapped from the mode that SetMixMode reports.
			drawingMode dm = Wrapper.OriginalRender.SetMixMode((VDrawI5.VdConstMixMode)newRop == VDrawI5.VdConstMixMode.vdconstmixmodeOR ?
				 drawingMode.DM_OR : drawingMode.DM_NORMAL);
			if (dm == drawingMode.DM_NORMAL)
				return VDrawI5.VdConstMixMode.vdconstmixmodeNormal;
			return VDrawI5.VdConstMixMode.vdconstmixmodeOR;
		}
		void StartDraw(ref bool needEndDraw, ref bool needDisposeGraphics)
		{
			// If the render is already started, an outer caller owns the drawing pass, so
			// needEndDraw becomes false and this call sets up nothing.
			bool b = Wrapper.OriginalRender.Started;
			needEndDraw = !b;
			needDisposeGraphics = false;

			if (b)
				return;
			if (Wrapper.OriginalRender.graphics == null)
			{
				// Action wrapper renders get no graphics here. For other renders, GDI+ 2D
				// wireframe draws on a new Graphics from the action control, which EndDraw has to
				// dispose. Every other mode draws into the active layout's memory graphics and
				// bitmap.
				if (!(Wrapper.OriginalRender is ActionWrapperRender))
				{
					if (Wrapper.OriginalRender.RenderMode == MiviTro.Render.vdRender.Mode.Wire2dGdiPlus)
					{
						Wrapper.OriginalRender.graphics = mDocumet.ActionControl.CreateGraphics();
						needDisposeGraphics = true;
					}
					else
					{
						Wrapper.OriginalRender.graphics = mDocumet.ActiveLayOut.MemoryGraphics;
						Wrapper.OriginalRender.MemoryBitmap = mDocumet.ActiveLayOut.MemoryBitmap;
					}
				}
			}
			Wrapper.OriginalRender.StartDraw(true);

		}

		void EndDraw(bool needEndDraw, bool needDisposeGraphics)
		{
			// Does nothing when StartDraw found the render already started.
			if (!needEndDraw)
				return;
			Wrapper.OriginalRender.EndDraw();
			Wrapper.OriginalRender.Refresh();

			if (needDisposeGraphics)
			{
				Wrapper.OriginalRender.graphics.Dispose();
			}
			// The borrowed graphics and bitmap are detached from the render after the pass; action
			// wrapper renders keep theirs.
			if (!(Wrapper.OriginalRender is ActionWrapperRender))
			{
				Wrapper.OriginalRender.graphics = null;
				Wrapper.OriginalRender.MemoryBitmap = null;
			}
		}
		public void Drawline(double x1, double y1, double z1, double x2, double y2, double z2, double Thickness)
		{
			TestValid();
			StartDraw(ref needEndDraw, ref needDisposeGraphics);

			gPoints pts = new gPoints();
			pts.Add(new gPoint(x1, y1, z1));
			pts.Add(new gPoint(x2, y2, z2));
			// The line is drawn as a two-point polyline with the given thickness, and its second
			// point becomes the current point.
			Wrapper.OriginalRender.DrawPLine(this, pts, Thickness);
			Wrapper.moveToPt.x = x2;
			Wrapper.moveToPt.y = y2;
			Wrapper.moveToPt.z = z2;


			EndDraw(needEndDraw, needDisposeGraphics);

		}
		public void Drawpolyline(vdxyzlist pointlist, double Thickness)
		{

			// An empty list returns before the validity check, so the call does nothing even on an
			// unselected object.
			if (pointlist.Count == 0)
				return;

			TestValid();
			StartDraw(ref needEndDraw, ref needDisposeGraphics);



			// The list has to be a cvdxyzlist, because its wrapped point list is drawn directly.
			Wrapper.OriginalRender.DrawPLine(this, ((cvdxyzlist)pointlist).Wrapper, Thickness);

			Wrapper.moveToPt.x = pointlist[pointlist.Count - 1].x;
			Wrapper.moveToPt.y = pointlist[pointlist.Count - 1].y;
			Wrapper.moveToPt.z = pointlist[pointlist.Count - 1].z;

			EndDraw(needEndDraw, needDisposeGraphics);
		}

		public void Drawarc(double cenx, double ceny, double cenz, double Radius, double sangle, double eangle)
		{
			TestValid();
			StartDraw(ref needEndDraw, ref needDisposeGraphics);
			int ssnn = 8;
			// The segment count is derived from the render's curve resolution, the radius, and the
			// swept angle after both angles pass through FixAngle.
			ssnn = Globals.getArcNumSegments(Wrapper.OriginalRender.CurveResolution, Wrapper.OriginalRender.CurveResPixelSize, Radius,
				Globals.FixAngle(eangle) - Globals.FixAngle(sangle));
			// Sample points are taken around the origin and the exact end point is appended. All
			// points are then translated to the center.
			gPoints pts = Globals.GetArcSamplePoints(ssnn, Radius, sangle, eangle);
			pts.Add(gPoint.Polar(new gPoint(), eangle, Radius));
			Matrix mtrx = new Matrix();
			mtrx.TranslateMatrix(cenx, ceny, cenz);
			mtrx.Transform(pts);

			Wrapper.OriginalRender.DrawPLine(this, pts);
			Wrapper.moveToPt.CopyFrom(pts.Last());

			EndDraw(needEndDraw, needDisposeGraphics);


		}

		public void Drawcircle(double cenx, double ceny, double cenz, double Radius)
		{
			TestValid();
			StartDraw(ref needEndDraw, ref needDisposeGraphics);

			int ssnn = 8;
			ssnn = Globals.getArcNumSegments(Wrapper.OriginalRender.CurveResolution, Wrapper.OriginalRender.CurveResPixelSize, Radius, 0);
			// A full turn of 2π radians is sampled at the origin, and the start point is appended
			// again so the outline closes before the translation to the center.
			gPoints pts = Globals.GetArcSamplePoints(ssnn, Radius, 0, 6.2831853071796);
			pts.Add(gPoint.Polar(new gPoint(), 0, Radius));
			Matrix mtrx = new Matrix();
			mtrx.TranslateMatrix(cenx, ceny, cenz);
			mtrx.Transform(pts);

			Wrapper.OriginalRender.DrawPLine(this, pts);
			Wrapper.moveToPt.CopyFrom(pts.Last());


			EndDraw(needEndDraw, needDisposeGraphics);

		}
		public void ClearBkColor(int color)
		{
			TestValid();
			// color is a 1-based palette index; a value of 0 or below clears nothing.
			if (color > 0)
				Wrapper.OriginalRender.Clear(mDocumet.Palette[color - 1].SystemColor);
		}
		public void GetWindowExt(ref int Left, ref int Top, ref int Right, ref int Bottom)
		{
			TestValid();
			Left = this.Left;
			Top = this.Top;
			// Right and bottom are the upper-left corner plus the size, so a left of 10 and a
			// width of 300 give a right of 310.
			Right = this.Left + Width;
			Bottom = this.Top + Height;
		}

		public void PushMatrix()
		{
			TestValid();
			// Pushes a freshly constructed Matrix onto the render's matrix stack; pair each call
			// with PopMatrix.
			Wrapper.OriginalRender.PushMatrix(new Matrix());
		}

		public void PopMatrix()
		{
			TestValid();
			Wrapper.OriginalRender.PopMatrix();
		}
		public void SelectWorldMatrix()
		{
			TestValid();
			Wrapper.OriginalRender.SetCurrentMatrix(new Matrix());
		}

		public void WorldToView(ref double x1, ref double y1, ref double z1)
		{
			TestValid();
			// Uses the render's current matrix, so the result depends on earlier PushMatrix,
			// SelectWorldMatrix or Matrix assignments. ViewToWorld uses View2Worldmatrix instead.
			gPoint pt = Wrapper.OriginalRender.CurrentMatrix.Transform(new gPoint(x1, y1, z1));
			x1 = pt.x;
			y1 = pt.y;
			z1 = pt.z;
		}
		public void ViewToWorld(ref double x1, ref double y1, ref double z1)
		{
			TestValid();
			gPoint pt = Wrapper.OriginalRender.View2Worldmatrix.Transform(new gPoint(x1, y1, z1));
			x1 = pt.x;
			y1 = pt.y;
			z1 = pt.z;

		}
		public void GetViewCenter(ref Double x1, ref Double y1, ref Double z1)
		{
			TestValid();
			gPoint pt = Wrapper.OriginalRender.ViewCenter;
			x1 = pt.x;
			y1 = pt.y;
			z1 = pt.z;
		}

		public int CurveResolution
		{
			get
			{
				TestValid();
				return Wrapper.OriginalRender.CurveResolution;
			}
			set
			{
				TestValid();
				Wrapper.OriginalRender.CurveResolution = value;
			}
		}

		public vdmatrix Matrix
		{
			get
			{
				TestValid();
				return new cvdmatrix(Wrapper.OriginalRender.CurrentMatrix);
			}
			set
			{
				TestValid();
				// The value has to be a cvdmatrix; its wrapped matrix becomes the render's current
				// matrix.
				Wrapper.OriginalRender.CurrentMatrix = ((cvdmatrix)value).Wrapper;
			}
		}

		public void DrawEntity(VDrawI5.vdFigure entity)
		{
			TestValid();
			StartDraw(ref needEndDraw, ref needDisposeGraphics);

			// Entities whose wrapped object is not a library figure are not drawn, but the drawing
			// pass is still started and ended.
			MiviTro.Professional.vdPrimaries.vdFigure fig = entity.WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure;
			if (fig != null)
				fig.Draw(Wrapper.OriginalRender);

			EndDraw(needEndDraw, needDisposeGraphics);
		}

		public void LockPen(Int32 PenColor, Int32 FillColor, Int32 FillBkColor, VDrawI5.VdConstPen PenStyle, Double PenWidth)
		{
			TestValid();
			// Builds the pen the same way Select_Pen does, but stores it as the render's
			// LockPenStyle instead of pushing it. UnLockPen clears it by setting it to null.
			vdGdiPenStyle oldpenStyle = new vdGdiPenStyle();
			MiviTro.Professional.vdPrimaries.vdLineType lt = StreamReader.ConvertFromVDF((int)PenStyle,
				(MiviTro.Professional.vdCollections.vdLineTypes)mDocumet.LineTypes);
			if (lt != null)
				oldpenStyle.LineType = lt.GetgrLineType();
			if (PenColor > 0)
				oldpenStyle.color = mDocumet.Palette[PenColor - 1].SystemColor;
			oldpenStyle.SetStdWidth(PenWidth);
			Wrapper.OriginalRender.LockPenStyle = oldpenStyle;
		}

		public void UnLockPen()
		{
			TestValid();
			Wrapper.OriginalRender.LockPenStyle = null;
		}


		public void ClearBkColorEx(VDrawI5.vdColor color)
		{
			TestValid();
			Wrapper.OriginalRender.Clear(((cvdColor)color).Wrapper.SystemColor);
		}


		public void LockPenEx(VDrawI5.vdColor PenColor, VDrawI5.vdColor FillColor, VDrawI5.vdColor FillBkColor, VDrawI5.VdConstPen PenStyle, double PenWidth)
		{
			TestValid();
			vdGdiPenStyle oldpenStyle = new vdGdiPenStyle();
			MiviTro.Professional.vdPrimaries.vdLineType lt = StreamReader.ConvertFromVDF((int)PenStyle,
				(MiviTro.Professional.vdCollections.vdLineTypes)mDocumet.LineTypes);
			if (lt != null)
				oldpenStyle.LineType = lt.GetgrLineType();
			// The Ex variants take a cvdColor and use its system color directly, with no palette
			// lookup.
			oldpenStyle.color = ((cvdColor)PenColor).Wrapper.SystemColor;
			oldpenStyle.SetStdWidth(PenWidth);
			Wrapper.OriginalRender.LockPenStyle = oldpenStyle;
		}

		public void Select_PenEx(VDrawI5.VdConstPen PenStyle, VDrawI5.vdColor color, double PenWidth)
		{
			TestValid();
			vdGdiPenStyle oldpenStyle = new vdGdiPenStyle();
			MiviTro.Professional.vdPrimaries.vdLineType lt = StreamReader.ConvertFromVDF((int)PenStyle,
				(MiviTro.Professional.vdCollections.vdLineTypes)mDocumet.LineTypes);
			if (lt != null)
				oldpenStyle.LineType = lt.GetgrLineType();
			oldpenStyle.color = ((cvdColor)color).Wrapper.SystemColor;
			oldpenStyle.SetStdWidth(PenWidth);
			Wrapper.OriginalRender.PushPenstyle(oldpenStyle);
		}


		public VDrawI5.vdPalette Palette
		{
			get
			{
				TestValid();
				return new cvdPalette(mDocumet.Palette);
			}
		}


		public Boolean IsPointVisible(object pt)
		{
			TestValid();
			// The point is tested against the render's ClipBounds.
			return Wrapper.OriginalRender.ClipBounds.Contains(pt.Variant2GPoint());
		}


		public void DrawImage(object Picture, vdxyz lowerLeft, Double destHeight, Int16 Flag)
		{
			TestValid();
			StartDraw(ref needEndDraw, ref needDisposeGraphics);


			Bitmap bmp = Utilities.IPictureDispToBitmap(Picture);
			// When the picture cannot become a bitmap, the pass that StartDraw began is still
			// ended before returning.
			if (bmp == null)
			{
				EndDraw(needEndDraw, needDisposeGraphics);
				return;
			}
			ImageBind ib = new ImageBind();
			ib.SelectImage(bmp);
			// Width keeps the bitmap's aspect ratio: a 200 by 100 pixel image drawn 5 units high
			// comes out 10 units wide.
			double width = (bmp.Width * destHeight / bmp.Height);

			Matrix m;
			m = new Matrix();
			m.TranslateMatrix(((cvdxyz)lowerLeft).Wrapper);
			// The image is drawn under a matrix translated to lowerLeft. That matrix is pushed
			// only for this draw and popped right after.
			Wrapper.OriginalRender.PushMatrix(m);
			Wrapper.OriginalRender.DrawImage(this, ib, width, destHeight);
			Wrapper.OriginalRender.PopMatrix();



			EndDraw(needEndDraw, needDisposeGraphics);

		}

		public void Drawtext(string TextString, Double x1, Double y1, Double z1, vdTextstyle Style, Double Height, Double Rotation, VDrawI5.VdConstHorJust horjust, VDrawI5.VdConstVerJust verjust)
		{
			TestValid();
			// Builds a temporary text entity, attaches it to the document through
			// SetUnRegisterDocument, and fills in its defaults.
			MiviTro.Professional.vdFigures.vdText txt = new MiviTro.Professional.vdFigures.vdText();
			txt.SetUnRegisterDocument(mDocumet);
			txt.setDocumentDefaults();
			if (Style != null)
				txt.Style = ((cvdTextstyle)Style).Wrapper;
			txt.TextString = TextString;
			txt.InsertionPoint = new gPoint(x1, y1, z1);
			txt.Height = Height;
			txt.Rotation = Rotation;
			txt.HorJustify = (MiviTro.Professional.Constants.VdConstHorJust)horjust;
			txt.VerJustify = (MiviTro.Professional.Constants.VdConstVerJust)verjust;

			// Pen color and line weight are set to ByBlock and pen width to 0. DrawEntity then
			// brackets the drawing pass.
			txt.PenColor.ByBlock = true;
			txt.PenWidth = 0d;
			txt.LineWeight = MiviTro.Professional.Constants.VdConstLineWeight.lw_ByBlock;
			DrawEntity(cvdFigure.Create(txt));
		}

		public Boolean GetTextSize(string TextString, vdTextstyle tstyle, double Height, ref double duWidth, ref double duHeight)
		{
			TestValid();
			MiviTro.Professional.vdFigures.vdText txt = new MiviTro.Professional.vdFigures.vdText();
			txt.SetUnRegisterDocument(mDocumet);
			txt.setDocumentDefaults();
			if (tstyle != null)
				txt.Style = ((cvdTextstyle)tstyle).Wrapper;
			txt.TextString = TextString;
			txt.Height = Height;
			// The size is read from the bounding box of the unplaced text. The method returns true
			// whenever it reaches its end.
			duWidth = txt.BoundingBox.Width;
			duHeight = txt.BoundingBox.Height;
			return true;
		}

		public VdConstPrintMode PrinterMode
		{
			get
			{
				TestValid();
				return (VdConstPrintMode)Wrapper.OriginalRender.Display;
			}
		}

		public VDrawI5.VdConstDrawMode DrawMode
		{
			get
			{
				TestValid();
				// Render modes with no matching constant are reported as Wire2d.
				switch (Wrapper.OriginalRender.RenderMode)
				{
					case MiviTro.Render.vdRender.Mode.Wire2d:
						return VDrawI5.VdConstDrawMode.vdconstmodedraw_Wire2d;
					case MiviTro.Render.vdRender.Mode.Wire3d:
						return VDrawI5.VdConstDrawMode.vdconstmodedraw_Wire3d;
					case MiviTro.Render.vdRender.Mode.Hide:
						return VDrawI5.VdConstDrawMode.vdconstmodedraw_Hide;
					case MiviTro.Render.vdRender.Mode.Shade:
						return VDrawI5.VdConstDrawMode.vdconstmodedraw_Shade;
					case MiviTro.Render.vdRender.Mode.ShadeOn:
						return VDrawI5.VdConstDrawMode.vdconstmodedraw_ShadeOn;
					case MiviTro.Render.vdRender.Mode.Render:
						return VDrawI5.VdConstDrawMode.vdconstmodedraw_Render;
					default:
						return VDrawI5.VdConstDrawMode.vdconstmodedraw_Wire2d;
				}
			}
			set
			{
				TestValid();
				switch (value)
				{
					case VDrawI5.VdConstDrawMode.vdconstmodedraw_Wire2d:
					// Wire2dEx is stored as plain Wire2d, so reading DrawMode afterwards gives
					// Wire2d. Values with no matching case leave the mode unchanged.
					case VDrawI5.VdConstDrawMode.vdconstmodedraw_Wire2dEx:
						Wrapper.OriginalRender.RenderMode = MiviTro.Render.vdRender.Mode.Wire2d;
						break;
					case VDrawI5.VdConstDrawMode.vdconstmodedraw_Wire3d:
						Wrapper.OriginalRender.RenderMode = MiviTro.Render.vdRender.Mode.Wire3d;
						break;
					case VDrawI5.VdConstDrawMode.vdconstmodedraw_Hide:
						Wrapper.OriginalRender.RenderMode = MiviTro.Render.vdRender.Mode.Hide;
						break;
					case VDrawI5.VdConstDrawMode.vdconstmodedraw_Shade:
						Wrapper.OriginalRender.RenderMode = MiviTro.Render.vdRender.Mode.Shade;
						break;
					case VDrawI5.VdConstDrawMode.vdconstmodedraw_ShadeOn:
						Wrapper.OriginalRender.RenderMode = MiviTro.Render.vdRender.Mode.ShadeOn;
						break;
					case VDrawI5.VdConstDrawMode.vdconstmodedraw_Render:
						Wrapper.OriginalRender.RenderMode = MiviTro.Render.vdRender.Mode.Render;
						break;
				}
			}
		}

		public Object Selected_Pen
		{
			get
			{
				TestValid();
				MiviTro.Render.vdRender orender = Wrapper.OriginalRender;
				// Returns five integers: alpha, red, green, blue, and then the pen width in pixels
				// truncated to an integer.
				Array ar = Array.CreateInstance(typeof(object), 5);
				ar.SetValue((int)orender.PenStyle.color.A, 0);
				ar.SetValue((int)orender.PenStyle.color.R, 1);
				ar.SetValue((int)orender.PenStyle.color.G, 2);
				ar.SetValue((int)orender.PenStyle.color.B, 3);
				ar.SetValue((int)orender.PenStyle.GetPixelWidth(orender), 4);
				return ar;
			}
		}

		public Boolean IsBlackAndWhite
		{
			get
			{
				TestValid();
				return Wrapper.OriginalRender.IsBlackAndWhite;
			}
			set
			{
				TestValid();
				Wrapper.OriginalRender.IsBlackAndWhite = value;
			}
		}



	}
	#endregion
}
