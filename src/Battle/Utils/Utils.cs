/*
 * Collects static helpers for UI text and colors, Android calls, DES string encryption, Unix-time
 * conversion, random picks and time display. The color helpers unpack 0xRRGGBB integers into Unity
 * Colors, and GetRare wraps text in NGUI color markup taken from rareColors. EncryptDES and
 * DecryptDES share the static Keys array as their IV, so text round-trips only when both calls use
 * the same key.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class Utils
{
	/// <summary>
	/// GetEquPosition indexes this array directly, so valid slot types are 0 to 5.
	/// </summary>
	private static string[] EquPos = new string[6] { "武器", "头盔", "铠甲", "鞋子", "项链", "戒指" };
	public static string[] rareColors = new [] { "b9ff00", "0dfaff", "f22fff", "FFF30A", "ff0000" };
	/// <summary>
	/// The first four entries equal ColorEffectRare1–4 in UIColorType.
	/// </summary>
	public static int[] effectColors = new[] { 865806, 8008, 4330124, 6968077, 4328704 };
	/// <summary>
	/// Both EncryptDES and DecryptDES use this as the DES initialization vector.
	/// </summary>
	private static byte[] Keys = new byte[8]{0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08};
	public enum UIColorType
	{
		ColorRare1 = 12189440,
		ColorRare2 = 916223,
		ColorRare3 = 15871999,
		ColorRare4 = 16773898,
		
		ColorEffectRare1 = 865806,
		ColorEffectRare2 = 8008,
		ColorEffectRare3 = 4330124,
		ColorEffectRare4 = 6968077,
		
		ColorIcon = 4006662,
		ColorAchievement = 3677953,
		ColorAchievementNo = 3615760,
		
		BossHP1 = 13893655,
		BossHP2 = 16601900,
		BossHP3 = 16758283,
	
		ThreeStarYes = 13287274,
		ThreeStarNo = 10058030,
	}
	/// <summary>
	/// id is 1-based, so rarity 1 uses rareColors[0]; the result looks like "[rrggbb]name[-]", and
	/// any id outside 1..5 throws.
	/// </summary>
	public static string GetRare(string name, int id)
	{
		string str =  "[" + rareColors[id - 1] + "]" + name + "[-]";
		return str;
	}
	
	public static string GetEquPosition(int type)
	{
		string str = EquPos[type];
		return str;
	}
	
	/// <summary>
	/// Each value packs a color as 0xRRGGBB; e.g. 0x102030 gives r=16/255, g=32/255, b=48/255, with
	/// alpha 1.
	/// </summary>
	public static Color ParseColorType(UIColorType _type)
	{
		float r = ((int)_type >> 16) / 255f;
		float g = ((int)_type >> 8 & 0xFF) / 255f;
		float b = ((int)_type & 0xFF) / 255f;
		return new Color(r, g, b);
	}
	
	public static Color ParseColorType(int _type)
	{
		float r = (_type >> 16) / 255f;
		float g = (_type >> 8 & 0xFF) / 255f;
		float b = (_type & 0xFF) / 255f;
		return new Color(r, g, b);
	}

	/// <summary>
	/// Fetches the current Activity through UnityPlayer and calls the named Java method on it; the
	/// using blocks release both JNI references after the call.
	/// </summary>
	public static T AndroidNativeCall<T>(string _methodName, params object[] _args)
	{
		using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (var jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			return jo.Call<T>(_methodName, _args);
	}

	public static void AndroidNativeCall(string _methodName, params object[] _args)
	{
		using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (var jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			jo.Call(_methodName, _args);
	}

	/// <summary>
	/// DES算法加密 
	/// </summary>
	/// <param name="encryptString">待加密数据</param>
	/// <returns>加密后的数据</returns>
	public static string EncryptDES(string encryptString, string encryptKey)
	{
		try
		{ 
			// The key is the UTF-8 bytes of the first eight characters, so it needs at least eight
			// single-byte characters; any failure, a short key included, makes the catch return
			// the input unencrypted.
			byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
			byte[] rgbIV = Keys;
			byte[] buffer = Encoding.UTF8.GetBytes(encryptString);
			DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider(); 
			MemoryStream mStream = new MemoryStream(); 
			CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write); 
			cStream.Write(buffer, 0, buffer.Length);
			cStream.FlushFinalBlock();
			cStream.Close();
			return Convert.ToBase64String(mStream.ToArray());
		}
		catch
		{
			return encryptString;
		}
	}
	
	/// <summary>
	/// DES算法解密 
	/// </summary>
	/// <param name="decryptString">待解密数据</param>
	/// <param name="decryptKey">Key</param>
	/// <returns>解密后的数据</returns>
	public static string DecryptDES(string decryptString, string decryptKey = null)
	{
		// Reverses EncryptDES: Base64-decodes, then decrypts with the same IV. With the default
		// null key, bad Base64 or bad padding, the catch returns decryptString unchanged.
		try
		{
			byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
			byte[] rgbIV = Keys;
			byte[] buffer = Convert.FromBase64String(decryptString);
			DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
			MemoryStream mStream = new MemoryStream();
			CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
			cStream.Write(buffer, 0, buffer.Length);
			cStream.FlushFinalBlock();
			cStream.Close();
			return Encoding.UTF8.GetString(mStream.ToArray());
		}
		catch
		{
			return decryptString;
		}
	}
	
	/// <summary>
	/// Gives whole seconds since the Unix epoch in UTC, truncated toward zero.
	/// </summary>
	public static int CurrTimeStamp()
	{
		DateTime dt = DateTime.UtcNow;
		int totalSecond = (int)((dt.Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond);
		return totalSecond;
	}
	
	/// <summary>
	/// Turns server seconds back into DateTime ticks; e.g. a stamp of 1 lies 10,000,000 ticks past
	/// the epoch offset.
	/// </summary>
	public static long TicksFromServerTimeStamp(long stamp)
	{
		return SecToTicks(stamp) + 621355968000000000L;
	}
	
	public static long SecToTicks(long sec)
	{
		return sec * TimeSpan.TicksPerSecond;
	}
	
	public static long TicksToSec(long ticks)
	{
		return ticks / TimeSpan.TicksPerSecond;
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, so any index from 0 to Count-1 can
	/// be picked; an empty list throws.
	/// </summary>
	public static int RandomNumb(List<int> Nums)
	{
		int numb = Nums[UnityEngine.Random.Range(0, Nums.Count)];
		return numb;
	}
	
	/// <summary>
	/// Returns sum distinct numbers from 1 to max-1, sorted ascending, since 0 is rejected; the
	/// loop only ends once sum such numbers exist, which needs max-1 &gt;= sum.
	/// </summary>
	public static int[] getRandoms(int sum,int max)
	{
		int[] a = new int[sum];
		int i =0;
		Hashtable h=new Hashtable();
		System.Random r = new System.Random();
		int index = 0;
		while(h.Count<sum)
		{
			int j = r.Next(max);
			if(!h.ContainsValue(j))
			{
				if(j != 0)
				{
					h.Add(j,j);
					a[i] = j;
					i++;
				}
			}
			index ++;
		}
		for(int num = 0; num < a.Length - 1; num ++)
		{
			i=0;
			for(; i < a.Length - num - 1; i ++)
			{
				if(a[i] > a[i + 1])
				{
					int temp = a[i];
					a[i] = a[i + 1];
					a[i + 1] = temp;
				}
			}
		//	 a [i+1]大的那个数，a[i]小的那个数
		}
		return a;
	}
	
	/// <summary>
	/// Shows the two largest units: 3725 seconds is 1 hour, 2 minutes and 5 seconds, so the hour
	/// branch prints hours and minutes and drops the seconds. Negative input shows as zero.
	/// </summary>
	public static string GetTimeString(int time)
	{
		if (time < 0)
		{
			time = 0;
		}
		
		string ret = "";
		
		TimeSpan span = new TimeSpan(0, 0, time);	
		int hour = span.Hours;
		int minute = span.Minutes;
		int second = span.Seconds;
		int day = span.Days;
		
		if (day > 0)
		{	
			ret = day + Singleton<TextTool>.Instance.LanguageForNGUI("天")
				+ hour + Singleton<TextTool>.Instance.LanguageForNGUI("时");
		}
		else if (hour > 0)
		{			
			ret =  hour 	+ Singleton<TextTool>.Instance.LanguageForNGUI("时")
				+ minute 	+ Singleton<TextTool>.Instance.LanguageForNGUI("分");
		}
		else
		{
			ret = minute 	+ Singleton<TextTool>.Instance.LanguageForNGUI("分")
				+ second 	+ Singleton<TextTool>.Instance.LanguageForNGUI("秒");
		}
		return ret;
	}
	
	/// <summary>
	/// 随机一个单位圆上的点
	/// </summary>
	/// <returns></returns>
	public static Vector2 randomOnUnitCircle()
	{
		// A uniform angle gives a uniform point; x uses sine and y uses cosine, so angle 0 maps to
		// (0, 1).
		float unitAngle = UnityEngine.Random.Range(0f, Mathf.PI * 2f);
		return new Vector2(Mathf.Sin(unitAngle), Mathf.Cos(unitAngle));
	}
}
