/*
 * Models a regular plane frame as a grid: spans run horizontally and stories vertically. A joint
 * grid of CountStory + 1 rows by CountSpan + 1 columns holds the nodes, and the supports built by
 * CountSpan point at row 0. Setting CountSpan or CountStory resizes the spans or stories, the
 * joint rows and the supports together. It then renumbers bars and supports and recomputes each
 * joint's number, name and coordinates. Span and story change events are wired to that joint
 * refresh, which raises JointsUpdated. When IsGerneral is true, Joints, Bars and Supports return
 * the separately assigned G-properties instead of the grid-derived values.
 */
using System;
using System.Linq;
using GUIT;
using System.Runtime.Serialization;
using FEMModelUI;
using CommonT;
using System.Windows;
namespace ModelData
{
    [Serializable]
    public class Frame : BusinessBase, IFrame
    {
        const int _version = 0;

        private string _name;
        private BusinessCollection<Story> _stories;
        private BusinessCollection<Span> _spans;
        private BusinessCollection<Support> _supports;
        /// <summary>
        /// The outer index is the floor level, from 0 (ground) to CountStory, and the inner index
        /// is the joint column, from 0 to CountSpan. Stories and supports are given references into
        /// this grid through Story.SetSizeSpan and Support.Joint.
        /// </summary>
        private BusinessCollection<BusinessCollection<Joint>> _jointStories;
        /// <summary>
        /// When true, Joints, Bars and Supports read GJoints, GBars and GSupports. These
        /// G-properties are not written by GetObjectData.
        /// </summary>
        public bool IsGerneral { get; set; }
        public Bar[] GBars { get; set; }
        public Joint[] GJoints { get; set; }
        public BusinessCollection<Support> GSupports { get; set; }
        public Frame(string name)
        {
            _name = name;
            _stories = new BusinessCollection<Story>();
            _spans = new BusinessCollection<Span>();
            _supports = new BusinessCollection<Support>();
            _jointStories = new BusinessCollection<BusinessCollection<Joint>>();
        }
        protected Frame(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BusinessBase.CheckVersion(info, "Version", _version);
            info.GetValue("_name", ref _name);
            info.GetValue("_stories", ref _stories);
            info.GetValue("_spans", ref _spans);
            info.GetValue("_supports", ref _supports);
            info.GetValue("_jointStories", ref _jointStories);
        }
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            // Event subscriptions are not part of the serialized data, so after loading, the frame
            // re-subscribes to every span and story to keep joint coordinates in step with later
            // edits.
            BindRefreshJoints();
        }
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info,context);
            info.AddValue("Version", _version);
            info.AddValue("_name", _name);
            info.AddValue("_stories", _stories);
            info.AddValue("_spans", _spans);
            info.AddValue("_supports", _supports);
            info.AddValue("_jointStories", _jointStories);
        }
        public Frame Clone()
        {
            var frame = (Frame)MemberwiseClone();
            // The joint grid is copied first because the cloned stories and supports must point at
            // the new joints rather than at the original's.
            frame._jointStories = new BusinessCollection<BusinessCollection<Joint>>(_jointStories.
                Select(jointsStory => jointsStory.CloneDeep()));
            frame._spans = _spans.CloneDeep();

            // This is read from this frame, which has the same number of spans as the clone.
            var countSpan = CountSpan;

            // indexStory is incremented inside the lambda, so each story gets its own position 0,
            // 1, 2 and so on. This relies on the sequence being enumerated once, in order.
            var indexStory = 0;
            frame._stories = new BusinessCollection<Story>(_stories.
                Select(story => story.Clone(countSpan, indexStory++, frame._jointStories)));
            var indexSupport = 0;
            // Each cloned support is re-pointed to the ground-row joint at the same index in the
            // cloned grid; for example, the third support gets frame._jointStories[0][2].
            frame._supports = new BusinessCollection<Support>(_supports.
                Select(support => support.Clone().Self(item => item.Joint = frame._jointStories[0][indexSupport++])));
            // Subscribes the clone to its own spans and stories so that edits to them refresh the
            // clone's joints.
            frame.BindRefreshJoints();
            // MemberwiseClone copies the event delegate. Without clearing it, the original's
            // listeners would also be called when the clone's joints refresh.
            frame.JointsUpdated = null;
            return frame;
        }
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }
        public BusinessCollection<Story> Stories
        {
            get { return _stories; }
            set
            {
                if (!ReferenceEquals(_stories, value))
                {
                    _stories = value;
                    NotifyPropertyChanged("Stories");
                }
            }
        }
        public int CountStory
        {
            get { return _stories.Count; }
            set
            {
                if (value != _stories.Count)
                {
                    // The minimum is applied after the comparison, so asking for 0 on a one-story
                    // frame still runs the resize and refresh with 1.
                    value = Math.Max(value, 1);
                    NotifyPropertyChanged("CountStory");
                    // Joint rows are sized first, to one more than the story count to include the
                    // ground level, so the grid passed to SetSizeSpan below already has the new
                    // rows. Each new row gets CountSpan + 1 joints.
                    _jointStories.SetSize(value + 1, () =>
                    {
                        var jointsStory = new BusinessCollection<Joint>();
                        ApplyCountSpan(jointsStory, CountSpan);
                        return jointsStory;
                    });
                    _stories.SetSize(value, index =>
                    {
                        // A new story's height is the previous story's height plus 3, or 3 for the
                        // first; for example, heights 3 and 6 give 9 for a third story. Height is
                        // therefore an elevation, and GetHeight uses it directly as a joint's Y.
                        var story = index > 0 ? _stories[index - 1].Height + 3 : 3;
                        var adding = new Story(string.Format("{0}层", index + 1), story);
                        adding.SetSizeSpan(CountSpan, index, _jointStories);
                        BindStoryHeightChanged(adding);
                        return adding;
                    });
                    // Bars change with the grid, so their numbers are reassigned before the joints
                    // are repositioned and listeners are notified.
                    RefreshNumber();
                    RefreshJoints();
                }
            }
        }
        public BusinessCollection<Span> Spans
        {
            get { return _spans; }
            set
            {
                if (!ReferenceEquals(_spans, value))
                {
                    _spans = value;

                    NotifyPropertyChanged("Spans");
                }
            }
        }
        public int CountSpan
        {
            get { return _spans.Count; }
            set
            {
                if (value != _spans.Count)
                {
                    // This uses the same clamp-after-compare as CountStory: a request for 0
                    // becomes 1.
                    value = Math.Max(value, 1);
                    NotifyPropertyChanged("CountSpan");
                    // New spans get a default length of 3 and are subscribed so that a later
                    // length edit moves the joints.
                    _spans.SetSize(value, index =>
                    {
                        Span span = new Span(string.Format("{0}跨", index + 1), 3);
                        BindSpanLengthChanged(span);
                        return span;
                    });
                    // Every joint row, including the ground row, gets value + 1 joints before the
                    // stories are resized against that grid.
                    _jointStories.ForAll(story => ApplyCountSpan(story, value));

                    _stories.ForAll(story => story.SetSizeSpan(value, _stories.IndexOf(story), _jointStories));
                    // One all-fixed condition is built here and cloned for each support, so
                    // supports do not share one tuple.
                    SixTuple<SupportCondition> fixedSupport = new SixTuple<SupportCondition>();
                    fixedSupport.Set(SupportCondition.固定);
                    // This creates one support per ground joint, value + 1 in total, with the
                    // support at index i bound to joint [0][i].
                    _supports.SetSize(value + 1, indexSpan =>
                        new Support()
                        {
                            Joint = _jointStories[0][indexSpan],
                            Condition = fixedSupport.Clone(),
                        });
                    RefreshNumber();
                    RefreshJoints();
                }
            }
        }
        public BusinessCollection<Support> Supports
        {
            // Only the getter switches on IsGerneral; the setter always replaces _supports.
            get { return IsGerneral ? GSupports : _supports; }
            set
            {
                if (!ReferenceEquals(_supports, value))
                {
                    _supports = value;

                    NotifyPropertyChanged("Supports");
                }
            }
        }
        public BusinessCollection<BusinessCollection<Joint>> JointStories
        {
            get { return _jointStories; }
            set
            {
                if (!ReferenceEquals(value, _jointStories))
                {
                    _jointStories = value;

                    NotifyPropertyChanged("JointStories");
                }
            }
        }
        public Joint[] Joints
        {
            // Flattens row by row, ground row first, which matches the order in which
            // RefreshJoints numbers the joints.
            get { return IsGerneral ? GJoints : _jointStories.SelectMany(story => story, (story, joint) => joint).ToArray(); }
        }
        public Bar[] Bars
        {
            // Collects each story's bars in story order.
            get { return IsGerneral ? GBars : _stories.SelectMany(story => story.GetBars(), (story, bar) => bar).ToArray(); }
        }
        public event Action JointsUpdated;
        void BindRefreshJoints()
        {
          _spans.ForAll(span => BindSpanLengthChanged(span));
          _stories.ForAll(story => BindStoryHeightChanged(story));
        }
        void BindStoryHeightChanged(Story story)
        {
            story.HeightChanged += RefreshJoints;
        }
        void BindSpanLengthChanged(Span span)
        {
            span.LengthChanged += RefreshJoints;
        }
        void ApplyCountSpan(BusinessCollection<Joint> joints, int count)
        {
            // Sizes one joint row to count + 1 columns, using a fresh Joint for each slot the
            // factory is asked to fill.
            joints.SetSize(count + 1, () => new Joint());
        }
        public void SetSectionColumns(Section section)
        {
            _stories.ForAll(story => story.SetSectionColumns(section));
        }
        public void SetSectionBeams(Section section)
        {
            _stories.ForAll(story => story.SetSectionBeams(section));
        }
        public void SetSection(Section section)
        {
            SetSectionColumns(section);
            SetSectionBeams(section);
        }
        /// <summary>
        /// Sums the lengths of the spans left of the column; for example, lengths 3, 4, 5 give 0
        /// for column 0 and 7 for column 2. The last column, indexSpan == CountSpan, totals all
        /// spans.
        /// </summary>
        double GetPosition(int indexSpan)
        {
            double position = 0;
            for (int i = 0; i < indexSpan; i++)
            {
                position += _spans[i].Length;
            }
            return position;
        }
        /// <summary>
        /// Row 0 sits at 0, and row n sits at the Height of story n - 1; for example, row 2 takes
        /// the second story's Height.
        /// </summary>
        double GetHeight(int indexStory)
        {
            return indexStory == 0 ? 0 : _stories[indexStory - 1].Height;
        }
        void RefreshPosition(Joint joint, int indexStory, int indexSpan)
        {
            // Names are 1-based "story-column"; for example, row 1, column 2 gives "2-3".
            joint.Name = string.Format("{0}-{1}", indexStory + 1, indexSpan + 1);
            var position = joint.Position;
            position.X = GetPosition(indexSpan);
            position.Y = GetHeight(indexStory);
        }
        /// <summary>
        /// Numbers joints from 1 across each row, then up the rows. With 2 stories and 3 spans
        /// there are 3 rows of 4, and the joint at row 1, column 2 gets 1*4 + 2 + 1 = 7. It needs
        /// _jointStories to have CountStory + 1 rows of CountSpan + 1 joints each.
        /// </summary>
        void RefreshJoints()
        {
            int number = 0;
            for (int indexStory = 0; indexStory <= CountStory; indexStory++)
            {
                for (int indexSpan = 0; indexSpan <= CountSpan; indexSpan++)
                {
                    Joint joint = _jointStories[indexStory][indexSpan];
                    joint.Number = ++number;
                    RefreshPosition(joint, indexStory, indexSpan);
                }
            }
            if (JointsUpdated != null)
            {
                JointsUpdated();
            }
        }
        void RefreshNumber()
        {
            // Bars and supports are each given 1 as the starting number. Both go through the Bars
            // and Supports properties, which check IsGerneral.
            int number = 1;
            Bars.AssignNumbers(number);
            Supports.AssignNumbers(number);
        }
    }
}
