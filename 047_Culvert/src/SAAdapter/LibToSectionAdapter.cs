/*
 * Fills a Section from one steel-library section record. It copies the record's name,
 * classification, area and second moments, works out a torsion constant J and shear areas Asx and
 * Asy with per-shape formulas, and builds an outline polygon plus a matching Shape object. The
 * object-typed Adapt tests the record against each library type in turn and hands it to the typed
 * overload. Each overload writes into the Section passed in and returns nothing. Polygon vertices
 * are (horizontal, vertical) pairs listed as a closed loop, without repeating the first point.
 */
using System;
using GUIT;
using FEMModelUI;
using GeometryUI.Shape;

namespace SAAdapter
{
	internal static class LibToSectionAdapter
	{
		/// <summary>
		/// Tests run in the order written and the first match wins. A null record, or any other
		/// type, matches nothing, so the Section is left untouched and no error is raised.
		/// </summary>
		public static void Adapt(this object sectLib, Section sect)
		{
			if (sectLib is SectionSteelLibWrapper.SectionH)
			{
				Adapt((SectionSteelLibWrapper.SectionH)sectLib, sect);
			}
			else if (sectLib is SectionSteelLibWrapper.SectionC)
			{
				Adapt((SectionSteelLibWrapper.SectionC)sectLib, sect);
			}
			else if (sectLib is SectionSteelLibWrapper.SectionT)
			{
				Adapt((SectionSteelLibWrapper.SectionT)sectLib, sect);
			}
			else if (sectLib is SectionSteelLibWrapper.SectionCircle)
			{
				Adapt((SectionSteelLibWrapper.SectionCircle)sectLib, sect);
			}
			else if (sectLib is SectionSteelLibWrapper.SectionTube)
			{
				Adapt((SectionSteelLibWrapper.SectionTube)sectLib, sect);
			}
			else if (sectLib is SectionSteelLibWrapper.SectionRect)
			{
				Adapt((SectionSteelLibWrapper.SectionRect)sectLib, sect);
			}
			else if (sectLib is SectionSteelLibWrapper.SectionTubeRect)
			{
				Adapt((SectionSteelLibWrapper.SectionTubeRect)sectLib, sect);
			}
			else if (sectLib is SectionSteelLibWrapper.SectionL)
			{
				Adapt((SectionSteelLibWrapper.SectionL)sectLib, sect);
			}
			else if (sectLib is SectionSteelLibWrapper.SectionLEQ)
			{
				Adapt((SectionSteelLibWrapper.SectionLEQ)sectLib, sect);
			}
			else if (sectLib is SectionSteelLibWrapper.SectionBox)
			{
				Adapt((SectionSteelLibWrapper.SectionBox)sectLib, sect);
			}
		}

		/// <summary>
		/// J uses thin-walled open-section terms: b·tf³ for each flange and (h−2tf)·tw³ for the
		/// web, summed and divided by 3. With B=200, H=400, t1=8, t2=13 this gives
		/// J=(2·200·2197+374·512)/3≈356763, Asx=5/3·200·13≈4333 and Asy=400·8=3200.
		/// </summary>
		public static void Adapt(this SectionSteelLibWrapper.SectionH sectLib, Section sect)
		{
			sect.Model = sectLib.Name;
			sect.Message = sectLib.Classfication;

			sect.Area = sectLib.A;
			sect.Ix = sectLib.Ix;
			sect.Iy = sectLib.Iy;

			var b = sectLib.B;
			var h = sectLib.H;
			var tw = sectLib.t1;
			var tf = sectLib.t2;

			sect.J = (2 * b * Math.Pow(tf, 3) + (h - 2 * tf) * Math.Pow(tw, 3)) / 3;
			//ref. to GB50010-2010,6.2.6
			sect.Asx = 5.0 / 3.0 * b * tf;
			//ref. to GB50010-2010,6.2.6-3
			sect.Asy = h * tw;

			//Design sectiont to 拉弯曲杆几何刚度矩阵program(.f90) of FEGB
			double p_margxt = sectLib.H * 0.5;
			double p_marzyt = sectLib.B * 0.5;
			double p_htt = sectLib.t1 * 0.5;
			double p_etaat = sectLib.t2;
			// Twelve points centred on the origin, with flange tips at ±B/2 and web faces at
			// ±t1/2. The loop starts at the lower right flange tip, runs up the right side, across
			// the top and down the left.
			sect.VertexList = new BusinessCollection<TwoTuple<double>>(new TwoTuple<double>[]{ 
				new TwoTuple<double>(p_marzyt,-p_margxt),
				new TwoTuple<double>(p_marzyt,-p_margxt+p_etaat),
				new TwoTuple<double>(p_htt,-p_margxt+p_etaat),
				new TwoTuple<double>(p_htt,p_margxt-p_etaat),
				new TwoTuple<double>(p_marzyt,p_margxt-p_etaat),
				new TwoTuple<double>(p_marzyt,p_margxt),
				new TwoTuple<double>(-p_marzyt,p_margxt),
				new TwoTuple<double>(-p_marzyt,p_margxt-p_etaat),
				new TwoTuple<double>(-p_htt,p_margxt-p_etaat),
				new TwoTuple<double>(-p_htt,-p_margxt+p_etaat),
				new TwoTuple<double>(-p_marzyt,-p_margxt+p_etaat),
				new TwoTuple<double>(-p_marzyt,-p_margxt)
			});
			sect.Shape = new HShape()
			{
				B = sectLib.B,
				H = sectLib.H,
				Tw = sectLib.t1,
				Tf = sectLib.t2
			};
		}

