/*
 * Defines the default state of a drawing primitive and the versioned binary-serialization round
 * trip for it, plus two more line-type definitions. The public constructor fills every collection,
 * script string and expression with starting values and builds the full built-in line-type and
 * hatch-pattern lists. The serialization constructor reads the fields every stored version has,
 * then checks the stored version number before each newer field: it either reads that field or
 * builds the same default the constructor would. GetObjectData writes every field under the same
 * key names plus the current version, so any object it saves reloads through the newest branches.
 * Loading also pushes the scale values, the double expressions and the hatch patterns into the
 * static `scale` holder, which every instance shares.
 */
namespace UIData {
	using System;
	using System.Security.Permissions;
	using System.Runtime.Serialization;
	using CommonT;
	using System.Windows.Forms;
	using GUIT;


	public partial class ComplexPrimitive : BusinessBase, IPrimitive, IDetail {

#region Definition of LineType

		/// <summary>
		/// The sign of DashLen decides each segment: positive is a drawn dash, negative a gap, zero
		/// a dot, matching the `__ . . ` text in Comment. The Flag is Dot on every segment, so only
		/// DashLen tells them apart. One period is 0.3 + 0.23 + 0 + 0.24 + 0 + 0.23 = 1.0 long: a
		/// dash, then two dots, each followed by a gap.
		/// </summary>
		public LineType Dashdotdot0() {
			LineType lineType = new LineType();
			lineType.Name = "DASHDOTDOT0";
			lineType.Comment = "DASHDOTDOT0 __ . . __ . . __ . . __ . . __ . . __ . . __ . . __";
			lineType.Segments.Add(new LineTypeSegment() { DashLen = 0.3, Flag = LineTypeElementType.Dot });
			lineType.Segments.Add(new LineTypeSegment() { DashLen = -0.23, Flag = LineTypeElementType.Dot });
			lineType.Segments.Add(new LineTypeSegment() { DashLen = 0.0, Flag = LineTypeElementType.Dot });
			lineType.Segments.Add(new LineTypeSegment() { DashLen = -0.24, Flag = LineTypeElementType.Dot });
			lineType.Segments.Add(new LineTypeSegment() { DashLen = 0.0, Flag = LineTypeElementType.Dot });
			lineType.Segments.Add(new LineTypeSegment() { DashLen = -0.23, Flag = LineTypeElementType.Dot });
			return lineType;
		}

		/// <summary>
		/// Both segments are gaps of length 1.0, so a period is 2.0 long and nothing along it is
		/// drawn.
		/// </summary>
		public LineType Invisible() {
			LineType lineType = new LineType();
			lineType.Name = "INVISIBLE";
			lineType.Comment = "INVISIBLE(                        )";
			lineType.Segments.Add(new LineTypeSegment() { DashLen = -1.0, Flag = LineTypeElementType.Dot });
			lineType.Segments.Add(new LineTypeSegment() { DashLen = -1.0, Flag = LineTypeElementType.Dot });
			return lineType;
		}
#endregion

