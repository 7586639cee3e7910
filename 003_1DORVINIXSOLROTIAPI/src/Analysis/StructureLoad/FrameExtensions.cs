/*
 * Sums getGE per story, weighted by (height / top story height)², so a story at half the top
 * height counts one quarter.
 */
using System;
using System.Linq;
using ModelData;

namespace Analysis.StructureLoad
{
    static class FrameExtensions
    {
        public static double GE(this Frame frame, Func<Story, double> getGE)
        {
            var stories = frame.Stories;
            var ee = stories.Last().Height;
            return stories.Sum(story => (Math.Pow((story.Height / ee), 2) * getGE.Invoke(story)));
        }
    }
}
