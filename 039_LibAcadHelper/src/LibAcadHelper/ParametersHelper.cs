/*
 * Writes an int-keyed dictionary of ParameterValue entries to a UTF-8 text file and reads it back.
 * Save writes the entry count and then four lines per entry (key, Name, DisplayName, Value), and
 * Open reads that same layout in the same order, so the two methods must change together.
 */
using CYNEVIK.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LibAcadHelper
{
    /// <summary>
    /// 参数的帮助类
    /// </summary>
    public static class ParametersHelper
    {
        /// <summary>
        /// 保存到指定文件
        /// </summary>
        /// <param name="item1"></param>
        /// <param name="path"></param>
        public static void Save(this Dictionary<int, ParameterValue> item1,string path)
        {
            // Passing false replaces any existing file rather than appending to it.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path, false, Encoding.UTF8);
            var value=item1.Values.ToArray();
            sw.WriteLine(item1.Count);
            int i = 0;
            foreach (var item in value)
            {
                // The i-th key matches the i-th value because a dictionary's Keys and Values
                // enumerate in the same order.
                sw.WriteLine(item1.Keys.ElementAt(i));
                sw.WriteLine(item.Name);
                sw.WriteLine(item.DisplayName);
                sw.WriteLine(item.Value);
                i++;
            }
            sw.Close();
            sw.Dispose();
            sw = null;
        }

        /// <summary>
        /// 在指定文件加载
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Dictionary<int, ParameterValue> Open(this String path)
        {
            string filePath = path;
            var value = new Dictionary<int, ParameterValue>();
            // FileMode.Open throws if the file does not exist.
            System.IO.FileStream aFile = new System.IO.FileStream(filePath, System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(aFile);
            // A null line from an empty file converts to 0, so no entries are read.
            int itemcount = Convert.ToInt32(sr.ReadLine());
            for (int i = 0; i < itemcount; i++)
            {
                int itemindex = Convert.ToInt32(sr.ReadLine());
                string itemname = sr.ReadLine();
                string itemname2 = sr.ReadLine();
                string itemvalue = sr.ReadLine();
                // Add throws if the file repeats a key.
                value.Add(itemindex, new ParameterValue(itemname, itemname2, itemvalue));
            }
            sr.Close();
            sr.Dispose();
            sr = null;
            return value;
        }
    }
}
