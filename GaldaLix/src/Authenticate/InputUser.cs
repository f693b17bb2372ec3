/*
 * Carries the values a login check reads and writes for one user: the entered name and password,
 * the numeric id, the last login address and time, and the keep-password and auto-login flags.
 * Each property reads and writes its backing field with no checks.
 */
using System;

namespace GaldaLix.Authenticate
{
	/// <summary>
	/// 用户信息类,验证用户登录时使用
	/// </summary>
	public class InputUser
	{
		#region Variables
		private string  lastLoginIP	 ;
		private DateTime  lastLoginTime	 ;
		private long  userid	 ;
		private string  username	 ;
		private string  password	 ;
		private bool  isKeepPwd	 ;
		private bool  isAutoLogin;
		#endregion
		#region Properties
		public string LastLoginIP
		{
			get{return lastLoginIP;}
			set{lastLoginIP = value;}
		}
		/// <summary>
		/// Holds DateTime.MinValue until a value is assigned.
		/// </summary>
		public DateTime LastLoginTime
		{
			get{return lastLoginTime;}
			set{lastLoginTime = value;}
		}

		public long Userid
		{
			get{return userid;}
			set{userid = value;}
		}
        /// <summary>
        /// 输入的用户名
        /// </summary>
		public string Username
		{
			get{return username;}
			set{username = value;}
		}

		public string Password
		{
			get{return password;}
			set{password = value;}
		}

		public bool IsKeepPwd
		{
			get{return isKeepPwd;}
			set{isKeepPwd = value;}
		}
		public bool IsAutoLogin
		{
			get{return isAutoLogin;}
			set{isAutoLogin = value;}
		}
		#endregion
	}
}
