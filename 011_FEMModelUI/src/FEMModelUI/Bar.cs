/*
 * Models one structural member of the FEM model: a named, numbered bar from a start Joint to an
 * end Joint, with a Section, a BarType and a normal vector held as a three-component tuple. It
 * persists through custom ISerializable members that write and read each field under its own name,
 * along with a version number checked on load. Property setters notify only when the value
 * actually differs. Name and Number also announce the derived NumberAndName. Clone gives a copy
 * with a fresh Id and its own normal, while the Section and Joints stay shared.
 */
using System;
using System.Runtime.Serialization;
using CommonT;
using CommonT.Numerically;
using GUIT;

namespace FEMModelUI
{
    [Serializable]
    public class Bar : BusinessBase, ICloneDeep<Bar>, INumber
    {
        /// <summary>
        /// Stored under the "Version" key and checked against the stored value when deserializing.
        /// </summary>
        private const int _version = 0;

        private Guid _id;
        private string _name;
        private int _number;
        private BarType _type;

        private Section _section;
        private Joint _start;
        private Joint _end;
        private ThreeTuple<double> _normal;

        /// <summary>
        /// Every constructed Bar gets a new Id, and Number stays 0 until it is assigned.
        /// </summary>
        public Bar(string name, BarType type, Joint start, Joint end, ThreeTuple<double> normal, Section section)
        {
            _id = Guid.NewGuid();
            _name = name;
            _type = type;
            _start = start;
            _end = end;
            _normal = normal;
            _section = section;
        }

        /// <summary>
        /// Shortcut for a Beam with no Section. Such a bar fails CheckSection unless the section
        /// list itself contains null.
        /// </summary>
        public Bar(string name, Joint start, Joint end, ThreeTuple<double> normal) : this(name, BarType.Beam, start, end, normal, null) { }

        protected Bar(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_id", out _id);
            info.GetValue("_name", out _name);
            info.GetValue("_number", out _number);
            // _type is read only if an entry by that name exists. Stored data without it still
            // loads, and _type keeps its default value Beam (0).
            foreach (SerializationEntry entry in info)
                if (entry.Name == "_type") info.GetValue("_type", out _type);

            info.GetValue("_section", out _section);
            info.GetValue("_start", out _start);
            info.GetValue("_end", out _end);
            info.GetValue("_normal", out _normal);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, matching the base constructor call on load.
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);
            info.AddValue("_id", _id);
            info.AddValue("_name", _name);
            info.AddValue("_number", _number);
            info.AddValue("_type", _type);
            info.AddValue("_section", _section);
            info.AddValue("_start", _start);
            info.AddValue("_end", _end);
            info.AddValue("_normal", _normal);
        }

        public Bar Clone()
        {
            // MemberwiseClone copies every field, so the clone keeps the same Number, Name and
            // Type and refers to the same Section and Joints. Only the Id and the normal are
            // replaced below.
            var clone = (Bar)this.MemberwiseClone();
            clone._id = Guid.NewGuid();
            // The normal is cloned so that the copy holds its own tuple instead of sharing this
            // bar's.
            clone._normal = _normal.Clone();
            return clone;
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}", _number, _name, _start, _end, _type, _normal, _id);
        }

        public Guid Id
        {
            get { return _id; }
            set { if (value != _id) { _id = value; NotifyPropertyChanged("Id"); } }
        }

        public string Name
        {
            get { return _name; }
            set { if (value != _name) { _name = value; NotifyPropertyChanged("Name"); NotifyPropertyChanged("NumberAndName"); } }
        }

        public int Number
        {
            get { return _number; }
            set { if (value != _number) { _number = value; NotifyPropertyChanged("Number"); NotifyPropertyChanged("NumberAndName"); } }
        }

        public BarType Type
        {
            get { return _type; }
            set { if (value != _type) { _type = value; NotifyPropertyChanged("Type"); } }
        }

        public string NumberAndName
        {
            get
            {
                // Example: Number 3 with Name "B1" gives "3 B1". A null, empty or whitespace Name
                // gives just "3".
                var str = _number.ToString();
                if (!string.IsNullOrWhiteSpace(_name)) str += " " + _name;
                return str;
            }
        }

        public Section Section
        {
            get { return _section; }
            set { if (value != _section) { _section = value; NotifyPropertyChanged("Section"); } }
        }

        public Joint Start
        {
            get { return _start; }
            set { if (value != _start) { _start = value; NotifyPropertyChanged("Start"); } }
        }
        public Joint End
        {
            get { return _end; }
            set { if (value != _end) { _end = value; NotifyPropertyChanged("End"); } }
        }
        public ThreeTuple<double> Normal
        {
            get { return _normal; }
            set { if (value != _normal) { _normal = value; NotifyPropertyChanged("Normal"); } }
        }
    }

    /// <summary>
    /// The aliases reuse the values of Beam and Link, so only two distinct values exist. Converting
    /// a value back to text may yield any name that holds that value.
    /// </summary>
    public enum BarType
    {
        Beam,
        Link,

        /// <summary>
        /// 梁(别名：传递弯矩的构件)
        /// </summary>
        Transmissible = Beam,
        /// <summary>
        /// 二力杆(别名：支撑)
        /// </summary>
        Braceable = Link,
        /// <summary>
        /// 梁(别名：桁架或框架的构件)
        /// </summary>
        TrussOrFrame = Beam,
    }
}
