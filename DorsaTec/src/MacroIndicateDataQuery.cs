/*
 * Sends raw command strings to the macro-indicator service, which is bound to the XML data type,
 * through one shared instance, and returns the reply as bytes either synchronously or through a
 * callback.
 */
using LanraVel;
using EmSocketClient;
using Newtonsoft.Json;


namespace DorsaTec
{
    /// <summary>
    /// 数据查询静态类
    /// </summary>
    class MacroIndicateDataQuery:IDataQuery
    {
        private const TcpService ServiceType = TcpService.MacroIndicDataService;
        private const EmDataType DataType = EmDataType.XML;
        private static MacroIndicateDataQuery _instance = null;
        /// <summary>
        /// Private so that Instance is the only way to get an object; it binds the inherited
        /// service and data type.
        /// </summary>
        private MacroIndicateDataQuery()
        {
            serviceType = ServiceType;
            dataType = DataType;
        }

        public static MacroIndicateDataQuery Instance
        {
            get
            {
                if( _instance == null)
                {
                    _instance = new MacroIndicateDataQuery();
                }

                return _instance;
            }
        }


        /// <summary>
        /// Sends the command with a default header; the reply is cast to byte[], giving null for
        /// any other reply type.
        /// </summary>
        public byte[] SynQueryBytes(string cmd)
        {
            try
            {
                MsgHeader msgHeader = new MsgHeader();
                return SynQuery(msgHeader, cmd) as byte[];
            }
            catch
            {
                throw;
            }
        }

        public void AsynQueryBytes(string cmd, out string threadID, DelegateMgr.SendBackHandle handle)
        {
            try
            {
                MsgHeader msgHeader = new MsgHeader();
                // threadID receives the message id, and the handle gets the reply unchanged.
                AsynQueryService(Client, msgHeader, cmd, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }
    }
}
