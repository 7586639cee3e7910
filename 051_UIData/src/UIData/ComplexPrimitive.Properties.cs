/*
 * Holds the editable state of a composite drawing primitive as change-notifying properties:
 * scripts, parameter and expression collections, point sets, figures, drawing styles, view
 * numbers, scale and rotation expressions, and insertion settings. Most setters store the value
 * and call NotifyPropertyChanged only when it differs. Changes to ScaleModel, ScalePaper,
 * rotationAngle, IsRotate and IsRetainView also fire the ParameterValueChanged event, which
 * further subscribes its handlers to each parameter's and each scale expression's own
 * ValueChanged. The last members read the Parameters list as a packed layout: two count entries,
 * then the header labels, then a grid of cell notes.
 */
using System;
using System.Linq;
using CommonT;
using BusinessCollection_Int32 = GUIT.BusinessCollection<int>;

namespace UIData
{
    public partial class ComplexPrimitive : GUIT.BusinessBase, IPrimitive, IDetail
    {
        /// <summary>
        /// Static fields, so one set of model and paper values and point and hatch collections is
        /// shared by every ComplexPrimitive in the process; they are plain fields and raise no
        /// change notification.
        /// </summary>
        public static class scale
        {
            public static double model;
            public static double paper;
            public static GUIT.BusinessCollection<ExpressionEntry<double>> point;
            public static GUIT.BusinessCollection<HatchPattern> hatch;
        }

        #region properties
        /// <summary>
        /// The setter pattern used here recurs in most properties below: compare with the stored
        /// field, assign, and notify under the property's own name, so assigning an equal value
        /// raises nothing. Strings compare by content; collections and expressions compare with
        /// whatever != their types define.
        /// </summary>
        public string ParameterCheck
        {
            get { return _parameterCheck; }
            set
            {
                if (_parameterCheck != value)
                {
                    _parameterCheck = value;
                    NotifyPropertyChanged("ParameterCheck");
                }
            }
        }

