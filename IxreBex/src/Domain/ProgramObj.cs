/*
 * Serializable pair of a program's display name and its program code.
 */
using System;

namespace IxreBex.Domain
{
    /// <summary>
    /// 指标程序映射对象
    /// </summary>
    [Serializable]
    public class ProgramObj
    {
        private string _programName;
        /// <summary>
        /// 程序名称
        /// </summary>
        public string ProgramName
        {
            get { return _programName; }
            set { _programName = value; }
        }

        private string _programCode;
        /// <summary>
        /// 程序代码
        /// </summary>
        public string ProgramCode
        {
            get { return _programCode; }
            set { _programCode = value; }
        }
    }
}
