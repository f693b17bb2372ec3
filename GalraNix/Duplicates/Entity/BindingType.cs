/*
 * Plain holder of an id, name, parent id, category and an arbitrary attached object, all settable.
 * Because of [Serializable], binary serialization also writes Entity, so that object's type must
 * itself be serializable or serialization fails.
 */
using System;

namespace GalraNix.Entity
{
    /// <summary>
    /// 通用绑定实体,包含ID、名称、父ID、分类及原实体对象
    /// </summary>
    [Serializable]
    public class BindingType
    {
        private string iD;
        private string name;
        private string parentID;
        private string cateory;
        private object entity;

        public string ID
        {
            set
            {
                iD = value;
            }
            get
            {
                return iD;
            }
        }

        public string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }

        public string ParentID
        {
            set
            {
                parentID = value;
            }
            get
            {
                return parentID;
            }
        }

        public string Category
        {
            set
            {
                cateory = value;
            }
            get
            {
                return cateory;
            }
        }

        public object Entity
        {
            set
            {
                entity = value;
            }
            get
            {
                return entity;
            }
        }

        /// <summary>
        /// Assigns through the property setters, which store values unchanged; no argument is
        /// checked, so nulls are kept as given.
        /// </summary>
        public BindingType(string id, string name, string parentID, string category, object entity)
        {
            this.ID = id;
            this.Name = name;
            this.ParentID = parentID;
            this.Category = category;
            this.Entity = entity;
        }

        /// <summary>
        /// Leaves every field null for callers that set the properties afterwards.
        /// </summary>
        public BindingType()
        {
        }
    }
}
