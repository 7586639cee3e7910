/*
 * Rates the steel bars and the support foundations of every rack from combined load effects, and
 * writes the governing results into the Data lists the user sees. Bar finds the controlling
 * end-point effect of each bar for strength and for X and Y stability, then solves those effects
 * again to build the strength, slenderness and stability rows. Foundation passes each support
 * reaction combination through the base solver and nine raters, keeps one controlling rating per
 * check in the static collections, turns them into rating rows, and then sets each foundation's X
 * and Y reinforcement from the flexural rows. Every rater and converter reads the Solver.BeamCol
 * or Solver.Base left by the latest Solver call, so each must come straight after its matching
 * solve.
 */
using System;
using System.Collections.Generic;
using CommonT;
using FEMModel;
using FEMModelUI;
using GBLoadCBS;
using GBConcreteS;
using GBSteelS;
using GUIT;
using MatrixT;
using Modeller;
using UIData;
using Support = FEMModel.Support;
using Joint = FEMModelUI.Joint;

using System.Linq;

namespace Analysis {
    /// <summary>
    /// All results are held in static fields shared by every caller, so each run of Bar or
    /// Foundation replaces or refills the previous results.
    /// </summary>
    public static class CheckOld {
        #region Rating
        /// <summary>
        /// One controlling strength rating per bar, in RackList then BarList order, assigned as an
        /// array by Bar; the slenderness rows are also built from these entries.
        /// </summary>
        public static IEnumerable<BeamEffectRatingOld> Strengths;
        /// <summary>
        /// Same shape as Strengths, but each entry is the controlling effect for X stability;
        /// StabilityYs holds the Y counterpart.
        /// </summary>
        public static IEnumerable<BeamEffectRatingOld> StabilityXs;
        public static IEnumerable<BeamEffectRatingOld> StabilityYs;

        /// <summary>
        /// SearchExtremeBase appends at most one controlling rating per support to each of these
        /// nine collections, in rack then support order; Foundation clears all of them before
        /// refilling.
        /// </summary>
        public static ICollection<SupportEffectRatingOld> Pmins = new LinkedList<SupportEffectRatingOld>();
        public static ICollection<SupportEffectRatingOld> Pmaxs = new LinkedList<SupportEffectRatingOld>();
        public static ICollection<SupportEffectRatingOld> PunchingXs = new LinkedList<SupportEffectRatingOld>();
        public static ICollection<SupportEffectRatingOld> PunchingYs = new LinkedList<SupportEffectRatingOld>();
        public static ICollection<SupportEffectRatingOld> ShearXs = new LinkedList<SupportEffectRatingOld>();
        public static ICollection<SupportEffectRatingOld> ShearYs = new LinkedList<SupportEffectRatingOld>();
        public static ICollection<SupportEffectRatingOld> LocalCompressions = new LinkedList<SupportEffectRatingOld>();
        public static ICollection<SupportEffectRatingOld> FlexuralXs = new LinkedList<SupportEffectRatingOld>();
        public static ICollection<SupportEffectRatingOld> FlexuralYs = new LinkedList<SupportEffectRatingOld>();
        #endregion

        /// <summary>
        /// 钢构件
        /// </summary>
        public static void Bar(Data data) {
            // Bars of all racks are flattened into one array, so the three searches below walk the
            // bars in the same order.
            var barUIs = data.RackList.
                SelectMany(rack => rack.BarList).ToArray();
            var steel = data.SteelMain;
            // Each search looks only at 基本组合 combinations, and the lambda captures the bar and
            // steel grade. ToArray runs the search once here, so later Selects over the result do
            // not run the solver again.
            Strengths = barUIs.Select(barUI => barUI.SearchExtreme(LoadCombinationType.基本组合, (force, isSeismic) => RateStrength(force, isSeismic, barUI, steel))).ToArray();
            StabilityXs = barUIs.Select(barUI => barUI.SearchExtreme(LoadCombinationType.基本组合, (force, isSeismic) => RateStabilityX(force, isSeismic, barUI, steel))).ToArray();
            StabilityYs = barUIs.Select(barUI => barUI.SearchExtreme(LoadCombinationType.基本组合, (force, isSeismic) => RateStabilityY(force, isSeismic, barUI, steel))).ToArray();

            // Each conversion solves the stored effect again, because Solver.BeamCol keeps only
            // the result of the last solve.
            data.RatingStrengthList = new BusinessCollection<BarRating>(Strengths.Select(strength => strength.ToRatingUIStrength(steel)));
            // Both slenderness lists come from the strength-controlling effects; no separate
            // search is made for slenderness.
            data.RatingSlendernessRatioList = new BusinessCollection<BarRating>(Strengths.Select(strength => strength.ToRatingUISlendernessRatioX(steel)));
            data.RatingSlendernessRatioYList = new BusinessCollection<BarRating>(Strengths.Select(strength => strength.ToRatingUISlendernessRatioY(steel)));
            data.RatingStabilityXList = new BusinessCollection<BarRating>(StabilityXs.Select(stabilityX => stabilityX.ToRatingUIStabilityX(steel)));
            data.RatingStabilityYList = new BusinessCollection<BarRating>(StabilityYs.Select(stabilityY => stabilityY.ToRatingUIStabilityY(steel)));
        }

