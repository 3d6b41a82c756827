/*
 * Compares the running assembly's version with a version string downloaded over HTTP and, when the
 * downloaded one is higher, launches AutoUpdater.exe from the entry assembly's folder, passing the
 * entry assembly's quoted path. CheckUpdate returns false only when that launch succeeds; on any
 * download or launch failure it returns true so startup can continue.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Cryptography;
using Lorririx.API.Device;
using System.Net;

namespace Lorririx.API
{
	/// <summary>
	/// 自动检查并启动版本升级
	/// </summary>
	public class AutoUpdate
	{
		/// <summary>
		/// 检查版本升级
		/// </summary>
		/// <returns>返回:检查到更新并且成功启动自动更新程序返回false,否则返回true</returns>
		public static bool CheckUpdate()
		{
			WebClient wc=new WebClient();
			
			string oldVersion = "0";
			string newVersion = "0"  ;
			try
			{
				oldVersion=System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
				newVersion=wc.DownloadString("http://www.photobox-update.example/update/PhotoBox/Version.ini");
			}
			catch
			{
				oldVersion = "0" ;
				newVersion = "0" ;
			}
			// A reply starting with "<" is taken as an HTML page rather than a version. After a
			// failed download both strings are "0", which never compares as newer.
			if( newVersion.StartsWith("<")==false && IsVersionUpdated(oldVersion,newVersion) )
			{
				try
				{
					string location=Assembly.GetEntryAssembly().Location;
					Process.Start( location.Substring(0,location.LastIndexOf('\\'))+"\\AutoUpdater.exe", "\""+location+"\"");
					wc.Dispose();
					return false;
				}
				catch{}
			}
			wc.Dispose();
			return true;
		}

		/// <summary>
		/// 版本号老的格式为X.X.X.(如1.1.0)
		/// WinXP系统可以后四位都为数字，而win2000仅能四位为数字
		/// </summary>
		/// <param name="oldVersion"></param>
		/// <param name="newVersion"></param>
		/// <returns></returns>
		private static bool IsVersionUpdated(string oldVersion,string newVersion) 
		{
			string[] oldArray=oldVersion.Split('.');
			string[] newArray=newVersion.Split('.');

			for(int i=0;i<newArray.Length && i<oldArray.Length;i++)
			{
				int newValue,oldValue;
				if( !int.TryParse(newArray[i],out newValue) || !int.TryParse(oldArray[i],out oldValue) ) return false;
				if( newValue>oldValue) return true;
				if( newValue<oldValue) return false;
			}   
			return false;
		}
	}
}
