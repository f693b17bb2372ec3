/*
 * Sends the fixed text "completed" to the window handle stored in SpecialStaticData.SpecialHandle.
 * It uses a P/Invoke SendMessage call that carries a COPYDATASTRUCT. Nothing is sent while that
 * handle is 0.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RenreLin.ST
{
    public class SpecialSendMessage
    {
        private const int WM_COPYDATA = 258;

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        /// <summary>
        /// 传送数据
        /// </summary>
        public static void SendMessage()
        {
            //由电子报表传送数据到金融终端
            if (SpecialStaticData.SpecialHandle == 0) return;

            var byteArray = Encoding.Default.GetBytes("completed");
            var length = byteArray.Length;
            COPYDATASTRUCT cpd;
            cpd.dwData = (IntPtr)100;
            cpd.lpData = "completed";//需要传送的数据
            // cbData counts the encoded bytes plus one for the terminating zero that LPStr
            // marshaling adds to lpData.
            cpd.cbData = length + 1;
            SendMessage(SpecialStaticData.SpecialHandle, WM_COPYDATA, 0, ref cpd);

        }

        /// <summary>
        /// 采用自定义结构传送数据
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }
    }
}
