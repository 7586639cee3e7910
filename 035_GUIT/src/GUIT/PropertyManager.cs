/*
 * Caches, per type, the public properties whose declared type implements an interface with
 * ITrackStatus's simple name, since GetInterface matches by name. Each type is scanned once, on
 * its first request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GUIT
{
    public static class PropertyManager
    {
        static Dictionary<Type, PropertyInfo[]> _piDict = new Dictionary<Type, PropertyInfo[]>();

        public static PropertyInfo[] GetPropInfoTrackStatusArray(Type type)
        {
            PropertyInfo[] pis;
            if (!_piDict.TryGetValue(type, out pis))
            {
                pis = type.GetProperties().Where(pi => null != pi.PropertyType.GetInterface(typeof(ITrackStatus).Name)).ToArray();
                _piDict.Add(type, pis);
            }
            return pis;
        }
    }
}
