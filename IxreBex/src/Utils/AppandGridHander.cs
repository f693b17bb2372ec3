/*
 * Declares two callback types: one appends a grid column from a name, field, caption, format
 * string, visibility and size, and the other passes chart settings as series and data columns, a
 * string map, a DataTable and type and module strings.
 */
namespace IxreBex.Utils
{
    public delegate void AppandGridHander(string name, string fieldName, string caption, string formatString, bool isVisable, int w, int h);

    public delegate void SetConfigHandler(string seriesColumn, string[] dataColumn, System.Collections.Generic.Dictionary<string, string> dictionary, string viewType, System.Data.DataTable dataTable, string typeStr, string whichModule);
}
