/*
 * Carries six double values in a mutable object with no validation or behavior.
 */
using System;

namespace NPyServer
{
    public class Info
    {
        /// <summary>
        /// Each property starts at zero until set, and no property constrains another.
        /// </summary>
        public Double Ratation { get; set; }
        public Double Scale { get; set; }
        public Double XDelta { get; set; }
        public Double YDelta { get; set; }
        public Double XCenter { get; set; }
        public Double YCenter { get; set; }
    }
}
