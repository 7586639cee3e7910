/*
 * Describes a rectangular array of a ComplexPrimitive: an insertion point, row, column, row
 * offset, column offset, array angle and view values, each held as an Expression<double>. The
 * default constructor fills every expression with Content "0", a valid result state and Value 0,
 * so a fresh array can be shown before the user edits anything. Values are persisted through .NET
 * serialization with a version number that lets streams written before the name existed still
 * load. A list of handle objects travels alongside but is never serialized, and Detail gives a
 * one-line summary that RefreshDetail re-announces.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization;
using CommonT;

namespace UIData
{
    [Serializable]
    public class RectArray : GUIT.BusinessBase, IPrimitive, IDetail, IRPArray
    {
        /// <summary>
        /// Version 2 introduced _name; the serialization constructor compares the stored version
        /// against 2 before reading it.
        /// </summary>
        private const int _version = 2;

        ComplexPrimitive _primitive = null;
        Point _recrtInsertPoint = null;
        Expression<double> _row = null;
        Expression<double> _column = null;
        Expression<double> _rowOffSet = null;
        Expression<double> _columnOffSet = null;
        Expression<double> _arrayAngle = null;
        Expression<double> _view = null;
        /// <summary>
        /// Not written by GetObjectData, so a deserialized instance starts with an empty list and
        /// its handles must be filled again after loading.
        /// </summary>
        private List<object> _handles;
        private string _name = null;

         /// <summary>
         /// Unlike the other properties, assigning this raises no change notification and accepts
         /// null, which GetHandles would then return.
         /// </summary>
         public List<object> Handles 
        {
            get { return _handles; }
            set
            {
                _handles = value;

            }
        }

        public RectArray()
        {
            _handles = new List<object>();
            _rowOffSet = new Expression<double> { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
            _columnOffSet = new Expression<double> { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
            _arrayAngle = new Expression<double> { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
            // X and Y each get their own zero expression, so the two coordinates never share an
            // instance.
            _recrtInsertPoint = new Point { X = new Expression<double> { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 }, Y = new Expression<double> { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 } };
            _view = new Expression<double> { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };

            _primitive = new ComplexPrimitive();
            _row = new Expression<double> { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
            _column = new Expression<double> { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
        }

        #region 序列化

        protected RectArray(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The handles list is not part of the stream, so it is recreated empty here; the
            // version read decides below which fields the stream holds.
            int read_version = CheckVersion(info, "Version", _version);
            _handles = new List<object>();

            info.GetValue("_primitive", out _primitive);
            info.GetValue("_recrtInsertPoint", out _recrtInsertPoint);
            info.GetValue("_row", out _row);
            info.GetValue("_column", out _column);
            info.GetValue("_rowOffSet", out _rowOffSet);
            info.GetValue("_columnOffSet", out _columnOffSet);
            info.GetValue("_arrayAngle", out _arrayAngle);
            info.GetValue("_view", out _view);

            // Streams written before version 2 have no "_name" entry, so reading stops here and
            // Name stays null; a version-1 stream, for example, restores every geometry field but
            // no name.
            if (read_version < 2)
            {
                return;
            }

            info.GetValue("_name", out _name); 
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);



            // Keys are looked up by name, so the order of these writes need not match the reads in
            // the constructor; _name is always written because the current version is 2.
            info.AddValue("Version", _version);
            info.AddValue("_primitive", _primitive);
            info.AddValue("_column", _column);
            info.AddValue("_row", _row);
            info.AddValue("_rowOffSet", _rowOffSet);
            info.AddValue("_columnOffSet", _columnOffSet);
            info.AddValue("_arrayAngle", _arrayAngle);
            info.AddValue("_view", _view);
            info.AddValue("_recrtInsertPoint", _recrtInsertPoint);

            info.AddValue("_name", _name);  

        }

        #endregion

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public ComplexPrimitive Primitive
        {
            get { return _primitive; }
            set
            {
                if (_primitive != value)
                {
                    _primitive = value;
                    NotifyPropertyChanged("Primitive");
                }

            }
        }

        public Point RecrtInsertPoint
        {
            get { return _recrtInsertPoint; }
            set
            {
                if (_recrtInsertPoint != value)
                {
                    _recrtInsertPoint = value;
                    NotifyPropertyChanged("RecrtInsertPoint");
                }
            }
        }

        public Expression<double> Row
        {
            get { return _row; }
            set
            {
                if (_row != value)
                {
                    _row = value;
                    NotifyPropertyChanged("Row");
                }
            }
        }

        public Expression<double> Column
        {
            get { return _column; }
            set
            {
                if (_column != value)
                {
                    _column = value;
                    NotifyPropertyChanged("Column");
                }
            }
        }

        public Expression<double> RowOffSet
        {
            get { return _rowOffSet; }
            set
            {
                if (_rowOffSet != value)
                {
                    _rowOffSet = value;
                    NotifyPropertyChanged("RowOffSet");
                }
            }
        }

        public Expression<double> ColumnOffSet
        {
            get { return _columnOffSet; }
            set
            {
                if (_columnOffSet != value)
                {
                    _columnOffSet = value;
                    NotifyPropertyChanged("ColumnOffSet");
                }
            }
        }

        public Expression<double> ArrayAngle
        {
            get { return _arrayAngle; }
            set
            {
                if (_arrayAngle != value)
                {
                    _arrayAngle = value;

                    NotifyPropertyChanged("ArrayAngle");

                }

            }
        }

        #region IPrimitive 成员

        public string PrimitiveType
        {
            get { return "矩形阵列"; }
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
        #endregion

        /// <summary>
        /// Returns the very list held in _handles rather than a copy, so a caller that casts it
        /// back to a list and changes it changes this object's handles.
        /// </summary>
        public IEnumerable<object> GetHandles() { return _handles; }


        /// <summary>
        /// Detail is computed and has no setter, so editing a field raises no "Detail" notification
        /// on its own; callers invoke this to make bound views re-read the summary.
        /// </summary>
        public void RefreshDetail()
        {
            NotifyPropertyChanged("Detail");
        }

        /// <summary>
        /// Always reports true; no field of the array is checked.
        /// </summary>
        public bool IsVaild
        {
            get { return true; }
        }


        /// <summary>
        /// Joins the Content strings of row, column and both offsets with the numeric Value of the
        /// angle; with constructor defaults every slot shows 0. A null in any of those five
        /// expressions throws a NullReferenceException here.
        /// </summary>
        public string Detail
        {
            get 
            {
               return string.Format(@"行数={0},列数={1},行偏移={2},列偏移={3},阵列角度={4}", _row.Content, _column.Content, _rowOffSet.Content, _columnOffSet.Content, _arrayAngle.Value);
            }
        }
    }
}
