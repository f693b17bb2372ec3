/*
 * Static drawing and web helpers for info panels: DrawHead paints a section title bar, DrawMark
 * places a small mark beside measured text, and ShowWebContent opens an in-app web window sized by
 * URL prefix and centred on the main form's working area. WebViewService_WebUrlCallBack fetches
 * each newly reported URL with GetHtmlContent, cuts a JSON reply out of the page and hands it to
 * BBSManager. OpenExternalWebBrowser starts the registered http handler, with QuoteArgument
 * wrapping the URL as one argument.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using CyriTo;
using DraviNix;
using LorreNor;
using SolveZa.BBS;
using SolveZa.Service;
using DalsaVexDataIO;
using Microsoft.Win32;
using SolveZa.Base;

namespace SolveZa
{
	/// <summary>
	/// 信息面板上一些快捷的利于绘制使用的功能
	/// </summary>
	public class InfoPanelUtility
	{
		/// <summary>
		/// Last URL whose page yielded a JSON reply; it stays unchanged when parsing fails, so that
		/// URL can be tried again.
		/// </summary>
		private static string _lastUrl;
		/// <summary>
		/// 绘制信息面板模块的固定标题头
		/// </summary>
		/// <param name="graphics">Graphics of target control</param>
		/// <param name="title">标题</param>
		/// <param name="rectangle">The Boundary</param>
		public static void DrawHead(Graphics graphics, string title, Rectangle rectangle)
		{
			//绘制小节之间的边线
			graphics.DrawRectangle(QuoteDrawService.PenBarBorderColor, rectangle);

			//渐变填充矩形
			var lGBrush = new LinearGradientBrush(rectangle,
				ColorThemeManager.CurrentColorTheme.NewsTitleBackBeginColor,
				ColorThemeManager.CurrentColorTheme.NewsTitleBackEndColor, 90.0f);
			// The gradient runs at 90 degrees, top to bottom; the brush is created per call and
			// disposed here, while the shared QuoteDrawService pens are not.
			graphics.FillRectangle(lGBrush, rectangle);
			lGBrush.Dispose();

			// These lines are drawn after the fill so the fill does not cover them.
			graphics.DrawLine(QuoteDrawService.PenColorInfopanelHighLight, rectangle.X, rectangle.Y, rectangle.X + rectangle.Width, rectangle.Y);
			graphics.DrawLine(QuoteDrawService.PenSelectedButtonDownLineColor, rectangle.X, rectangle.Y + rectangle.Height, rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);

			//绘制标题
			graphics.DrawString(title, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushKlineButtonTextSelectColor, new Rectangle(rectangle.X, rectangle.Y + 2, rectangle.Width, rectangle.Height), QuoteDrawService.StringFormat_VCenter_HCenter);
		}
		public static void DrawHead(Graphics graphics, string title, RectangleF rectangle)
		{
			//绘制小节之间的边线
			graphics.DrawRectangle(QuoteDrawService.PenBarBorderColor, new Rectangle(Convert.ToInt32(rectangle.X),
				Convert.ToInt32(rectangle.Y), Convert.ToInt32(rectangle.Width), Convert.ToInt32(rectangle.Height)));

			//渐变填充矩形
			var lGBrush = new LinearGradientBrush(rectangle,
				ColorThemeManager.CurrentColorTheme.NewsTitleBackBeginColor,
				ColorThemeManager.CurrentColorTheme.NewsTitleBackEndColor, 90.0f);
			graphics.FillRectangle(lGBrush, rectangle);
			lGBrush.Dispose();

			graphics.DrawLine(QuoteDrawService.PenColorInfopanelHighLight, rectangle.X, rectangle.Y, rectangle.X + rectangle.Width, rectangle.Y);
			graphics.DrawLine(QuoteDrawService.PenSelectedButtonDownLineColor, rectangle.X, rectangle.Y + rectangle.Height, rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);

			//绘制标题
			graphics.DrawString(title, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushKlineButtonTextSelectColor, new RectangleF(rectangle.X, rectangle.Y + 2, rectangle.Width, rectangle.Height), QuoteDrawService.StringFormat_VCenter_HCenter);
		}
		/// <summary>
		/// 绘制行内的"转"字标志
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="content">前面对应所有的内容</param>
		/// <param name="mark"></param>
		/// <param name="location">mark标记位置</param>
		/// <param name="rect">内容的矩形框</param>
		public static void DrawMark(Graphics graphics, string content, string mark, MarkLocation location, Rectangle rect)
		{
			if (string.IsNullOrEmpty(mark))
			{
				return;
			}
			// The mark starts 5 pixels left of where content ends in Font10; for example, content
			// 60 pixels wide puts the mark at rect.X + 55.
			float xOff = TextRenderer.MeasureText(content, QuoteFontManager.CurrentQuoteFont.Font10).Width - 5;
			float markHeight = graphics.MeasureString("嬴", QuoteFontManager.CurrentQuoteFont.Font7).Height;
			RectangleF rectMark = new RectangleF();
			// Top aligns the mark with the rectangle's top edge and Bottom with its bottom edge;
			// any other location leaves rectMark as an empty rectangle at the origin.
			switch (location)
			{
				case MarkLocation.Top:
					rectMark = new RectangleF(rect.X + xOff, rect.Y, rect.Width - xOff, markHeight);
					break;
				case MarkLocation.Bottom:
					rectMark = new RectangleF(rect.X + xOff, rect.Y + rect.Height - markHeight, rect.Width - xOff, markHeight);
					break;
			}
			DrawTools.DrawSongFontText(graphics, mark, QuoteDrawService.BrushColorNormal.Color,
				rectMark, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font7);
		}

		public static void ShowWebContent(string title, string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return;
			}

			Size virtualFormSize = new Size();
			//中心坐标
			Point location = new Point();

			IApp app = ServiceHelper.GetService<IApp>();
			bool isRightMail = true;
			// Each known URL prefix fixes the window size; unmatched URLs get 803 by 556.
			if (url.StartsWith("http://app.example/html_News"))
			{
				virtualFormSize.Width = 803;
				virtualFormSize.Height = 440;
			}
			else if (url.StartsWith("http://posts.example/zdpost"))
			{
				virtualFormSize.Width = 600;
				virtualFormSize.Height = 310;
			}
			else if (url.StartsWith(EmQTCP.ConnectManager.ForumUrl + "softpost"))
			{
				virtualFormSize.Width = 602;
				virtualFormSize.Height = 273;
			}
			else if (url.StartsWith(EmQTCP.ConnectManager.ForumUrl + "forumpc/gudong.html"))
			{
				virtualFormSize.Width = 635;
				virtualFormSize.Height = 365;
				// For this page the window opens only if the user info has a non-empty PI;
				// otherwise a message box is shown instead.
				isRightMail = !string.IsNullOrEmpty(SystemConfig.UserInfo.PI);
			}
			else
			{
				virtualFormSize.Width = 803;
				virtualFormSize.Height = 556;
			}
			Size screenSize = Screen.GetWorkingArea(app.MainForm).Size;

			// Integer division centres the window in the working area: a 1920 by 1040 area and the
			// default 803 by 556 size give a location of 559, 242.
			location.X = screenSize.Width / 2 - virtualFormSize.Width / 2;
			location.Y = screenSize.Height / 2 - virtualFormSize.Height / 2;
			if (isRightMail)
			{
				ClientCallBack.GetInstance().UIService.OpenWebWindow(location, virtualFormSize, false, false, false, false, title, url, true);
				LogUtilities.LogMessage("web ShowWebContent URL: " + url + " size: " + virtualFormSize.Width + " " + virtualFormSize.Height);
				ClientCallBack.GetInstance().WebViewService.WebUrlCallBack += WebViewService_WebUrlCallBack;
			}
			else
			{
				MessageBox.Show("您的帐号暂不能修改用户信息，为了不影响您的正常使用，请重新注册。\n若有疑问请咨询服务热线400-000-0000");
			}
		}

		private static void WebViewService_WebUrlCallBack(string url)
		{
			// Empty URLs and a repeat of the last successfully parsed URL are skipped, so the same
			// page is not fetched and analysed twice in a row.
			if (url != string.Empty && url != _lastUrl)
			{
				string strHtml = GetHtmlContent(url);
				if (strHtml != null)
				{
					// The JSON reply starts at the first "{\"rc\":1" and ends before the first
					// "</span>". A match at index 0 is rejected along with -1, and an end that
					// comes before the start is skipped.
					int start = strHtml.IndexOf("{\"rc\":1", StringComparison.Ordinal);
					int end = strHtml.IndexOf("</span>", StringComparison.Ordinal);
					if (start > 0 && end > start)
					{
						string result = strHtml.Substring(start, end - start);
						BBSManager.AnalysisJson(result, true);
						_lastUrl = url;
					}
				}
			}
		}

		//获得html内容函数
		private static string GetHtmlContent(string url)
		{
			// Starts empty, so a failed request returns an empty string in which no JSON start is
			// found, and the callback then does nothing.
			string strHtml = string.Empty;
			try
			{
				var sRequest = WebRequest.Create(url);
				// A null proxy sends the request directly, bypassing any system proxy setting.
				sRequest.Proxy = null;
				using (var sResponse = sRequest.GetResponse())
				{
					var sStream = new StreamReader(sResponse.GetResponseStream(), Encoding.UTF8);
					strHtml = sStream.ReadToEnd();
					sStream.Dispose();
				}
			}
			catch (Exception ex)
			{
				LogUtilities.LogMessage("web: " + ex.Message);
			}
			return strHtml;
		}

		private static void Shell_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// Only a close by the user clears the controls nested two levels inside the form's
				// first control; any exception, such as a form without those children, is
				// swallowed.
				if (e.CloseReason == CloseReason.UserClosing)
				{
					((sender as Form).Controls[0]).Controls[0].Controls.Clear();
				}
			}
			catch
			{ }
		}

		private static void ShellProcessCmdKeyEvent(object sender, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				Form form = sender as Form;
				if (form != null)
				{
					form.Close();
				}
			}
		}

		private static void ShellDisposed(object sender, EventArgs e)
		{
			Form form = sender as Form;
			if (form != null)
			{
				foreach (Control control in form.Controls)
				{
					control.Dispose();
				}
			}
		}

		private static void WebFormFormClosed(object sender, FormClosedEventArgs e)
		{
			CtrlCommon.SetFlagChanged(true);
		}

		private static void ShellShown(object sender, EventArgs e)
		{
			Form form = sender as Form;
			if (form != null)
			{
				form.Focus();
			}
		}

		/// <summary>
		/// 用调用外部浏览器打开相应网页
		/// </summary>
		/// <param name="url">设定一个URL</param>
		public static void OpenExternalWebBrowser(string url)
		{
			try
			{
				// The default value of the http open command is read and its last five characters
				// are dropped to get the program to start; any failure, including a missing key,
				// falls back to IExplore.exe.
				RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command\");
				string value = key.GetValue("").ToString();
				Process.Start(value.Substring(0, value.Length - 5), QuoteArgument(url));
			}
			catch
			{
				ProcessStartInfo info = new ProcessStartInfo("IExplore.exe");
				info.Arguments = QuoteArgument(url);
				Process process = new Process();
				process.StartInfo = info;
				process.Start();
			}
		}

		private static string QuoteArgument(string url)
		{
			if (url == null)
			{
				return null;
			}
			// Embedded quotes become %22 so the URL stays a single argument: for example, a"b is
			// passed as "a%22b" in quotes.
			return "\"" + url.Replace("\"", "%22") + "\"";
		}
	}
}
