/*
 * Carries service state entries and a wrapper holding a list of them. Both types are
 * [Serializable] plain property bags with no logic.
 */
using System;
using System.Collections.Generic;


namespace LanraVel
{
    /// <summary>
    /// 数据服务状态实体
    /// </summary>
    [Serializable]
    public class DSLogState
    {
        private string _doFlag;
        /// <summary>
        /// 标记
        /// </summary>
        public string DoFlag
        {
            get { return _doFlag; }
            set { _doFlag = value; }
        }

        /// <summary>
        /// State is typed as object, so whatever is stored in it must itself be serializable for
        /// the containing instance to serialize.
        /// </summary>
        private Object _state;
        /// <summary>
        /// 状态
        /// </summary>
        public object State
        {
            get { return _state; }
            set { _state = value; }
        }

        private string _mail;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Mail
        {
            get { return _mail; }
            set { _mail = value; }
        }
    }

    /// <summary>
    /// 数据服务状态集合实体
    /// </summary>
    [Serializable]
    public class DSLogStates
    {
        /// <summary>
        /// The list is created up front, so a new wrapper exposes an empty list rather than null;
        /// the setter replaces it and can store null.
        /// </summary>
        private List<DSLogState> m_sSLogStas = new List<DSLogState>();//数据服务状态集合
        /// <summary>
        /// 数据服务状态集合
        /// </summary>
        public List<DSLogState> DSLogStas
        {
            get { return m_sSLogStas; }
            set { m_sSLogStas = value; }
        }
    }
}
