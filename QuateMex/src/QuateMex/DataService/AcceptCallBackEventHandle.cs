/*
 * Delegate type for handlers that receive one accepted data table.
 */
using System.Data;


namespace QuateMex.DataService
{
    public delegate void AcceptCallBackEventHandle(DataTable accept);
}
