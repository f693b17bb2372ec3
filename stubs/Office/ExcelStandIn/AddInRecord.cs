// Stand-in for Excel, written from the first commit's callers: the record Excel keeps of a loaded COM add-in and passes
// to the add-in's OnConnection; the add-in sets Object to the object VBA code reaches through COMAddIns(progId).Object.
using Microsoft.Office.Core;

namespace ExcelStandIn
{
    public sealed class AddInRecord : COMAddIn
    {
        public AddInRecord(string progId) { ProgId = progId; }

        public string ProgId { get; private set; }

        public object Object { get; set; }
    }
}