		/// <summary>
		/// Uses the same J and shear-area formulas as the H section, so two flanges and the full
		/// web height count; only the outline and Shape differ.
		/// </summary>
		public static void Adapt(this SectionSteelLibWrapper.SectionC sectLib, Section sect)
		{
			sect.Model = sectLib.Name;
			sect.Message = sectLib.Classfication;

			sect.Area = sectLib.A;
			sect.Ix = sectLib.Ix;
			sect.Iy = sectLib.Iy;

			var b = sectLib.B;
			var h = sectLib.H;
			var tw = sectLib.t1;
			var tf = sectLib.t2;

			sect.J = (2 * b * Math.Pow(tf, 3) + (h - 2 * tf) * Math.Pow(tw, 3)) / 3;
			sect.Asx = 5.0 / 3.0 * b * tf;
			sect.Asy = h * tw;

			//Design sectiont to 拉弯曲杆几何刚度矩阵program(.f90) of FEGB
			double p_margxt = sectLib.H * 0.5;
			// The origin sits x0 in from the back of the web. The web's back is at x=−x0, its
			// inner face at t1−x0 and the flange tips at B−x0, giving an eight-point outline.
			double p_marzyt = sectLib.B - sectLib.x0;
			double p_htt = sectLib.t1 - sectLib.x0;
			double p_etaat = sectLib.t2;
			sect.VertexList = new BusinessCollection<TwoTuple<double>>(new TwoTuple<double>[]{ 
				new TwoTuple<double>(p_marzyt,-p_margxt),
				new TwoTuple<double>(p_marzyt,-p_margxt+p_etaat),
				new TwoTuple<double>(p_htt,-p_margxt+p_etaat),
				new TwoTuple<double>(p_htt,p_margxt-p_etaat),
				new TwoTuple<double>(p_marzyt,p_margxt-p_etaat),
				new TwoTuple<double>(p_marzyt,p_margxt),
				new TwoTuple<double>(-sectLib.x0,p_margxt),
				new TwoTuple<double>(-sectLib.x0,-p_margxt)
			});
			sect.Shape = new CShape()
			{
				B = sectLib.B,
				H = sectLib.H,
				Tw = sectLib.t1,
				Tf = sectLib.t2,
				X0 = sectLib.x0
			};
		}