        /// <summary>
        /// 基础设计
        /// </summary>
        public static void Foundation(Data data) {
            // The clears are required because SearchExtremeBase only appends; without them a
            // second run would add a duplicate row for every support.
            Pmins.Clear();
            Pmaxs.Clear();
            PunchingXs.Clear();
            PunchingYs.Clear();
            ShearXs.Clear();
            ShearYs.Clear();
            LocalCompressions.Clear();
            FlexuralXs.Clear();
            FlexuralYs.Clear();
            // Every support of every rack is searched; each one adds to a collection only when
            // GetControlling returns a non-null rating.
            data.RackList.ForAll(rack => rack.SupportList.ForAll(supportUI => SearchExtremeBase(supportUI, rack)));
            // Each list gets one row per stored rating, in the same order, and each row is solved
            // again by its converter.
            data.RatingPminList = new BusinessCollection<FoundationRating>(Pmins.Select(pmin => ToRatingUIPmin(pmin)));
            data.RatingPmaxList = new BusinessCollection<FoundationRating>(Pmaxs.Select(pmax => ToRatingUIPmax(pmax)));
            data.RatingPunchingXList = new BusinessCollection<FoundationRating>(PunchingXs.Select(punching => ToRatingUIPunchingX(punching)));
            data.RatingPunchingYList = new BusinessCollection<FoundationRating>(PunchingYs.Select(punching => ToRatingUIPunchingY(punching)));
            data.RatingShearXList = new BusinessCollection<FoundationRating>(ShearXs.Select(shear => ToRatingUIShearX(shear)));
            data.RatingShearYList = new BusinessCollection<FoundationRating>(ShearYs.Select(shear => ToRatingUIShearY(shear)));
            data.RatingLocalCompressionList = new BusinessCollection<FoundationRating>(LocalCompressions.Select(compression => ToRatingUILocalCompression(compression)));
            data.ResultFlexuralXList = new BusinessCollection<FoundationAs>(FlexuralXs.Select(flexural => ToRatingUIFlexuralX(flexural)));
            data.ResultFlexuralYList = new BusinessCollection<FoundationAs>(FlexuralYs.Select(flexural => ToRatingUIFlexuralY(flexural)));

            // This must run after the flexural result lists are assigned above, since InitBar
            // reads them. SetBarDistanceLayout is called before either bar is set.
            data.FoundationList.ForAll(foundation => {
                foundation.SetBarDistanceLayout();
                InitBar(foundation, foundation.BarX, data.ResultFlexuralXList);
                InitBar(foundation, foundation.BarY, data.ResultFlexuralYList);
            });
        }
        
