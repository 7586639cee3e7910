/*
 * Serves as the common serializable base of the section classes, adding no dimensions of its own,
 * only a version entry under "Shape_Version". GetObjectData calls the inherited writer first and
 * then adds the version. The deserialization constructor lets the base read first, then passes the
 * same key and version 0 to CheckVersion.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using GUIT;

namespace GeometryUI.Shape
{
    /// <summary>Shape基类</summary>
    [Serializable]
    public class Shape: BusinessBase
    {
        private const Int32 _version = 0; ///<序列化/反序列化版本号

        /// <summary>默认构建函数</summary>
        public Shape()
        {}

        /// <summary>反序列化构建</summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected Shape(SerializationInfo info,StreamingContext context)
            : base(info,context)
        {
            CheckVersion(info,"Shape_Version",_version);
        }

        [ SecurityPermission(SecurityAction.Demand, SerializationFormatter = true) ]
        /// <summary>序列化</summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public override void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            base.GetObjectData(info,context);
            info.AddValue("Shape_Version",_version);
        }
    } // Shape class
}
