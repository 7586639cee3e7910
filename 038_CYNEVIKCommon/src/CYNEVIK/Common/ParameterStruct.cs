/*
 * Data types for the parameter file. ParameterValue holds a name, display name and value.
 * ParameterValueWithId adds an integer id so that a list can stand in for a dictionary, which
 * XmlSerializer cannot write. ParameterStruct is the root object written to XML.
 */
using System;
using System.IO;

namespace CYNEVIK.Common
{
    public struct ParameterValue
    {
        public string Name;
        public string DisplayName;
        public string Value;

        public ParameterValue(string name, string displayName, string value)
        {
            Name = name;
            DisplayName = displayName;
            Value = value;
        }
    }

    public class ParameterValueWithId
    {
        public int Id;
        public string Name;
        public string DisplayName;
        public string Value;

        public ParameterValueWithId(int id, string name, string displayName, string value)
        {
            Id = id;
            Name = name;
            DisplayName = displayName;
            Value = value;
        }

        public ParameterValueWithId()
        {
        }
    }

    public class ParameterStruct
    {
        public string ACADVersion;
        public string DrawingPath;
        public ParameterValueWithId[] Parameters;
        public long BlockReferenceHandle;

        /// <summary>
        /// Returns the same temp-directory path for every version; the argument is not used.
        /// </summary>
        public static string GetTempFilePath(ACADVersion acadVersion)
        {
            return Path.Combine(Path.GetTempPath(), String.Format("CYNEVIK.xml"));
        }
    }
}
