/*
 * Declares an Adapt extension that pairs an Entities instance with a vdEntities collection.
 */
using UIData;
using MiviTro.Professional.vdCollections;

namespace Renderer
{
    static class EntitiesExtensions
    {
        public static void Adapt(this Entities entities, vdEntities vdEntities)
        {
        }
    }
}