        /// <summary>
        /// Sets one reinforcement direction of a foundation from the flexural rows that belong to
        /// it. Among valid rows it keeps the largest Actual together with that row's Diam and
        /// Spacing. For example, rows of 500 (diam 12, spacing 200) and 650 (diam 14, spacing 150)
        /// give AreaRequire 650, Diam 14 and Spacing 150.
        /// </summary>
        private static void InitBar(this Foundation foundation, ReinforcementSpacing bar, IEnumerable<FoundationAs> results) {
            // The bar counts as valid until a matching row marked invalid is found.
            bar.IsValid = true;
            var isFirst = true;
            double areaRequire = 0;
            int diam = 0;
            double spacing = 0;
            foreach (var result in results)
                if ((object)result.Foundation == (object)foundation) {
                    var areaActual = result.Actual;
                    var isValid = result.IsValid;
                    if (isValid) {
                        // isFirst lets the first valid row be taken even when its Actual is not
                        // above the starting value of 0.
                        if (isFirst || areaRequire < areaActual) {
                            areaRequire = areaActual;
                            diam = result.Diam;
                            spacing = result.Spacing;
                        }
                        isFirst = false;
                    }
                    else {
                        // A single invalid row marks the whole bar invalid and stops the scan;
                        // values picked from earlier rows are then dropped.
                        bar.IsValid = false;
                        break;
                    }
                }

            // When no row matches this foundation, the bar stays valid and gets an area, diameter
            // and spacing of zero.
            if (bar.IsValid) {
                bar.AreaRequire = areaRequire;
                bar.Diam = diam;
                bar.Spacing = spacing;
            }
        }

        #region Bar
        /// <summary>
        /// The rating is the reserve fraction of the allowable stress. For example, fPermit 215 and
        /// sigmaStrength 172 give (215 - 172) / 215 = 0.2, and the value goes negative once stress
        /// exceeds fPermit. An fPermit of zero gives an infinite or NaN double rather than an
        /// exception.
        /// </summary>
        private static double RateStrength(SixDouble force, bool isSeismic, Bar barUI, SteelDesignation steel) {
            // The solve must come before BeamCol is read, because BeamCol is shared state that
            // each solve overwrites.
            Solver.SolveBeamCol(barUI, force, isSeismic, steel);
            var beamCol = Solver.BeamCol;
            return (beamCol.fPermit - beamCol.sigmaStrength) / beamCol.fPermit;
        }
        /// <summary>
        /// Same reserve-fraction formula as RateStrength, using the X stability stress.
        /// </summary>
        private static double RateStabilityX(SixDouble force, bool isSeismic, Bar barUI, SteelDesignation steel) {
            Solver.SolveBeamCol(barUI, force, isSeismic, steel);
            var beamCol = Solver.BeamCol;
            return (beamCol.fPermit - beamCol.sigmaStabilityX) / beamCol.fPermit;
        }
        /// <summary>
        /// Same reserve-fraction formula, using the Y stability stress.
        /// </summary>
        private static double RateStabilityY(SixDouble force, bool isSeismic, Bar barUI, SteelDesignation steel) {
            Solver.SolveBeamCol(barUI, force, isSeismic, steel);
            var beamCol = Solver.BeamCol;
            return (beamCol.fPermit - beamCol.sigmaStabilityY) / beamCol.fPermit;
        }
        #endregion

