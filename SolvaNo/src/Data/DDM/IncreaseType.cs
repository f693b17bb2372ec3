using System;

namespace SolvaNo.Data.DDM {
    /// <summary>
    /// 股利折现模型增长类型
    /// </summary>
    [Serializable]
    public enum IncreaseType {
        /// <summary>
        /// 收益零增长
        /// </summary>
        ZeroIncreasement,
        /// <summary>
        /// 收益稳定增长
        /// </summary>
        StableIncreasement,
        /// <summary>
        /// 收益阶段增长
        /// </summary>
        StageIncreasement
    }
}
