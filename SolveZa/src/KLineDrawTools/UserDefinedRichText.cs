/*
 * A RichTextBox that hosts the newer rich edit window class when its library loads, and widens
 * itself to fit its text.
 */
using LorreNor;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SolveZa.KLineDrawTools {
	/// <summary>
	/// 自定义富文本框
	/// </summary>
	public class UserDefinedRichText : RichTextBox {
		#region 文本框自动变大
		[DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto)]
		private static extern IntPtr LoadLibrary(string lpFileName);

		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				// If msftedit.dll fails to load, the default class and styles are kept.
				if (LoadLibrary("msftedit.dll") != IntPtr.Zero) {
					cp.ExStyle |= 0x00000020;
					cp.ClassName = "RICHEDIT50W";
				}
				return cp;
			}
		}
		protected override void OnTextChanged(EventArgs e) {
			Size size = TextRenderer.MeasureText(this.Text, QuoteFontManager.CurrentQuoteFont.FontArial9);
			// Width only ever grows: for example, text measuring 120 px in a 100 px box sets the
			// width to 125.
			if (size.Width > this.Width) {
				this.Width = TextRenderer.MeasureText(this.Text, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 5;
			}
			base.OnTextChanged(e);
		}
		#endregion
	}
}
