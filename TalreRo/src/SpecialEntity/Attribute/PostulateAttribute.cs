/*
 * Defines an attribute that holds up to four name strings, fixed when the attribute is
 * constructed. The shorter constructors each forward to the next longer one, padding with null, so
 * all paths end in the four-argument constructor. The private setters mean code outside the class
 * can only read the names.
 */
using System;
using SydeVel;

namespace TalreRo.SpecialEntity.Attribute
{
    public class PostulateAttribute : EMAttribute
    {
        private string _postulateName4;
        private string _postulateName3;
        private string _postulateName2;
        private string _postulateName1;

        public string PostulateName1
        {
            get { return _postulateName1; }
            private set { _postulateName1 = value; }
        }

        public string PostulateName2
        {
            get { return _postulateName2; }
            private set { _postulateName2 = value; }
        }

        public string PostulateName3
        {
            get { return _postulateName3; }
            private set { _postulateName3 = value; }
        }

        public string PostulateName4
        {
            get { return _postulateName4; }
            private set { _postulateName4 = value; }
        }

        /// <summary>
        /// For example, the attribute built with one name ends with names two to four set to null.
        /// </summary>
        public PostulateAttribute(string pe1)
            : this(pe1, null)
        {

        }

        public PostulateAttribute(string pe1, string pe2)
            : this(pe1, pe2, null)
        {

        }

        public PostulateAttribute(string pe1, string pe2, string pe3)
            : this(pe1, pe2, pe3, null)
        {

        }

        /// <summary>
        /// Stores each argument as given, with no check for null, empty or repeated names.
        /// </summary>
        public PostulateAttribute(string pe1, string pe2, string pe3, string pe4)
        {
            PostulateName1 = pe1;
            PostulateName2 = pe2;
            PostulateName3 = pe3;
            PostulateName4 = pe4;
        }
    }
}
