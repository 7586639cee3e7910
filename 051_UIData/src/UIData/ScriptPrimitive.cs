/*
 * Wraps a script text as a primitive whose Detail is the script's first line. The Script setter
 * announces both Script and Detail when the text changes.
 */
using System;
using GUIT;

namespace UIData
{
    public class ScriptPrimitive : BusinessBase, IPrimitive, IDetail
    {
        /// <summary>
        /// One static expression is shared by every instance, so a change made through View on one
        /// script shows on all of them.
        /// </summary>
        static readonly Expression<Double> _view = new Expression<Double>()
        {
            Content = "0",
            ResultState = ExpressionResultState.Valid,
            Value = 0
        };

        public String PrimitiveType
        {
            get { return "脚本"; }
        }

        public Expression<Double> View
        {
            get { return _view; }
        }

        public bool IsVaild
        {
            get
            {
                return true;
            }
        }

        public string Detail
        {
            get
            {
                // Script must be non-null here. For example, "a\r\nb" gives "a ...", and text
                // without a CRLF is returned whole.
                int i = _script.IndexOf("\r\n");
                if (i < 0) return _script;
                return _script.Substring(0, i) + " ...";
            }
        }

        String _script;
        public String Script
        {
            get { return _script; }
            set
            {
                if(_script!=value)
                {
                    _script = value;
                    NotifyPropertyChanged("Script");
                    NotifyPropertyChanged("Detail");
                }
            }
        }

        public void RefreshDetail()
        {
            NotifyPropertyChanged("Detail");
        }
        
    }
}
