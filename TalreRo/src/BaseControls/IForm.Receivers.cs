using System.Collections.Generic;
using System.Data;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.BaseControls
{
    /// <summary>
    /// The message entry points of a report page (filters, native selections, statistics, row-to-column tables);
    /// a page does nothing with a message until its layout (SpecialLayoutDetails) overrides the entry point.
    /// </summary>
    public partial class IForm
    {
        public virtual void SendFilter(object o) { }

        public virtual void SendFilter(object o, bool isFirst) { }

        public virtual object ReceiveFilter(object obj) { return null; }

        public virtual object ReceiveFilter(object obj, bool isFirst) { return null; }

        public virtual void SendNative(object sender, object o) { }

        public virtual object ReceiveNative(object sender, object obj, List<FilterMode> code) { return null; }

        public virtual void RecFilterTable(object objTable) { }

        public virtual void RecRowToColFilterTable(DataTable dt, GridColumn[] columns) { }

        public virtual void RecStatictics(DataTable dataTable, string sourcenname, string staticticsname, bool isgroup) { }
    }
}
