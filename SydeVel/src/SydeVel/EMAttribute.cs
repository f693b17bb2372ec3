/*
 * Declares an abstract attribute base that implements IEMView through overridable XML members,
 * plus a separate empty attribute class.
 */
using System;
using LanraVel;
namespace SydeVel
{
    public abstract class EMAttribute : System.Attribute,IEMView
    {
   

        #region IEMView 成员

        /// <summary>
        /// Throws unless a derived attribute overrides it; the one-argument ParseXml below behaves
        /// the same way.
        /// </summary>
        public virtual string GeneraterXml()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Does nothing by default, unlike the other two members.
        /// </summary>
        public virtual void ParseXml(IEMComponenet i, string xml)
        {
          
        }

        public virtual void ParseXml(IEMComponenet iWellaNia)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    public class EMOfficeAttribute : System.Attribute
    {
        
    }
}
