using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GUIT
{
    /// <summary>可绑定、可序列化的业务对象基类</summary>
    [Serializable]
    public class BusinessBase : INotifyPropertyChanged, ISerializable
    {
        /// <summary>
        /// Subscribers are kept out of the serialized graph. After deserialization the event is
        /// null until someone resubscribes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public BusinessBase()
        {
        }

        /// <summary>反序列化构建</summary>
        protected BusinessBase(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>序列化（基类无自身数据）</summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>读出 key 下保存的版本号；比当前版本 version 新的数据无法读取</summary>
        /// <returns>保存的版本号</returns>
        protected static int CheckVersion(SerializationInfo info, string key, int version)
        {
            // Equal or older versions are accepted and returned so the caller can branch on them.
            // A newer version throws.
            int saved = info.GetInt32(key);
            if (saved > version)
            {
                throw new SerializationException(string.Format("{0} = {1}，高于可读取的版本 {2}", key, saved, version));
            }
            return saved;
        }
    }
}
