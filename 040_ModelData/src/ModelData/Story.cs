/*
 * Models one storey of a frame: its name and height, plus column and beam bars built from a grid
 * of joints. SetSizeSpan regenerates the bars for a given span count. It wires columns between
 * this storey's joint row and the row above, and beams along the row above. Clone rebuilds those
 * bars on a supplied joint grid and copies number, section and normal from the source bars by
 * position. Height changes raise both a property notification and the HeightChanged event.
 */
using CommonT;
using FEMModelUI;
using GUIT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ModelData {
    /// <summary>
    /// 结构楼层
    /// </summary>
    [Serializable]
    public class Story : BusinessBase {
        #region 序列化
        private const int _version = 0;

        protected Story(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "Version", _version);

            _name = string.Empty;
            _name = (string)info.GetValue("_name", _name.GetType());
            _height = (double)info.GetValue("_height", _height.GetType());
            _columns = new BusinessCollection<Bar>();
            _columns = (BusinessCollection<Bar>)info.GetValue("_columns", _columns.GetType());
            _beams = new BusinessCollection<Bar>();
            _beams = (BusinessCollection<Bar>)info.GetValue("_beams", _beams.GetType());
        }

        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_name", _name);
            info.AddValue("_height", _height);
            info.AddValue("_columns", _columns);
            info.AddValue("_beams", _beams);
        }
        #endregion

        #region 成员
        private string _name;
        private double _height;
        private BusinessCollection<Bar> _columns;
        private BusinessCollection<Bar> _beams;

        /// <summary>
        /// Raised after the Height setter's property notification, and only when the height
        /// actually changes.
        /// </summary>
        public event Action HeightChanged;
        #endregion

        public Story(string name, double height) {
            _name = name;
            _height = height;

            _columns = new BusinessCollection<Bar>();
            _beams = new BusinessCollection<Bar>();
        }

        /// <summary>
        /// Leaves the name and both bar collections null. Columns and Beams must be assigned before
        /// SetSizeSpan, GetBars or the section setters are used.
        /// </summary>
        public Story() {
        }

        /// <summary>
        /// 克隆
        /// </summary>
        public Story Clone(int sizeSpan, int indexStory, IList<BusinessCollection<Joint>> joints) {
            // MemberwiseClone copies the name and height, but it would also share the bar
            // collections and the HeightChanged subscribers, so both are replaced below.
            Story target = (Story)MemberwiseClone();
            target._columns = new BusinessCollection<Bar>();
            target._beams = new BusinessCollection<Bar>();
            // The new bars are attached to the joints passed in, not to the source storey's
            // joints.
            target.SetSizeSpan(sizeSpan, indexStory, joints);

            #region 构件设置
            Bar[] desBar = target.GetBars();
            Bar[] srcBar = GetBars();
            int count = srcBar.Count();
            // Bars are paired by index in columns-then-beams order, so the target must have at
            // least as many bars as the source. When the target uses the source's own span count,
            // the two line up bar for bar.
            for (int i = 0; i < count; i++) {
                Bar destBar = desBar[i];
                Bar sourBar = srcBar[i];

                destBar.Number = sourBar.Number;
                destBar.Section = sourBar.Section;
                destBar.Normal = sourBar.Normal;
            }
            #endregion

            // Cleared so that height edits on the copy do not call the original's subscribers.
            target.HeightChanged = null;

            return target;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name {
            get { return _name; }
            set {
                if (value != _name) {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// 高度
        /// </summary>
        public double Height {
            get { return _height; }
            set {
                if (_height != value) {
                    _height = value;
                    NotifyPropertyChanged("Height");
                    if (HeightChanged != null) {
                        HeightChanged();
                    }
                }
            }
        }

        /// <summary>
        /// 柱
        /// </summary>
        public BusinessCollection<Bar> Columns {
            get { return _columns; }
            set {
                if (value != _columns) {
                    _columns = value;
                    NotifyPropertyChanged("Columns");
                }
            }
        }

        /// <summary>
        /// 梁
        /// </summary>
        public BusinessCollection<Bar> Beams {
            get { return _beams; }
            set {
                if (value != _beams) {
                    _beams = value;
                    NotifyPropertyChanged("Beams");
                }
            }
        }

        /// <summary>
        /// 设置柱截面
        /// </summary>
        public void SetSectionColumns(Section section) {
            _columns.ForAll(column => {
                // Every column receives the same Section instance rather than a copy.
                column.Section = section;
            });
        }

        public void SetSectionBeams(Section section) {
            _beams.ForAll(beam => {
                beam.Section = section;
            });
        }

        /// <summary>
        /// 设置数量
        /// </summary>
        /// <param name="size">跨数</param>
        /// <param name="joints">节点</param>
        public void SetSizeSpan(int size, int indexStory, IList<BusinessCollection<Joint>> joints) {
            // Beam i spans joints i and i+1 of row indexStory + 1 and is named with i + 1 followed
            // by 跨.
            Func<int, Bar> CreateBeam = indexSpan =>
                 new Bar(string.Format("{0}跨", indexSpan + 1),
                                joints[indexStory + 1][indexSpan], joints[indexStory + 1][indexSpan + 1],
                                new ThreeTuple<double>(0, 1, 0));
            _beams.SetSize(size, CreateBeam);

            // Column i runs from joint i of row indexStory to joint i of row indexStory + 1.
            // Example: size 3 gives 3 beams and 4 columns. So each joint row needs at least size +
            // 1 entries, and joints needs at least indexStory + 2 rows.
            Func<int, Bar> CreateColumn = indexSpan =>
                new Bar(string.Format("{0}柱", indexSpan + 1),
                               joints[indexStory][indexSpan], joints[indexStory + 1][indexSpan],
                               new ThreeTuple<double>(-1, 0, 0));
            _columns.SetSize(size + 1, CreateColumn);
        }

        /// <summary>
        /// 构件
        /// </summary>
        public Bar[] GetBars() {
            // Returns a new array with all columns first, then all beams; Clone relies on this
            // order when pairing bars.
            return _columns.Concat(_beams).ToArray();
        }
    }
}