		/// <summary>
		/// Sets up a fresh primitive. It has no parameters, points or figures and all scripts are
		/// empty; the view and the base and insert points are at 0. The model to paper scale is 1 :
		/// 100, the insert scale is 1, and there are two empty view groups.
		/// </summary>
		public ComplexPrimitive() {
			_parameterCheck = string.Empty;
			_thumbnail = string.Empty;

			_parameters = new BusinessCollection<Parameter>();

			_mapScript = string.Empty;
			_preScript = string.Empty;
			_doubleExpressions = new BusinessCollection<ExpressionEntry<double>>();
			_doubleTestExpressions = new BusinessCollection<ExpressionEntry<double>>();
			_stringExpressions = new BusinessCollection<ExpressionEntry<string>>();
			_points = new BusinessCollection<PointEntry>();
			_figures = new BusinessCollection<Figure>();
			_postScript = string.Empty;
			_script2 = string.Empty;
			_script6 = string.Empty;
			_script8 = string.Empty;
			_script10 = string.Empty;
			_layers = new BusinessCollection<Layer>();
			_textStyles = new BusinessCollection<TextStyle>();
			_dimStyles = new BusinessCollection<DimStyle>();

			// Holds all 33 built-in line types, from ByLayer through Invisible. The
			// deserialization constructor reuses this list for files older than version 3.
			BusinessCollection<LineType> lineTypes = new BusinessCollection<LineType>();
			lineTypes.Add(ByLayer());
			lineTypes.Add(Continuous());
			lineTypes.Add(Center());
			lineTypes.Add(DashDot());
			lineTypes.Add(Dashed());
			lineTypes.Add(Hidden());
			lineTypes.Add(Hidden2());
			lineTypes.Add(Border());
			lineTypes.Add(Border2());
			lineTypes.Add(Borderx2());
			lineTypes.Add(Center2());
			lineTypes.Add(Centerx2());
			lineTypes.Add(Dashdot2());
			lineTypes.Add(Dashdotx2());
			lineTypes.Add(Dashed2());
			lineTypes.Add(Dashedx2());
			lineTypes.Add(Divide());
			lineTypes.Add(Divide2());
			lineTypes.Add(Dividex2());
			lineTypes.Add(Dot());
			lineTypes.Add(Dot2());
			lineTypes.Add(Dotx2());
			lineTypes.Add(Hiddenx2());
			lineTypes.Add(Phantom());
			lineTypes.Add(Phantom2());
			lineTypes.Add(Phantomx2());
			lineTypes.Add(Solid());
			lineTypes.Add(ByBlock());
			lineTypes.Add(Dashed0());
			lineTypes.Add(Dot0());
			lineTypes.Add(Dashdot0());
			lineTypes.Add(Dashdotdot0());
			lineTypes.Add(Invisible());
			_lineTypes = lineTypes;

			_hatchPatterns = new BusinessCollection<HatchPattern>() { Hound () };

			// Each expression gets its Content text, a Valid state and its numeric Value together,
			// so the text and the number agree from the start.
			_view = new Expression<double>() { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
			_viewFiltered = new Expression<double>() { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
			// Unlike the other expressions, the scale expressions set no Content; only Value and
			// ResultState are given.
			_scaleModel = new Expression<double>() { ResultState = ExpressionResultState.Valid, Value = 1 };
			_scalePaper = new Expression<double>() { ResultState = ExpressionResultState.Valid, Value = 100 };
			_basePoint = 
				new Point {
					X = new Expression<double>() { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 },
					Y = new Expression<double>() { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 },
				};
			_rotationAngle = new Expression<double>() { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
			_insertRotationAngle = new Expression<double>() { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
			_insertLayer = new Layer();
			_insertingPoint = new Point {
				X = new Expression<double>() { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 },
				Y = new Expression<double>() { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 },
			};

			_scaleInsert = new Expression<double>() { Content = "1", ResultState = ExpressionResultState.Valid, Value = 1 };
			// Holds two empty inner integer lists. Files older than version 5 are given the same
			// shape when they load.
			_viewGroups = new BusinessCollection<BusinessCollection<int>>() { new BusinessCollection<int>(), new BusinessCollection<int>() };

			// Holds the 63 built-in hatch patterns, and the result replaces the single-pattern
			// list assigned above. The deserialization constructor repeats this list for files
			// older than version 21, so adding or removing a pattern in one list does not change
			// the other.
			var allHatchPatterns = new BusinessCollection<HatchPattern>();
			allHatchPatterns.Add(HatchSolid());
			allHatchPatterns.Add(U1());
			allHatchPatterns.Add(U2());
			allHatchPatterns.Add(U10());
			allHatchPatterns.Add(U20());
			allHatchPatterns.Add(U10_45());
			allHatchPatterns.Add(U10_135());
			allHatchPatterns.Add(U10_90());
			allHatchPatterns.Add(U10_45_135());
			allHatchPatterns.Add(InvisibleHatch());
			allHatchPatterns.Add(Angle());
			allHatchPatterns.Add(Ansi31());
			allHatchPatterns.Add(Ansi32());
			allHatchPatterns.Add(Ansi33());
			allHatchPatterns.Add(Ansi34());
			allHatchPatterns.Add(Ansi35());
			allHatchPatterns.Add(Ansi36());
			allHatchPatterns.Add(Ansi37());
			allHatchPatterns.Add(Ansi38());
			allHatchPatterns.Add(ARB816());
			allHatchPatterns.Add(ARB816C());
			allHatchPatterns.Add(ARB88());
			allHatchPatterns.Add(ARBrelm());
			allHatchPatterns.Add(ARBrstd());
			allHatchPatterns.Add(ARComc());
			allHatchPatterns.Add(ARHone());
			allHatchPatterns.Add(ARParq1());
			allHatchPatterns.Add(ARRroof());
			allHatchPatterns.Add(ARRshke());
			allHatchPatterns.Add(ARSand());
			allHatchPatterns.Add(Box());
			allHatchPatterns.Add(Brass());
			allHatchPatterns.Add(Brick());
			allHatchPatterns.Add(Brstone());
			allHatchPatterns.Add(Clay());
			allHatchPatterns.Add(Cork());
			allHatchPatterns.Add(Cross());
			allHatchPatterns.Add(Dash());
			allHatchPatterns.Add(Dolmit());
			allHatchPatterns.Add(Dots());
			allHatchPatterns.Add(Earth());
			allHatchPatterns.Add(Escher());
			allHatchPatterns.Add(Flex());
			allHatchPatterns.Add(Grass());
			allHatchPatterns.Add(Grate());
			allHatchPatterns.Add(Hex());
			allHatchPatterns.Add(Honey());
			allHatchPatterns.Add(Hound());
			allHatchPatterns.Add(Insul());
			allHatchPatterns.Add(Line());
			allHatchPatterns.Add(Mudst());
			allHatchPatterns.Add(Net());
			allHatchPatterns.Add(Net3());
			allHatchPatterns.Add(Plast());
			allHatchPatterns.Add(Plasti());
			allHatchPatterns.Add(Sacncr());
			allHatchPatterns.Add(Square());
			allHatchPatterns.Add(Stars());
			allHatchPatterns.Add(Steel());
			allHatchPatterns.Add(Swamp());
			allHatchPatterns.Add(Trans());
			allHatchPatterns.Add(Triang());
			allHatchPatterns.Add(Zigzag());
			_hatchPatterns = allHatchPatterns;
		}

		/// <summary>
		/// Deserialization constructor. The base class restores its own data first. CheckVersion
		/// returns the stored version number, and each `fileVersion` test below either reads a
		/// field or builds a default for files that predate it.
		/// </summary>
		protected ComplexPrimitive(SerializationInfo info, StreamingContext context) : base(info, context) {
			int fileVersion = CheckVersion(info, "Version", _version);

			// These keys are read for every stored version. The key strings must match those
			// written in GetObjectData.
			info.GetValue("_parameters", out _parameters);
			info.GetValue("_doubleExpressions", out _doubleExpressions);
			info.GetValue("_stringExpressions", out _stringExpressions);
			info.GetValue("_points", out _points);
			info.GetValue("_figures", out _figures);
			info.GetValue("_layers", out _layers);
			info.GetValue("_textStyles", out _textStyles);
			info.GetValue("_dimStyles", out _dimStyles);
			info.GetValue("_nextNumberParameters", out _nextNumberParameters);
			info.GetValue("_nextNumberDoubleExpressions", out _nextNumberDoubleExpressions);
			info.GetValue("_nextNumberStringExpressions", out _nextNumberStringExpressions);
			info.GetValue("_nextNumberPoints", out _nextNumberPoints);
			info.GetValue("_nextNumberFigures", out _nextNumberFigures);
			info.GetValue("_primitiveType", out _primitiveType);
			info.GetValue("_scaleModel", out _scaleModel);
			info.GetValue("_scalePaper", out _scalePaper);
			info.GetValue("_basePoint", out _basePoint);
			info.GetValue("_insertingPoint", out _insertingPoint);
			info.GetValue("_isHeaderFile", out _isHeaderFile);

			// Files before version 3 stored no line types, rotation angle or rotate flag. They get
			// the 33 default line types from a throwaway default instance, which also builds all
			// of that instance's other defaults.
			if (fileVersion < 3) {
				if (fileVersion < 3) {
					_rotationAngle = new Expression<double>() { Value = 0 };
				}
				_isRotate = false;
				_lineTypes = new ComplexPrimitive()._lineTypes;
			} else {
				info.GetValue("_lineTypes", out _lineTypes);
				info.GetValue("_rotationAngle", out _rotationAngle);
				info.GetValue("_isRotate", out _isRotate);
			}

			// Files before version 4 start the filtered view at 1. The version-6 step below then
			// resets it to 0 for them, so a version-3 file ends up with Content "0" and Value 0.
			if (fileVersion < 4) {
				_viewFiltered = new Expression<double>() { Content = "1", ResultState = ExpressionResultState.Valid, Value = 1 };
			} else {
				info.GetValue("_viewFiltered", out _viewFiltered);
			}

			// Two empty groups, the same as the public constructor creates.
			if (fileVersion < 5) {
				_viewGroups = new BusinessCollection<BusinessCollection<int>>() { new BusinessCollection<int>(), new BusinessCollection<int>() };
			} else {
				info.GetValue("_viewGroups", out _viewGroups);
			}

			// For files before version 6, this forces the filtered view to 0, whatever was read or
			// defaulted above.
			if (fileVersion < 6) {
				_viewFiltered.Content = "0";
				_viewFiltered.Value = 0;
			}
			// Files before version 7 carry no note, so `_note` keeps its field default.
			if (fileVersion >= 7) {
				info.GetValue("_note", out _note);
			}

			// Before version 8, `_view` was stored as a plain int and is wrapped into an
			// expression here. Files before version 6 also have it forced to 0. For example, a
			// version-7 file with 3 stored gets Content "3" and Value 3, while a version-5 file
			// with 3 stored gets "0" and 0.
			if (fileVersion < 8) {
				int viewValue;
				info.GetValue("_view", out viewValue);
				if (fileVersion < 6) {
					viewValue = 0;
				}
				_view = new Expression<double>() { Content = viewValue.ToString(), ResultState = ExpressionResultState.Valid, Value = viewValue };
			} else {
				info.GetValue("_view", out _view);
			}

			// Before version 10, the base-point Content text was not kept in step with its Value,
			// so the text is rebuilt from the number. double.ToString uses the current culture, so
			// 12.5 becomes "12.5" or "12,5".
			if (fileVersion < 10) {
				Expression<double> expressionI = _basePoint.X;
				Expression<double> expressionO = _basePoint.Y;
				expressionI.Content = expressionI.Value.ToString();
				expressionO.Content = expressionO.Value.ToString();
			}

			// Before version 11 there was no insert layer, so a new Layer with a fixed name is
			// used.
			if (fileVersion < 11) {
				_insertLayer = new Layer() { Name = "默认图层" };
			} else {
				info.GetValue("_insertLayer", out _insertLayer);
			}

			// Before version 12, the insert rotation defaults to 0 and is switched off.
			if (fileVersion < 12) {
				_insertRotationAngle = new Expression<double>() { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
				_isInsertRotate = false;
			} else {
				info.GetValue("_insertRotationAngle", out _insertRotationAngle);
				info.GetValue("_isInsertRotate", out _isInsertRotate);
			}

			// Before version 13, the insert scale was stored as a bare double. For example, 2.5
			// becomes an expression with Content "2.5", Value 2.5 and a Valid state.
			if (fileVersion < 13) {
				double temp;
				info.GetValue("_scaleInsert", out temp);
				_scaleInsert = new Expression<double>() { Content = temp.ToString(), ResultState = ExpressionResultState.Valid, Value = temp };
			} else {
				info.GetValue("_scaleInsert", out _scaleInsert);
			}

			// Files before version 14 leave `_isRetainView` at its field default.
			if (fileVersion >= 14) {
				info.GetValue("_isRetainView", out _isRetainView);
			}

			// Before version 15, the insert rotation text is rebuilt from its value. For files
			// before version 12 it was already set to "0" above, so nothing changes for them.
			if (fileVersion < 15) {
				_insertRotationAngle.Content = _insertRotationAngle.Value.ToString();
			}

			// Files before version 21 stored no hatch patterns. They get the same 63 defaults as
			// the public constructor.
			if (fileVersion < 21) {
				var allHatchPatterns = new BusinessCollection<HatchPattern>();
				allHatchPatterns.Add(HatchSolid());
				allHatchPatterns.Add(U1());
				allHatchPatterns.Add(U2());
				allHatchPatterns.Add(U10());
				allHatchPatterns.Add(U20());
				allHatchPatterns.Add(U10_45());
				allHatchPatterns.Add(U10_135());
				allHatchPatterns.Add(U10_90());
				allHatchPatterns.Add(U10_45_135());
				allHatchPatterns.Add(InvisibleHatch());
				allHatchPatterns.Add(Angle());
				allHatchPatterns.Add(Ansi31());
				allHatchPatterns.Add(Ansi32());
				allHatchPatterns.Add(Ansi33());
				allHatchPatterns.Add(Ansi34());
				allHatchPatterns.Add(Ansi35());
				allHatchPatterns.Add(Ansi36());
				allHatchPatterns.Add(Ansi37());
				allHatchPatterns.Add(Ansi38());
				allHatchPatterns.Add(ARB816());
				allHatchPatterns.Add(ARB816C());
				allHatchPatterns.Add(ARB88());
				allHatchPatterns.Add(ARBrelm());
				allHatchPatterns.Add(ARBrstd());
				allHatchPatterns.Add(ARComc());
				allHatchPatterns.Add(ARHone());
				allHatchPatterns.Add(ARParq1());
				allHatchPatterns.Add(ARRroof());
				allHatchPatterns.Add(ARRshke());
				allHatchPatterns.Add(ARSand());
				allHatchPatterns.Add(Box());
				allHatchPatterns.Add(Brass());
				allHatchPatterns.Add(Brick());
				allHatchPatterns.Add(Brstone());
				allHatchPatterns.Add(Clay());
				allHatchPatterns.Add(Cork());
				allHatchPatterns.Add(Cross());
				allHatchPatterns.Add(Dash());
				allHatchPatterns.Add(Dolmit());
				allHatchPatterns.Add(Dots());
				allHatchPatterns.Add(Earth());
				allHatchPatterns.Add(Escher());
				allHatchPatterns.Add(Flex());
				allHatchPatterns.Add(Grass());
				allHatchPatterns.Add(Grate());
				allHatchPatterns.Add(Hex());
				allHatchPatterns.Add(Honey());
				allHatchPatterns.Add(Hound());
				allHatchPatterns.Add(Insul());
				allHatchPatterns.Add(Line());
				allHatchPatterns.Add(Mudst());
				allHatchPatterns.Add(Net());
				allHatchPatterns.Add(Net3());
				allHatchPatterns.Add(Plast());
				allHatchPatterns.Add(Plasti());
				allHatchPatterns.Add(Sacncr());
				allHatchPatterns.Add(Square());
				allHatchPatterns.Add(Stars());
				allHatchPatterns.Add(Steel());
				allHatchPatterns.Add(Swamp());
				allHatchPatterns.Add(Trans());
				allHatchPatterns.Add(Triang());
				allHatchPatterns.Add(Zigzag());
				_hatchPatterns = allHatchPatterns;
			} else {
				info.GetValue("_hatchPatterns", out _hatchPatterns);
			}

			// This step must come after the hatch patterns are resolved so that `scale.hatch`
			// points to the final list. The static holder is shared, so each deserialized
			// primitive overwrites the values set by the one loaded before it. `scale.point`
			// refers to this instance's expression collection rather than a copy of it.
			ComplexPrimitive.scale.model = _scaleModel.Value;
			ComplexPrimitive.scale.paper = _scalePaper.Value;
			ComplexPrimitive.scale.point = _doubleExpressions;
			ComplexPrimitive.scale.hatch = _hatchPatterns;

			// Files before version 22 have no map, pre or post script, so these are set to empty
			// strings rather than left null.
			if (fileVersion < 22) {
				_mapScript = string.Empty;
				_preScript = string.Empty;
				_postScript = string.Empty;
			} else {
				info.GetValue("_mapScript", out _mapScript);
				info.GetValue("_preScript", out _preScript);
				info.GetValue("_postScript", out _postScript);
			}

			// Files before version 23 have none of the numbered scripts, so these are also set to
			// empty strings.
			if (fileVersion < 23) {
				_script2 = string.Empty;
				_script6 = string.Empty;
				_script8 = string.Empty;
				_script10 = string.Empty;
			} else {
				info.GetValue("_script2", out _script2);
				info.GetValue("_script6", out _script6);
				info.GetValue("_script8", out _script8);
				info.GetValue("_script10", out _script10);
			}

			// The thumbnail and the parameter check are read only when the stored version is not
			// below the current `_version`. Any older file gets empty strings and returns here.
			if (fileVersion < _version) {
				_thumbnail = string.Empty;
				_parameterCheck = string.Empty;
				return;
			}

			info.GetValue("_thumbnail", out _thumbnail);
			info.GetValue("_parameterCheck", out _parameterCheck);
		}

		/// <summary>
		/// The attribute demands the serialization-formatter code-access permission from callers
		/// before any state is written.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);

			info.AddValue("Version", _version);
			info.AddValue("_parameters", _parameters);
			info.AddValue("_doubleExpressions", _doubleExpressions);
			info.AddValue("_stringExpressions", _stringExpressions);
			info.AddValue("_points", _points);
			info.AddValue("_figures", _figures);
			info.AddValue("_layers", _layers);
			info.AddValue("_textStyles", _textStyles);
			info.AddValue("_dimStyles", _dimStyles);
			info.AddValue("_lineTypes", _lineTypes);
			info.AddValue("_nextNumberParameters", _nextNumberParameters);
			info.AddValue("_nextNumberDoubleExpressions", _nextNumberDoubleExpressions);
			info.AddValue("_nextNumberStringExpressions", _nextNumberStringExpressions);
			info.AddValue("_nextNumberPoints", _nextNumberPoints);
			info.AddValue("_nextNumberFigures", _nextNumberFigures);
			info.AddValue("_primitiveType", _primitiveType);
			info.AddValue("_view", _view);
			info.AddValue("_viewGroups", _viewGroups);
			info.AddValue("_viewFiltered", _viewFiltered);
			info.AddValue("_scaleModel", _scaleModel);
			info.AddValue("_scalePaper", _scalePaper);
			info.AddValue("_basePoint", _basePoint);
			info.AddValue("_rotationAngle", _rotationAngle);
			info.AddValue("_isRotate", _isRotate);
			info.AddValue("_note", _note);
			info.AddValue("_insertRotationAngle", _insertRotationAngle);
			info.AddValue("_isInsertRotate", _isInsertRotate);
			info.AddValue("_insertLayer", _insertLayer);
			info.AddValue("_insertingPoint", _insertingPoint);
			info.AddValue("_scaleInsert", _scaleInsert);
			info.AddValue("_isHeaderFile", _isHeaderFile);
			info.AddValue("_isRetainView", _isRetainView);
			info.AddValue("_hatchPatterns", _hatchPatterns);

			info.AddValue("_mapScript", _mapScript);
			info.AddValue("_preScript", _preScript);
			info.AddValue("_postScript", _postScript);
			info.AddValue("_script2", _script2);
			info.AddValue("_script6", _script6);
			info.AddValue("_script8", _script8);
			info.AddValue("_script10", _script10);

			info.AddValue("_thumbnail", _thumbnail);
			info.AddValue("_parameterCheck", _parameterCheck);
		}
	}
}
