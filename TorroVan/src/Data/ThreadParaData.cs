/*
 * Bundles two DataTables, DtAdd and DtSource, into one object. Both stay null until set.
 */
using System.Data;

namespace TorroVan.Data
{
    /// <summary>
    /// 线程参数化类[增加用户板块时采用线程方式,需要这样的类来统一传递多个参数]
    /// </summary>
    public class ThreadParaData
    {
        private DataTable _dtAdd;
        public DataTable DtAdd
        {
            get { return _dtAdd; }
            set { _dtAdd = value; }
        }

        private DataTable _dtSource;
        public DataTable DtSource
        {
            get { return _dtSource; }
            set { _dtSource = value; }
        }
    }
}
