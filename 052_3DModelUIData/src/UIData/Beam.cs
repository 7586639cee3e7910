/*
 * Holds one beam of a rack as a change-notifying business object: its name, owning rack, class,
 * note, position, stored elevation and section. Each setter stores the value and raises a
 * notification only when the value differs. Changing the position also re-raises the derived
 * IsOnLayer and EL. EL reads the owning rack's layer heights for layer positions, so a layer beam
 * must stay attached to a rack that has layer info. The rack pushes height changes in through
 * NotifyELChanged, and all fields are saved and restored by name with a version key.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using GUIT;
using File = System.IO.File;
using FileStream = System.IO.FileStream;
using DirectoryInfo = System.IO.DirectoryInfo;
using CommonT;
using FENVORIX;

namespace UIData
{
    /// <summary>
    /// "横梁" 实体。主要包括:横梁类型、横梁名称、横梁位置、横梁截面、该梁所属的货架()
    ///</summary>
    [Serializable]
    public class Beam : BusinessBase
    {
        #region Design

        #region Life Cycle

        /// <summary>
        /// Only the name is set here; owner rack, class, position and section keep their defaults,
        /// so IsValid returns false and reading EL for a layer position fails until an owner is
        /// assigned.
        /// </summary>
        public Beam()
        {
            _name = "L-1";
        }
        /// <summary>
        /// 最好使用工厂来创建 Beam
        /// </summary>
        public Beam(Rack owner, string name, BeamClass classBeam)
        {
            // Fields are assigned directly, so no notifications fire during construction; position
            // keeps its default until the caller sets Postion, as Rack.InitBeamList does.
            _name = name;
            _ownerRack = owner;
            _class = classBeam;
        }
        #endregion

        #region serialization
        //序列化对象中不要引用static变量，不要对基类进行版本控制…… … 类似操作
        private const int _version = 0;
        /// <summary>
        /// Reads each field under the same key GetObjectData writes; lookups are by name, so read
        /// order need not match write order.
        /// </summary>
        protected Beam(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            // The placeholder values exist only so GetType has a non-null instance to ask for the
            // target type; each is overwritten by the stored value.
            _name = string.Empty;
            _name = (string)info.GetValue("_name", _name.GetType());

            // The temporary Rack only supplies its type, but its constructor still runs
            // InitBeamList and builds six beams that are dropped when the stored rack replaces it.
            _ownerRack = new Rack();
            _ownerRack = (Rack)info.GetValue("_ownerRack", _ownerRack.GetType());

            // _class and _postion are enums, so their default values already give GetType a
            // non-null instance.
            _class = (BeamClass)info.GetValue("_class", _class.GetType());

            _message = string.Empty;
            _message = (string)info.GetValue("_message", _message.GetType());

            _postion = (BeamPostion)info.GetValue("_postion", _postion.GetType());

            _EL = (double)info.GetValue("_EL", _EL.GetType());

            // typeof is used because _section is still null here and calling GetType on it would
            // throw.
            _section = (FEMModelUI.Section)info.GetValue("_section", typeof(FEMModelUI.Section));
        }

        /// <summary>This member must be public due to restrictions in Silverlight</summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //移动属性包和，ObjectState、IsFrozen等
            base.GetObjectData(info, context);
            // The version is written next to the base data so the constructor's CheckVersion call
            // can compare it with _version on load.
            info.AddValue("Version", _version);

            info.AddValue("_name", _name);
            info.AddValue("_ownerRack", _ownerRack);
            info.AddValue("_class", _class);//枚举直接添加
            info.AddValue("_message",_message);
            info.AddValue("_postion", _postion);
            info.AddValue("_EL", _EL);
            info.AddValue("_section", _section);
        }

        #endregion
        /// <summary>
        /// MemberwiseClone copies fields only, so the copy shares the same owner rack and Section
        /// instance with the original.
        /// </summary>
        public Beam CopeDeep()
        {
            return (Beam)this.MemberwiseClone();
        }
        #endregion

        #region Fields
        /// <summary>横梁名称</summary>
        private String _name;
        public String Name
        {
            get { return _name; }
            set
            {
                //值的改变伴随着许多检测、通知、事件触发
                if (value == null) value = string.Empty;
                // Null is turned into an empty string first so Equals can be called on value;
                // assigning null while the name is already empty raises nothing.
                if (!value.Equals(_name))
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }
        /// <summary>横梁所属货架</summary>
        private Rack _ownerRack;
        public Rack OwnerRack
        {
            get { return _ownerRack; }
            set
            {
                if (value != _ownerRack)
                {
                    _ownerRack = value;
                    NotifyPropertyChanged("OwnerRack");
                }
            }
        }
        /// <summary>横梁类型</summary>
        private BeamClass _class;
        public BeamClass Class
        {
            get { return _class; }
            set
            {
                if (!value.Equals(_class))
                {
                    _class = value;
                    NotifyPropertyChanged("Class");
                }
            }
        }

        /// <summary>横梁说明</summary>
        private String _message;
        public String Message 
        {
            get { return _message; }
            set
            {
                if (value != _message)
                {
                    _message = value;
                    NotifyPropertyChanged("Message");
                }
            }
        }

        /// <summary>横梁位置</summary>
        private BeamPostion _postion;
        public BeamPostion Postion
        {
            get { return _postion; }
            set
            {
                if (!value.Equals(_postion))
                {
                    _postion = value;
                    // IsOnLayer and EL are computed from the position, so listeners on them are
                    // told to refresh together with Postion.
                    NotifyPropertyChanged("Postion");
                    NotifyPropertyChanged("IsOnLayer");
                    NotifyPropertyChanged("EL");
                }
            }
        }
        /// <summary>
        /// 梁是否在层高上
        /// </summary>
        public bool IsOnLayer
        {
            // Only the EL position stands for a free elevation; every other position counts as
            // lying on a layer.
            get { return _postion != BeamPostion.EL; }
        }
        /// <summary>
        /// 该梁是否有效
        /// 1.单层架上不可能有两层高的梁
        /// 2.第一榀架子上不会有纵梁和横梁
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (_ownerRack == null)
                    return false;

                //单层上不会有第二层高的横梁纵梁
                if (_ownerRack.CountLayers == 1 && _postion == BeamPostion.Layer2)
                    return false;

                // Pipe racks are treated like the first rack and reject LongBeam and TransBeam
                // classes. IsFirstInList reads the owning list's first element, so the rack must
                // belong to a list.
                if (_ownerRack.TypeRack == RackType.WithPipe || _ownerRack.IsFirstInList)
                {
                    //第一榀架子上不会有纵梁和横梁
                    if (_class == BeamClass.LongBeam || _class == BeamClass.TransBeam)
                        return false;
                }

                return true;
            }
        }
        /// <summary>绝对标高</summary>
        private double _EL;
        /// <summary>
        /// 横梁的绝对标高,根据梁的位置计算
        /// </summary>
        public double EL
        {
            get
            {
                // For Layer1 and Layer2 the stored _EL is ignored and the rack's layer beam height
                // at index 0 or 1 is returned. A Layer2 beam therefore needs at least two layer
                // entries; any other position falls through to _EL.
                switch(_postion)
                {
                    case BeamPostion.EL:
                        return _EL;
                    case BeamPostion.Layer1:
                        return _ownerRack.LayerInfoList[0].ELBeam;
                    case BeamPostion.Layer2:
                        return _ownerRack.LayerInfoList[1].ELBeam;
                }
                return _EL;
            }
            set
            {
                // The value is always stored in _EL, but the getter shows it only while the
                // position is EL.
                if (value != _EL)
                {
                    _EL = value;
                    NotifyPropertyChanged("EL");
                }
            }
        }
        /// <summary>
        /// 高度改变，由货架的改变这里才会改变
        /// </summary>
        public void NotifyELChanged()
        {
            // No field changes, because layer-based EL is computed on read;
            // BeamList.NotifyELChanged calls this for every beam.
            NotifyPropertyChanged("EL");
        }
        FEMModelUI.Section _section;
        public FEMModelUI.Section Section
        {
            get
            {
                return _section;
            }
            set
            {
                if (value != _section)
                {
                    _section = value;
                    NotifyPropertyChanged("Section");
                }
            }
        }
        #endregion
    }
}
