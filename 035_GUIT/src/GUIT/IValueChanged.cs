/*
 * Lets subscribers hear, without arguments, that a value changed.
 */
using System;

namespace GUIT
{
    public interface IValueChanged
    {
        event Action ValueChanged;
    }
}