        #region Rate
        /// <summary>
        /// A foundation rater reads the state left in Solver.Base by the latest SolveBase; the
        /// action parameter is not used by any rater here. It returns a state, writes the rating,
        /// and writes step as the index of the governing list entry, or -1 when there is none.
        /// </summary>
        private delegate RatingState RateDel(SixDouble action, out double rating, out int step);
        /// <summary>
        /// Takes pkmin itself when it is positive; otherwise takes the negated zero-stress ratio,
        /// so a ratio of 0.1 gives -0.1. The state is 规定值 in both cases.
        /// </summary>
        private static RatingState RatePmin(SixDouble force, out double rating, out int step) {
            var bas = Solver.Base;
            step = -1;
            rating = bas.pkmin > 0 ? bas.pkmin : -bas.fZeroStressRatio;
            return RatingState.规定值;
        }
        private static RatingState RatePmax(SixDouble force, out double rating, out int step) {
            step = -1;
            var bas = Solver.Base;
            if (bas.IsValidSubgrade) {
                // The smaller of the two reserve fractions governs. For example, fa 200 with pk
                // 150 gives 0.25, and famax 240 with pkmax 216 gives 0.1, so the rating is 0.1.
                rating = Math.Min((bas.fa - bas.pk) / bas.fa, (bas.famax - bas.pkmax) / bas.famax);
                return RatingState.规定值;
            }
            else {
                // When IsValidSubgrade is false, the rating is 0 and the state is 算法问题.
                rating = 0;
                return RatingState.算法问题;
            }
        }
        private static RatingState RatePunchingX(SixDouble force, out double rating, out int step) {
            step = -1;
            rating = 0;
            var bas = Solver.Base;
            if (bas.IsValidPunching) {
                var isFirst = true;
                // Keeps the smallest reserve fraction and its index. For example, Fcx [100, 80]
                // and Flx [50, 60] give [0.5, 0.25], so rating 0.25 and step 1. An empty list
                // leaves rating 0 and step -1.
                for (int i = 0; i < bas.FlxList.Count; i++) {
                    var r = (bas.FcxList[i] - bas.FlxList[i]) / bas.FcxList[i];
                    if (isFirst || rating > r) {
                        rating = r;
                        step = i;
                        isFirst = false;
                    }
                }
                // Even when IsIgnorePunching is set, the rating is still computed; only the state
                // becomes 忽略.
                return bas.IsIgnorePunching ? RatingState.忽略 : RatingState.规定值;
            }
            else {
                return RatingState.算法问题;
            }
        }
        /// <summary>
        /// Mirrors RatePunchingX, using FlyList and FcyList.
        /// </summary>
        private static RatingState RatePunchingY(SixDouble force, out double rating, out int step) {
            step = -1;
            rating = 0;
            var bas = Solver.Base;
            if (bas.IsValidPunching) {
                var isFirst = true;
                for (int i = 0; i < bas.FlyList.Count; i++) {
                    var r = (bas.FcyList[i] - bas.FlyList[i]) / bas.FcyList[i];
                    if (isFirst || rating > r) {
                        rating = r;
                        step = i;
                        isFirst = false;
                    }
                }
                return bas.IsIgnorePunching ? RatingState.忽略 : RatingState.规定值;
            }
            else {
                return RatingState.算法问题;
            }
        }
        /// <summary>
        /// Same minimum-reserve scan on VxList and VcxList. It is gated by IsValidPunching, and
        /// IsIgnoreShear decides whether the state is 忽略.
        /// </summary>
        private static RatingState RateShearX(SixDouble force, out double rating, out int step) {
            step = -1;
            rating = 0;
            var bas = Solver.Base;
            if (bas.IsValidPunching) {
                var isFirst = true;
                for (int i = 0; i < bas.VxList.Count; i++) {
                    var r = (bas.VcxList[i] - bas.VxList[i]) / bas.VcxList[i];
                    if (isFirst || rating > r) {
                        rating = r;
                        step = i;
                        isFirst = false;
                    }
                }
                return bas.IsIgnoreShear ? RatingState.忽略 : RatingState.规定值;
            }
            else {
                return RatingState.算法问题;
            }
        }
        /// <summary>
        /// Mirrors RateShearX, using VyList and VcyList.
        /// </summary>
        private static RatingState RateShearY(SixDouble force, out double rating, out int step) {
            step = -1;
            rating = 0;
            var bas = Solver.Base;
            if (bas.IsValidPunching) {
                var isFirst = true;
                for (int i = 0; i < bas.VyList.Count; i++) {
                    var r = (bas.VcyList[i] - bas.VyList[i]) / bas.VcyList[i];
                    if (isFirst || rating > r) {
                        rating = r;
                        step = i;
                        isFirst = false;
                    }
                }
                return bas.IsIgnoreShear ? RatingState.忽略 : RatingState.规定值;
            }
            else {
                return RatingState.算法问题;
            }
        }
        private static RatingState RateLocalCompression(SixDouble force, out double rating, out int step) {
            step = -1;
            var bas = Solver.Base;
            if (bas.IsValidPunching) {
                // A single reserve fraction is used here; for example, Fc 1000 and Fl 600 give
                // 0.4.
                rating = (bas.Fc - bas.Fl) / bas.Fc;
                return RatingState.规定值;
            }
            else {
                rating = 0;
                return RatingState.算法问题;
            }
        }
        private static RatingState RateFlexuralX(SixDouble force, out double rating, out int step) {
            step = -1;
            rating = 0;
            var bas = Solver.Base;
            if (bas.IsValidPunching) {
                var isFirst = true;
                for (int i = 0; i < bas.AsxList.Count; i++) {
                    // Negating the area makes the smallest r mark the largest required steel. For
                    // example, AsxList [300, 450] gives r values -300 and -450, so rating -450 and
                    // step 1.
                    var r = -bas.AsxList[i];
                    if (isFirst || rating > r) {
                        rating = r;
                        step = i;
                        isFirst = false;
                    }
                }
                // A valid result is always 规定值; no ignore flag applies to flexure.
                return RatingState.规定值;
            }
            else {
                return RatingState.算法问题;
            }
        }
        /// <summary>
        /// Mirrors RateFlexuralX, using AsyList.
        /// </summary>
        private static RatingState RateFlexuralY(SixDouble force, out double rating, out int step) {
            step = -1;
            rating = 0;
            var bas = Solver.Base;
            if (bas.IsValidPunching) {
                var isFirst = true;
                for (int i = 0; i < bas.AsyList.Count; i++) {
                    var r = -bas.AsyList[i];
                    if (isFirst || rating > r) {
                        rating = r;
                        step = i;
                        isFirst = false;
                    }
                }
                return RatingState.规定值;
            }
            else {
                return RatingState.算法问题;
            }
        }
        #endregion

