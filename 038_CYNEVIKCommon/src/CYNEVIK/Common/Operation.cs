/*
 * Serializable record of one recorded drawing command: a type name plus its arguments as strings.
 * The parameterless constructor lets XmlSerializer rebuild it.
 */
using System.Collections.Generic;

namespace CYNEVIK.Common
{
    public class Operation
    {
        public string OperationType;
        public List<string> Parameters;

        public Operation(string operationType, List<string> parameters)
        {
            OperationType = operationType;
            Parameters = parameters;
        }

        public Operation()
        {
        }
    }
}
