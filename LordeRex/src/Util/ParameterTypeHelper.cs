/*
 * Reads and writes parameter-type and unit data under the ParameterType folder inside the
 * application's MdataDir. Unit details are fetched from the MOD_UNIT table through DataQuery and
 * saved as an XML file plus its XSD schema, which GetUnitDetails later reads back into a
 * DataTable. Parameter types are deserialized from ParameterType.xml once into a static list
 * shared by all instances, and the lookup by type code scans that cached list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CyriTo;
using System.IO;
using System.Data;
using LanraVel;
using DorsaTec;
using LordeRex.Entity2;

namespace LordeRex.Util
{
    public class ParameterTypeHelper
    {
        const string xmlname = "ParameterType.xml";

        /// <summary>
        /// 单位明细表
        /// </summary>
        const string unitDetails = "UnitDetails.xml";

        /// <summary>
        /// 单位明细表Schema
        /// </summary>
        const string unitDetailsSchema = "UnitDetails.xsd";
        /// <summary>
        /// Resolved from ServiceHelper on every access rather than stored.
        /// </summary>
        public IApp App
        {
            get { return ServiceHelper.GetService<IApp>(); }
        }

        #region 单位参数解析xml文件
        private static List<ParameterType> _ParamTypeList;
        /// <summary>
        /// Static cache behind GetParameterTypeXml: setting it to null makes the next call read the
        /// file again, and assigning a list means the file is not read.
        /// </summary>
        public static List<ParameterType> ParamTypeList
        {
            get { return _ParamTypeList; }
            set { _ParamTypeList = value; }
        } 
        #endregion

        #region 单位明细表
        /// <summary>
        /// 保存单位明细表
        /// </summary>
        public void SaveUnitDetails()
        {
            string mdir = App.MdataDir;
            string dir = Path.Combine(mdir, "ParameterType");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            string xml = Path.Combine(dir, unitDetails);
            string xsd = Path.Combine(dir, unitDetailsSchema);

            DataSet ds = new DataSet();

            string tableName = "MOD_UNIT";
            try
            {
                List<DataTransmission> rs = new List<DataTransmission>();
                DataTransmission dt = new DataTransmission();
                dt.DataSource = tableName; dt.DataTableName = tableName;
                rs.Add(dt); DataQuery dq = new DataQuery();
                ds = dq.Query(rs);
            }
            catch (Exception)
            {
                // Any query failure ends the save without writing, so files from an earlier save
                // stay in place.
                return;
            }

            if (ds != null)
            {
                DataTable dataTable = ds.Tables[tableName];

                // The schema is written beside the data so GetUnitDetails can restore column types
                // before reading rows.
                dataTable.WriteXmlSchema(xsd);
                dataTable.WriteXml(xml);
            }
        }

        /// <summary>
        /// 获取单位明细表
        /// </summary>
        /// <returns></returns>
        public DataTable GetUnitDetails()
        {
            DataTable dataTable = new DataTable();

            string mdir = App.MdataDir;
            string dir = Path.Combine(mdir, "ParameterType");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            string xml = Path.Combine(dir, unitDetails);
            string xsd = Path.Combine(dir, unitDetailsSchema);

            // A missing data file yields an empty table. The schema is only read when the data
            // file exists, so both are expected to come from the same save.
            if (File.Exists(xml))
            {
                dataTable.ReadXmlSchema(xsd);
                dataTable.ReadXml(xml);
            }

            return dataTable;
        } 
        #endregion

        #region 单位参数解析xml文件
        /// <summary>
        /// 获取单位参数解析xml文件
        /// </summary>
        /// <returns></returns>
        public List<ParameterType> GetParameterTypeXml()
        {
            // Loaded only on the first call; later calls return the same list object, so all
            // callers share it and see each other's changes.
            if(ParamTypeList == null)
            {
                ParamTypeList = new List<ParameterType>();
                string mdir = App.MdataDir;
                string dir = System.IO.Path.Combine(mdir,"ParameterType");
                string xml = System.IO.Path.Combine(dir, xmlname);
                ParamTypeList = (List<ParameterType>)LanraVel.XmlConvertor.Deserialize(typeof(List<ParameterType>), xml);
            }
            return ParamTypeList;
        }

        /// <summary>
        /// 获取单位参数实体
        /// </summary>
        /// <returns></returns>
        public ParameterType  GetParameterTypeXmlByTpye(string  Ptype)
        {
            ParameterType ot= new ParameterType();
            List<ParameterType> otList = new List<LordeRex.Entity2.ParameterType>();
            otList = GetParameterTypeXml();
            // There is no break, so with duplicate codes the last match wins. When none matches, a
            // new, empty ParameterType is returned rather than null. Codes are compared as exact
            // text, so "1" does not match "01".
            foreach (var item in otList)
            {
                if (item.TYPECODE.ToString() == Ptype)
                {
                    ot = item;
                }
            }
            return ot;
        }
        #endregion
    } 
}
