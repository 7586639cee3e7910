/*
 * Converts member and foundation force effects into the input records of two external calculators
 * and runs them through Link. SolveBeamCol copies a six-component effect, plus fixed design
 * coefficients and the section and steel data, into the shared beam-column input. SolveBase fills
 * the shared base input with the foundation's steps, materials, subsoil data and loads, then
 * writes the computed fa back into the subsoil. The rating overloads only resolve the bar or
 * foundation and the combination type, then forward to these methods. Both input records are
 * static and refilled on each call, and the BeamCol and Base objects are public.
 */
using GBSteelS;
using MatrixT;
using FEMModelUI;
using GBLoadCBS;
using System;

namespace Analysis
{
    /// <summary>
    /// 梁柱求解。
    /// </summary>
    public static class Solver
    {
        /// <summary>
        /// Reused by every SolveBeamCol call; each call rewrites all the fields set below before
        /// Link.
        /// </summary>
        private static BeamColumnWrapper.Input _inputBeam = new BeamColumnWrapper.Input();
        /// <summary>
        /// Public calculator instance; callers read its results after SolveBeamCol returns.
        /// </summary>
        public static BeamColumnWrapper.BeamColumn BeamCol = new BeamColumnWrapper.BeamColumn();
        private static BaseWrapper.Input _inputBase = new BaseWrapper.Input();
        public static BaseWrapper.Base Base = new BaseWrapper.Base();

        /// <summary>
        /// 将梁效应转换成梁柱计算对象输入。
        /// </summary>
        public static void SolveBeamCol(this Bar barUI, SixDouble force, bool isSeismic, SteelDesignation steel)
        {
            // The bar length is used as both effective lengths l0x and l0y below.
            var length = barUI.Length();
            // The local X axis is treated as the member axis: the moment about Z becomes Mx, the
            // moment about Y becomes My and the moment about X becomes torsion.
            _inputBeam.Mx = force.Rotary.Z;
            _inputBeam.My = force.Rotary.Y;
            _inputBeam.T = force.Rotary.X;
            _inputBeam.Vx = force.Axial.Z;
            _inputBeam.Vy = force.Axial.Y;
            // The sign is flipped, so Axial.X = -200 gives N = 200.
            _inputBeam.N = -force.Axial.X;
            _inputBeam.IsSeismic = isSeismic;

            // Fixed at 0.75 whatever isSeismic is; the flag is passed on separately.
            _inputBeam.gammaRE = 0.75;//承载力抗震调整系数。
            // All four equivalent moment factors are fixed at 1 and do not depend on the member's
            // end moments.
            _inputBeam.betamx = 1;//压弯构件等效弯矩系数。
            _inputBeam.betamy = 1;
            _inputBeam.betatx = 1;
            _inputBeam.betaty = 1;
            _inputBeam.l0x = length;//构件计算轴长度。
            _inputBeam.l0y = length;
            // Fixed values for every section type.
            _inputBeam.gammax =1.05;//截面塑性发展系数
            _inputBeam.gammay = 1.2;

            var section = barUI.Section;
            _inputBeam.TypeSection = section.Message;
            _inputBeam.Section = section.Model;
            _inputBeam.CoefSection = 0.95;
            _inputBeam.CoefModulus = 0.95;
            // Passes the enum's numeric value, so the calculator's steel index depends on the
            // declaration order of SteelDesignation.
            _inputBeam.IndexSteel = (int)steel;
            _inputBeam.CoefSteelStrength = 1.0;
            _inputBeam.lamdaPermit = 150;

            BeamCol.Link(_inputBeam);
        }

        /// <summary>
        /// Uses the rating's own bar and effect; the seismic flag comes from its combination.
        /// </summary>
        public static void SolveBeamCol(this BeamEffectRating rating, SteelDesignation steel)
        {
            rating.Bar.SolveBeamCol(rating.Effect, rating.Comb.IsSeismic(), steel);
        }

        public static void SolveBase(this SupportEffectRating rating)
        {
            // isNormComb is true only when the combination stored under rating.Comb.Id in
            // Check.CaseCombUIDict has the type NormalCombination.
            rating.Foundation.SolveBase((SixDouble)rating.Effect, Check.CaseCombUIDict[rating.Comb.Id].Type == LoadCombinationType.NormalCombination);
        }

