/*
 * Tab control meeting the component interface with inert members; only the name is actually
 * stored.
 */
namespace TalreRo.BaseControls
{
    using CyriTo;
    using LanraVel;

    public class ExpTabControl : EMTabControl, IEMComponenet
    {
        private string _emName;

        public void ApplyViewToComponenet(IEMView view)
        {
        }

        public object ChangeBehavior(string url)
        {
            // Null for every url; callers must tolerate it.
            return null;
        }

        public string EMName
        {
            get
            {
                return this._emName;
            }
            set
            {
                this._emName = value;
            }
        }
    }
}
