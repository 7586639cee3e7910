/*
 * Collects drawing parameters into a ParameterStruct through write-only properties and serializes
 * it to the shared temp XML file on Save. The constructor fixes the path, resets every field to
 * its default and deletes any existing file, so no stale file from an earlier run remains before
 * Save runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CYNEVIK.Common
{
    public class ParametersWriter
    {
        private ParameterStruct _parameterStruct = new ParameterStruct();
        private string _xmlPath;

        public ParametersWriter(ACADVersion version)
        {
            _xmlPath = ParameterStruct.GetTempFilePath(version);

            ACADVersion = version.ToString();
            DrawingPath = "";
            Parameters = new Dictionary<int, ParameterValue>();
            BlockReferenceHandle = 0;

            if (File.Exists(_xmlPath))
            {
                File.Delete(_xmlPath);
            }
        }

        public string ACADVersion
        {
            set { _parameterStruct.ACADVersion = value; }
        }

        public string DrawingPath
        {
            set { _parameterStruct.DrawingPath = value; }
        }

        public long BlockReferenceHandle
        {
            set { _parameterStruct.BlockReferenceHandle = value; }
        }

        /// <summary>
        /// Flattens the dictionary into an array, and each key becomes an Id: key 5 with value
        /// (name, display, v) becomes Id 5 with the same three strings. Order follows dictionary
        /// enumeration, and any earlier array is replaced.
        /// </summary>
        public Dictionary<int, ParameterValue> Parameters
        {
            set
            {
                List<ParameterValueWithId> listParams = new List<ParameterValueWithId>();

                foreach (var item in value)
                {
                    int id = item.Key;
                    ParameterValue pm = item.Value;
                    ParameterValueWithId p = new ParameterValueWithId(id, pm.Name, pm.DisplayName, pm.Value);
                    listParams.Add(p);
                }

                _parameterStruct.Parameters = listParams.ToArray();
            }
        }

        public void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ParameterStruct));
            using (TextWriter writer = new StreamWriter(_xmlPath))
            {
                serializer.Serialize(writer, _parameterStruct);
            }
        }
    }
}
