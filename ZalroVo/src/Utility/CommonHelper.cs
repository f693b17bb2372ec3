using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using DraviNix;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;

namespace ZalroVo.Utility
{
    /// <summary>
    /// 公共方法：图片、模板文件的读写、频率文字、表格转置
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// 图表导出时的文件名
        /// </summary>
        public static string IndicatorTitle = "经济数据库";

        /// <summary>
        /// 转置表的固定列（指标名称、频率、单位、指标ID、时间区间、更新时间）
        /// </summary>
        public static readonly Dictionary<string, Type> DicRotatedFixCols = new Dictionary<string, Type>
        {
            { "指标名称", typeof(string) }, { "频率", typeof(string) }, { "单位", typeof(string) },
            { "指标ID", typeof(string) }, { "时间区间", typeof(string) }, { "更新时间", typeof(string) }
        };

        /// <summary>
        /// 从宿主的图片目录切出一块；图片不存在时给空白图
        /// </summary>
        public static Image GetImage(string file, Point location, Size size)
        {
            Image img = ClientCallBack.GetInstance().UIService.GetImage(file, location, size);
            return img ?? new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
        }

        public static void WriteString(BinaryWriter bw, string value)
        {
            bw.Write(value != null);
            if (value != null) bw.Write(value);
        }

        public static string ReadStringFromStream(BinaryReader br)
        {
            return br.ReadBoolean() ? br.ReadString() : null;
        }

        public static void WriteObject(BinaryWriter bw, object value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                if (value != null) new BinaryFormatter().Serialize(ms, value);
                bw.Write((int)ms.Length);
                bw.Write(ms.ToArray());
            }
        }

        public static object ReadObjectFromStream(BinaryReader br)
        {
            int length = br.ReadInt32();
            if (length == 0) return null;
            using (MemoryStream ms = new MemoryStream(br.ReadBytes(length)))
            {
                return new BinaryFormatter().Deserialize(ms);
            }
        }

        /// <summary>
        /// 当前频率的显示文字
        /// </summary>
        public static string KeepSameWithCurrFrequency(DataFrequency frequency)
        {
            string text;
            return ConstValues.DataFrequencyNamesDic.TryGetValue(frequency, out text) ? text : string.Empty;
        }

        /// <summary>
        /// 行列转置：源表第 0 列（日期）成为新表的列名，源表第 i 列（i≥1）成为新表第 i-1 行；fixedCols 放在最前
        /// </summary>
        public static DataTable ConvertRowToColumn(DataTable source, DataColumn[] fixedCols)
        {
            DataTable dt = new DataTable(source.TableName);
            if (fixedCols != null) dt.Columns.AddRange(fixedCols);
            foreach (DataRow row in source.Rows)
            {
                string name = Convert.ToString(row[0]);
                dt.Columns.Add(dt.Columns.Contains(name) ? name + "_" + dt.Columns.Count : name, typeof(string));
            }
            int fixedCount = fixedCols == null ? 0 : fixedCols.Length;
            for (int c = 1; c < source.Columns.Count; c++)
            {
                DataRow newRow = dt.NewRow();
                for (int r = 0; r < source.Rows.Count; r++)
                {
                    newRow[fixedCount + r] = source.Rows[r][c];
                }
                dt.Rows.Add(newRow);
            }
            return dt;
        }
    }
}