        #region SearchExtreme
        /// <summary>
        /// Builds one rating for every matching combination at the start and end station of every
        /// element of the bar's beam, scores each with the given rate function, and returns the one
        /// GetControlling picks.
        /// </summary>
        private static BeamEffectRatingOld SearchExtreme(this Bar barUI, LoadCombinationType matchComb, Func<SixDouble, bool, double> rate) {
            var beam = barUI.GetBeam();
            // indexLast is the last station index, so only Effect[0] and Effect[indexLast] are
            // rated and stations in between are skipped.
            var indexLast = ElementLine.CountStop - 1;
            // Pairs each element with each of its internal-force combinations, so every candidate
            // still knows its combination.
            var ret = beam.Elements.SelectMany(element => element.ForceInt.Combs, // 每个内力组合
                (element, forceOfComb) => new { element, forceOfComb }).
                Where(a => a.forceOfComb.Comb.GetCaseComb().Type == matchComb).
                SelectMany(a => new[] { a.forceOfComb.Effect[0], a.forceOfComb.Effect[indexLast] }, // 只考虑每个单元的起终点
                (a, force) => new BeamEffectRatingOld() { // 组合荷载效应
                    Member = beam,
                    Comb = a.forceOfComb.Comb,
                    Effect = force,
                    State = RatingState.规定值,
                    RF = rate(force, a.forceOfComb.Comb.IsSeismic()),
                }).ToArray();
            // GetControlling works on the base rating type, so its result is cast back here.
            return (BeamEffectRatingOld)ret.GetControlling();
        }

        /// <summary>
        /// Wraps one reaction combination as a support rating and runs the rater only when the
        /// combination type matches the rater's required type.
        /// </summary>
        private static SupportEffectRatingOld GetRating(
            this Support support, Rack rack, EffectOfComb<SixDoubleEffect> forceOfComb, Tuple<LoadCombinationType, RateDel> rater) {
            var ret = new SupportEffectRatingOld() {
                Rack = rack,
                Member = support,
                Comb = forceOfComb.Comb,
                Effect = forceOfComb.Effect
            };
            // The out arguments write straight into the RF and Step fields of ret. For a type that
            // does not match, the state is 忽略 and RF and Step keep their defaults.
            if (forceOfComb.Comb.GetCaseComb().Type == rater.Item1)
                ret.State = rater.Item2(forceOfComb.Effect, out ret.RF, out ret.Step);
            else
                ret.State = RatingState.忽略;
            return ret;
        }

