/*
 * Gathers static helpers for raycasting touches, walking Transform hierarchies, touch input, float
 * comparison, number formatting, file reading, particle scaling, Android calls, DES strings and
 * Unix time. ParseArithmeticExp works in two passes: InfixToPostfix rewrites the text using the
 * static operators stack, then the static results stack evaluates that postfix form. Each pass
 * clears its stack first. GetUnitString and GetUnitStringGold both build on GetCommaString and the
 * SHIFT/CMP constant pairs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

using Debug = UnityEngine.Debug;

public class Utils2
{
	/// <summary>
	/// Each CMP_x is 100 times its SHIFT_x, so a unit is used only once the value exceeds 100 of
	/// that unit.
	/// </summary>
	const long SHIFT_P = 1000000000000000L;
	const long SHIFT_T = 1000000000000L;
	const long SHIFT_G = 1000000000L;
	const long SHIFT_M = 1000000L;
	const long SHIFT_K = 1000L;
	const long CMP_P = 100000000000000000L;
	const long CMP_T = 100000000000000L;
	const long CMP_G = 100000000000L;
	const long CMP_M = 100000000L;
	const long CMP_K = 100000L;
	private static Stack<char> operators = new Stack<char>();
	private static Stack<float> results = new Stack<float>();
	private static byte[] Keys = new byte[8]{0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08};
	public static bool UIRayTestTerrain(Vector3 _touchPos, ref Vector3 _collisionPos)
	{
		// The mask 1 << 9 limits hits to layer 9; UIRayTestGameCha uses layer 10.
		return RayTestImpl(_touchPos, ref _collisionPos, 1 << 9);
	}
	
	public static bool UIRayTestGameCha(Vector3 _touchPos, ref Vector3 _collisionPos)
	{
		return RayTestImpl(_touchPos, ref _collisionPos, 1 << 10);
	}
	
	/// <summary>
	/// Casts a ray of unlimited length from Camera.main through the screen point. _collisionPos is
	/// written only on a hit, so on a miss the caller's value stays as it was.
	/// </summary>
	private static bool RayTestImpl(Vector3 _touchPos, ref Vector3 _collisionPos, int layerMask)
	{
		Ray ray = Camera.main.ScreenPointToRay(_touchPos);
		
		RaycastHit hit;
		bool hasHit = Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask);
		if (hasHit)
		{
			_collisionPos = hit.point;
		}
		
		return hasHit;
	}
	
	/// <summary>
	/// Depth-first search that checks _t itself before its children, in order, and returns the
	/// first exact, case-sensitive name match, or null.
	/// </summary>
	public static Transform FindChildByName(Transform _t, string _name)
	{
		if (_t.name.Equals(_name))
		{
			return _t;
		}
		
		for (int i = 0; i < _t.childCount; ++i)
		{
			var res = _t.GetChild(i);
			res = FindChildByName(res, _name);
			if (res != null)
			{
				return res;
			}
		}
		
		return null;
	}
	
	// timestamp is the seconds since 12:00 1st January 1970 GMT
	// see http://wiki.openssl.org/index.php/Managing_Time for more details
	// 当前时间戳
	public static int CurrTimeStamp()
	{
		DateTime dt = DateTime.UtcNow;
		int totalSecond = (int)((dt.Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond);
		return totalSecond;
	}
	
	// 把服务端时间戳转化为Ticks
	// see: http://msdn.microsoft.com/zh-cn/library/system.datetime.ticks.aspx
	public static long TicksFromServerTimeStamp(long stamp)
	{
		// e.g. a stamp of 60 adds 600,000,000 ticks to the epoch offset.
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
	
	public static string GetCallStack()
	{
		// The skip count of 1 leaves out GetCallStack's own frame, and true asks for file names
		// and line numbers, which appear only when symbols are available.
		StackTrace stackTrace = new StackTrace(1, true);
		StringBuilder toPrint = new StringBuilder();
		for (int index = 0; index < stackTrace.FrameCount; ++index)
		{
			StackFrame stackFrame = stackTrace.GetFrame(index);
			if (index != 0)
			{
				// insert indentation in front of each line
				toPrint.Append("  ");
			}
			// print call stack
			toPrint.Append(stackFrame.GetMethod());
			string filename = stackFrame.GetFileName();
			if (!String.IsNullOrEmpty(filename))
			{
				toPrint.Append(" (").Append(filename)
					.Append(": ").Append(stackFrame.GetFileLineNumber()).Append(")");
			}
			toPrint.AppendLine();
	    }
		
		return toPrint.ToString();
	}
	
	// 比较两浮点数是否相等
	public static bool FloatEquals(float a, float b)
	{
		// Uses an absolute tolerance whatever the magnitude: 1.000001 and 1.000009 compare equal,
		// while 0 and 0.00002 do not.
		return Mathf.Abs(a - b) < 0.00001f;
	}
	
	public static bool FloatEquals(double a, double b)
	{
		double diff = a - b;
		if (diff < 0)
		{
			diff = -diff;
		}
		// This constant is the float tolerance 0.00001f widened to double, so both overloads
		// agree.
		return diff < 0.000009999999747378752;
	}
	
	public static bool VectorEquals(Vector3 a, Vector3 b)
	{
		return FloatEquals(a.x, b.x)
			&& FloatEquals(a.y, b.y)
			&& FloatEquals(a.z, b.z);
	}
	
	public static bool VectorEquals(Vector2 a, Vector2 b)
	{
		return FloatEquals(a.x, b.x) && FloatEquals(a.y, b.y);
	}
	
	// 解析算术表达式，四则运算和括号
	// Shunting-yard Algorithm: convert infix to postfix
	// see: http://en.wikipedia.org/wiki/Shunting_yard_algorithm
	private static string InfixToPostfix(string expression)
	{
		// Operands are copied character by character, and a space follows every operator pushed,
		// which keeps numbers apart: "12+3" becomes "12 3+", and "2*(3+4)" becomes "2 3 4+*".
		operators.Clear();
		
		StringBuilder postfix = new StringBuilder();
		for (int i = 0; i < expression.Length; ++i)
		{
			char c = expression[i];
			if (Char.IsWhiteSpace(c))
			{
				// skip white space
				continue;
			}
			
			switch (c)
			{
			case '+':
			case '-':
				// + and - have the lowest precedence, so they flush every pending operator down to
				// the nearest '(', which is pushed back; this makes equal precedence
				// left-associative.
				while (operators.Count > 0)
				{
					char opr = operators.Pop();
					if (opr == '(')
					{
						operators.Push(opr);
						break;
					}
					else
					{
						postfix.Append(opr);
					}
				}
				operators.Push(c);
				postfix.Append(" ");
				break;
				
			case '*':
			case '/':
				// * and / flush only pending * and /, and stop at + or -, which bind more loosely.
				while (operators.Count > 0)
				{
					char opr = operators.Pop();
					if (opr == '(')
					{
						operators.Push(opr);
						break;
					}
					else if (opr == '+' || opr == '-')
					{
						operators.Push(opr);
						break;
					}
					else
					{
						postfix.Append(opr);
					}
				}
				operators.Push(c);
				postfix.Append(" ");
				break;
				
			case '(':
				operators.Push(c);
				break;
				
			case ')':
				// Emits operators back to the matching '(' and throws that parenthesis away, so no
				// parenthesis reaches the output.
				while (operators.Count > 0)
				{
					char opr = operators.Pop();
					if (opr == '(')
					{
						break;
					}
					else
					{
						postfix.Append(opr);
					}
				}
				break;
				
			// operands: simply output them
			default:
				postfix.Append(c);
				break;
			}
		}
		
		while (operators.Count > 0)
		{
			postfix.Append(operators.Pop());
		}
		
		return postfix.ToString();
	}
	
	public static string GetObjectFullName(Transform t)
	{
		// Prepends each ancestor's name, e.g. Arm under Body under Root gives "Root/Body/Arm".
		string result = t.name;
		for (Transform parent = t.parent; parent != null; parent = parent.parent)
		{
			result = parent.name + "/" + result;
		}
		return result;
	}
	
	public static string GetObjectFullName(GameObject go)
	{
		return GetObjectFullName(go.transform);
	}
	
	public static void SetLayerRecursively(GameObject _go, int _layer)
	{
		// The true argument takes in inactive children, and the result also holds _go's own
		// Transform, so _go's layer changes too.
		var childTransforms = _go.GetComponentsInChildren<Transform>(true);
		foreach (var childTransform in childTransforms)
		{
			childTransform.gameObject.layer = _layer;
		}
	}
	
	/// <summary>
	/// Reads only the first touch: true while that finger is held (Stationary or Moved), false in
	/// its Began and Ended frames.
	/// </summary>
	public static bool GetButtonPressed()
	{
		bool res = false;
		
		if (Input.touchCount > 0)
		{
			var touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
			{
				res = true;
			}
		}
		
		return res;
	}
	
	public static bool GetButtonState(bool downOrUp)
	{
		bool res = false;
		
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == (downOrUp ? TouchPhase.Began : TouchPhase.Ended))
			{
				res = true;
			}
		}
		
		return res;
	}
	
	public static Vector3 GetButtonPosition()
	{
		// With no touch this returns Vector3.zero, which looks the same as a touch at the screen's
		// bottom-left corner.
		if (Input.touchCount > 0)
		{
			Vector2 touchPos = Input.GetTouch(0).position;
			return new Vector3(touchPos.x, touchPos.y, 0.0f);
		}
		else
		{
			return Vector3.zero;
		}
	}
	
	/// <summary>
	/// Evaluates the postfix text: 2, 3 and 4 are pushed, + makes 7, and * makes 14. An operator
	/// without two operands, such as a leading "-3", makes Pop throw, and Peek throws when there
	/// are no operands. Dividing by zero gives infinity.
	/// </summary>
	public static float ParseArithmeticExp(string expression)
	{
		string postfix = InfixToPostfix(expression);
		
		results.Clear();
		for (int i = 0; i < postfix.Length; ++i)
		{
			char c = postfix[i];	
			if (Char.IsWhiteSpace(c))
			{
				// skip white space
				continue;
			}
			
			switch (c)
			{
			case '+':
				{
					float b = results.Pop();
					float a = results.Pop();
					results.Push(a + b);
				}
				break;
				
			case '-':
				{
					float b = results.Pop();
					float a = results.Pop();
					results.Push(a - b);
				}
				break;
				
			case '*':
				{
					float b = results.Pop();
					float a = results.Pop();
					results.Push(a * b);
				}
				break;
				
			case '/':
				{
					float b = results.Pop();
					float a = results.Pop();
					results.Push(a / b);	
				}
				break;
				
			// operands: simply output them
			default:
				{					
					// Takes the first character unconditionally, then any following digits and
					// dots; i is left on the last one, so the loop's ++i moves past the number.
					int j = i;
					var number =new StringBuilder();
					do
					{
						number.Append(postfix[j]);
						++j;
					}
					while (j < postfix.Length && (Char.IsDigit(postfix[j]) || postfix[j] == '.'));
					i = j = j - 1;
					results.Push(float.Parse(number.ToString()));
				}
				break;
			}
		}
		
		return results.Peek();
	}

	/// <summary>
	/// Loops because Read may return fewer bytes than asked for; a return of 0 ends early and
	/// leaves the rest of the array as zero bytes.
	/// </summary>
	public static byte[] ReadFileToBytes(string _filepath)
	{
		using (FileStream fs = new FileStream(_filepath, FileMode.Open, FileAccess.Read))
		{
			byte[] bytes = new byte[fs.Length];
			int length = (int)fs.Length;
			int offset = 0;
			while (length > 0	)
			{
				int readLength = fs.Read(bytes, offset, length);
				if (readLength == 0)
				{
					break;
				}
				offset += readLength;
				length -= readLength;
			}

			length = bytes.Length;

			return bytes;
		}
	}
	
	public static Camera FindParentCamera(Transform _trans)
	{
		return GetComponentInParent<Camera>(_trans);
	}
	
	/// <summary>
	/// Checks t itself first, then each ancestor, and returns the nearest component of type T, or
	/// null.
	/// </summary>
	public static T GetComponentInParent<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T com = t.GetComponent<T>();
			if (com != null)
			{
				return com;
			}
		}
		return null;
	}
	
	public static string GetCommaString(int _value)
	{
		return GetCommaString(_value.ToString());
	}
	
	public static string GetCommaString(long _value)
	{
		return GetCommaString(_value.ToString());
	}
	
	/// <summary>
	/// Walks from the last character back and puts a comma before every third one, so "1234567"
	/// gives "1,234,567"; three characters or fewer come back unchanged.
	/// </summary>
	public static string GetCommaString(string _value)
	{
		StringBuilder sb = new StringBuilder();
		
		int threeCounter = 0;
		// 反序遍历
		for (int i = _value.Length - 1; i >= 0; --i)
		{
	    	if (threeCounter == 3)
			{
		    	threeCounter = 0;
		    	sb.Insert(0, ',');
			}
			sb.Insert(0, _value[i]);
			
			// increment every loop
			++threeCounter;
		}
		
		return sb.ToString();
	}
	
	/// <summary>
	/// Picks the largest unit whose threshold is exceeded and truncates: 150000 &gt; CMP_K gives
	/// 150 and "150K", while 100000 is not greater than CMP_K and stays "100,000".
	/// </summary>
	public static string GetUnitString(long _value)
	{
		if (_value > CMP_P)
		{
			_value /= SHIFT_P;
			return GetCommaString(_value) + 'P';
		}
		else if (_value > CMP_T)
		{
			_value /= SHIFT_T;
			return GetCommaString(_value) + 'T';
		}
		else if (_value > CMP_G)
		{
			_value /= SHIFT_G;
			return GetCommaString(_value) + 'G';
		}
		else if (_value > CMP_M)
		{
			_value /= SHIFT_M;
			return GetCommaString(_value) + 'M';
		}
		else if (_value > CMP_K)
		{
			_value /= SHIFT_K;
			return GetCommaString(_value) + 'K';
		}
		else
		{
			return GetCommaString(_value);
		}
	}
	
	/// <summary>
	/// Uses the same thresholds as GetUnitString but divides by the next smaller unit, keeping
	/// three more digits: 250,000,000 &gt; CMP_M gives "250,000K", and anything up to 100,000,000
	/// prints in full.
	/// </summary>
	public static string GetUnitStringGold(long _value)
	{
		if (_value > CMP_P)
		{
			_value /= SHIFT_T;
			return GetCommaString(_value) + 'T';
		}
		else if (_value > CMP_T)
		{
			_value /= SHIFT_G;
			return GetCommaString(_value) + 'G';
		}
		else if (_value > CMP_G)
		{
			_value /= SHIFT_M;
			return GetCommaString(_value) + 'M';
		}
		else if (_value > CMP_M)
		{
			_value /= SHIFT_K;
			return GetCommaString(_value) + 'K';
		}
		else
		{
			return GetCommaString(_value);
		}
	}
	
	// 设置粒子特效的大小
	public static void SetParticlesScale(Transform _trans, float _scale)
	{
		// Only active particle systems are found, since includeInactive is not passed. startSize
		// is set to _scale itself, not multiplied by it, alongside a uniform localScale on _trans.
		var particleSystems = _trans.GetComponentsInChildren<ParticleSystem>();
		foreach (var ps in particleSystems)
		{
			ps.startSize = _scale;
		}
		_trans.localScale = new Vector3(_scale, _scale, _scale);
	}
	
	/// <summary>
	/// Takes the same Activity call path as Utils.AndroidNativeCall and returns the Java method's
	/// result as T.
	/// </summary>
	public static T AndroidNativeCall<T>(string _methodName, params object[] _args)
	{
		using(var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(var jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			return jo.Call<T>(_methodName, _args);
	}
	
	public static void AndroidNativeCall(string _methodName, params object[] _args)
	{
		using(var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(var jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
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
			// Handles the key as Utils.EncryptDES does: the first eight characters as UTF-8 bytes,
			// with Keys as the IV; any failure returns the plain input.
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
	public static string DecryptDES(string decryptString, string decryptKey)
	{
		try
		{
			// Same as Utils.DecryptDES except the key is required; a null or short key, or invalid
			// Base64, returns decryptString unchanged.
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
}
