using System;

namespace BribeLio.Data
{
    /// <summary>
    /// 推送给页面的数据(文本协议)：空串表示全量包已到、需重读全部；"InfoMineReceived" 表示资讯已到。
    /// </summary>
    public class DataPushArgs : EventArgs
    {
        public DataPushArgs(string data)
        {
            Data = data;
        }

        public string Data { get; private set; }
    }
}
