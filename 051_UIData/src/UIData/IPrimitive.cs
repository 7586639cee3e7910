/*
 * Declares IPrimitive, an empty interface that ComplexPrimitive implements; it requires no
 * members.
 */
using System.Xml.Serialization;
using GUIT;

namespace UIData
{
    public interface IPrimitive
    {
        
    }
}