        /// <summary>
        /// Rates one support against every reaction combination and adds the controlling rating of
        /// each of the nine checks to its static collection.
        /// </summary>
        public static void SearchExtremeBase(this Joint jointUI, Rack rack) {
            var hws = LoadCombinationType.基础荷载;
            var usualComb = LoadCombinationType.基本组合;
            // The two uplift and pressure raters need 基础荷载 combinations; the other seven need
            // 基本组合. Their positions here must match the indexes in checkActions.
            var raters = new[] {
                Tuple.Create(hws, new RateDel(RatePmin)),
                Tuple.Create(hws, new RateDel(RatePmax)),
                Tuple.Create(usualComb, new RateDel(RatePunchingX)),
                Tuple.Create(usualComb, new RateDel(RatePunchingY)),
                Tuple.Create(usualComb, new RateDel(RateShearX)),
                Tuple.Create(usualComb, new RateDel(RateShearY)),
                Tuple.Create(usualComb, new RateDel(RateLocalCompression)),
                Tuple.Create(usualComb, new RateDel(RateFlexuralX)),
                Tuple.Create(usualComb, new RateDel(RateFlexuralY)),
            };
            // Item2 is the position of the matching rater in each per-combination list; changing
            // the order of either array without the other would file ratings under the wrong
            // check.
            var checkActions = new[] {
                Tuple.Create(Pmins, 0), 
                Tuple.Create(Pmaxs, 1),
                Tuple.Create(PunchingXs, 2), 
                Tuple.Create(PunchingYs, 3),
                Tuple.Create(ShearXs, 4), 
                Tuple.Create(ShearYs, 5), 
                Tuple.Create(LocalCompressions, 6),
                Tuple.Create(FlexuralXs, 7),
                Tuple.Create(FlexuralYs, 8),
            };
            // One inner list per reaction combination, each holding the nine ratings in rater
            // order.
            var combs = new List<List<SupportEffectRatingOld>>();

            var support = jointUI.GetSupport();
            support.Reaction.Combs.ForAll(forceOfComb => {
                // The base must be solved before the raters run, since they read Solver.Base; the
                // flag is true only for 基础荷载 combinations.
                Solver.SolveBase(jointUI.GetFounda(), forceOfComb.Effect, forceOfComb.Comb.GetCaseComb().Type == LoadCombinationType.基础荷载);
                combs.Add(raters.Select(rater => support.GetRating(rack, forceOfComb, rater)).ToList());
            });
            checkActions.ForAll(itemCheck => {
                // Collects the same check from every combination, including ones marked 忽略, and
                // lets GetControlling choose; a null result adds nothing.
                var rating = combs.Select(comb => comb[itemCheck.Item2]).GetControlling();
                if (rating != null)
                    itemCheck.Item1.Add((SupportEffectRatingOld)rating);
            });
        }
        #endregion

        #region ToRating
        /// <summary>
        /// Solves the stored controlling effect again and reports stress, allowable stress and the
        /// solver's OK flag for the bar.
        /// </summary>
        private static BarRating ToRatingUIStrength(this BeamEffectRatingOld rating, SteelDesignation steel) {
            Solver.SolveBeamCol(rating, steel);
            var beamCol = Solver.BeamCol;
            return new BarRating(rating.Member.GetBar(), beamCol.sigmaStrength, beamCol.fPermit, beamCol.IsOKStrength);
        }

        /// <summary>
        /// Reports the X slenderness ratio against its limit; the effect comes from the strength
        /// search.
        /// </summary>
        private static BarRating ToRatingUISlendernessRatioX(this BeamEffectRatingOld rating, SteelDesignation steel) {
            Solver.SolveBeamCol(rating, steel);
            var beamCol = Solver.BeamCol;
            return new BarRating(rating.Member.GetBar(), beamCol.lamdaX, beamCol.lamdaPermitX, beamCol.IsOklamdaX);
        }
        /// <summary>
        /// Y counterpart of the X slenderness row.
        /// </summary>
        private static BarRating ToRatingUISlendernessRatioY(this BeamEffectRatingOld rating, SteelDesignation steel) {
            Solver.SolveBeamCol(rating, steel);
            var beamCol = Solver.BeamCol;
            return new BarRating(rating.Member.GetBar(), beamCol.lamdaY, beamCol.lamdaPermitY, beamCol.IsOklamdaY);
        }

        /// <summary>
        /// Reports the X stability stress against fPermit.
        /// </summary>
        private static BarRating ToRatingUIStabilityX(this BeamEffectRatingOld rating, SteelDesignation steel) {
            Solver.SolveBeamCol(rating, steel);
            var beamCol = Solver.BeamCol;
            return new BarRating(rating.Member.GetBar(), beamCol.sigmaStabilityX, beamCol.fPermit, beamCol.IsOKStabilityX);
        }

        /// <summary>
        /// Reports the Y stability stress against fPermit.
        /// </summary>
        private static BarRating ToRatingUIStabilityY(this BeamEffectRatingOld rating, SteelDesignation steel) {
            Solver.SolveBeamCol(rating, steel);
            var beamCol = Solver.BeamCol;
            return new BarRating(rating.Member.GetBar(), beamCol.sigmaStabilityY, beamCol.fPermit, beamCol.IsOKStabilityY);
        }

