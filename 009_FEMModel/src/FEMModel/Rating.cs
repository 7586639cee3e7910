/*
 * Picks the controlling rating. The first Error-state rating wins outright. Otherwise the Normal
 * rating with the smallest RF wins. Otherwise the result is null, and ratings in any other state
 * are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FEMModel {
    public class Rating : IComparable<Rating> {
        public RatingState State;
        public double RF;

        #region 继承于IComparable<Rating>
        public int CompareTo(Rating other) {
            return RF.CompareTo(other.RF);
        }
        #endregion
    }

    public static class RatingExtension {
        public static Rating GetControlling(this IEnumerable<Rating> ratings) {
            Rating error = ratings.FirstOrDefault(rating => rating.State == RatingState.Error);
            if (error != null) {
                return error;
            }
            var ratingAry = ratings.Where(rating => rating.State == RatingState.Normal).ToArray();
            if (ratingAry.Any()) {
                // Min uses CompareTo, so ties return the first of the smallest RF.
                return ratingAry.Min();
            }
            return null;
        }
    }
}
