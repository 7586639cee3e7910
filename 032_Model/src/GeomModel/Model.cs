/*
 * Aggregates routes, pipelines, frames used as racks, loads and bar internal-force diagrams into
 * one model, each held as a settable sequence with no logic of its own.
 */
using System.Collections.Generic;
using Geometry.Shape;
using StructureGeomModel;

namespace GeomModel
{
    public class Model
    {
        public IEnumerable<Route> Routes { get; set; }
        public IEnumerable<Pipeline> Pipelines { get; set; }
        public IEnumerable<Frame> Racks { get; set; }
        public IEnumerable<IGenericPrimitiveProvider> Loads { get; set; } // Обобщенный тип объекта для геометрического представления
        public IEnumerable<BarIntForceDiagram> IntForceDiagrams { get; set; } // Эпюры внутреннего усилия
    }
}