        public static void SolveBase(this ModelData.Foundation founda, SixDouble force, bool isNormComb)
        {
            // Zero-based step index, so a three-step foundation gives 2.
            _inputBase.m_idxSteps = founda.CountStep - 1;
            _inputBase.m_bLstStl = true;
            _inputBase.m_bSeism = false;
            _inputBase.m_bZeroPressArea = true;
            _inputBase.m_bHasShortCol = true;
            // 0 for a normal combination and 1 for any other type.
            _inputBase.m_idxSglLoadType = isNormComb ? 0 : 1;
            // Ground and column elevations are fixed at 0 here. The UIData overload instead
            // derives the column elevation from the step heights.
            _inputBase.m_fElevGnd = 0;
            _inputBase.m_fElevFnd = founda.EL;
            _inputBase.m_fElevCol = 0;
            // The concrete class enum is offset by 2, so enum value 1 gives index 3. The column
            // uses the same grade.
            _inputBase.m_idxFndCongrade = (int)founda.ClassConc + 2;
            _inputBase.m_idxColCongrade = _inputBase.m_idxFndCongrade;
            _inputBase.m_idxStllevel = (int)founda.ClassBar;
            _inputBase.m_fCoefSeism = 1;
            _inputBase.m_fRou_min = founda.RhoMin;
            _inputBase.m_fModefiedBearCap = founda.Subsoil.Fa;
            _inputBase.m_fAveWeight = founda.Gamma;
            _inputBase.m_fAs = founda.As;
            //~外荷载。
            _inputBase.m_fN = force.Axial.Z;
            _inputBase.m_fVx = force.Axial.X;
            _inputBase.m_fVy = force.Axial.Y;
            _inputBase.m_fMx = force.Rotary.X;
            _inputBase.m_fMy = force.Rotary.Y;
            //~土性指标输入。
            MiveTia.Subsoil subsoil = founda.Subsoil;
            _inputBase.IsCalFa = subsoil.IsSolveFa;
            _inputBase.m_fBearCapacity = subsoil.Fak;
            _inputBase.m_fEitab = subsoil.EtaB;
            _inputBase.m_fEitad = subsoil.EtaD;
            _inputBase.m_fWeight = subsoil.Gamma;
            _inputBase.m_fAveWeightSoil = subsoil.GammaM;
            //~基础尺寸。
            //底短柱。
            _inputBase.b = 400;
            _inputBase.l = 400;
            _inputBase.b0 = 400;
            _inputBase.l0 = 400;
            //第一阶段。
            _inputBase.l1 = (founda.Step1.X * 1000 - _inputBase.l) * 0.5;
            _inputBase.b1 = (founda.Step1.Y * 1000 - _inputBase.b) * 0.5;
            _inputBase.h1 = founda.Step1.Z * 1000;
            //第二阶段。
            _inputBase.l2 = (founda.Step2.X - founda.Step1.X) * 1000 * 0.5;
            _inputBase.b2 = (founda.Step2.Y - founda.Step1.Y) * 1000 * 0.5;
            _inputBase.h2 = founda.Step2.Z * 1000;
            //第三阶段。
            _inputBase.l3 = (founda.Step3.X - founda.Step2.X) * 1000 * 0.5;
            _inputBase.b3 = (founda.Step3.Y - founda.Step2.Y) * 1000 * 0.5;
            _inputBase.h3 = founda.Step3.Z * 1000;

            // The calculator reads the input record here; fa is only read from Base after this
            // call.
            Base.Link(_inputBase);

            // Writes the computed bearing capacity back onto the shared subsoil object.
            founda.Subsoil.Fa = Base.fa;
        }

        /// <summary>
        /// 将梁效应转换成梁柱计算对象输入。
        /// </summary>
        /// <param name="rating">梁效应代号。</param>
        public static void SolveBeamCol(this BeamEffectRatingOld rating, SteelDesignation steel)
        {
            // Same as the newer overload, but the bar is looked up through the model adapter from
            // the beam member.
            Modeller.ModelAdapter.GetBar(rating.Member).SolveBeamCol(rating.Effect, rating.Comb.IsSeismic(), steel);
        }

