/*
 * Callback delegate types that receive a refreshed DataSet or DataTable.
 */
using System.Data;

namespace RenmeDor
{
    internal delegate void Refresh(DataSet ds);

    internal delegate void RefreshFormDataTable(DataTable dt);
}
