/*
 * Part of ComplexPrimitive. It declares the class's backing fields, two properties that report
 * changes, and a set of factory methods that each build a new named HatchPattern from hard-coded
 * values. Each factory creates a fresh HatchPattern, sets its Name, adds one to four grPatternLine
 * entries, and returns the result. Each entry has an Angle, an Offset point and an Origin point
 * built from constant Expression<double> values, and some entries also carry a Dashes list. The
 * factories read and write none of the fields, so they can be called in any order and as often as
 * needed. The two properties share one rule: they store the new value and raise
 * NotifyPropertyChanged with the property's own name, but only when the value actually changes.
 */
using System;
using GUIT;

namespace UIData
{
    [Serializable]
    public partial class ComplexPrimitive : BusinessBase, IPrimitive, IDetail
    {
        private const int _version = 25;

        private string _thumbnail;
        private string _mapScript;
        private string _script2;
        private BusinessCollection<Parameter> _parameters;
        private string _parameterCheck;
        private string _preScript;
        private BusinessCollection<ExpressionEntry<double>> _doubleExpressions;
        private BusinessCollection<ExpressionEntry<double>> _doubleTestExpressions;

        /// <summary>
        /// The getter hands out the stored collection itself, so callers that add or remove items
        /// change it in place. Such edits raise no notification, because only the setter calls
        /// NotifyPropertyChanged.
        /// </summary>
        public BusinessCollection<ExpressionEntry<double>> DoubleTestExpressions
        {
            get { return _doubleTestExpressions; }
            set
            {
                // The value is stored and the event raised only when != finds the new value
                // different. Assigning the collection already held does nothing, so listeners are
                // not woken for a no-op.
                if (_doubleTestExpressions != value)
                {
                    _doubleTestExpressions = value;
                    // The string passed here is the property's own name; it has to be updated by
                    // hand if the property is renamed, or listeners keyed on the name stop hearing
                    // about changes.
                    NotifyPropertyChanged( "DoubleTestExpressions" );
                }
            }
        }

        private string _script6;
        private BusinessCollection<ExpressionEntry<string>> _stringExpressions;
        private string _script8;
        private BusinessCollection<PointEntry> _points;
        private BusinessCollection<PointEntry> _points1;
        private BusinessCollection<PointEntry> _points2;
        private string _script10;
        private BusinessCollection<Figure> _figures;
        private string _postScript;
        private BusinessCollection<Layer> _layers;


        private BusinessCollection<TextStyle> _textStyles;
        private BusinessCollection<DimStyle> _dimStyles;
        private BusinessCollection<LineType> _lineTypes;

        private object[] _handles;

        /// <summary>
        /// There is one int counter per collection kind. This file exposes only the double-test
        /// counter, through NextNumberDoubleTestExpressions further down.
        /// </summary>
        private int _nextNumberParameters;
        private int _nextNumberDoubleExpressions;
        private int _nextNumberDoubleTestExpressions;
        private int _nextNumberStringExpressions;
        private int _nextNumberPoints;
        private int _nextNumberFigures;

        

       private string _primitiveType;

        private Expression<Double> _view;
        private BusinessCollection<BusinessCollection<Int32>> _viewGroups;
        private Expression<Double> _viewFiltered;

        private Expression<Double> _scaleModel;
        private Expression<Double> _scalePaper;

        private Point _basePoint;

        private Expression<Double> _rotationAngle;
        private bool _isRotate;

        private string _note;

        private Expression<Double> _insertRotationAngle;
        private bool _isInsertRotate;

        private Layer _insertLayer;
        private Point _insertingPoint;
        private Expression<Double> _scaleInsert;

        private event Action _parameterValueChanged;

        private bool _isRetainView;

        /// <summary>
        /// None of the factory methods below add their result to this collection. A caller that
        /// wants a built pattern kept must add the returned instance itself.
        /// </summary>
        private    BusinessCollection<HatchPattern> _hatchPatterns;

        private bool _isHeaderFile;


