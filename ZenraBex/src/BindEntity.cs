/*
 * A plain data holder with an id, a name and a description; its text form is the description, so
 * list or combo controls that call ToString show that description.
 */
namespace ZenraBex
{
    /// <summary>
    /// 绑定实体类
    /// </summary>
    public class BindEntity
    {
        private int id;
        private string name;
        private string des;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Description
        {
            get { return des; }
            set { des = value; }
        }

        /// <summary>
        /// Returns the Description field as it is, so an entity with no description set yields
        /// null.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
