/*
 * Builds one record of an operation: its type, message, target object, module, client IP,
 * operation kind, operator and batch number, stamped with its creation time. The constructor fills
 * every field except EID and Stack, which stay null until set through their properties. All
 * properties are plain read/write accessors, so any value can be changed after construction.
 */
namespace LanraVel
{
    using System;
    using System.Collections.Generic;

    public class SynLogEntity
    {
        /// <summary>
        /// Backing field for ITime.
        /// </summary>
        private DateTime dataTime;
        private long _batchId;
        private string _eid;
        private string _type;
        private string _message;
        private string _ip;
        private string _module;
        private string _stack;
        private string _objName;
        private string _operateType;
        private string _operatePerson;

        /// <summary>
        /// Arguments come in the order type, message, objName, ip, module, operateType,
        /// operatePerson, batch number, which differs from the property order, so positional
        /// callers must follow this signature.
        /// </summary>
        public SynLogEntity(string type, string message, string objName, string ip, string module, string operateType, string operatePerson, long BatchId)
        {
            this.Type = type;
            this.Message = message;
            this.Module = module;
            this.ObjName = objName;
            this.OperateType = operateType;
            this.OperatePerson = operatePerson;
            this.IP = ip;
            // ITime takes DateTime.Now, which is local time rather than UTC, captured when the
            // entity is created; assign ITime afterwards to record a different moment.
            this.ITime = DateTime.Now;
            this.BatchID = BatchId;
        }

        public long BatchID
        {
            get
            {
                return this._batchId;
            }
            set
            {
                this._batchId = value;
            }
        }

        /// <summary>
        /// The constructor never sets EID, so it stays null unless assigned.
        /// </summary>
        public string EID
        {
            get
            {
                return this._eid;
            }
            set
            {
                this._eid = value;
            }
        }

        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }

        public string IP
        {
            get
            {
                return this._ip;
            }
            set
            {
                this._ip = value;
            }
        }

        public string Module
        {
            get
            {
                return this._module;
            }
            set
            {
                this._module = value;
            }
        }

        /// <summary>
        /// The constructor also leaves Stack null; callers set it when they have stack trace text
        /// to attach.
        /// </summary>
        public string Stack
        {
            get
            {
                return this._stack;
            }
            set
            {
                this._stack = value;
            }
        }

        public DateTime ITime
        {
            get
            {
                return this.dataTime;
            }
            set
            {
                this.dataTime = value;
            }
        }

        public string ObjName
        {
            get
            {
                return this._objName;
            }
            set
            {
                this._objName = value;
            }
        }

        public string OperateType
        {
            get
            {
                return this._operateType;
            }
            set
            {
                this._operateType = value;
            }
        }

        public string OperatePerson
        {
            get
            {
                return this._operatePerson;
            }
            set
            {
                this._operatePerson = value;
            }
        }
    }
}
