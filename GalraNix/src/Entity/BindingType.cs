/*
 * A serializable record holding an ID, a name, a category and a ParentID that links it to another
 * record by ID, plus an arbitrary payload in Entity. The five-argument constructor sets all five
 * properties; the parameterless one leaves every property null.
 */
using System;

namespace GalraNix.Entity
{
    [Serializable]
    public class BindingType
    {
        private string iD;

        public string ID
        {
            get { return iD; }
            set { iD = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string parentID;

        public string ParentID
        {
            get { return parentID; }
            set { parentID = value; }
        }
        private string cateory;

        public string Category
        {
            get { return cateory; }
            set { cateory = value; }
        }
        /// <summary>
        /// Entity is typed object, so callers must cast it back; the constructor stores the
        /// reference it is given without copying the object.
        /// </summary>
        private object entity;

        public object Entity
        {
            get { return entity; }
            set { entity = value; }
        }

        public BindingType(string id, string name, string parentID, string category, object entity)
        {
            this.ID = id;
            this.Name = name;
            this.ParentID = parentID;
            this.Category = category;
            Entity = entity;
        }

        public BindingType()
        {
        }
    } 
}
