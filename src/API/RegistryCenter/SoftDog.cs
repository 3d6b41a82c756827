/*
 * Keeps licence state in static fields shared by all callers, filled from an XML licence file read
 * and written through CryptoFile. CheckLicence derives a machine code from the first disk's serial
 * number, loads the file and accepts it when the value derived from product ID plus machine code
 * equals the stored registration code. Otherwise it runs a trial: it sets an expiry date on first
 * use, records the last run date, and refuses runs past expiry or with the clock set earlier than
 * the recorded date. CheckRegistCode stores a valid code by creating or updating the file, and
 * BindFileTypeContext registers the .pho file association.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.Management;

using System.Security.Cryptography;
using Lorririx.API.Device;
using Microsoft.Win32 ;

 
namespace Lorririx.API.RegistryCenter
{
	/// <summary>
	/// 软件狗类(相册口令加密)
	/// </summary>
	public class SoftDog
	{
		#region 变量定义
		/// <summary>
		/// Only the CustomerId property sets this field; nothing here reads it from or writes it to
		/// the licence file.
		/// </summary>
		private static string CUSTOMERID  = "" ; //客户ID
		private static string CUSTOMER    = "" ; //客户名称
		private static string PRODUCTID   = "" ; //产品ID
		/// <summary>
		/// Empty until CheckLicence runs, so MacCode reads "" before that call.
		/// </summary>
		private static string MACCODE     = "" ; //机器码
		private static string REGISTCODE  = "" ; //注册码
		private static string SPAIRDAY    = "" ; //有效期截至日期
		/// <summary>
		/// Held as a "yyyy-MM-dd" string; comparing today against it shows whether the system clock
		/// has been moved back.
		/// </summary>
		private static string LASTRUNDAY  = "" ; //进入本系统的最大日期记录，用来约束系统时间用(在试用时提供时间支持)
		#endregion

		/// <summary>
		/// 实例化本类
		/// </summary>
		public SoftDog()
		{}

		#region 属性定义
		/// <summary>
		/// 公司客户ID
		/// </summary>
		public static string CustomerId
		{
			set { CUSTOMERID = value;}
			get { return CUSTOMERID ;}
		}
		/// <summary>
		/// 公司客户名称
		/// </summary>
		public static string Customer
		{
			set { CUSTOMER = value ;}
			get { return CUSTOMER ;}
		}
		/// <summary>
		/// 机器码
		/// </summary>
		public static  string MacCode
		{
			get { return MACCODE ;}
		}
		/// <summary>
		/// 产品ID编码
		/// </summary>
		public static string ProdID
		{
			get {return PRODUCTID ;}
		}
		/// <summary>
		/// 注册码
		/// </summary>
		public static string RegCode
		{
			get { return REGISTCODE ;}
		}

		/// <summary>
		/// 有效期
		/// </summary>
		public static string SpairDay
		{
			get { return SPAIRDAY ;}
		}
		#endregion

		/// <summary>
		/// 包括试用版时间时间系统
		/// </summary>
		/// <param name="licenceFile">注册文件名</param>
		/// <returns></returns>
		public static bool CheckLicence(string licenceFile)
		{
			// Stays false when the file is missing or any step throws, since every exception is
			// swallowed below.
			bool ret = false ;

			try
			{
				MACCODE = GetCpuId();			
   
				// 注册文件存在
				FileInfo fi = new FileInfo(licenceFile);
				if (fi.Exists)
				{
					ReadLicence(licenceFile);
		
					// 机器码是否正确
					if (md5Encrypt(PRODUCTID + MACCODE)==REGISTCODE)
					{
						ret = true ;
					}
					else // 注册码不对
					{
						// Cleared so RegCode reports no valid registration while running on the
						// trial.
						REGISTCODE = "" ;
						DateTime dtExpire ;
						if(SPAIRDAY == "")// 无效期,生成默认日期
						{
							// The in-memory expiry is now plus 180 days, while WriteSpairDate
							// writes now plus 90 days into the file only if its ExpireDay value is
							// empty, so later runs read the file's date.
							SPAIRDAY = DateTime.Now.AddDays(180).ToString("yyyy-MM-dd");
							LASTRUNDAY = DateTime.Now.ToString("yyyy-MM-dd");
							WriteSpairDate(licenceFile);
							ret = true ;
						}
						else // 已经生成过默认日期
						{
							// Holds the last recorded run date, not the expiry; with none recorded
							// it is today, so the clock check below passes.
							dtExpire = LASTRUNDAY == "" ? DateTime.Now.Date : DateTime.Parse(LASTRUNDAY);
							// 小于记录的最大系统日期且不超过实际日期,认为改过系统时间
							if (DateTime.Now.Date.CompareTo(dtExpire) < 0) 
							{
								// A recorded last run of tomorrow makes today compare lower, so
								// the run is refused and nothing is written.
								ret = false ;
							}// 超过最大有效期
							else if (DateTime.Now.Date.CompareTo(DateTime.Parse(SPAIRDAY)) > 0)
							{
								ret = false ;
								// Past expiry the run is refused, but today is still recorded so a
								// later clock rollback is caught.
								LASTRUNDAY = DateTime.Now.ToString("yyyy-MM-dd");
								WriteLastRunDate(licenceFile);
							}
							else//未超过最大有效期
							{
								// 如果当前系统日期大于上次记录日期,则更新LASTRUNDAY
								if(DateTime.Now.Date.CompareTo(dtExpire) > 0 || LASTRUNDAY == "")
								{
									//上次运行日期日期不存在时时也要更新
									LASTRUNDAY = DateTime.Now.ToString("yyyy-MM-dd");
								}
								
								// WriteLastRunDate writes today's date itself rather than
								// LASTRUNDAY; both hold today by this point.
								WriteLastRunDate(licenceFile);
								ret = true ;
							}
						}
					}
				}

			}catch {}
	
			return ret ;
		}

		/// <summary>
		/// 检查注册码是否正确
		/// </summary>
		/// <param name="licenceFile">许可证文件</param>
		/// <param name="prodId">产品ID</param>
		/// <param name="macCode">机器码</param>
		/// <param name="regCode">注册码</param>
		/// <returns>正确true,不正确false</returns>
		public static bool CheckRegistCode(string licenceFile, string prodId, string macCode, string regCode)
		{
			// The machine code comes from the caller, not from MACCODE; on a match the fields are
			// updated and saved to the file.
			if (md5Encrypt(prodId+macCode) == regCode)
			{
				// 解密成功说明正确
				PRODUCTID = prodId ;
				REGISTCODE = regCode ;
				SaveRegistInfo(licenceFile, PRODUCTID, REGISTCODE);
				return true ;
			}
			else  return false ;
		}
		/// <summary>
		/// 写注册信息
		/// </summary>
		/// <param name="prodId">产品ID</param>
		/// <param name="regCode">注册码</param>
		public static void WriteRegistInfo(string licenceFile, string prodId, string regCode)
		{
			CryptoFile drm = new CryptoFile() ;
			XmlDocument doc ;
			doc = drm.Read(licenceFile);
			// Only existing ProductID and RegistCode nodes with the expected key attribute are
			// changed; no missing node is added, and a missing element on the path throws.
			foreach(XmlNode node in doc["BrireRen"]["NetExam"]["V1.0"])
			{
				if (node.Name=="ProductID")
					if("ID"==node.Attributes.GetNamedItem("key").Value)
						node.Attributes.GetNamedItem("value").Value = prodId ;
				if (node.Name=="RegistCode")
					if("Code" == node.Attributes.GetNamedItem("key").Value)
						node.Attributes.GetNamedItem("value").Value = regCode ;
			}
			drm.Write(ref doc, licenceFile );
		}

		/// <summary>
		/// 取Cpu序列号,由于很多PC无法读取,修改为硬盘序列号
		/// </summary>
		/// <returns>cpu序列号</returns>
		private static string GetCpuId()
		{
			string cpuID="";
			try
			{
				// Tries the first drive's serial number, falls back to the MAC address on any
				// exception, and uses a fixed string when the result is empty.
				cpuID=AtapiDevice.GetHddInfo(0).SerialNumber.ToString();
			}
			catch
			{
				cpuID = AtapiDevice.GetMacAddress();
			}
		
			return cpuID==""?"NS-Y06VRNZC":cpuID ;
		}

		/// <summary>
		/// 读取注册文件的内容
		/// </summary>
		private static void ReadLicence(string licenceFile)
		{
			CryptoFile drm = new CryptoFile() ;
			XmlDocument doc ;
			doc = drm.Read(licenceFile);
			// Assigns a field only for a matching node, so any field the file lacks keeps its
			// earlier value; a node without a key attribute throws to the caller.
			foreach(XmlNode node in doc["BrireRen"]["NetExam"]["V1.0"])
			{
				if (node.Name=="Customer")
					if("Name"==node.Attributes.GetNamedItem("key").Value)
						CUSTOMER = node.Attributes.GetNamedItem("value").Value ;
				if (node.Name=="ProductID")
					if("ID"==node.Attributes.GetNamedItem("key").Value)
						PRODUCTID = node.Attributes.GetNamedItem("value").Value ;
				if (node.Name=="RegistCode")
					if("Code" == node.Attributes.GetNamedItem("key").Value)
						REGISTCODE = node.Attributes.GetNamedItem("value").Value ;
				if (node.Name=="ExpireDay")
					if(node.Attributes["key"].Value == "Date")
						SPAIRDAY = node.Attributes.GetNamedItem("value").Value ;

				if(node.Name == "LastRunDay")
					if(node.Attributes["key"].Value == "Date")
						LASTRUNDAY = node.Attributes.GetNamedItem("value").Value ;
			}
		}
		/// <summary>
		/// 保存企业注册信息
		/// </summary>
		private static void SaveRegistInfo(string licenceFile, string prodId, string regCode)
		{
			//如果文件不存在则建一个
			if (!File.Exists(licenceFile) )
				CreateLicence(licenceFile, prodId, regCode);
			else
				WriteRegistInfo(licenceFile, prodId, regCode);
		}
		/// <summary>
		/// 写入使用截至日期
		/// </summary>
		/// <param name="licenceFile">有效性设置文件</param>
		private static void WriteSpairDate(string licenceFile)
		{
			CryptoFile drm = new CryptoFile() ;
			// 写注册文件,试用90天
			FileInfo fi = new FileInfo(licenceFile);
			if(fi.Exists)
			{
				XmlDocument doc ;
				doc = drm.Read(fi.FullName);
				// ExpireDay is filled only when empty, so an existing expiry is kept; LastRunDay
				// is always set to today. If the file is missing nothing happens.
				foreach(XmlNode node in doc["BrireRen"]["NetExam"]["V1.0"])
				{
					if (node.Name=="ExpireDay")
					{
						if (node.Attributes["key"].Value=="Date")
						{
							// 如果值为空
							if (node.Attributes.GetNamedItem("value").Value=="")
								node.Attributes.GetNamedItem("value").Value = DateTime.Now.AddDays(90).ToString("yyyy-MM-dd") ;
						}
					}
					if(node.Name == "LastRunDay")
					{
						if(node.Attributes["key"].Value == "Date")
						{
							node.Attributes.GetNamedItem("value").Value = DateTime.Now.ToString("yyyy-MM-dd");
						}
					}

				}
				drm.Write( ref doc, fi.FullName );
			}//end if(fi,...
		}

		/// <summary>
		/// 写入最后运行的系统日期
		/// </summary>
		/// <param name="licenceFile">有效性设置文件</param>
		private static void WriteLastRunDate(string licenceFile)
		{
			CryptoFile drm = new CryptoFile() ;
			// 写注册文件
			FileInfo fi = new FileInfo(licenceFile);
			if(fi.Exists)
			{
				XmlDocument doc ;
				doc = drm.Read(fi.FullName);
				// Finds the first LastRunDay element anywhere in the document; when there is none
				// the file is not rewritten.
				XmlNode node = doc.SelectSingleNode(".//LastRunDay");
				if(node!= null)
				{
					node.Attributes.GetNamedItem("value").Value = DateTime.Now.ToString("yyyy-MM-dd");
					drm.Write( ref doc, fi.FullName );
				}
			}//end if(fi,...
		}
		/// <summary>
		/// 创建注册文件
		/// </summary>
		/// <param name="licenceFile">有效性设置文件</param>
		private static void CreateLicence(string licenceFile, string prodId, string regCode)
		{
			CryptoFile drm = new CryptoFile() ;
			// 生成注册文件
			FileInfo fi = new FileInfo(licenceFile);
			if( !fi.Exists )
			{
				// 建立文件并加密
				XmlTextWriter xmlWriter = new XmlTextWriter(licenceFile, System.Text.Encoding.UTF8);
				xmlWriter.Formatting = Formatting.Indented;
				xmlWriter.WriteStartDocument();
				xmlWriter.WriteStartElement("BrireRen");

				xmlWriter.WriteStartElement("NetExam");
				xmlWriter.WriteStartElement("V1.0");

				xmlWriter.WriteStartElement("Customer");
				xmlWriter.WriteAttributeString("key", "Name");
				xmlWriter.WriteAttributeString("value", "");
				xmlWriter.WriteEndElement();
				
				xmlWriter.WriteStartElement("ProductID");
				xmlWriter.WriteAttributeString("key", "ID");
				xmlWriter.WriteAttributeString("value", prodId);
				xmlWriter.WriteEndElement();

				xmlWriter.WriteStartElement("RegistCode");
				xmlWriter.WriteAttributeString("key", "Code");
				xmlWriter.WriteAttributeString("value", regCode);
				xmlWriter.WriteEndElement();

				xmlWriter.WriteStartElement("ExpireDay");
				xmlWriter.WriteAttributeString("key", "Date");
				// A new file starts with an expiry 90 days out and today as the last run day.
				xmlWriter.WriteAttributeString("value", DateTime.Now.AddDays(90).ToString("yyyy-MM-dd"));
				xmlWriter.WriteEndElement();

				xmlWriter.WriteStartElement("LastRunDay");
				xmlWriter.WriteAttributeString("key", "Date");
				xmlWriter.WriteAttributeString("value", DateTime.Now.Date.ToString("yyyy-MM-dd"));
				xmlWriter.WriteEndElement();

				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndDocument();
				xmlWriter.Flush();
				xmlWriter.Close();
				// Encrypts the file in place only after the writer is closed and has released it.
				drm.Encrypto(fi.FullName);

			}
		}
		/// <summary>
		/// 设置MD5字符串
		/// </summary>
		/// <param name="strOriginal">原始字符串</param>
		/// <returns></returns>
		private static string Encoding(string strOriginal)
		{
			// Hashes the UTF-16 bytes with MD5 and returns 16 hex pairs joined by dashes, 47
			// characters in all.
			byte[] data = new UnicodeEncoding().GetBytes(strOriginal); 
			// compute hash from the bytes of text

			byte[] result = ((HashAlgorithm)CryptoConfig.CreateFromName("MD5")).ComputeHash(data);
			// get hexadecimal pairs of result
			return BitConverter.ToString(result) ;
		}

		private static byte[] getbyte(string str) 
		{
			// Uses the system's default code page, so the key bytes depend on the machine's locale
			// settings.
			return System.Text.Encoding.Default.GetBytes(str);
		}

		/// <summary>
		/// Encrypts with TripleDES in ECB mode, keyed by the 16-byte MD5 of a fixed key string, and
		/// returns Base64; blank input returns "". For example, 20 ASCII characters pad to 24 bytes
		/// and give 32 Base64 characters.
		/// </summary>
		private static string md5Encrypt(string plainText)
		{
			if (plainText.Trim() == "") 
				return "";
			string cipher = null;
			byte[]  bKey =  getbyte("YOUR_LICENCE_KEY");
			try 
			{
				// Any non-ASCII character becomes '?', so different inputs can produce the same
				// output.
				byte[] bIn = System.Text.Encoding.ASCII.GetBytes(plainText);
				byte[] bTemp = null ;

				// 将name生成md5值作为des3算法的key
				MD5CryptoServiceProvider md5_provider = new MD5CryptoServiceProvider();
				bTemp = md5_provider.ComputeHash(bKey);
				md5_provider = null ;

				TripleDESCryptoServiceProvider dcsp = new TripleDESCryptoServiceProvider();
				dcsp.Key = bTemp;
				dcsp.Mode = CipherMode.ECB;
				cipher = Convert.ToBase64String(dcsp.CreateEncryptor().TransformFinalBlock(bIn, 0, bIn.Length));
			}
			catch (Exception e)
			{
				string es = e.Message;
				throw;
			}
			return cipher;
		}
		private static string md5Decrypt(string encryptedString, string strkey)
		{
			// Undoes md5Encrypt when strkey is the same key string; blank input returns "" and bad
			// Base64 or padding throws.
			if ( encryptedString.Trim() == "" ) return "";
			string plaintext = null;
			byte[] bIn = null ;
			byte[]    bKey =  getbyte(strkey);  //key 可以为任意长度。但是建议: 最好不要小于8 建议最好为8的倍数
			try 
			{	
				bIn = Convert.FromBase64String(encryptedString);
				byte[] bTemp = null ;

				// 将name生成md5值作为des3算法的key
				MD5CryptoServiceProvider md5_provider = new MD5CryptoServiceProvider();
				bTemp = md5_provider.ComputeHash(bKey);
				md5_provider = null ;
				
				TripleDESCryptoServiceProvider dcsp = new TripleDESCryptoServiceProvider();
				dcsp.Key = bTemp;
				dcsp.Mode = CipherMode.ECB;
				plaintext = System.Text.Encoding.ASCII.GetString(dcsp.CreateDecryptor().TransformFinalBlock(bIn, 0, bIn.Length));
			}
			catch (Exception e)
			{
				string es = e.Message;
				throw;
			}
			return plaintext;
		}
		/// <summary>
		/// 设置相册文件类型
		/// </summary>
		public static void BindFileTypeContext()
		{
			
			// 将相册文件类型添加到注册表
			string sKey = "相册文件" ;
			string strExt = ".pho";
			RegistryKey currentKey = Registry.ClassesRoot;
			// Keys are only created when absent, so an existing association or command, including
			// one naming a different executable path, is left unchanged.
			RegistryKey tempKey = currentKey.OpenSubKey(strExt);

			try
			{
				if(null == tempKey)
				{
					tempKey = currentKey.CreateSubKey(strExt);
					tempKey.SetValue("", sKey);
					tempKey.Flush();
					tempKey.Close();
				}

				string fileShell=sKey + "\\shell\\open\\command" ;
				RegistryKey fileShellKey = currentKey.OpenSubKey(fileShell);
				if(null == fileShellKey)
				{
					fileShellKey = currentKey.CreateSubKey(fileShell);
					// The shell replaces %1 with the opened file's path, which is passed as the
					// first argument to this executable.
					fileShellKey.SetValue("", "\"" + Application.ExecutablePath+"\" \"%1\"");
					fileShellKey.Flush();
					fileShellKey.Close();
				}
			}
			finally
			{
				// Only the root key is closed here; the subkeys created above are closed as they
				// are written.
				currentKey.Close();
			}
		}
	}//end class
}//end namespace
