/*
 * Carries two strings, a callback name and a product type, through get/set properties that store
 * whatever is assigned, null included, with no checks.
 */
using LorreLio.Models;
using LanraVel;

namespace LorreLio
{
    public class HotManagementParameterClass
    {
        private string _hotManagementCallBackName;
        private string _productType;

        public string hotManagementCallBackName
        {
            get
            {
                return _hotManagementCallBackName;
            }
            set
            {
                _hotManagementCallBackName = value;
            }
        }
                              
        public string productType
        {
            get
            {
                return _productType;
            }
            set
            {
                _productType = value;
            }
        }


    }
}
