/*
 * Carries one block of received data through an event: the source endpoint, the byte array and a
 * byte count.
 */
namespace LanraVel
{
    using System;

    public class RecvDataEventArgs : EventArgs
    {
        private IpAddressPort _ap;
        private byte[] _data;
        private int _length;

        /// <summary>
        /// The constructor is the only way to set Ap, because its setter is private; any handler
        /// can still replace Data and Length later.
        /// </summary>
        public RecvDataEventArgs(IpAddressPort ap, byte[] date, int length)
        {
            this.Ap = ap;
            this.Data = date;
            // Length is stored exactly as given and is never compared with Data.Length.
            this.Length = length;
        }

        /// <summary>
        /// 数据来源的终结点
        /// </summary>
        public IpAddressPort Ap
        {
            get
            {
                return this._ap;
            }
            private set
            {
                this._ap = value;
            }
        }

        /// <summary>
        /// 数据内容
        /// </summary>
        public byte[] Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }

        /// <summary>
        /// 数据长度
        /// </summary>
        public int Length
        {
            get
            {
                return this._length;
            }
            set
            {
                this._length = value;
            }
        }
    }
}
