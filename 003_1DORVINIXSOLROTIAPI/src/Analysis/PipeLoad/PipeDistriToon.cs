/*
 * Groups a pipeline with its spans and its supports as one model object; it holds data only and
 * does no calculation.
 */
using System;
using MatrixT;
using System.Collections.Generic;
using UIData;
using HdbkPipeSupports;
using MatrixT.Graphics;
using F = ModelData;

namespace Analysis.PipeLoad
{
    using System.Windows.Media.Media3D;

    /// <summary>
    /// 管道支架荷载分配。
    /// </summary>
    internal class Model
    {
        public F.Pipeline Pipeline { get; set; }

        public IEnumerable<Span> Spans { get; set; }

        public IEnumerable<Support> Supports { get; set; }
    }
}
