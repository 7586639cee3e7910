/*
 * Turns finite-element results into design checks for a rack model. InitChecking indexes each
 * rack's FEM beams and supports and the UI load combinations, and it must run before CheckBar or
 * CheckFoundation, because both read those static dictionaries. CheckBar searches each bar's
 * element end forces under fundamental combinations, rates strength and stability about X and Y,
 * and converts the governing cases into BarRating collections on the model. CheckFoundation clears
 * nine static result collections and lets SearchExtremeBase solve every support reaction
 * combination and keep the governing case per check. It then converts those cases into
 * FoundationRating and FoundationAs collections and chooses reinforcement per foundation. All
 * solving goes through the shared Solver, whose BeamCol and Base hold only the latest solved case,
 * so each rating reads them right after its own solve call.
 */
using BaseWrapper;
using BeamColumnWrapper;
using CommonT;
using FEMModel;
using GBConcreteS;
using GBLoadCBS;
using GBModelLoad;
using GBSteelS;
using GUIT;
using MatrixT;
using ModelData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Analysis
{
    /// <summary>
    /// 计算校核
    /// </summary>
    public static class Check
    {
        #region 字段
        /// <summary>
        /// FEM beams of each rack, keyed by beam Id. SearchExtreme finds a UI bar's results here
        /// through barUI.Id, so the UI bar and its FEM beam must share that Id.
        /// </summary>
        private static Dictionary<Rack, Dictionary<Guid, Beam>> BeamDict;
        /// <summary>
        /// FEM supports of each rack, keyed by the Id of the support's node. SearchExtremeBase
        /// looks them up with the UI support's Joint.Id, so those two Ids must match.
        /// </summary>
        private static Dictionary<Rack, Dictionary<Guid, FEMModel.Support>> SupportDict;
        /// <summary>
        /// UI load combinations by Id, used to read the LoadCombinationType of each FEM combination
        /// result. A combination Id missing here makes the lookups in SearchExtreme, GetRating and
        /// SearchExtremeBase throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<Guid, GBModelLoad.CaseComb> CaseCombUIDict;

        /// <summary>
        /// Governing strength case of each bar, stored as an array by CheckBar. The X and Y
        /// slenderness outputs are built from these same entries.
        /// </summary>
        public static IEnumerable<BeamEffectRating> Strengths;         //强度验算
        /// <summary>
        /// Governing stability cases about X and Y, one per bar, each searched with its own rating
        /// function.
        /// </summary>
        public static IEnumerable<BeamEffectRating> StabilityXs;       //稳定验算
        public static IEnumerable<BeamEffectRating> StabilityYs;       //稳定验算

        /// <summary>
        /// The nine collections below get at most one governing rating per support and check,
        /// appended by SearchExtremeBase. They are static and only added to there, so
        /// CheckFoundation must clear them before each run.
        /// </summary>
        public static ICollection<SupportEffectRating> Pmins = new LinkedList<SupportEffectRating>();
        public static ICollection<SupportEffectRating> Pmaxs = new LinkedList<SupportEffectRating>();
        public static ICollection<SupportEffectRating> PunchingXs = new LinkedList<SupportEffectRating>();
        public static ICollection<SupportEffectRating> PunchingYs = new LinkedList<SupportEffectRating>();
        public static ICollection<SupportEffectRating> ShearXs = new LinkedList<SupportEffectRating>();
        public static ICollection<SupportEffectRating> ShearYs = new LinkedList<SupportEffectRating>();
        public static ICollection<SupportEffectRating> LocalCompressions = new LinkedList<SupportEffectRating>();
        public static ICollection<SupportEffectRating> FlexuralXs = new LinkedList<SupportEffectRating>();
        public static ICollection<SupportEffectRating> FlexuralYs = new LinkedList<SupportEffectRating>();
        #endregion

        /// <summary>
        /// 准备开始计算
        /// </summary>
        /// <param name="modelUI"></param>
        public static void InitChecking(this ModelData.Model modelUI, IList<FEMModel.Model> models)
        {
            // ToDictionary throws if two UI combinations share an Id. Each call replaces the
            // previous dictionary.
            CaseCombUIDict = modelUI.CaseCombs.ToDictionary(caseCombUI => caseCombUI.Id);

            //初始化Dictionary
            BusinessCollection<Rack> racksUI = modelUI.Racks;
            // Both dictionaries are rebuilt on each call, so racks from an earlier model do not
            // remain as keys.
            BeamDict = new Dictionary<ModelData.Rack, Dictionary<Guid, Beam>>();
            SupportDict = new Dictionary<ModelData.Rack, Dictionary<Guid, FEMModel.Support>>();

            // Racks and FEM models are paired by position, so models must hold at least
            // racksUI.Count entries in the same order as the racks. Adding the same rack twice
            // makes Dictionary.Add throw.
            Enumerable.Range(0, racksUI.Count).ForAll(index =>
            {
                var model = models[index];
                var rackUI = racksUI[index];
                // ToDictionary throws ArgumentException if two beams of one model share an Id.
                BeamDict.Add(rackUI, model.Beams.Select(beam => beam).ToDictionary(beam => beam.Id));
                // Likewise throws if two supports sit on the same node.
                SupportDict.Add(rackUI, model.Supports.Select(support => support).ToDictionary(support => support.Node.Id));
            });
        }

        /// <summary>
        /// 开始提取构件校核结果
        /// </summary>
        public static void CheckBar(this ModelData.Model modelUI)
        {
            SteelDesignation steel = modelUI.SteelMain;
            // Only fundamental combinations are searched for bar checks; SearchExtreme filters on
            // this type.
            const LoadCombinationType fundamental = LoadCombinationType.Fundamental;
            // Each bar yields one controlling BeamEffectRating from SearchExtreme. ToArray fixes
            // the results so the Select projections below do not repeat the search and its many
            // solver calls.
            Strengths = modelUI.Racks.SelectMany(rackUI => rackUI.Frame.Bars, (rackUI, barUI) => barUI.SearchExtreme(rackUI, fundamental, (force, isSeismic) => RateStrength(force, isSeismic, barUI, steel))).ToArray();
            // The three searches run separately because each one picks its governing case by its
            // own rating function, so a bar may be governed by different combinations for strength
            // and for stability.
            StabilityXs = modelUI.Racks.SelectMany(rackUI => rackUI.Frame.Bars, (rackUI, barUI) => barUI.SearchExtreme(rackUI, fundamental, (force, isSeismic) => RateStabilityX(force, isSeismic, barUI, steel))).ToArray();
            StabilityYs = modelUI.Racks.SelectMany(rackUI => rackUI.Frame.Bars, (rackUI, barUI) => barUI.SearchExtreme(rackUI, fundamental, (force, isSeismic) => RateStabilityY(force, isSeismic, barUI, steel))).ToArray();

            // Each conversion re-solves its governing case, because Solver.BeamCol holds whatever
            // case was solved last.
            modelUI.RatingStrengths = new BusinessCollection<BarRating>(Strengths.Select(strength => ToRatingUIStrength(strength, steel)));
            // Slenderness is reported for the strength-governing case of each bar rather than for
            // a case searched on slenderness.
            modelUI.RatingSlendernessRatios = new BusinessCollection<BarRating>(Strengths.Select(strength => ToRatingUISlendernessRatioX(strength, steel)));
            modelUI.RatingSlendernessRatioYs = new BusinessCollection<BarRating>(Strengths.Select(strength => ToRatingUISlendernessRatioY(strength, steel)));
            modelUI.RatingStabilityXs = new BusinessCollection<BarRating>(StabilityXs.Select(stabilityX => ToRatingUIStabilityX(stabilityX, steel)));
            modelUI.RatingStabilityYs = new BusinessCollection<BarRating>(StabilityYs.Select(stabilityY => ToRatingUIStabilityY(stabilityY, steel)));
        }


        /// <summary>
        /// 开始提取基础校核结果
        /// </summary>
        public static void CheckFoundation(this ModelData.Model modelUI)
        {
            //清空过去的结论（关键步骤）
            Pmins.Clear();
            Pmaxs.Clear();
            PunchingXs.Clear();
            PunchingYs.Clear();
            ShearXs.Clear();
            ShearYs.Clear();
            LocalCompressions.Clear();
            FlexuralXs.Clear();
            FlexuralYs.Clear();

            //施加基础荷载
            modelUI.Racks.ForAll(rackUI =>
            {
                rackUI.Frame.Supports.ForAll(supportUI =>
                {
                    // Appends the governing rating of each check for this support to the static
                    // collections cleared above.
                    supportUI.SearchExtremeBase(rackUI);
                });
            });

            //结论转图形
            modelUI.RatingPmins = new BusinessCollection<FoundationRating>(Pmins.Select(pmin => ToRatingUIPmin(pmin)));
            // Each ToRatingUI method re-solves its stored combination, because Solver.Base holds
            // only the last case SearchExtremeBase solved.
            modelUI.RatingPmaxs = new BusinessCollection<FoundationRating>(Pmaxs.Select(pmax => ToRatingUIPmax(pmax)));
            modelUI.RatingPunchingXs = new BusinessCollection<FoundationRating>(PunchingXs.Select(punching => ToRatingUIPunchingX(punching)));
            modelUI.RatingPunchingYs = new BusinessCollection<FoundationRating>(PunchingYs.Select(punching => ToRatingUIPunchingY(punching)));
            modelUI.RatingShearXs = new BusinessCollection<FoundationRating>(ShearXs.Select(shear => ToRatingUIShearX(shear)));
            modelUI.RatingShearYs = new BusinessCollection<FoundationRating>(ShearYs.Select(shear => ToRatingUIShearY(shear)));
            modelUI.RatingLocalCompressions = new BusinessCollection<FoundationRating>(LocalCompressions.Select(compression => ToRatingUILocalCompression(compression)));
            // Flexural results carry the required steel area together with a bar diameter and
            // spacing. The foundation loop below reads them, so these two collections must be
            // filled first.
            modelUI.ResultFlexuralXs = new BusinessCollection<FoundationAs>(FlexuralXs.Select(flexural => ToRatingUIFlexuralX(flexural)));
            modelUI.ResultFlexuralYs = new BusinessCollection<FoundationAs>(FlexuralYs.Select(flexural => ToRatingUIFlexuralY(flexural)));

            //配筋自由组合
            modelUI.Foundations.ForAll(foundation =>
            {
                // Runs before the two InitBar calls on the same foundation. Each InitBar call then
                // scans every flexural result in one direction.
                foundation.SetBarDistanceLayout();
                foundation.InitBar(foundation.BarX, modelUI.ResultFlexuralXs);
                foundation.InitBar(foundation.BarY, modelUI.ResultFlexuralYs);
            });

        }

        //配筋择优
        private static void InitBar(this Foundation foundation, ReinforcementSpacing bar, IEnumerable<FoundationAs> results)
        {
            // Scans every flexural result whose Foundation is this one. One invalid result marks
            // the bar invalid and stops the scan, leaving AreaRequire, Diam and Spacing as they
            // were. Otherwise the largest Actual wins with its own Diam and Spacing, and on a tie
            // the earlier entry is kept: with actuals 420 and 560, the 560 entry's diameter and
            // spacing are kept. If no result matches, the bar stays valid with area 0, diameter 0
            // and spacing 0.
            bar.IsValid = true;
            bool isFirst = true;
            double maxArea = 0;
            int diam = 0;
            double spacing = 0;

            foreach (FoundationAs result in results)
            {
                if (result.Foundation == foundation)
                {
                    double actual = result.Actual;
                    bool isValid = result.IsValid;

                    if (isValid)
                    {
                        // isFirst lets the first valid result be taken even when its Actual does
                        // not exceed the starting 0.
                        if (isFirst || maxArea < actual)
                        {
                            maxArea = actual;
                            diam = result.Diam;
                            spacing = result.Spacing;
                        }
                        isFirst = false;
                    }
                    else
                    {
                        // One invalid result makes the whole direction invalid; break skips the
                        // remaining results.
                        bar.IsValid = false;
                        break;
                    }
                }
            }

            // Only a valid bar takes the chosen area, diameter and spacing.
            if (bar.IsValid)
            {
                bar.AreaRequire = maxArea;
                bar.Diam = diam;
                bar.Spacing = spacing;
            }
        }
        /// <summary>
        /// The rating is the spare fraction of the permitted stress: fPermit 215 and sigmaStrength
        /// 172 give (215 - 172) / 215 = 0.2, and a stress above fPermit gives a negative value.
        /// SolveBeamCol must run first because the values are read from the shared Solver.BeamCol.
        /// </summary>
        private static double RateStrength(SixDouble force, bool isSeismic, FEMModelUI.Bar barUI, SteelDesignation steel)
        {
            Solver.SolveBeamCol(barUI, force, isSeismic, steel);

            BeamColumn beamCol = Solver.BeamCol;

            return (beamCol.fPermit - beamCol.sigmaStrength) / beamCol.fPermit;
        }

        /// <summary>
        /// Same spare-capacity fraction as RateStrength, using the stability stress about X.
        /// </summary>
        private static double RateStabilityX(SixDouble force, bool isSeismic, FEMModelUI.Bar barUI, SteelDesignation steel)
        {
            Solver.SolveBeamCol(barUI, force, isSeismic, steel);

            BeamColumn beamCol = Solver.BeamCol;

            return (beamCol.fPermit - beamCol.sigmaStabilityX) / beamCol.fPermit;
        }

        /// <summary>
        /// Same as RateStabilityX, using the stability stress about Y.
        /// </summary>
        private static double RateStabilityY(SixDouble force, bool isSeismic, FEMModelUI.Bar barUI, SteelDesignation steel)
        {
            Solver.SolveBeamCol(barUI, force, isSeismic, steel);

            BeamColumn beamCol = Solver.BeamCol;

            return (beamCol.fPermit - beamCol.sigmaStabilityY) / beamCol.fPermit;
        }

        /// <summary>
        /// Signature shared by the nine foundation raters. Each returns a RatingState and outputs
        /// the rating plus the index of the governing step, with -1 when no step applies.
        /// </summary>
        delegate RatingState RateDel(SixDouble action, out double rating, out int step);

        //全截面受压
        private static RatingState RatePmin(SixDouble force, out double rating, out int step)
        {
            // Reads Solver.Base as left by the SolveBase call in SearchExtremeBase for the same
            // combination. A positive pkmin is itself the rating; otherwise the rating is the
            // negated fZeroStressRatio. So pkmin 50 rates 50, while a case with fZeroStressRatio
            // 0.1 rates -0.1.
            Base baseWrapper = Solver.Base;
            step = -1;
            rating = baseWrapper.pkmin > 0 ? baseWrapper.pkmin : -baseWrapper.fZeroStressRatio;
            return RatingState.Valid;//地基承载力不会不合格
        }

        //地基承载力
        private static RatingState RatePmax(SixDouble force, out double rating, out int step)
        {
            // No list is searched here, so the step stays -1.
            step = -1;
            Base baseWrapper = Solver.Base;
            if (baseWrapper.IsValidSubgrade)
            {
                // Takes the smaller spare fraction of the two bearing checks: fa 200 with pk 150
                // gives 0.25, famax 240 with pkmax 216 gives 0.1, so the rating is 0.1.
                rating = Math.Min((baseWrapper.fa - baseWrapper.pk) / baseWrapper.fa, (baseWrapper.famax - baseWrapper.pkmax) / baseWrapper.famax);
                return RatingState.Valid;
            }
            else
            {
                // An invalid subgrade result gives rating 0 with the Warining state.
                rating = 0;
                return RatingState.Warining;
            }
        }

        //地基冲切验算x
        private static RatingState RatePunchingX(SixDouble force, out double rating, out int step)
        {
            step = -1;
            rating = 0;
            Base baseWrapper = Solver.Base;
            if (baseWrapper.IsValidPunching)
            {
                bool isFirst = true;

                // Keeps the smallest (fcx - flx) / fcx across the paired lists, together with its
                // index. Flx 80 and 90 against Fcx 100 and 100 give 0.2 and 0.1, so the rating is
                // 0.1 at step 1. Empty lists leave rating 0 and step -1, and FcxList needs at
                // least as many items as FlxList.
                for (int index = 0; index < baseWrapper.FlxList.Count; index++)
                {
                    double flx = baseWrapper.FlxList[index];
                    double fcx = baseWrapper.FcxList[index];

                    double _rating = (fcx - flx) / fcx;

                    if (isFirst || rating > _rating)
                    {
                        rating = _rating;
                        step = index;
                        isFirst = false;
                    }
                }

                // Ignore is returned with the rating already set, so the value stays available
                // while the state marks the check as ignored.
                return baseWrapper.IsIgnorePunching ? RatingState.Ignore : RatingState.Valid;
            }
            else
            {
                return RatingState.Warining;
            }
        }

        //地基冲切验算y
        private static RatingState RatePunchingY(SixDouble force, out double rating, out int step)
        {
            step = -1;
            rating = 0;
            Base baseWrapper = Solver.Base;
            if (baseWrapper.IsValidPunching)
            {
                bool isFirst = true;

                // Same minimum search as RatePunchingX, over the Y lists.
                for (int index = 0; index < baseWrapper.FlyList.Count; index++)
                {
                    double fly = baseWrapper.FlyList[index];
                    double fcy = baseWrapper.FcyList[index];

                    double _rating = (fcy - fly) / fcy;

                    if (isFirst || rating > _rating)
                    {
                        rating = _rating;
                        step = index;
                        isFirst = false;
                    }
                }

                return baseWrapper.IsIgnorePunching ? RatingState.Ignore : RatingState.Valid;
            }
            else
            {
                return RatingState.Warining;
            }
        }

        //地基抗剪验算x
        private static RatingState RateShearX(SixDouble force, out double rating, out int step)
        {
            step = -1;
            rating = 0;
            Base baseWrapper = Solver.Base;
            if (baseWrapper.IsValidPunching)
            {
                bool isFirst = true;

                // The smallest (vcx - vx) / vcx across the paired shear lists wins, along with its
                // index. The ignore state comes from IsIgnoreShear.
                for (int index = 0; index < baseWrapper.VxList.Count; index++)
                {
                    double vx = baseWrapper.VxList[index];
                    double vcx = baseWrapper.VcxList[index];

                    double _rating = (vcx - vx) / vcx;

                    if (isFirst || rating > _rating)
                    {
                        rating = _rating;
                        step = index;
                        isFirst = false;
                    }
                }

                return baseWrapper.IsIgnoreShear ? RatingState.Ignore : RatingState.Valid;
            }
            else
            {
                return RatingState.Warining;
            }
        }

        //地基抗剪验算y
        private static RatingState RateShearY(SixDouble force, out double rating, out int step)
        {
            step = -1;
            rating = 0;
            Base baseWrapper = Solver.Base;

            if (baseWrapper.IsValidPunching)
            {
                bool isFirst = true;

                // Y counterpart of the minimum search in RateShearX.
                for (int index = 0; index < baseWrapper.VyList.Count; index++)
                {
                    double vy = baseWrapper.VyList[index];
                    double vcy = baseWrapper.VcyList[index];

                    double _rating = (vcy - vy) / vcy;

                    if (isFirst || rating > _rating)
                    {
                        rating = _rating;
                        step = index;
                        isFirst = false;
                    }
                }

                return baseWrapper.IsIgnoreShear ? RatingState.Ignore : RatingState.Valid;
            }
            else
            {
                return RatingState.Warining;
            }
        }

        //局部受压
        private static RatingState RateLocalCompression(SixDouble force, out double rating, out int step)
        {
            step = -1;
            Base baseWrapper = Solver.Base;
            if (baseWrapper.IsValidPunching)
            {
                // Spare fraction of local compression capacity: Fc 500 and Fl 400 give 0.2.
                rating = (baseWrapper.Fc - baseWrapper.Fl) / baseWrapper.Fc;
                return RatingState.Valid;
            }
            else
            {
                rating = 0;
                return RatingState.Warining;
            }
        }

        //底板受弯x
        private static RatingState RateFlexuralX(SixDouble force, out double rating, out int step)
        {
            step = -1;
            rating = 0;
            Base baseWrapper = Solver.Base;
            if (baseWrapper.IsValidPunching)
            {
                bool isFirst = true;

                // The rating is the negated required area, so the smallest rating marks the
                // largest area. AsxList 300 and 450 give -300 and -450, so the rating is -450 at
                // step 1.
                for (int index = 0; index < baseWrapper.AsxList.Count; index++)
                {
                    double _rating = -baseWrapper.AsxList[index];

                    if (isFirst || rating > _rating)
                    {
                        rating = _rating;
                        step = index;
                        isFirst = false;
                    }
                }

                return RatingState.Valid;
            }
            else
            {
                return RatingState.Warining;
            }
        }

        //底板受弯y
        private static RatingState RateFlexuralY(SixDouble force, out double rating, out int step)
        {
            step = -1;
            rating = 0;
            Base baseWrapper = Solver.Base;
            if (baseWrapper.IsValidPunching)
            {
                bool isFirst = true;

                // Same as RateFlexuralX, over AsyList.
                for (int index = 0; index < baseWrapper.AsyList.Count; index++)
                {
                    double _rating = -baseWrapper.AsyList[index];

                    if (isFirst || rating > _rating)
                    {
                        rating = _rating;
                        step = index;
                        isFirst = false;
                    }
                }

                return RatingState.Valid;
            }
            else
            {
                return RatingState.Warining;
            }
        }

        /// <summary>
        /// 搜索构件内力的控制值
        /// </summary>
        /// <param name="barUI"></param>
        /// <param name="rackUI"></param>
        /// <param name="matchComb"></param>
        /// <param name="rate"></param>
        /// <returns></returns>
        private static BeamEffectRating SearchExtreme(this FEMModelUI.Bar barUI, Rack rackUI, LoadCombinationType matchComb, Func<SixDouble, bool, double> rate)
        {
            // Index of the last station of an element's force result. Only station 0 and this
            // station, the two element ends, are rated.
            int indexLast = ElementLine.CountStop - 1;

            // Pairs each element of the FEM beam with each of its combination results and keeps
            // those whose UI combination type is matchComb. It creates one rating per end force,
            // with RF from rate and the combination's IsSeismic flag. GetControlling chooses among
            // the resulting array, and the as-cast yields null when its result is not a
            // BeamEffectRating.
            return BeamDict[rackUI][barUI.Id].Elements.SelectMany(element => element.ForceInt.Combs, (element, forceOfComb) => new { element, forceOfComb })
                .Where(pair => CaseCombUIDict[pair.forceOfComb.Comb.Id].Type == matchComb)
                .SelectMany(pair => new SixDouble[] { pair.forceOfComb.Effect[0], pair.forceOfComb.Effect[indexLast] }, (pair, force) => new BeamEffectRating()
                {
                    Rack = rackUI,
                    Bar = barUI,
                    Comb = pair.forceOfComb.Comb,
                    Effect = force,
                    State = RatingState.Valid,
                    RF = rate(force, pair.forceOfComb.Comb.IsSeismic()),
                })
                .ToArray().GetControlling() as BeamEffectRating;
        }

        /// <summary>
        /// 搜索基础承载力的控制值
        /// </summary>
        /// <param name="supportUI"></param>
        private static SupportEffectRating GetRating(this FEMModelUI.Support supportUI, Rack rackUI, Foundation foundationUI, EffectOfComb<SixDoubleEffect> forceOfComb, Tuple<LoadCombinationType, RateDel> rater)
        {
            // Each combination gets a record with its effect. Only a combination whose UI type
            // equals the rater's type is rated; any other is marked Ignore, with RF and Step not
            // set here.
            SupportEffectRating rating = new SupportEffectRating()
            {
                Rack = rackUI,
                Foundation = foundationUI,
                Support = supportUI,
                Comb = forceOfComb.Comb,
                Effect = forceOfComb.Effect,
            };

            if (CaseCombUIDict[forceOfComb.Comb.Id].Type == rater.Item1)
            {
                // RF and Step are passed as out arguments straight into the record's fields. The
                // rater reads Solver.Base, so this call must happen while the base solved for this
                // combination is still current.
                rating.State = rater.Item2(forceOfComb.Effect, out rating.RF, out rating.Step);
            }
            else
            {
                rating.State = RatingState.Ignore;
            }

            return rating;
        }

        public static void SearchExtremeBase(this FEMModelUI.Support supportUI, Rack rackUI)
        {
            // Pmin and Pmax are rated under Nominal combinations; the other seven checks are rated
            // under Fundamental ones.
            const LoadCombinationType accidental = LoadCombinationType.Nominal;
            const LoadCombinationType fundamental = LoadCombinationType.Fundamental;

            var raters = new Tuple<LoadCombinationType, RateDel>[]
            { 
                Tuple.Create(accidental, new RateDel(RatePmin)),
                Tuple.Create(accidental, new RateDel(RatePmax)), 
                Tuple.Create(fundamental, new RateDel(RatePunchingX)),
                Tuple.Create(fundamental, new RateDel(RatePunchingY)), 
                Tuple.Create(fundamental, new RateDel(RateShearX)),
                Tuple.Create(fundamental, new RateDel(RateShearY)), 
                Tuple.Create(fundamental, new RateDel(RateLocalCompression)), 
                Tuple.Create(fundamental, new RateDel(RateFlexuralX)), 
                Tuple.Create(fundamental, new RateDel(RateFlexuralY)),
            };

            // Each output collection is paired with the index of its rater in raters, so the two
            // arrays must stay in the same order.
            var itemChecks = new Tuple<ICollection<SupportEffectRating>, int>[]
            { 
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

            // One row per reaction combination, each holding nine ratings in rater order.
            List<List<SupportEffectRating>> combs = new List<List<SupportEffectRating>>();

            // The FEM support is found through the UI support's Joint.Id.
            SupportDict[rackUI][supportUI.Joint.Id].Reaction.Combs.ForAll(forceOfComb =>
            {
                Foundation foundationUI = rackUI.Foundation;

                // The last argument is true for Nominal combinations. All nine raters then read
                // this one solved base before the next combination overwrites it.
                Solver.SolveBase(foundationUI, forceOfComb.Effect, CaseCombUIDict[forceOfComb.Comb.Id].Type == LoadCombinationType.Nominal);

                // ToList runs the raters now, inside this iteration. A deferred query would run
                // them only after later SolveBase calls had replaced Solver.Base.
                combs.Add(raters.Select(rater => supportUI.GetRating(rackUI, foundationUI, forceOfComb, rater)).ToList());
            });

            itemChecks.ForAll(itemCheck =>
            {
                // Takes column Item2 across all combinations and lets GetControlling choose one; a
                // null result adds nothing for this check.
                SupportEffectRating controlling = combs.Select(comb => comb[itemCheck.Item2]).GetControlling() as SupportEffectRating;
                if (controlling != null)
                {
                    itemCheck.Item1.Add(controlling);
                }
            });
        }

        /// <summary>
        /// 强度RF图
        /// </summary>
        /// <param name="rating"></param>
        /// <returns></returns>
        private static BarRating ToRatingUIStrength(BeamEffectRating rating, SteelDesignation steel)
        {
            // Re-solves the stored governing rating, since Solver.BeamCol may hold another case.
            // Reports the strength stress against fPermit with the solver's pass flag.
            Solver.SolveBeamCol(rating, steel);

            BeamColumn beamCol = Solver.BeamCol;

            return new BarRating(rating.Rack, rating.Bar, beamCol.sigmaStrength, beamCol.fPermit, beamCol.IsOKStrength);
        }

        /// <summary>
        /// 长细比图X
        /// </summary>
        /// <param name="rating"></param>
        /// <returns></returns>
        private static BarRating ToRatingUISlendernessRatioX(BeamEffectRating rating, SteelDesignation steel)
        {
            // Reports the slenderness about X against its permitted value, for the
            // strength-governing case.
            Solver.SolveBeamCol(rating, steel);

            BeamColumn beamCol = Solver.BeamCol;

            return new BarRating(rating.Rack, rating.Bar, beamCol.lamdaX, beamCol.lamdaPermitX, beamCol.IsOklamdaX);
        }

        /// <summary>
        /// 长细比图Y
        /// </summary>
        /// <param name="rating"></param>
        /// <returns></returns>
        private static BarRating ToRatingUISlendernessRatioY(BeamEffectRating rating, SteelDesignation steel)
        {
            // Reports the slenderness about Y against its permitted value, for the
            // strength-governing case.
            Solver.SolveBeamCol(rating, steel);

            BeamColumn beamCol = Solver.BeamCol;

            return new BarRating(rating.Rack, rating.Bar, beamCol.lamdaY, beamCol.lamdaPermitY, beamCol.IsOklamdaY);
        }

        /// <summary>
        /// 稳定X图
        /// </summary>
        /// <param name="rating"></param>
        /// <returns></returns>
        private static BarRating ToRatingUIStabilityX(BeamEffectRating rating, SteelDesignation steel)
        {
            // Reports the X stability stress against fPermit, for the stability-governing case
            // about X.
            Solver.SolveBeamCol(rating, steel);

            BeamColumn beamCol = Solver.BeamCol;

            return new BarRating(rating.Rack, rating.Bar, beamCol.sigmaStabilityX, beamCol.fPermit, beamCol.IsOKStabilityX);
        }

        /// <summary>
        /// 稳定Y图
        /// </summary>
        /// <param name="rating"></param>
        /// <returns></returns>
        private static BarRating ToRatingUIStabilityY(BeamEffectRating rating, SteelDesignation steel)
        {
            // Reports the Y stability stress against fPermit, for the stability-governing case
            // about Y.
            Solver.SolveBeamCol(rating, steel);

            BeamColumn beamCol = Solver.BeamCol;

            return new BarRating(rating.Rack, rating.Bar, beamCol.sigmaStabilityY, beamCol.fPermit, beamCol.IsOKStabilityY);
        }


        private static FoundationRating ToRatingUIPmin(SupportEffectRating rating)
        {
            // actual is 0 while pkmin is positive, otherwise fZeroStressRatio, and it passes when
            // at most 0.15: a ratio of 0.12 passes and 0.2 fails. The validity flag passed is
            // always true.
            Solver.SolveBase(rating);

            Base baseWrapper = Solver.Base;

            double actual = baseWrapper.pkmin > 0 ? 0 : baseWrapper.fZeroStressRatio;
            double require = 0.15;

            return new FoundationRating(rating.Rack, rating.Support, rating.Foundation, true, actual, require, actual <= require);
        }

        private static FoundationRating ToRatingUIPmax(SupportEffectRating rating)
        {
            Solver.SolveBase(rating);

            Base baseWrapper = Solver.Base;

            bool isValid = baseWrapper.IsValidSubgrade;

            double actual;
            double require;

            if (isValid)
            {
                // Reports whichever pair has the higher utilisation. pk 150 over fa 200 is 0.75
                // and pkmax 216 over famax 240 is 0.9, so 216 and 240 are shown.
                if (baseWrapper.pk / baseWrapper.fa > baseWrapper.pkmax / baseWrapper.famax)
                {
                    actual = baseWrapper.pk;
                    require = baseWrapper.fa;
                }
                else
                {
                    actual = baseWrapper.pkmax;
                    require = baseWrapper.famax;
                }
            }
            else
            {
                // An invalid subgrade reports 0 against 0 with the validity flag false.
                actual = 0;
                require = 0;
            }

            return new FoundationRating(rating.Rack, rating.Support, rating.Foundation, isValid, actual, require, actual <= require);
        }

        private static FoundationRating ToRatingUIPunchingX(SupportEffectRating rating)
        {
            Solver.SolveBase(rating);

            Base baseWrapper = Solver.Base;

            bool isValid = baseWrapper.IsValidPunching;

            double actual = 0;
            double require = 0;

            if (isValid)
            {
                double rating0 = 0;
                bool isFirst = true;

                // Picks the pair with the largest flx / fcx. When fcx is positive this is the step
                // RatePunchingX chose, since (fcx - flx) / fcx equals 1 minus that ratio. Empty
                // lists report 0 against 0.
                for (int index = 0; index < baseWrapper.FlxList.Count; index++)
                {
                    double flx = baseWrapper.FlxList[index];
                    double fcx = baseWrapper.FcxList[index];

                    double _rating = flx / fcx;

                    if (isFirst || rating0 < _rating)
                    {
                        actual = flx;
                        require = fcx;
                        rating0 = _rating;
                        isFirst = false;
                    }
                }
            }

            return new FoundationRating(rating.Rack, rating.Support, rating.Foundation, isValid, actual, require, actual <= require);
        }

        private static FoundationRating ToRatingUIPunchingY(SupportEffectRating rating)
        {
            Solver.SolveBase(rating);

            Base baseWrapper = Solver.Base;

            bool isValid = baseWrapper.IsValidPunching;

            double actual = 0;
            double require = 0;

            if (isValid)
            {
                double rating0 = 0;
                bool isFirst = true;

                // Y counterpart of the largest-ratio search in ToRatingUIPunchingX.
                for (int index = 0; index < baseWrapper.FlyList.Count; index++)
                {
                    double fly = baseWrapper.FlyList[index];
                    double fcy = baseWrapper.FcyList[index];

                    double _rating = fly / fcy;

                    if (isFirst || rating0 < _rating)
                    {
                        actual = fly;
                        require = fcy;
                        rating0 = _rating;
                        isFirst = false;
                    }
                }
            }

            return new FoundationRating(rating.Rack, rating.Support, rating.Foundation, isValid, actual, require, actual <= require);
        }

        private static FoundationRating ToRatingUIShearX(SupportEffectRating rating)
        {
            Solver.SolveBase(rating);

            Base baseWrapper = Solver.Base;

            bool isValid = baseWrapper.IsValidPunching;

            double actual = 0;
            double require = 0;

            if (isValid)
            {
                double rating0 = 0;
                bool isFirst = true;

                // Reports the shear pair with the largest vx / vcx. When vcx is positive this
                // matches the step with the smallest rating in RateShearX.
                for (int index = 0; index < baseWrapper.VxList.Count; index++)
                {
                    double vx = baseWrapper.VxList[index];
                    double vcx = baseWrapper.VcxList[index];

                    double _rating = vx / vcx;

                    if (isFirst || rating0 < _rating)
                    {
                        actual = vx;
                        require = vcx;
                        rating0 = _rating;
                        isFirst = false;
                    }
                }
            }

            return new FoundationRating(rating.Rack, rating.Support, rating.Foundation, isValid, actual, require, actual <= require);
        }

        private static FoundationRating ToRatingUIShearY(SupportEffectRating rating)
        {
            Solver.SolveBase(rating);

            Base baseWrapper = Solver.Base;

            bool isValid = baseWrapper.IsValidPunching;

            double actual = 0;
            double require = 0;

            if (isValid)
            {
                double rating0 = 0;
                bool isFirst = true;

                // Y counterpart of the largest-ratio search in ToRatingUIShearX.
                for (int index = 0; index < baseWrapper.VyList.Count; index++)
                {
                    double vy = baseWrapper.VyList[index];
                    double vcy = baseWrapper.VcyList[index];

                    double _rating = vy / vcy;

                    if (isFirst || rating0 < _rating)
                    {
                        actual = vy;
                        require = vcy;
                        rating0 = _rating;
                        isFirst = false;
                    }
                }
            }

            return new FoundationRating(rating.Rack, rating.Support, rating.Foundation, isValid, actual, require, actual <= require);
        }

        private static FoundationRating ToRatingUILocalCompression(SupportEffectRating rating)
        {
            Solver.SolveBase(rating);

            Base baseWrapper = Solver.Base;

            bool isValid = baseWrapper.IsValidPunching;

            double actual;
            double require;

            if (isValid)
            {
                // The local load Fl is reported against the capacity Fc.
                actual = baseWrapper.Fl;
                require = baseWrapper.Fc;
            }
            else
            {
                actual = 0;
                require = 0;
            }

            return new FoundationRating(rating.Rack, rating.Support, rating.Foundation, isValid, actual, require, actual <= require);
        }

        private static FoundationAs ToRatingUIFlexuralX(SupportEffectRating rating)
        {
            Solver.SolveBase(rating);

            Base baseWrapper = Solver.Base;

            bool isValid = baseWrapper.IsValidPunching;

            double require;

            if (isValid)
            {
                // Reports the required area AsxBend. The diameter and spacing are read from the
                // solver even for an invalid result, and InitBar later compares these entries per
                // foundation.
                require = baseWrapper.AsxBend;
            }
            else
            {
                require = 0;
            }

            return new FoundationAs(rating.Rack, rating.Support, rating.Foundation, isValid, require, baseWrapper.DiamX, baseWrapper.SpacingX);
        }

        private static FoundationAs ToRatingUIFlexuralY(SupportEffectRating rating)
        {
            Solver.SolveBase(rating);

            Base baseWrapper = Solver.Base;

            bool isValid = baseWrapper.IsValidPunching;

            double require;

            if (isValid)
            {
                // Y counterpart of ToRatingUIFlexuralX, using AsyBend with DiamY and SpacingY.
                require = baseWrapper.AsyBend;
            }
            else
            {
                require = 0;
            }

            return new FoundationAs(rating.Rack, rating.Support, rating.Foundation, isValid, require, baseWrapper.DiamY, baseWrapper.SpacingY);
        }
    }
}
