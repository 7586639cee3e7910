/*
 * Holds an optional value, and SetValue marks it as present. GetValue throws when nothing was set,
 * while GetValueString returns a fixed placeholder marker instead, so AddDimStyle can write unset
 * items without failing.
 */
using System;

namespace CYNEVIK.Common
{
    internal class DimStyleCreationDataItem<T>
    {
        public bool _hasValue;
        public T _value;

        public void SetValue(T value)
        {
            _hasValue = true;
            _value = value;
        }

        public T GetValue()
        {
            if (_hasValue)
            {
                return _value;
            }
            throw new Exception("Doesn't have value.");
        }

        public string GetValueString()
        {
            if (_hasValue)
            {
                return _value.ToString();
            }
            return "#%DEFAULTVALUE%#";
        }
    }
}
