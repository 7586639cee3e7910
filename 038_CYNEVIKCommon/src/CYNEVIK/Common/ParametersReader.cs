/*
 * Loads a parameter record from an XML file whose path ParameterStruct picks for the given
 * version, and exposes its fields read-only. The constructor deserializes the file once, and the
 * properties then read from that stored object. Parameters builds a new dictionary keyed by Id on
 * every access.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CYNEVIK.Common
{
    public class ParametersReader
    {
        private ParameterStruct _parameterStruct;

        public string ACADVersion
        {
            get
            {
                return _parameterStruct.ACADVersion;
            }
        }

        public string DrawingPath
        {
            get
            {
                return _parameterStruct.DrawingPath;
            }
        }

        public long BlockReferenceHandle
        {
            get
            {
                return _parameterStruct.BlockReferenceHandle;
            }
        }

        public Dictionary<int, ParameterValue> Parameters
        {
            get
            {
                ParameterValueWithId[] paramsWithId = _parameterStruct.Parameters;
                Dictionary<int, ParameterValue> dictParams = new Dictionary<int, ParameterValue>();
                foreach (ParameterValueWithId param in paramsWithId)
                {
                    // Add throws on a duplicate Id, so every Id in the file must be unique.
                    dictParams.Add(param.Id, new ParameterValue(param.Name, param.DisplayName, param.Value));
                }
                return dictParams;
            }
        }
 
        public ParametersReader(ACADVersion version)
        {
            string filePath = ParameterStruct.GetTempFilePath(version);

            XmlSerializer reader = new XmlSerializer(typeof(ParameterStruct));
            // FileMode.Open requires the file to exist, and using closes the stream whether
            // deserialization succeeds or throws.
            using (FileStream tempFileStream = new FileStream(filePath, FileMode.Open))
            {
                this._parameterStruct = (ParameterStruct)reader.Deserialize(tempFileStream);
            }
        }
    }
}
