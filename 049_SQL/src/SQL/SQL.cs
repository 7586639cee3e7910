/*
 * Three extension methods on ComplexPrimitive turn a flat string array read from the database into
 * PointEntry objects added to readString.Points. Each reads a point count at index count, reads a
 * fixed number of fields per point in order, and returns the index just past the last field read
 * so the caller can keep reading the same array. The methods differ only in record layout: ten
 * fields with X and Y result states, eight fields with a Convert.ToBoolean flag, or eight fields
 * with a "T" flag. Each records the index before and after the point block in MarkCheck.
 */
using System;
using System.Data.SQLite;
using UIData;
using Analysis;
using GUIT;


using COUNT = System.Byte;
using RESULT_STATE = System.Int32;
using NUMBER = System.Int32;


namespace SQL
{
    // <summary>
    // データベースの"開く"ことの操作担当クラス.
    // </summary>
    public static partial class OpenSQLite
    {
        // <summary>
        // データベースから引き出したstring配列を元にC#処理でデータを変換する.
        // </summary>
        // <param name="readString">格納のFunctionクラス</param>
        // <param name="stringEmp">string配列</param>
        // <param name="count">charPointの座標</param>
        public static int ConvertPoint(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // The first element is the number of points. For example, with count 5 and
            // stringEmp[5] "2", two ten-field records fill indices 6 to 25 and the method returns
            // 26. A count of "0" skips the loop and returns count + 1.
            int num = Convert.ToInt32(stringEmp[count]);
            count++;
            // Records the index of the first field of the first point, after the count has been
            // skipped.
            MarkCheck.Add(count);
            for (int i = 0; i < num; i++)
            {
                var point = new PointEntry();
                // 1.Number
                point.Number   = Convert.ToInt32(stringEmp[count]);
                count++;
                // 2.Name
                point.Name = stringEmp[count];
                count++;
                // 3.Note
                point.Note = stringEmp[count];
                count++;
                // 4.IsAutoScale
                point.IsAutoScale = Convert.ToBoolean(stringEmp[count]);
                count++;
                // 5.X.Content
                point.X.Content = stringEmp[count];
                count++;
                // 6.X.ResultState
                point.X.ResultState = ConvertResultState(stringEmp[count]);
                count++;
                // 7.X.Value
                point.X.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                // 8.Y.Content
                point.Y.Content = stringEmp[count];
                count++;
                // 9.Y.ResultState
                point.Y.ResultState = ConvertResultState(stringEmp[count]);
                count++;
                // 10.Y.Value
                point.Y.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                
                readString.Points.Add(point);
            }

            // Records the index just past the last point. If there are no points, this is the same
            // value as the first mark.
            MarkCheck.Add(count);

            // Returns the next unread index. Any array that is too short throws
            // IndexOutOfRangeException partway through, after some points have already been added.
            return count;
        }

        // <summary>
        // データベースから引き出したstring配列を元にC#処理でデータを変換する.
        // </summary>
        // <param name="readString">格納のFunctionクラス</param>
        // <param name="stringEmp">string配列</param>
        // <param name="count">charPointの座標</param>
        public static int ConvertPoint1(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Same as ConvertPoint, but each point has eight fields and no result states. With
            // count 5 and two points, it reads indices 6 to 21 and returns 22.
            int num = Convert.ToInt32(stringEmp[count]);
            count++;
            MarkCheck.Add(count);
            for (int i = 0; i < num; i++)
            {
                var point = new PointEntry();
                // 1.Number
                point.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                // 2.Name
                point.Name = stringEmp[count];
                count++;
                // 3.Note
                point.Note = stringEmp[count];
                count++;
                // 4.IsAutoScale
                point.IsAutoScale = Convert.ToBoolean(stringEmp[count]);
                count++;
                // 5.X.Content
                point.X.Content = stringEmp[count];
                count++;
                // 6.X.Value
                point.X.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                // 7.Y.Content
                point.Y.Content = stringEmp[count];
                count++;
                // 8.Y.Value
                point.Y.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                
                readString.Points.Add(point);
            }

            MarkCheck.Add(count);

            return count;
        }




        /// <summary>
        /// Same eight-field layout as ConvertPoint1. The only difference is how the IsAutoScale
        /// flag is written.
        /// </summary>
        public static int ConvertPoint2(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            int num = Convert.ToInt32(stringEmp[count]);
            count++;
            MarkCheck.Add(count);
            for (int i = 0; i < num; i++)
            {
                var point = new PointEntry();
                // 1.Number
                point.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                // 2.Name
                point.Name = stringEmp[count];
                count++;
                // 3.Note
                point.Note = stringEmp[count];
                count++;
                // 4.IsAutoScale
                if (stringEmp[count] == "T")
                {
                    point.IsAutoScale = true;
                }
                else
                {
                    point.IsAutoScale = false;
                }
                count++;
                // 5.X.Content
                point.X.Content = stringEmp[count];
                count++;
                // 6.X.Value
                point.X.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                // 7.Y.Content
                point.Y.Content = stringEmp[count];
                count++;
                // 8.Y.Value
                point.Y.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                
                readString.Points.Add(point);
            }

            MarkCheck.Add(count);

            return count;
        }


    }
}