        /// <summary>
        /// The subgrade is always reported as valid. The proportion is 0 when pkmin is positive,
        /// otherwise the zero-stress ratio, checked against a fixed 0.15; a ratio of 0.12 passes
        /// and 0.2 fails.
        /// </summary>
        private static FoundationRating ToRatingUIPmin(SupportEffectRatingOld rating) {
            Solver.SolveBase(rating);
            var baseUI = Solver.Base;
            var isValidSubgrade = true;
            var proportion = baseUI.pkmin > 0 ? 0 : baseUI.fZeroStressRatio;
            var bearingStrength = 0.15;
            return new FoundationRating(rating.Rack, rating.Member.GetJointUI(), rating.Member.GetFounda(),
                isValidSubgrade, proportion, bearingStrength, proportion <= bearingStrength);
        }

        private static FoundationRating ToRatingUIPmax(SupportEffectRatingOld rating) {
            Solver.SolveBase(rating);
            var baseUI = Solver.Base;
            var isValidSubgrade = baseUI.IsValidSubgrade;
            double proportion, bearingStrength;
            if (isValidSubgrade) {
                // The pair with the higher demand-to-capacity ratio is reported. For example,
                // 150/200 = 0.75 against 216/240 = 0.9 reports pkmax 216 and famax 240.
                if (baseUI.pk / baseUI.fa > baseUI.pkmax / baseUI.famax) {
                    proportion = baseUI.pk;
                    bearingStrength = baseUI.fa;
                }
                else {
                    proportion = baseUI.pkmax;
                    bearingStrength = baseUI.famax;
                }
            } else {
                // An invalid subgrade reports 0 against 0, so the last argument is true while the
                // validity argument is false.
                proportion = 0;
                bearingStrength = 0;
            }
            return new FoundationRating(rating.Rack, rating.Member.GetJointUI(), rating.Member.GetFounda(),
                isValidSubgrade, proportion, bearingStrength, proportion <= bearingStrength);
        }
        /// <summary>
        /// Reports the punching load and capacity at the index with the highest Fl/Fc. This is the
        /// index RatePunchingX picks, since its reserve fraction equals 1 minus this ratio.
        /// </summary>
        private static FoundationRating ToRatingUIPunchingX(SupportEffectRatingOld rating) {
            Solver.SolveBase(rating);
            var baseUI = Solver.Base;
            var isValidPunching = baseUI.IsValidPunching;
            var proportion = 0.0;
            var bearingStrength = 0.0;
            if (isValidPunching) {
                var maxValue = 0.0;
                var isFirst = true;
                for (int i = 0; i < baseUI.FlxList.Count; i++) {
                    // For example, Flx [50, 60] and Fcx [100, 80] give ratios 0.5 and 0.75, so 60
                    // and 80 are reported.
                    var propTemp = baseUI.FlxList[i] / baseUI.FcxList[i];
                    if (isFirst || maxValue < propTemp) {
                        proportion = baseUI.FlxList[i];
                        bearingStrength = baseUI.FcxList[i];
                        maxValue = propTemp;
                        isFirst = false;
                    }
                }
            }
            return new FoundationRating(rating.Rack, rating.Member.GetJointUI(), rating.Member.GetFounda(),
                isValidPunching, proportion, bearingStrength, proportion <= bearingStrength);
        }
        /// <summary>
        /// Y counterpart, using FlyList and FcyList.
        /// </summary>
        private static FoundationRating ToRatingUIPunchingY(SupportEffectRatingOld rating) {
            Solver.SolveBase(rating);
            var baseUI = Solver.Base;
            var isValidPunching = baseUI.IsValidPunching;
            var proportion = 0.0;
            var bearingStrength = 0.0;
            if (isValidPunching) {
                var maxValue = 0.0;
                var isFirst = true;
                for (int i = 0; i < baseUI.FlyList.Count; i++) {
                    var propTemp = baseUI.FlyList[i] / baseUI.FcyList[i];
                    if (isFirst || maxValue < propTemp) {
                        proportion = baseUI.FlyList[i];
                        bearingStrength = baseUI.FcyList[i];
                        maxValue = propTemp;
                        isFirst = false;
                    }
                }
            }
            return new FoundationRating(rating.Rack, rating.Member.GetJointUI(), rating.Member.GetFounda(),
                isValidPunching, proportion, bearingStrength, proportion <= bearingStrength);
        }

