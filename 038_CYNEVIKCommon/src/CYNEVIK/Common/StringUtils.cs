/*
 * Maps an assembly version to an ACADVersion through a fixed table keyed by major and minor
 * numbers.
 */
using System;

namespace CYNEVIK.Common
{
    public static class VersionUtils
    {
        public static ACADVersion GetACADVersionFromAssemblyVersion(Version version)
        {
            foreach (var item in _dictVersion)
            {
                Version key = item.Key;
                if (key.Major == version.Major
                    && key.Minor == version.Minor)
                    return item.Value;
            }
            throw new ArgumentException("Can't find ACADVersion from the pass in Version.");
        }

        private static readonly System.Collections.Generic.Dictionary<Version, ACADVersion>
            _dictVersion =
                new System.Collections.Generic.Dictionary<Version, ACADVersion>()
                {
                    {new Version(22, 0), ACADVersion.v2018},
                    {new Version(21, 0), ACADVersion.v2017},
                    {new Version(20, 1), ACADVersion.v2016},
                    {new Version(20, 0), ACADVersion.v2015},
                    {new Version(19, 1), ACADVersion.v2014},
                    {new Version(19, 0), ACADVersion.v2013},
                    {new Version(18, 2), ACADVersion.v2012},
                    {new Version(18, 1), ACADVersion.v2011},
                    {new Version(18, 0), ACADVersion.v2010},
                    {new Version(17, 2), ACADVersion.v2009},
                    {new Version(17, 1), ACADVersion.v2008},
                    {new Version(17, 0), ACADVersion.v2007},
                    {new Version(16, 2), ACADVersion.v2006},
                    {new Version(16, 1), ACADVersion.v2005},
                    {new Version(16, 0), ACADVersion.v2004}
                };
    }
}
