/*
 * Bundles the details of one user data operation into a serializable object. It carries the
 * serialize, data, object and operation kinds, an optional special operation name, the entity and
 * user ids, the user's IP, a DataTransmission value and an untyped payload. Every property is a
 * plain get/set over its own field, with no validation.
 */
using System;

namespace LanraVel
{
    [Serializable()]
    public class UserDataInfo
    {
        private SerializeTypeEnum serializeType;

        public SerializeTypeEnum SerializeType
        {
            get { return serializeType; }
            set { serializeType = value; }
        }
        private DataTypeEnum dataType;

        public DataTypeEnum DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        private ObjectTypeEnum objectType;

        public ObjectTypeEnum ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }
        private OperationTypeEnum operationType;

        public OperationTypeEnum OperationType
        {
            get { return operationType; }
            set { operationType = value; }
        }
        /// <summary>
        /// Stays null unless set, and nothing here ties it to OperationType.
        /// </summary>
        private string specialOperationName;
        /// <summary>
        /// 特殊操作名
        /// </summary>
        public string SpecialOperationName
        {
            get { return specialOperationName; }
            set { specialOperationName = value; }
        }
        private string id;
        /// <summary>
        /// 实体id
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private string userId;
        /// <summary>
        /// 用户id
        /// </summary>
        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        private string ip;
        /// <summary>
        /// 用户IP
        /// </summary>
        public string Ip
        {
            get { return ip; }
            set { ip = value; }
        }
        private DataTransmission dataTran;

        public DataTransmission DataTran
        {
            get { return dataTran; }
            set { dataTran = value; }
        }
        /// <summary>
        /// Typed as object, so any value can be stored. Because the class is marked Serializable,
        /// binary serialization of an instance also needs this value's runtime type to be
        /// serializable.
        /// </summary>
        private object userDataObject;


        public object UserDataObject
        {
            get { return userDataObject; }
            set { userDataObject = value; }
        }
    }
}
