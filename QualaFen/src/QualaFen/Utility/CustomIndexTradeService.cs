using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using DorsaTec;
using LanraVel;
using LorreNor;
using RenviLin;

namespace QualaFen.Utility
{
    /// <summary>
    /// 自定义指数服务：指数定义存于用户目录（每个指数一个 XML 文件，文件名为指数代码），
    /// 指数数据、属性、历史权重、进出记录从数据服务的 ISPE_* 表取。
    /// </summary>
    public class CustomIndexTradeService : ICustomIndexTradeService
    {
        private static readonly XmlSerializer Serializer =
            new XmlSerializer(typeof(CustomIndex), new Type[] { typeof(WeightNumIndex), typeof(WeightPercentIndex) });

        private readonly string _saveDir;

        /// <param name="saveDir">指数定义的保存目录（Const.SavePath）</param>
        public CustomIndexTradeService(string saveDir)
        {
            _saveDir = saveDir;
        }

        /// <summary>
        /// 已保存的自定义指数，按代码排序
        /// </summary>
        public List<CustomIndex> LoadCustomIndices()
        {
            var indices = new List<CustomIndex>();
            if (!Directory.Exists(_saveDir))
                return indices;
            string[] files = Directory.GetFiles(_saveDir, "*.xml");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                try
                {
                    using (var stream = File.OpenRead(file))
                        indices.Add((CustomIndex)Serializer.Deserialize(stream));
                }
                catch (InvalidOperationException ex)
                {
                    ModuleLoggerHelper.WriteClientErrorLog(ex);
                }
            }
            return indices;
        }

        public List<OneKLineDataRec> GetCustomIndexTradeData(string indexCode)
        {
            var query = new DataTransmission
            {
                Fields = new string[] { "TDATE", "OPEN", "HIGH", "LOW", "NEW", "TVOL", "TVAL" },
                DataSource = Models.Const.IndexDataSourceName,
                Filters = new List<Expression> { Expression.Eq("INDEXCODE", indexCode) },
                Orders = new List<Order> { new Order("TDATE", true) },
                MaxResult = int.MaxValue
            };
            var bars = new List<OneKLineDataRec>();
            foreach (DataRow row in DataRetriveHelper.UniqueQuery.Query(new List<DataTransmission> { query }).Tables[0].Rows)
            {
                DateTime date;
                // 成份行没有交易日期
                if (!DateTime.TryParse(row["TDATE"].ToString(), out date))
                    continue;
                bars.Add(new OneKLineDataRec
                {
                    Year = (short)date.Year, Month = (byte)date.Month, Day = (byte)date.Day,
                    Open = Convert.ToSingle(row["OPEN"]), High = Convert.ToSingle(row["HIGH"]),
                    Low = Convert.ToSingle(row["LOW"]), Close = Convert.ToSingle(row["NEW"]),
                    Volume = Convert.ToInt64(row["TVOL"]), Amount = Convert.ToDouble(row["TVAL"])
                });
            }
            return bars;
        }

        public DataTable GetCustomIndexData(string indexCode)
        {
            return DataRetriveHelper.GetSysLastestVarieryBaseData(indexCode);
        }

        public DataTable GetCustomIndexProperties(string indexCode)
        {
            return DataRetriveHelper.GetSysIndexProperty(indexCode);
        }

        public DataTable GetCustomIndexHistory(string indexCode, DateTime date)
        {
            return DataRetriveHelper.GetSysIndexHistoryWeight(indexCode, date);
        }

        public DataTable GetCustomIndexInOutRec(string custIndex)
        {
            return DataRetriveHelper.GetSysIndexInOutRec(custIndex);
        }

        /// <summary>
        /// 新建；代码为空或已有同代码指数时返回 false
        /// </summary>
        public bool SaveCustomIndex(CustomIndex custIndex)
        {
            if (string.IsNullOrEmpty(custIndex.IndexCode) || File.Exists(PathOf(custIndex)))
                return false;
            Write(custIndex);
            return true;
        }

        /// <summary>
        /// 修改；没有该代码的指数时返回 false
        /// </summary>
        public bool ModifyCustomIndex(CustomIndex custIndex)
        {
            if (string.IsNullOrEmpty(custIndex.IndexCode) || !File.Exists(PathOf(custIndex)))
                return false;
            Write(custIndex);
            return true;
        }

        public bool DelCustomIndex(CustomIndex newIndex)
        {
            if (string.IsNullOrEmpty(newIndex.IndexCode) || !File.Exists(PathOf(newIndex)))
                return false;
            File.Delete(PathOf(newIndex));
            File.Delete(WeightsPathOf(newIndex));
            return true;
        }

        /// <summary>
        /// 成份权重，与 IndexIngredients 同序（无权重为"--"）。CustomIndex 只带成份代码，权重随纳入记录(InOutRecord.Weight，
        /// 服务器上为 ISPE_JINCHUJL/ISPE_LISHICFQZ)保存：这里存于指数定义旁的"代码.weights"，每行一个
        /// </summary>
        public void SaveWeights(CustomIndex index, IEnumerable<string> weights)
        {
            File.WriteAllLines(WeightsPathOf(index), weights);
        }

        public string[] LoadWeights(CustomIndex index)
        {
            string path = WeightsPathOf(index);
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        private string WeightsPathOf(CustomIndex index)
        {
            return Path.ChangeExtension(PathOf(index), ".weights");
        }

        private string PathOf(CustomIndex index)
        {
            if (index.IndexCode.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("指数代码含有非法字符: " + index.IndexCode);
            return Path.Combine(_saveDir, index.IndexCode + ".xml");
        }

        private void Write(CustomIndex index)
        {
            Directory.CreateDirectory(_saveDir);
            using (var stream = File.Create(PathOf(index)))
                Serializer.Serialize(stream, index);
        }
    }
}
