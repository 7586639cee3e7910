/*
 * Dirty-state tracking, queried and cleared either overall or per Guid.
 */
using System;

namespace GUIT
{
    public interface ITrackStatus
    {
        bool IsDirty();
        bool IsDirty(Guid requie);
        void MarkClean();
        void MarkClean(Guid requie);
    }
}
