using System;

namespace SolvaNo.Data.DDM {
    /// <summary>
    /// DDM模型场景类型
    /// </summary>
    [Serializable]
    public enum SceneType {
        /// <summary>
        /// 场景
        /// </summary>
        Default,
        /// <summary>
        /// 用户修改后的场景1
        /// </summary>
        Scene1,
        /// <summary>
        /// 用于修改后的场景2
        /// </summary>
        Scene2
    }
}