       /// <summary>
       /// Builds the pattern named "SOLID" from a single 0-degree line whose Offset and Origin are
       /// both (0, 0) and which has no Dashes list.
       /// </summary>
       public HatchPattern HatchSolid()
        {
            // Every call builds a new HatchPattern with new PointEntry and Expression objects. A
            // caller can edit the returned pattern without affecting later calls or other
            // patterns.
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "SOLID";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Builds a single 0-degree line with Offset (0, 1) and Origin (0, 0). U10 has the same
        /// shape with only the Offset Y changed.
        /// </summary>
        public HatchPattern U1()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "U1";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 1.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// U1's 0-degree line plus a 90-degree line. The second Offset is the first one turned a
        /// quarter turn counterclockwise, (x, y) → (-y, x): (0, 1) becomes (-1, 0), in step with
        /// the 90-degree difference in Angle.
        /// </summary>
        public HatchPattern U2()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "U2";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 1.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 90.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -1.0 }, Y = new Expression<double>() { Value = 0.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Same as U1 except the Offset Y is 7.9968 instead of 1.
        /// </summary>
        public HatchPattern U10()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "U10";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 7.9968 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Same construction as U2 at the U10 spacing: (0, 7.9968) turned by (x, y) → (-y, x) gives
        /// the second Offset (-7.9968, 0).
        /// </summary>
        public HatchPattern U20()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "U20";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 7.9968 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 90.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -7.9968 }, Y = new Expression<double>() { Value = 0.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// A single 45-degree line whose Offset and Origin are both all zero. U10_135 and U10_90
        /// follow the same shape and differ only in Angle.
        /// </summary>
        public HatchPattern U10_45()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "U10_45";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        public HatchPattern U10_135()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "U10_135";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 135.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Has the same all-zero Offset and Origin as HatchSolid and differs from it only in Angle
        /// (90 instead of 0) and Name.
        /// </summary>
        public HatchPattern U10_90()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "U10_90";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 90.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Combines the lines of U10_45 and U10_135 into one pattern, in that order. Both keep the
        /// all-zero Offset and Origin.
        /// </summary>
        public HatchPattern U10_45_135()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "U10_45_135";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 135.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// A single 0-degree line with a two-value Dashes list, -10000000 then 0, and Offset Y
        /// 10000000. The first dash value and the Offset Y have the same magnitude.
        /// </summary>
        public HatchPattern InvisibleHatch()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "INVISIBLE";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Dashes = new BusinessCollection<double>() { -10000000.0, 0.0 }, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 10000000.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Two dashed lines at 0 and 90 degrees, both using Dashes (5.08, -1.905). The absolute
        /// dash values add up to 5.08 + 1.905 = 6.985, which equals the Offset distance of each
        /// line. The second Offset is (0, 6.985) turned to (-6.985, 0).
        /// </summary>
        public HatchPattern Angle()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "ANGLE";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Dashes = new BusinessCollection<double>() { 5.08, -1.905 }, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 6.985 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 90.0, Dashes = new BusinessCollection<double>() { 5.08, -1.905 }, Offset = new PointEntry() { X = new Expression<double>() { Value = -6.985 }, Y = new Expression<double>() { Value = 0.0 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// A single 45-degree line with no Dashes. Its Offset components have equal magnitude,
        /// 2.24506403, which is exactly half of the 4.49012806 used in ANSI33 and ANSI35.
        /// </summary>
        public HatchPattern Ansi31()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "ANSI31";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -2.24506403 }, Y = new Expression<double>() { Value = 2.24506403 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Two identical 45-degree lines that differ only in Origin X (0, then 4.49013). The Offset
        /// 6.73519209 is 1.5 × 4.49012806, and the Origin shift is that base value rounded to five
        /// decimals.
        /// </summary>
        public HatchPattern Ansi32()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "ANSI32";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -6.73519209 }, Y = new Expression<double>() { Value = 6.73519209 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -6.73519209 }, Y = new Expression<double>() { Value = 6.73519209 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 4.49013 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// The first 45-degree line has no Dashes. The second has the same Offset but is shifted to
        /// Origin X 4.49013 and dashed (3.175, -1.5875). The Offset 4.49012806 is twice the ANSI31
        /// value of 2.24506403.
        /// </summary>
        public HatchPattern Ansi33()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "ANSI33";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -4.49012806 }, Y = new Expression<double>() { Value = 4.49012806 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Dashes = new BusinessCollection<double>() { 3.175, -1.5875 }, Offset = new PointEntry() { X = new Expression<double>() { Value = -4.49012806 }, Y = new Expression<double>() { Value = 4.49012806 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 4.49013 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Four identical 45-degree lines whose Origin X steps by 4.49013: 0, 4.49013, 8.98026 and
        /// 13.4704, where the last is rounded. The shared Offset magnitude 13.47038418 is 3 ×
        /// 4.49012806.
        /// </summary>
        public HatchPattern Ansi34()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "ANSI34";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -13.47038418 }, Y = new Expression<double>() { Value = 13.47038418 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -13.47038418 }, Y = new Expression<double>() { Value = 13.47038418 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 4.49013 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -13.47038418 }, Y = new Expression<double>() { Value = 13.47038418 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 8.98026 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -13.47038418 }, Y = new Expression<double>() { Value = 13.47038418 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 13.4704 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Same layout as ANSI33, but the second line uses the four-value Dashes list (7.9375,
        /// -1.5875, 0.0, -1.5875). The absolute values of that list add up to 11.1125.
        /// </summary>
        public HatchPattern Ansi35()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "ANSI35";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -4.49012806 }, Y = new Expression<double>() { Value = 4.49012806 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Dashes = new BusinessCollection<double>() { 7.9375, -1.5875, 0.0, -1.5875 }, Offset = new PointEntry() { X = new Expression<double>() { Value = -4.49012806 }, Y = new Expression<double>() { Value = 4.49012806 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 4.49013 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// A single 45-degree line with the same four-value Dashes list as ANSI35. Its Offset
        /// (1.68379802, 6.17392608) is the only Offset in this file whose two components are
        /// positive and unequal.
        /// </summary>
        public HatchPattern Ansi36()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "ANSI36";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Dashes = new BusinessCollection<double>() { 7.9375, -1.5875, 0.0, -1.5875 }, Offset = new PointEntry() { X = new Expression<double>() { Value = 1.68379802 }, Y = new Expression<double>() { Value = 6.17392608 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// A 45-degree line and a 135-degree line, neither dashed. The second Offset is the first
        /// one turned by (x, y) → (-y, x): (-2.24506403, 2.24506403) becomes (-2.24506403,
        /// -2.24506403).
        /// </summary>
        public HatchPattern Ansi37()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "ANSI37";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -2.24506403 }, Y = new Expression<double>() { Value = 2.24506403 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 135.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -2.24506403 }, Y = new Expression<double>() { Value = -2.24506403 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// The 45-degree line matches ANSI31. The 135-degree line is dashed (7.9375, -4.7625) and
        /// uses Offset (-6.73519209, 2.24506403), whose X magnitude is three times its Y.
        /// </summary>
        public HatchPattern Ansi38()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "ANSI38";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 45.0, Offset = new PointEntry() { X = new Expression<double>() { Value = -2.24506403 }, Y = new Expression<double>() { Value = 2.24506403 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 135.0, Dashes = new BusinessCollection<double>() { 7.9375, -4.7625 }, Offset = new PointEntry() { X = new Expression<double>() { Value = -6.73519209 }, Y = new Expression<double>() { Value = 2.24506403 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// A 0-degree line with no Dashes and Offset (0, 203.2), plus a 90-degree line dashed
        /// (203.2, -203.2) with Offset (-203.2, 203.2). The absolute dash values add up to 406.4,
        /// which is 2 × 203.2.
        /// </summary>
        public HatchPattern ARB816()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "AR-B816";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 203.2 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 90.0, Dashes = new BusinessCollection<double>() { 203.2, -203.2 }, Offset = new PointEntry() { X = new Expression<double>() { Value = -203.2 }, Y = new Expression<double>() { Value = 203.2 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Two 0-degree lines and two 90-degree lines. In each pair the second line differs only by
        /// an Origin shift of 9.525, which is the same size as the 9.525 dash value of the 0-degree
        /// lines.
        /// </summary>
        public HatchPattern ARB816C()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "ARB816C";
            // The horizontal Dashes (396.875, -9.525) have absolute values that add up to 406.4,
            // that is 2 × 203.2, the same total as the vertical lines' Dashes.
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Dashes = new BusinessCollection<double>() { 396.875, -9.525 }, Offset = new PointEntry() { X = new Expression<double>() { Value = 203.2 }, Y = new Expression<double>() { Value = 203.2 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            // Moves the copy of the line above by Origin (-203.2, 9.525) and keeps its Dashes and
            // Offset unchanged.
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Dashes = new BusinessCollection<double>() { 396.875, -9.525 }, Offset = new PointEntry() { X = new Expression<double>() { Value = 203.2 }, Y = new Expression<double>() { Value = 203.2 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = -203.2 }, Y = new Expression<double>() { Value = 9.525 } } });
            // The vertical Dashes list starts with a negative value. Its absolute values split
            // 406.4 as 203.2 + 9.525 = 212.725 and 203.2 - 9.525 = 193.675.
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 90.0, Dashes = new BusinessCollection<double>() { -212.725, 193.675 }, Offset = new PointEntry() { X = new Expression<double>() { Value = -203.2 }, Y = new Expression<double>() { Value = 203.2 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            // Same as the previous vertical line, shifted by Origin X -9.525.
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 90.0, Dashes = new BusinessCollection<double>() { -212.725, 193.675 }, Offset = new PointEntry() { X = new Expression<double>() { Value = -203.2 }, Y = new Expression<double>() { Value = 203.2 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = -9.525 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }
        /// <summary>
        /// Built the same way as ARB816 except that the 90-degree line's Offset X is -101.6, half
        /// of the -203.2 used there.
        /// </summary>
        public HatchPattern ARB88()
        {
            HatchPattern hatchPattern = new HatchPattern();
            hatchPattern.Name = "AR-B88";
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 0.0, Offset = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 203.2 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            hatchPattern.grPatternLines.Add(new grPatternLine() { Angle = 90.0, Dashes = new BusinessCollection<double>() { 203.2, -203.2 }, Offset = new PointEntry() { X = new Expression<double>() { Value = -101.6 }, Y = new Expression<double>() { Value = 203.2 } }, Origin = new PointEntry() { X = new Expression<double>() { Value = 0.0 }, Y = new Expression<double>() { Value = 0.0 } } });
            return hatchPattern;
        }


       

        /// <summary>
        /// Exposes the double-test counter. The int comparison means that setting the value it
        /// already holds raises no NotifyPropertyChanged.
        /// </summary>
        public int NextNumberDoubleTestExpressions
        {
            get { return _nextNumberDoubleTestExpressions; }
            set
            {
                if (_nextNumberDoubleTestExpressions != value)
                {
                    _nextNumberDoubleTestExpressions = value;
                    NotifyPropertyChanged("NextNumberDoubleTestExpressions");
                }
            }
        }
    }
}
