/*
 * Tells another window that export data is ready by sending the ANSI string "completed" through
 * the Win32 SendMessage call, packed in a COPYDATASTRUCT, to the handle stored in
 * SpecialStaticData.SpecialHandle.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RenreLin.ST
{
    public class SpecialSendMessage
    {

        const int WM_COPYDATA = 258;

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        /// <summary>  
        /// 发送数据到专题右键区的表格  
        /// </summary>  
        public static void SendMessage()
        {

            // A handle of zero means no target has been stored, so nothing is sent.
            if (SpecialStaticData.SpecialHandle == 0)
            {
                return;
            }
            byte[] sarr = System.Text.Encoding.Default.GetBytes("completed");
            //System/length属性可以获取发送字符串的长度
            int len = sarr.Length;
            //size为字符串的长度+1
            COPYDATASTRUCT cds;
            cds.dwData = (IntPtr)100;
            cds.lpData = "completed"; //也可以是任意你要发送的字符串 
            // cbData counts the encoded bytes plus one for the terminating null that LPStr
            // marshaling appends: "completed" is 9 bytes, so cbData is 10.
            cds.cbData = len + 1;
            // SendMessage waits until the target window has handled the message; its return value
            // is ignored.
            SendMessage(SpecialStaticData.SpecialHandle, WM_COPYDATA, 0, ref cds);
        }
    }
}