		/// <summary>
		/// With one flange, J keeps a single b·tf³ term and a stem length of h−tf. Asx takes 5/6 of
		/// the flange rectangle rather than the 5/3 used for H and C.
		/// </summary>
		public static void Adapt(this SectionSteelLibWrapper.SectionT sectLib, Section sect)
		{
			sect.Model = sectLib.Name;
			sect.Message = sectLib.Classfication;

			sect.Area = sectLib.A;
			sect.Ix = sectLib.Ix;
			sect.Iy = sectLib.Iy;

			var b = sectLib.B;
			var h = sectLib.H;
			var tw = sectLib.t1;
			var tf = sectLib.t2;

			sect.J = (b * Math.Pow(tf, 3) + (h - tf) * Math.Pow(tw, 3)) / 3;

			sect.Asx = 5.0 / 6.0 * b * tf;
			sect.Asy = h * tw;

			//Design sectiont to 拉弯曲杆几何刚度矩阵program(.f90) of FEGB
			double p_margxt = sectLib.Cx;
			double p_marzyt = sectLib.B * 0.5;
			double p_htt = sectLib.t1 * 0.5;
			double p_etaat = sectLib.t2;
			sect.VertexList = new BusinessCollection<TwoTuple<double>>(new TwoTuple<double>[]{ 
				new TwoTuple<double>(p_htt,p_margxt-sectLib.H),
				new TwoTuple<double>(p_htt,p_margxt-p_etaat),
				new TwoTuple<double>(p_marzyt,p_margxt-p_etaat),
				new TwoTuple<double>(p_marzyt,p_margxt),
				new TwoTuple<double>(-p_marzyt,p_margxt),
				new TwoTuple<double>(-p_marzyt,p_margxt-p_etaat),
				new TwoTuple<double>(-p_htt,p_margxt-p_etaat),
				new TwoTuple<double>(-p_htt,p_margxt-sectLib.H)
			});
			sect.Shape = new TShape()
			{
				B = sectLib.B,
				H = sectLib.H,
				Tw = sectLib.t1,
				Tf = sectLib.t2,
				Cx = sectLib.Cx
			};
		}

		public static void Adapt(this SectionSteelLibWrapper.SectionCircle sectLib, Section sect)
		{
			sect.Model = sectLib.Name;
			sect.Message = sectLib.Classfication;

			sect.Area = sectLib.A;
			// A round section has one second moment, so Ix and Iy both take I.
			sect.Ix = sectLib.I;
			sect.Iy = sectLib.I;

			var d = sectLib.d;
			// Setting the wall thickness to half the diameter makes (d−2t)/d zero, so J reduces to
			// πd⁴/32 for a solid disc. For d=100 that gives J≈9.82e6 and Asx=π·50/2·50≈3927, half
			// the disc's area.
			double t = d * 0.5;
			sect.J = Math.PI * Math.Pow(d, 4) / 32 * (1 - Math.Pow((d - 2 * t) / d, 4));

			sect.Asx = Math.PI * (d - t) / 2 * t;
			sect.Asy = sect.Asx;

			//截面圆周点数量
			int p_etap = 16;
			double p_thtot = 0;
			double p_difftt = 2 * Math.PI / (p_etap);

			//Set larger circle of c/s
			double p_margxt = sectLib.d * 0.5;
			// Assigning a new collection replaces any earlier vertex list before the loop fills
			// it.
			sect.VertexList = new BusinessCollection<TwoTuple<double>>();
			for (int p_alphaat = 0; p_alphaat < p_etap; p_alphaat++)
			{
				sect.VertexList.Add(new TwoTuple<double>(p_margxt * Math.Cos(p_thtot), p_margxt * Math.Sin(p_thtot)));
				p_thtot += p_difftt;
			}
			sect.Shape = new Circle()
			{ 
				R = p_margxt
			};
		}

		public static void Adapt(this SectionSteelLibWrapper.SectionTube sectLib, Section sect)
		{
			sect.Model = sectLib.Name;
			sect.Message = sectLib.Classfication;

			sect.Area = sectLib.A;
			sect.Ix = sectLib.I;
			sect.Iy = sectLib.I;

			var d = sectLib.d;
			var t = sectLib.t;
			// Same formula as the solid circle but with the real wall. For d=100 and t=5,
			// (90/100)⁴=0.6561, so J≈9.82e6·0.3439≈3.38e6, and Asx=π·95/2·5≈746.
			sect.J = Math.PI * Math.Pow(d, 4) / 32 * (1 - Math.Pow((d - 2 * t) / d, 4));

			sect.Asx = Math.PI * (d - t) / 2 * t;
			sect.Asy = sect.Asx;

			//截面圆周点数量
			int p_etap = 16;
			double p_thtot = 0;
			double p_difftt = 2 * Math.PI / (p_etap);

			//Set larger circle of c/s
			double p_margxt = sectLib.d * 0.5;
			// Only the outer circle is traced; the wall thickness reaches the Ring shape but not
			// the vertex list.
			sect.VertexList = new BusinessCollection<TwoTuple<double>>();
			for (int p_alphaat = 0; p_alphaat < p_etap; p_alphaat++)
			{
				sect.VertexList.Add(new TwoTuple<double>(p_margxt * Math.Cos(p_thtot), p_margxt * Math.Sin(p_thtot)));
				p_thtot += p_difftt;
			}

			sect.Shape = new Ring()
			{
				R = p_margxt,
				T = sectLib.t
			};
		}

