/*
 * Static string helpers: Rijndael encryption and decryption of text to a Base64-style string,
 * parsing of delimited positive integers, tests for numbers and emptiness, removal of empty array
 * entries, and truncation with an ellipsis. Encrypt and Decrypt share the static Key and IV, so
 * Decrypt reverses what Encrypt produces with those same values.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
namespace LanraVel
{
	/// <summary>
	/// StringUtils 的摘要说明。
	/// 加密解密
	/// </summary>
	public class StringUtils
	{
		/// <summary>
		/// 私有构造函数，静态类不允许实例化
		/// </summary>
		private StringUtils()
		{}
		/// <summary>
		/// SymmetricMethod 对称密钥
		/// </summary>
		private static byte[] Key = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
		/// <summary>
		/// Key and IV are both 16 bytes; the IV matches Rijndael's default 128-bit block size.
		/// </summary>
		private static byte[] IV = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
		/// <summary>
		/// 加密数据
		/// </summary>
		/// <param name="inputData">输入的数据</param>
		/// <returns>加密后的数据</returns>
		public static string Encrypt(string inputData) 
		{
			// Provider defaults apply: CBC mode with PKCS7 padding. The StreamWriter encodes the
			// text as UTF-8.
			RijndaelManaged rijndaelProvider = new RijndaelManaged();
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream 
				= new CryptoStream(memoryStream, rijndaelProvider.CreateEncryptor(Key, IV), CryptoStreamMode.Write);
			StreamWriter encryptWriter = new StreamWriter(cryptoStream);
			encryptWriter.Write(inputData);
			rijndaelProvider.Clear();
			// The writer must flush into the CryptoStream before FlushFinalBlock pads and writes
			// the last block, or buffered characters would be missing from the output.
			encryptWriter.Flush();//写缓冲中的数据
			cryptoStream.FlushFinalBlock();//写最后一块数据块，并刷新缓冲区数据
			memoryStream.Flush();
			// Each "+" in the Base64 text becomes "|", and Decrypt swaps it back before decoding.
			return Convert.ToBase64String(memoryStream.ToArray(), 0, (int)(memoryStream.Length)).Replace("+","|");
		}
		/// <summary>
		/// 对数据进行解密
		/// </summary>
		/// <param name="inputData">输入的数据</param>
		/// <returns>解密后的数据</returns>
		public static string Decrypt(string inputData) 
		{
			// Input must be Encrypt's output: invalid Base64 throws FormatException, and altered
			// bytes usually fail the padding check with CryptographicException.
			byte[] cipherValue = Convert.FromBase64String(inputData.Replace("|","+"));
			RijndaelManaged rijndaelProvider = new RijndaelManaged();
			MemoryStream memoryStream = new MemoryStream(cipherValue);
			CryptoStream cryptoStream 
				= new CryptoStream(memoryStream, rijndaelProvider.CreateDecryptor(Key, IV), CryptoStreamMode.Read);
			StreamReader encryptReader = new StreamReader(cryptoStream);
			String result = encryptReader.ReadToEnd();
			rijndaelProvider.Clear();
			memoryStream.Close();
			cryptoStream.Close();
			encryptReader.Close();
			return result;
		}


		/// <summary>
		/// 将字符串转换成int[],字符串以split分割
		/// </summary>
		/// <param name="s">字符串</param>
		/// <param name="split">如果有超过1个字符请使用泛型</param>
		/// <returns>结果数组</returns>
		public static int[] SplitToIntArray(string s,params char[] split)
		{
			// For example, "3,,5,-2,7" split on ',' gives [3,5,7]: empty pieces are skipped and
			// values of 0 or below are dropped. Null or blank input gives an empty array.
			int[] a=new int[0];
			if(s!=null)
			{
				s=s.Trim();
				if(s!="")
				{
					string[] sa=s.Trim().Split(split);
					System.Collections.ArrayList al=new System.Collections.ArrayList();
					for(int i=0;i<sa.Length;i++)
					{
						string text=sa[i].Trim();
						if(text.Length>0)
						{
							try
							{
								int iText=Convert.ToInt32(text);
								if(iText>0)
								{
									al.Add(iText);
								}
							}
							catch
							{
								// Any non-integer or out-of-range piece, e.g. "3,x", stops the
								// whole parse with a message that quotes the trimmed input.
								throw new Exception(string.Format("触发模块设置({0})不正确!",s));
							}
						}
					}
					a=new int[al.Count];
					for(int i=0;i<al.Count;i++)
					{
						a[i]=Convert.ToInt32(al[i]);
					}
				}
			}
			return a;
		}

		/// <summary>
		/// 验证是否是数字
		/// </summary>
		/// <param name="strVal">要验证的字符串</param>
		/// <returns>如果是数字返回true，否则返回false</returns>
		public static bool IsNumeric(string strVal)
		{
			// Accepts an optional minus, an integer part that is 0 or has no leading zero, and an
			// optional fraction. So "-0.5" and "10" match, while "007", "1." and "1e5" do not;
			// null throws.
			Regex r = new Regex("^-?([0]|([1-9]+\\d{0,}?))(\\.[\\d]+)?$");
			return r.IsMatch(strVal);
		}

		/// <summary>
		/// 判断字符串是否为Null或者为""
		/// </summary>
		public static bool IsEmpty(string str)
		{
			// A string of whitespace only counts as not empty.
			return str==null || str=="";
		}
		/// <summary>
		/// 判断字符串是否不为Null也不为"" 为"" 返回false
		/// </summary>
		public static bool IsNotEmpty(string str)
		{
			return !IsEmpty(str);
		}

		/// <summary>
		/// 本函数用于删除字符串数组中的空字符串
		/// </summary>
		public static string[] DelEmptyString(string[] ss)
		{
			// Drops null and "" entries and keeps the order; whitespace-only entries stay. ss
			// itself must not be null.
			System.Collections.ArrayList al=new System.Collections.ArrayList();
			for(int i=0;i<ss.Length;i++)
			{
				if(IsNotEmpty(ss[i]))
				{
					al.Add(ss[i]);
				}
			}
			string[] new_ss=new string[al.Count];
			for(int i=0;i<al.Count;i++)
			{
				new_ss[i]=(string)al[i];
			}
			return new_ss;
		}

		/// <summary>
		/// 判断一个字符串是否为中文字符串
		/// </summary>
		public static bool IsChinese(string s)
		{
			// Only the first character is tested: the result is true when its code is above 256,
			// e.g. for '中' but not for 'é' (233). An empty string throws IndexOutOfRangeException.
			return Convert.ToInt32(s.ToCharArray()[0])>256;
		}

		/// <summary>
		/// 截取字符串，length是指截取英文字符的个数
		/// </summary>
		public static string SubStringByCn(string s,int length)
		{
			if(s==null)return s;
			// A string shorter than length comes back unchanged, without "..."; a string of
			// exactly length characters still gets "..." added.
			if(s.Length<length)return s;//如果length大于s.Length的长度则返回原字符串
			string p_str=s.Substring(0,length);
			// The byte count uses Encoding.Default, so the result depends on the platform's
			// default encoding.
			int l=System.Text.Encoding.Default.GetByteCount(p_str);
			// l becomes the number of extra characters to take. For example, 10 ASCII characters
			// with length 4 give 4 bytes, so l = 4 - 2 = 2 and the first 6 characters plus "..."
			// are returned. If l is 1 or less, the first length characters are kept.
			l=length-l/2;
			if(l>1)
			{
				if(length+l<s.Length)
				{
					p_str=s.Substring(0,length+l);
				}
				else
				{
					p_str=s;
				}
			}
			return p_str+"...";
		}
	}
}
