/*
 * Two plain data holders whose get/set properties read and write private fields, with no
 * validation. SaveReportQueryClass carries report query criteria as string arrays, plus terms and
 * columnType strings. AllFavorteDataClass carries a favourite item's display, id and name. Array
 * setters store the reference they are given, so later changes to the caller's array are visible
 * through the property.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using DorsaTec;
namespace LorreLio
{
    public class SaveReportQueryClass
    {

        /// <summary>
        /// Leaves the field defaults in place: authors is an empty array, terms and columnType are
        /// empty strings, and every other array is null.
        /// </summary>
        public SaveReportQueryClass()
        {

        }
        private string[] _types;
        private string[] _orgs;
        /// <summary>
        /// Unlike the other arrays, authors starts as an empty array, so reading it before it is
        /// set gives zero elements instead of null.
        /// </summary>
        private string[] _authors = new string[0];
        private string[] _securitycodes;
        private string[] _industrys;
        private string[] _concepts;
        private string[] _ratings;
        private string[] _ratingchanges;
        /// <summary>
        /// Both strings start empty rather than null, but a setter can still store null.
        /// </summary>
        private string _terms = string.Empty;
        private string _columnType = string.Empty;
        public string[] types
        {
            set { _types = value; }
            get { return _types; }
        }
        public string[] orgs
        {
            set { _orgs = value; }
            get { return _orgs; }
        }
        public string[] authors
        {
            set { _authors = value; }
            get { return _authors; }
        }
        public string[] securitycodes
        {
            set { _securitycodes = value; }
            get { return _securitycodes; }
        }
        public string[] industrys
        {
            set { _industrys = value; }
            get { return _industrys; }
        }
        public string[] concepts
        {
            set { _concepts = value; }
            get { return _concepts; }
        }
        public string[] ratings
        {
            set { _ratings = value; }
            get { return _ratings; }
        }
        public string[] ratingchanges
        {
            set { _ratingchanges = value; }
            get { return _ratingchanges; }
        }

        public string terms
        {
            set { _terms = value; }
            get { return _terms; }
        }

        public string columnType
        {
            set { _columnType = value; }
            get { return _columnType; }
        }
    }




    /// <summary>
    /// All three values are null until they are set.
    /// </summary>
    public class AllFavorteDataClass
    {

        private string _display;
        private string _id;
        private string _name;
        public string display
        {
            set { _display = value; }
            get { return _display; }
        }
        public string id
        {
            set { _id = value; }
            get { return _id; }
        }

        public string name
        {
            set { _name = value; }
            get { return _name; }
        }

    }
}