		public static void Adapt(this SectionSteelLibWrapper.SectionRect sectLib, Section sect)
		{
			sect.Model = sectLib.Name;
			sect.Message = sectLib.Classfication;

			sect.Area = sectLib.A;
			sect.Ix = sectLib.I;
			sect.Iy = sectLib.I;

			var a = sectLib.A;
			// With t=h/2, J=A·t²/3 equals A·h²/12, and Asx=2·h·h/2=h², which is the full area when
			// both sides are h.
			double t = sectLib.h * 0.5;
			var d = sectLib.h;
			sect.J = a * t * t / 3;
			sect.Asx = 2 * d * t;
			sect.Asy = sect.Asx;

			//Design section to 拉弯曲杆几何刚度矩阵program(.f90) of FEGB
			double p_margxt = sectLib.h * 0.5;
			// Four corners at ±h/2, counterclockwise from the lower right, so the section is
			// treated as an h-by-h square; Rect receives only B.
			sect.VertexList = new BusinessCollection<TwoTuple<double>>(new TwoTuple<double>[] { 
				new TwoTuple<double>(p_margxt,-p_margxt),
				new TwoTuple<double>(p_margxt,p_margxt),
				new TwoTuple<double>(-p_margxt,p_margxt),
				new TwoTuple<double>(-p_margxt,-p_margxt)
			});
			sect.Shape = new Rect()
			{
				B=sectLib.h,	
			};
		}

		public static void Adapt(this SectionSteelLibWrapper.SectionTubeRect sectLib, Section sect)
		{
			sect.Model = sectLib.Name;
			sect.Message = sectLib.Classfication;

			sect.Area = sectLib.A;
			sect.Ix = sectLib.I;
			sect.Iy = sectLib.I;

			var a = sectLib.A;
			var t = sectLib.t;
			var d = sectLib.h;
			// Asx=2·h·t counts two walls of height h and thickness t. The outline is the outer
			// h-by-h square only, with no inner loop.
			sect.J = a * t * t / 3;
			sect.Asx = 2 * d * t;
			sect.Asy = sect.Asx;

			//Design section to 拉弯曲杆几何刚度矩阵program(.f90) of FEGB
			double p_margxt = sectLib.h * 0.5;
			sect.VertexList = new BusinessCollection<TwoTuple<double>>(new TwoTuple<double>[] { 
				new TwoTuple<double>(p_margxt,-p_margxt),
				new TwoTuple<double>(p_margxt,p_margxt),
				new TwoTuple<double>(-p_margxt,p_margxt),
				new TwoTuple<double>(-p_margxt,-p_margxt)
			});
			sect.Shape = new SquareLoop()
			{
				B = sectLib.h,
				T = sectLib.t
			};
		}

		public static void Adapt(this SectionSteelLibWrapper.SectionBox sectLib, Section sect)
		{
			sect.Model = sectLib.Name;
			sect.Message = sectLib.Classfication;

			sect.Area = sectLib.A;
			sect.Ix = sectLib.Ix;
			sect.Iy = sectLib.Iy;

			var a = sectLib.A;
			var t = sectLib.t1;
			var d = sectLib.H;

			// Uses t1 for both J and the shear area, and H for the shear height. The outline is a
			// square of side H, while B, t2 and tw go only to the Box shape.
			sect.J = a * t * t / 3;
			sect.Asx = 2 * d * t;
			sect.Asy = sect.Asx;

			//Design section to 拉弯曲杆几何刚度矩阵program(.f90) of FEGB
			double p_margxt = sectLib.H * 0.5;
			sect.VertexList = new BusinessCollection<TwoTuple<double>>(new TwoTuple<double>[] { 
				new TwoTuple<double>(p_margxt,-p_margxt),
				new TwoTuple<double>(p_margxt,p_margxt),
				new TwoTuple<double>(-p_margxt,p_margxt),
				new TwoTuple<double>(-p_margxt,-p_margxt)
			});
			sect.Shape = new Box()
			{
				H = sectLib.H,
				B = sectLib.B,
				T1 = sectLib.t1,
				T2 = sectLib.t2,
				Tw = sectLib.tw
			};
		}

