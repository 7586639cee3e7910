/*
 * Wraps an expression as its text, a result state and a computed value of type T, and raises
 * notifications when they change. Changing the result state also announces IsValid, because
 * IsValid is derived from it. A value change additionally fires the ValueChanged event.
 * Serialization stores the three fields under a class-specific version key.
 */
using System;
using CommonT;
using GUIT;

namespace UIData
{
    ///<summary>表达式</summary>
    [Serializable]
    public class Expression<T> : BusinessBase
    {
        ///<summary>版本号</summary>
        private const int _version = 0;

        public Expression()
        {

        }
        ///<summary>序列化构造函数</summary>
        protected Expression(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Uses "ExpressionVersion" instead of "Version" so that its entry cannot collide with
            // a same-named entry from another class in the same SerializationInfo.
            var version = CheckVersion(info, "ExpressionVersion", _version);
            info.GetValue("_content", out _content);
            info.GetValue("_resultState", out _resultState);
            info.GetValue("_value", out _value);
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ExpressionVersion",_version);
            info.AddValue("_content",_content);
            info.AddValue("_resultState",_resultState);
            info.AddValue("_value",_value);
        }
        ///<summary>表达式文字</summary>
        public string Content
        {
            get { return _content; }
            set 
            {
                if (_content != value)
                {
                    _content = value;
                    NotifyPropertyChanged("Content");
                }
            }
        }

        ///<summary>表达式计算状态</summary>
        public ExpressionResultState ResultState
        {
            get { return _resultState; }
            set 
            { 
                if (_resultState != value)
                {
                    _resultState = value;
                    NotifyPropertyChanged("ResultState");
                    // IsValid is computed from _resultState, so bindings on it must be told
                    // whenever the state changes.
                    NotifyPropertyChanged("IsValid");
                }
            }
        }

        ///<summary>表达式是否合法</summary>
        public bool IsValid { get { return _resultState == ExpressionResultState.Valid; } }

        ///<summary>表达式数值</summary>
        public T Value
        {
            get { return _value; }
            set 
            {
                // For a value type such as double, _value == null is false, so Equals decides:
                // setting 0 to 0 raises nothing, and 0 to 1 notifies. For a reference T, a null
                // current value always counts as a change, even when null is assigned again.
                if (_value == null || !_value.Equals(value))
                {
                    _value = value;
                    NotifyPropertyChanged("Value");
                    // Fired after the Value notification and only on a real change. Setting
                    // Content or ResultState never raises it.
                    if(null != ValueChanged)
                    {
                        ValueChanged();
                    }
                }
            }
        }

        /// <summary>
        /// GetObjectData adds no entry for this event.
        /// </summary>
        public virtual event Action ValueChanged;

        ///<summary>表达式内容</summary>
        private string _content;

        ///<summary>表达式状态</summary>
        private ExpressionResultState _resultState;

        /// <summary>表达式值</summary>
        private T _value;
    }
}