        /// <summary>
        /// Same highest-ratio pick on VxList and VcxList, gated by IsValidPunching as its rater is.
        /// </summary>
        private static FoundationRating ToRatingUIShearX(SupportEffectRatingOld rating) {
            Solver.SolveBase(rating);
            var baseUI = Solver.Base;
            var isValidPunching = baseUI.IsValidPunching;
            var proportion = 0.0;
            var bearingStrength = 0.0;
            if (isValidPunching) {
                var maxValue = 0.0;
                var isFirst = true;
                for (int i = 0; i < baseUI.VxList.Count; i++) {
                    var propTemp = baseUI.VxList[i] / baseUI.VcxList[i];
                    if (isFirst || maxValue < propTemp) {
                        proportion = baseUI.VxList[i];
                        bearingStrength = baseUI.VcxList[i];
                        maxValue = propTemp;
                        isFirst = false;
                    }
                }
            }
            return new FoundationRating(rating.Rack, rating.Member.GetJointUI(), rating.Member.GetFounda(),
                isValidPunching, proportion, bearingStrength, proportion <= bearingStrength);
        }
        /// <summary>
        /// Y counterpart, using VyList and VcyList.
        /// </summary>
        private static FoundationRating ToRatingUIShearY(SupportEffectRatingOld rating) {
            Solver.SolveBase(rating);
            var baseUI = Solver.Base;
            var isValidPunching = baseUI.IsValidPunching;
            var proportion = 0.0;
            var bearingStrength = 0.0;
            if (isValidPunching) {
                var maxValue = 0.0;
                var isFirst = true;
                for (int i = 0; i < baseUI.VyList.Count; i++) {
                    var propTemp = baseUI.VyList[i] / baseUI.VcyList[i];
                    if (isFirst || maxValue < propTemp) {
                        proportion = baseUI.VyList[i];
                        bearingStrength = baseUI.VcyList[i];
                        maxValue = propTemp;
                        isFirst = false;
                    }
                }
            }
            return new FoundationRating(rating.Rack, rating.Member.GetJointUI(), rating.Member.GetFounda(),
                isValidPunching, proportion, bearingStrength, proportion <= bearingStrength);
        }

        /// <summary>
        /// Reports the single Fl against Fc when valid, and 0 against 0 otherwise.
        /// </summary>
        private static FoundationRating ToRatingUILocalCompression(SupportEffectRatingOld rating) {
            Solver.SolveBase(rating);
            var baseUI = Solver.Base;
            var isValidPunching = baseUI.IsValidPunching;
            double proportion, bearingStrength;
            if (isValidPunching) {
                proportion = baseUI.Fl;
                bearingStrength = baseUI.Fc;
            } else {
                proportion = 0;
                bearingStrength = 0;
            }
            return new FoundationRating(rating.Rack, rating.Member.GetJointUI(), rating.Member.GetFounda(),
                isValidPunching, proportion, bearingStrength, proportion <= bearingStrength);
        }

        /// <summary>
        /// Produces the required X bending steel; diameter and spacing are read from the solver
        /// even when the result is invalid. These rows are what InitBar later merges per
        /// foundation.
        /// </summary>
        private static FoundationAs ToRatingUIFlexuralX(SupportEffectRatingOld rating) {
            Solver.SolveBase(rating);
            var baseUI = Solver.Base;
            var isValidPunching = baseUI.IsValidPunching;
            double asActual;
            if (isValidPunching) {
                asActual = baseUI.AsxBend;
            } else {
                asActual = 0;
            }
            return new FoundationAs(rating.Member.GetJointUI(), rating.Member.GetFounda(), 
                isValidPunching, asActual, baseUI.DiamX, baseUI.SpacingX);
        }

        /// <summary>
        /// Y counterpart, using AsyBend, DiamY and SpacingY.
        /// </summary>
        private static FoundationAs ToRatingUIFlexuralY(SupportEffectRatingOld rating) {
            Solver.SolveBase(rating);
            var baseUI = Solver.Base;
            var isValidPunching = baseUI.IsValidPunching;
            double asActual;
            if (isValidPunching) {
                asActual = baseUI.AsyBend;
            } else {
                asActual = 0;
            }
            return new FoundationAs(rating.Member.GetJointUI(), rating.Member.GetFounda(), 
                isValidPunching, asActual, baseUI.DiamY, baseUI.SpacingY);
        }
        #endregion
    }
}