		public static void Adapt(this SectionSteelLibWrapper.SectionL sectLib, Section sect)
		{
			sect.Model = sectLib.Name;
			sect.Message = sectLib.Classfication;

			sect.Area = sectLib.A;
			sect.Ix = sectLib.Ix;
			sect.Iy = sectLib.Iy;

			var a = sectLib.A;
			var t = sectLib.t;
			var d = sectLib.b;
			var h = sectLib.B;
			// Each shear area is 5/6 of one leg's rectangle: Asx comes from the b leg and Asy from
			// the B leg.
			sect.J = a * t * t / 3;
			sect.Asx = 5.0 / 6.0 * d * t;
			sect.Asy = 5.0 / 6.0 * h * t;

			//Design section to 拉弯曲杆几何刚度矩阵program(.f90) of FEGB
			double p_marzyt = sectLib.y0;
			double p_marzye = sectLib.B - sectLib.y0;
			double p_margxt = sectLib.x0;
			double p_margxe = sectLib.b - sectLib.x0;
			double p_etaat = sectLib.t;
			sect.VertexList = new BusinessCollection<TwoTuple<double>>(new TwoTuple<double>[] { 
				new TwoTuple<double>(p_margxe,-p_marzyt),
				new TwoTuple<double>(p_margxe,-p_marzyt+p_etaat),
				new TwoTuple<double>(-p_margxt+p_etaat,-p_marzyt+p_etaat),
				new TwoTuple<double>(-p_margxt+p_etaat,p_marzye),
				new TwoTuple<double>(-p_margxt,p_marzye),
				new TwoTuple<double>(-p_margxt,-p_marzyt)
			});

			sect.Shape = new LShape()
			{
				B = sectLib.B,
				b = sectLib.b,
				T = sectLib.t,
				X0 = sectLib.x0,
				Y0 = sectLib.y0
			};
		}

		public static void Adapt(this SectionSteelLibWrapper.SectionLEQ sectLib, Section sect)
		{
			sect.Model = sectLib.Name;
			sect.Message = sectLib.Classfication;

			sect.Area = sectLib.A;
			sect.Ix = sectLib.Ix;
			sect.Iy = sectLib.Iy;

			var a = sectLib.A;
			var t = sectLib.t;
			var b = sectLib.b;
			sect.J = a * t * t / 3;
			sect.Asx = 5.0 / 6.0 * b * t;
			sect.Asy = sect.Asx;
			//Desisn section to 拉弯曲杆几何刚度矩阵program(.f90) of FEGB
			var a1 = sectLib.b;
			var b1 = sectLib.t;
			var a2 = sectLib.y0;
			// 0.707 approximates 1/√2 and rotates the angle by 45°. Its outer corner then points
			// up on the vertical axis and the legs spread symmetrically downward.
			double sqnt = 0.707;
			var a2u = a2 / sqnt;
			var b2u = (a2 - b1) / sqnt;
			var a1u = a1 * sqnt - a2u;
			var b1u = (a1 - b1) * sqnt - b2u;
			double p_margxt = a1 * sqnt;
			double p_gammat = (a1 - b1) * sqnt;

			// For b=100, t=10, y0=28: a2u≈39.60, b2u≈25.46, a1u≈31.10 and b1u≈38.17. That gives
			// the outer corner at (0, 39.60), toe points at (±70.7, −31.10) and (±63.63, −38.17),
			// and the inner corner at (0, 25.46).
			sect.VertexList = new BusinessCollection<TwoTuple<double>>(new TwoTuple<double>[] {    
						new TwoTuple<double>(p_gammat,-b1u),
						new TwoTuple<double>(p_margxt,-a1u),
						new TwoTuple<double>(0,a2u),
						new TwoTuple<double>(-p_margxt,-a1u),
						new TwoTuple<double>(-p_gammat,-b1u),
						new TwoTuple<double>(0,b2u)
			});
			sect.Shape = new LEqShape()
			{
				B = sectLib.b,
				T = sectLib.t,
				Y0 = sectLib.y0
			};
		}

	}
}
