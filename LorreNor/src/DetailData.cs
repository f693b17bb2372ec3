using System;
using System.Collections.Generic;

namespace LorreNor
{
    /// <summary>
    /// 行情数据类
    /// </summary>
    public class DetailData
    {
        /// <summary>
        /// 字符码 --> int指针
        /// </summary>
        public static Dictionary<string, int> EmCodeToUnicode = new Dictionary<string, int>(14000);

        /// <summary>
        /// 消息ID --> int指针 ,全部排好序
        /// </summary>
        public static Dictionary<uint, IntPtr> MsgIdIntPtrsAllOrder = new Dictionary<uint, IntPtr>(1);

        /// <summary>
        /// 消息ID --> int指针 ,不排序 倒序排
        /// </summary>
        public static Dictionary<uint, IntPtr> MsgIdIntPtrsNOrder = new Dictionary<uint, IntPtr>(1);

        /// <summary>
        /// Keyed by message id like the two maps above; all of these tables are static and shared
        /// across the whole process.
        /// </summary>
        public static Dictionary<uint, IntPtr> MsgIdIntPtrsQueue = new Dictionary<uint, IntPtr>(1);

        /// <summary>
        /// A Dictionary allows concurrent reads only, so writers on several threads must lock
        /// outside it.
        /// </summary>
        public static Dictionary<int, Dictionary<float, float>> AllBondYtmDataRec = new Dictionary<int,Dictionary<float,float>>(1);
    }
}