        public string Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                if (_thumbnail != value)
                {
                    _thumbnail = value;
                    NotifyPropertyChanged("Thumbnail");
                }
            }
        }

        public string MapScript
        {
            get { return _mapScript; }
            set
            {
                if (_mapScript != value)
                {
                    _mapScript = value;
                    NotifyPropertyChanged("MapScript");
                }
            }
        }

        public string Script2
        {
            get { return _script2; }
            set
            {
                if (_script2 != value)
                {
                    _script2 = value;
                    NotifyPropertyChanged("Script2");
                }
            }
        }

        public string Script6
        {
            get { return _script6; }
            set
            {
                if (_script6 != value)
                {
                    _script6 = value;
                    NotifyPropertyChanged("Script6");
                }
            }
        }

        public string Script8
        {
            get { return _script8; }
            set
            {
                if (_script8 != value)
                {
                    _script8 = value;
                    NotifyPropertyChanged("Script8");
                }
            }
        }

        public string Script10
        {
            get { return _script10; }
            set
            {
                if (_script10 != value)
                {
                    _script10 = value;
                    NotifyPropertyChanged("Script10");
                }
            }
        }

        /// <summary>
        /// Replacing the collection does not move ParameterValueChanged handlers. They stay on the
        /// items that were present when the handler was added.
        /// </summary>
        public GUIT.BusinessCollection<Parameter> Parameters
        {
            get { return _parameters; }
            set
            {
                if (_parameters != value)
                {
                    _parameters = value;
                    NotifyPropertyChanged("Parameters");
                }
            }
        }

        public string PreScript
        {
            get { return _preScript; }
            set
            {
                if (_preScript != value)
                {
                    _preScript = value;
                    NotifyPropertyChanged("PreScript");
                }
            }
        }

        public GUIT.BusinessCollection<ExpressionEntry<double>> DoubleExpressions
        {
            get { return _doubleExpressions; }
            set
            {
                if (_doubleExpressions != value)
                {
                    _doubleExpressions = value;
                    NotifyPropertyChanged("DoubleExpressions");
                }
            }
        }

        public GUIT.BusinessCollection<ExpressionEntry<string>> StringExpressions
        {
            get { return _stringExpressions; }
            set
            {
                if (_stringExpressions != value)
                {
                    _stringExpressions = value;
                    NotifyPropertyChanged("StringExpressions");
                }
            }
        }

        public GUIT.BusinessCollection<PointEntry> Points
        {
            get { return _points; }
            set
            {
                if (_points != value)
                {
                    _points = value;
                    NotifyPropertyChanged("Points");
                }
            }
        }

        public GUIT.BusinessCollection<PointEntry> Points1
        {
            get { return _points1; }
            set
            {
                if (_points1 != value)
                {
                    _points1 = value;
                    NotifyPropertyChanged("Points1");
                }
            }
        }

        public GUIT.BusinessCollection<PointEntry> Points2
        {
            get { return _points2; }
            set
            {
                if (_points2 != value)
                {
                    _points2 = value;
                    NotifyPropertyChanged("Points2");
                }
            }
        }

        public GUIT.BusinessCollection<Figure> Figures
        {
            get { return _figures; }
            set
            {
                if (_figures != value)
                {
                    _figures = value;
                    NotifyPropertyChanged("Figures");
                }
            }
        }

        public string PostScript
        {
            get { return _postScript; }
            set
            {
                if (_postScript != value)
                {
                    _postScript = value;
                    NotifyPropertyChanged("PostScript");
                }
            }
        }

        public GUIT.BusinessCollection<Layer> Layers
        {
            get { return _layers; }
            set
            {
                if (_layers != value)
                {
                    _layers = value;
                    NotifyPropertyChanged("Layers");
                }
            }
        }

        public GUIT.BusinessCollection<TextStyle> TextStyles
        {
            get { return _textStyles; }
            set
            {
                if (_textStyles != value)
                {
                    _textStyles = value;
                    NotifyPropertyChanged("TextStyles");
                }
            }
        }

        public GUIT.BusinessCollection<DimStyle> DimStyles
        {
            get { return _dimStyles; }
            set
            {
                if (_dimStyles != value)
                {
                    _dimStyles = value;
                    NotifyPropertyChanged("DimStyles");
                }
            }
        }

        public GUIT.BusinessCollection<LineType> LineTypes
        {
            get { return _lineTypes; }
            set
            {
                if (_lineTypes != value)
                {
                    _lineTypes = value;
                    NotifyPropertyChanged("LineTypes");
                }
            }
        }

		/// <summary>
		/// Unlike the other properties, this setter always assigns and raises no notification, so
		/// bound views are not told of a new array.
		/// </summary>
		public object[] Handles
		{
			get { return _handles; }  		
			set 
			{
				_handles = value;
			}
		}

		public int NextNumberParameters
		{
			get { return _nextNumberParameters; }
			set
			{
				if (_nextNumberParameters != value)
				{
					_nextNumberParameters = value;
					NotifyPropertyChanged("NextNumberParameters");
				}
			}
		}

		public int NextNumberDoubleExpressions
		{
			get { return _nextNumberDoubleExpressions; }
			set
			{
				if (_nextNumberDoubleExpressions != value)
				{
					_nextNumberDoubleExpressions = value;
					NotifyPropertyChanged("NextNumberDoubleExpressions");
				}
			}
		}

		public int NextNumberStringExpressions
		{
			get { return _nextNumberStringExpressions; }
			set
			{
				if (_nextNumberStringExpressions != value)
				{
					_nextNumberStringExpressions = value;
					NotifyPropertyChanged("NextNumberStringExpressions");
				}
			}
		}

		public int NextNumberPoints
		{
			get { return _nextNumberPoints; }
			set
			{
				if (_nextNumberPoints != value)
				{
					_nextNumberPoints = value;
					NotifyPropertyChanged("NextNumberPoints");
				}
			}
		}

		public int NextNumberFigures
		{
			get { return _nextNumberFigures; }
			set
			{
				if (_nextNumberFigures != value)
				{
					_nextNumberFigures = value;
					NotifyPropertyChanged("NextNumberFigures");
				}
			}
		}

		public string PrimitiveType
		{
			get { return _primitiveType; }
			set
			{
				if (_primitiveType != value)
				{
					_primitiveType = value;
					NotifyPropertyChanged("PrimitiveType");
				}
			}
		}

		public Expression<double> View
		{
			get { return _view; }
			set
			{
				if (_view != value)
				{
					_view = value;
					NotifyPropertyChanged("View");
				}
			}
		}

		/// <summary>
		/// Each element is itself a collection of integers, giving a list of integer groups.
		/// </summary>
		public GUIT.BusinessCollection<BusinessCollection_Int32> ViewGroups
		{
			get { return _viewGroups; }
			set
			{
				if (_viewGroups != value)
				{
					_viewGroups = value;
					NotifyPropertyChanged("ViewGroups");
				}
			}
		}

		public Expression<double> ViewFiltered
		{
			get { return _viewFiltered; }
			set
			{
				if (_viewFiltered != value)
				{
					_viewFiltered = value;
					NotifyPropertyChanged("ViewFiltered");
				}
			}
		}
        #endregion
        #region NotWell
        /// <summary>
        /// Requires every parameter's ResultState to be Valid; an empty Parameters collection
        /// yields true because All is vacuously true.
        /// </summary>
        public bool IsVaild => _parameters.All(item => item.ResultState == ExpressionResultState.Valid);

        /// <summary>
        /// Built on each read from the insert layer name and the insert scale text. When
        /// IsRetainView is set, the view and filtered view texts are appended. Since it is
        /// computed, changes to those inputs reach bindings only through RefreshDetail.
        /// </summary>
        public string Detail
        {
            get
            {
                var res = $"图层={_insertLayer.Name},比例系数={_scaleInsert.Content}";
                if (_isRetainView)
                    res += $"显示编号={_view.Content},子图元显示编号={_viewFiltered.Content}";
                return res;
            }
        }

        /// <summary>
        /// Besides notifying, a real change fires HandleParameterValueChanged. Handlers added to
        /// ParameterValueChanged earlier remain subscribed to the replaced expression's
        /// ValueChanged, not the new one.
        /// </summary>
        public Expression<double> ScaleModel
		{
			get { return _scaleModel; }
            set {
				if (_scaleModel != value)
				{
					_scaleModel = value;
					NotifyPropertyChanged("ScaleModel");
                    HandleParameterValueChanged();
                }
			}
		}

		public Expression<double> ScalePaper
		{
			get { return _scalePaper; }
            set {
				if (_scalePaper != value)
				{
					_scalePaper = value;
					NotifyPropertyChanged("ScalePaper");
                    HandleParameterValueChanged();
                }
			}
		}

		public Point BasePoint
		{
			get { return _basePoint; }
			set
			{
				if (_basePoint != value)
				{
					_basePoint = value;
					NotifyPropertyChanged("BasePoint");
				}
			}
		}

		/// <summary>
		/// The notification name is the lowercase property name, so bindings must use rotationAngle
		/// exactly.
		/// </summary>
		public Expression<double> rotationAngle
		{
			get { return _rotationAngle; }
            set {
				if (_rotationAngle != value)
				{
					_rotationAngle = value;
					NotifyPropertyChanged("rotationAngle");
                    HandleParameterValueChanged();
                }
			}
		}

		/// <summary>
		/// Unlike rotationAngle, a change here only notifies and does not fire
		/// ParameterValueChanged.
		/// </summary>
		public Expression<double> InsertRotationAngle
		{
			get { return _insertRotationAngle; }
			set
			{
				if (_insertRotationAngle != value)
				{
					_insertRotationAngle = value;
					NotifyPropertyChanged("InsertRotationAngle");
				}
			}
		}

		public bool IsInsertRotate
		{
			get { return _isInsertRotate; }
			set
			{
				if (_isInsertRotate != value)
				{
					_isInsertRotate = value;
					NotifyPropertyChanged("IsInsertRotate" );
				}
			}
		}

		public string Note
		{
			get { return _note; }
			set
			{
				if (_note != value)
				{
					_note = value;
					NotifyPropertyChanged("Note");
				}
			}
		}

		public Layer InsertLayer
		{
			get { return _insertLayer; }
			set
			{
				if (_insertLayer != value)
				{
					_insertLayer = value;
					NotifyPropertyChanged("InsertLayer");
				}
			}
		}
		public Point InsertingPoint
		{
			get { return _insertingPoint; }
			set
			{

				if (_insertingPoint != value)
				{
					_insertingPoint = value;
					NotifyPropertyChanged("InsertingPoint");
				}
			}
		}

		public Expression<double> ScaleInsert
		{
			get { return _scaleInsert; }
			set
			{
				if (_scaleInsert != value)
				{
					_scaleInsert = value;
					NotifyPropertyChanged("ScaleInsert");
				}
			}
		}

        /// <summary>
        /// Adding a handler subscribes it in four places: the private delegate, the ValueChanged of
        /// each parameter currently in the collection, and both scale expressions' ValueChanged.
        /// Removing mirrors this, so adding and removing must happen while the same parameter items
        /// and scale expressions are in place. Parameters added between the two calls never get the
        /// handler. If _parameters, _scaleModel or _scalePaper is null at that moment, the accessor
        /// throws.
        /// </summary>
        public event Action ParameterValueChanged
        {
            add
            {
                _parameterValueChanged += value;
                _parameters.ForAll(item => item.ValueChanged += value);
                _scaleModel.ValueChanged += value;
                _scalePaper.ValueChanged += value;
            }
            remove
            {
                _parameterValueChanged -= value;
                _parameters.ForAll(item => item.ValueChanged -= value);
                _scaleModel.ValueChanged -= value;
                _scalePaper.ValueChanged -= value;
            }
        }

        /// <summary>
        /// Detail has no backing field or setter, so callers invoke this after changing layer,
        /// scale or view values to make bindings re-read it.
        /// </summary>
        public void RefreshDetail()
        {
            NotifyPropertyChanged("Detail");
        }

        /// <summary>
        /// Invokes only the private delegate. The per-parameter subscriptions from the event's add
        /// accessor fire through the parameters' own ValueChanged instead.
        /// </summary>
        private void HandleParameterValueChanged()
        {
            _parameterValueChanged?.Invoke();
        }

        /// <summary>
        /// Fires ParameterValueChanged as well as notifying, like the scale and rotationAngle
        /// setters.
        /// </summary>
        public bool IsRotate
		{
			get { return _isRotate; }
            set {
				if (_isRotate != value)
				{
					_isRotate = value;
					NotifyPropertyChanged("IsRotate" );
                    HandleParameterValueChanged();
                }
			}
		}

		/// <summary>
		/// Changes what Detail shows, but only IsRetainView is notified here; Detail updates after
		/// RefreshDetail.
		/// </summary>
		public bool IsRetainView
		{
			get { return _isRetainView; }
            set {
				if (_isRetainView != value)
				{
					_isRetainView = value;
					NotifyPropertyChanged("IsRetainView" );
                    HandleParameterValueChanged();
                }
			}
		}
        public GUIT.BusinessCollection<HatchPattern> HatchPatterns
        {
            get { return _hatchPatterns; }
            set
            {
                if (_hatchPatterns != value)
                {
                    _hatchPatterns = value;
                    NotifyPropertyChanged("HatchPatterns");
                }
            }
        }
        public bool IsHeaderFile
        {
            get { return _isHeaderFile; }
            set
            {
                if (_isHeaderFile != value)
                {
                    _isHeaderFile = value;
                    NotifyPropertyChanged("IsHeaderFile");
                }
            }
        }
        /// <summary>
        /// Parameters[0] holds, as text, how many header labels the first selection has. int.Parse
        /// throws FormatException on non-numeric text, and an empty collection throws on the index.
        /// </summary>
        public int CountFirstSelection => int.Parse(_parameters[0].Value);
        /// <summary>
        /// Parameters[1] holds the second count, clamped to at least 1. For example, "0" or "-3"
        /// both give 1, which keeps the row stride in Selection positive.
        /// </summary>
        public int CountSecSelection => Math.Max(1, int.Parse(_parameters[1].Value));
        /// <summary>
        /// A second header row exists only for header files whose second count exceeds 1. A count
        /// of 1 means single-column data with no second label row.
        /// </summary>
        public bool HasSecSelection => _isHeaderFile && CountSecSelection > 1;

        /// <summary>
        /// Takes the notes of the CountFirstSelection entries right after the two count entries.
        /// With a first count of 3, these are parameters 2, 3 and 4.
        /// </summary>
        public string[] FirstSelection =>
            _parameters.Skip(2).Take(CountFirstSelection).Select(item => item.Note).ToArray();

        /// <summary>
        /// Starts after the first labels and always takes CountSecSelection entries, even when
        /// HasSecSelection is false. With counts 3 and 2, these are parameters 5 and 6.
        /// </summary>
        public string[] SecSelection =>
          _parameters.Skip(2 + CountFirstSelection).Take(CountSecSelection).Select(item => item.Note).ToArray();

        /// <summary>
        /// Maps a grid cell to a parameter note. Data starts after the two counts, the first labels
        /// and, only if HasSecSelection, the second labels; rows are CountSecSelection entries
        /// wide. Example: counts 3 and 2 in a header file gives 2 + 3 + 2 + 1 * 2 + 0 = 9 for row
        /// 1, column 0. With a second count of 1, the start is 2 + 3 and each row is one entry.
        /// Indexes past the end throw from the collection.
        /// </summary>
        public string Selection(int row,int col) {
            var secCount = CountSecSelection;
            var index = 2 + CountFirstSelection + (HasSecSelection ? secCount : 0) + row * secCount + col;
            return _parameters[index].Note;
        }
        #endregion
    }
}
