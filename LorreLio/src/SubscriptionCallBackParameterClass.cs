namespace LorreLio
{
    /// <summary>
    /// 新增订阅的参数
    /// </summary>
    public class AddSubscriptionCallBackParameterClass
    {
        private string _infoType;

        /// <summary>
        /// 类别
        /// </summary>
        public string infoType
        {
            get { return _infoType; }
            set { _infoType = value; }
        }
    }

    /// <summary>
    /// 编辑订阅的参数
    /// </summary>
    public class EditSubscriptionCallBackParameterClass
    {
        private string _infoType;
        private string _subscriptionId;
        private string _subscriptionname;

        /// <summary>
        /// 类别
        /// </summary>
        public string infoType
        {
            get { return _infoType; }
            set { _infoType = value; }
        }

        /// <summary>
        /// 订阅编号
        /// </summary>
        public string subscriptionId
        {
            get { return _subscriptionId; }
            set { _subscriptionId = value; }
        }

        /// <summary>
        /// 订阅名称(URL编码)
        /// </summary>
        public string subscriptionname
        {
            get { return _subscriptionname; }
            set { _subscriptionname = value; }
        }
    }
}
