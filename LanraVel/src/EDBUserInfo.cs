/*
 * A serializable record for one user's saved template: owner ID, custom template name, a short
 * category code, the user's index data, creation and modification times, and a reserved short.
 * Every property reads and writes its backing field directly, with no checks, so null strings and
 * default dates pass through unchanged.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
namespace LanraVel
{
    /// <summary>
    /// Runtime binary serialization writes these private fields by name, so renaming or retyping a
    /// field changes the stored form and stops older serialized data from reading back.
    /// </summary>
    [Serializable]
    public class EDBUserInfo
    {
        private string userID;//用户唯一编号  
        private string templateFileName;//模板自定义名称  
        private short moduleType;//模板大类  
        /// <summary>
        /// The index data is held as one string; nothing in this class parses or checks it.
        /// </summary>
        private string indexData;//用户定义指标数据  
        /// <summary>
        /// Nothing here assigns the two dates, so both stay DateTime.MinValue until a caller sets
        /// them.
        /// </summary>
        private DateTime createDate;//创建时间  
        private DateTime modifyDate;//修改时间  
        /// <summary>
        /// No code in this class reads the reserved value; it is stored and returned as given.
        /// </summary>
        private short state;//暂时保留  

        /// <summary>	
        /// 用户唯一编号	
        /// </summary>	
        public string UserID
        {
            get
            {
                return userID;
            }
            set
            {
                userID = value;
            }
        }

        /// <summary>	
        /// 模板自定义名称	
        /// </summary>	
        public string TemplateFileName
        {
            get
            {
                return templateFileName;
            }
            set
            {
                templateFileName = value;
            }
        }

        /// <summary>
        /// 模板大类
        /// </summary>
        public short ModuleType
        {
            get
            {
                return moduleType;
            }
            set
            {
                moduleType = value;
            }
        }

        /// <summary>	
        /// 用户定义指标数据	
        /// </summary>	
        public string IndexData
        {
            get
            {
                return indexData;
            }
            set
            {
                indexData = value;
            }
        }
        /// <summary>	
        /// 创建时间	
        /// </summary>	
        public DateTime CreateDate
        {
            get
            {
                return createDate;
            }
            set
            {
                createDate = value;
            }
        }
        /// <summary>	
        /// 修改时间	
        /// </summary>	
        public DateTime ModifyDate
        {
            get
            {
                return modifyDate;
            }
            set
            {
                modifyDate = value;
            }
        }
        /// <summary>	
        /// 暂时保留	
        /// </summary>	
        public short State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }
    }
}
