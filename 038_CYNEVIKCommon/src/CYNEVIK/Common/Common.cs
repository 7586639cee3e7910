/*
 * Defines version entries and two extra modes as one enum, numbered upward from zero.
 */
namespace CYNEVIK.Common
{
    public enum ACADVersion
    {
        v2018 = 0,
        v2017,
        v2016,
        v2015,
        v2014,
        v2013,
        v2012,
        v2011,
        v2010,
        v2009,
        v2008,
        v2007,
        v2006,
        v2005,
        v2004,
        /// <summary>
        /// Follows v2004, so it takes the value 15.
        /// </summary>
        CopyEntities,
        Vector
    }
}
