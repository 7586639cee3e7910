/*
 * Collects a rack's beams so they can be notified and copied together: NotifyELChanged forwards a
 * height change to each beam, and CopeDeep builds a new list of per-beam copies that still
 * reference the original owner rack.
 */
using System;
using System.Runtime.Serialization;
using GUIT;

namespace UIData
{
    /// <summary>
    ///横梁集合类, 现有的原因是方便查找
    ///</summary>
    [Serializable]
    public class BeamList : BusinessCollection<Beam>
    {
        public BeamList() : base() { }
        protected BeamList(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public void NotifyELChanged()
        {
            foreach (Beam beam in this)
            {
                beam.NotifyELChanged();
            }
        }
        public BeamList CopeDeep()
        {
            BeamList list = new BeamList();
            foreach(Beam beam in this)
                list.Add(beam.CopeDeep());
            return list;
        }
    }
}