        public static void SolveBase(this SupportEffectRatingOld rating)
        {
            // The foundation and the combination are both looked up through the adapter.
            Modeller.ModelAdapter.GetFounda(rating.Member).SolveBase((SixDouble)rating.Effect, Modeller.ModelAdapter.GetCaseComb(rating.Comb).Type == LoadCombinationType.NormalCombination);
        }

        public static void SolveBase(this UIData.Foundation founda, SixDouble force, bool isNormComb)
        {
            _inputBase.m_idxSteps = founda.CountStep - 1;
            _inputBase.m_bLstStl = true;
            _inputBase.m_bSeism = false;
            _inputBase.m_bZeroPressArea = true;
            _inputBase.m_bHasShortCol = false;
            _inputBase.m_idxSglLoadType = isNormComb ? 0 : 1;
            _inputBase.m_fElevGnd = 0;
            _inputBase.m_fElevFnd = founda.EL;
            // Column elevation is the foundation elevation plus the heights of the steps in use.
            // For example, EL = -2.0, Step1.Z = 0.6, Step2.Z = 0.4 and CountStep = 2 give -1.0.
            _inputBase.m_fElevCol = founda.EL + founda.Step1.Z;
            if (founda.CountStep > 1) { _inputBase.m_fElevCol += founda.Step2.Z; }
            if (founda.CountStep > 2) { _inputBase.m_fElevCol += founda.Step3.Z; }
            _inputBase.m_idxFndCongrade = (int)founda.ClassConc + 2;
            _inputBase.m_idxColCongrade = _inputBase.m_idxFndCongrade;
            _inputBase.m_idxStllevel = (int)founda.ClassBar;
            _inputBase.m_fCoefSeism = 1;
            _inputBase.m_fRou_min = founda.RhoMin;
            _inputBase.m_fModefiedBearCap = founda.Subsoil.Fa;
            _inputBase.m_fAveWeight = founda.Gamma;
            _inputBase.m_fAs = founda.As;
            //~外荷载。
            _inputBase.m_fN = force.Axial.Z;
            _inputBase.m_fVx = force.Axial.X;
            _inputBase.m_fVy = force.Axial.Y;
            _inputBase.m_fMx = force.Rotary.X;
            _inputBase.m_fMy = force.Rotary.Y;
            //~土性指标输入。
            MiveTia.Subsoil subsoil = founda.Subsoil;
            _inputBase.IsCalFa = subsoil.IsSolveFa;
            _inputBase.m_fBearCapacity = subsoil.Fak;
            _inputBase.m_fEitab = subsoil.EtaB;
            _inputBase.m_fEitad = subsoil.EtaD;
            _inputBase.m_fWeight = subsoil.Gamma;
            _inputBase.m_fAveWeightSoil = subsoil.GammaM;
            //~基础尺寸。
            //底短柱。
            _inputBase.b = 400;
            _inputBase.l = 400;
            _inputBase.b0 = 400;
            _inputBase.l0 = 400;
            //第一阶段。
            _inputBase.l1 = (founda.Step1.X * 1000 - _inputBase.l) * 0.5;
            _inputBase.b1 = (founda.Step1.Y * 1000 - _inputBase.b) * 0.5;
            _inputBase.h1 = founda.Step1.Z * 1000;
            //第二阶段。
            _inputBase.l2 = (founda.Step2.X - founda.Step1.X) * 1000 * 0.5;
            _inputBase.b2 = (founda.Step2.Y - founda.Step1.Y) * 1000 * 0.5;
            _inputBase.h2 = founda.Step2.Z * 1000;
            //第三阶段。
            _inputBase.l3 = (founda.Step3.X - founda.Step2.X) * 1000 * 0.5;
            _inputBase.b3 = (founda.Step3.Y - founda.Step2.Y) * 1000 * 0.5;
            _inputBase.h3 = founda.Step3.Z * 1000;

            //~调用dll计算。
            Base.Link(_inputBase);

            // As in the ModelData overload, the subsoil Fa is both an input and the output of this
            // call.
            founda.Subsoil.Fa = Base.fa;
        }
    }
}
