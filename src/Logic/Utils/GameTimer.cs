using System;
using UnityEngine;
using UnityEngine.SceneManagement;


#if UNITY_IOS
using IAPHelper;
#endif
public class GameTimer{

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredLong timeDif = 0;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredLong cacheServerTime;
	void Awake() {
	}
    public static void SynTime(long l)
    {
        timeDif = getTime() + (long)timeDif - l;
    }

    public static System.DateTime GetServerDataTime()
    {
        /*
         *Utc 时间格式为 世界时间1970年1月1日 00:00:00 
         **/
        System.DateTime time = CreateServerDataTime(getTime());
        return time;
    }

    public static System.DateTime CreateServerDataTime(long lg)
    {
        cacheServerTime = lg;

         return new System.DateTime(lg * 10000000 + 621355968000000000 + 288000000000 );
    }

	public static long GetDifTime(long l){

		long difTLong = getTime() - l;
		return difTLong;
	
	}

	public static string GetDifTimeToString(long l){

		long difTime = getTime() - l;
		long difTLong = System.DateTime.Now.Ticks - (long)timeDif*10000000 ;
		difTLong -= difTime*10000000;


		System.DateTime time = new System.DateTime(difTLong);
		string strTimeLeft = time.Year+"-";
		strTimeLeft += time.Month > 9 ? time.Month+"" : "0"+time.Month;
		strTimeLeft += "-";
		strTimeLeft += time.Day > 9 ? time.Day+"" : "0"+time.Day;
		strTimeLeft += "  ";
		strTimeLeft += time.Hour > 9 ? time.Hour+"" : "0"+time.Hour;
		strTimeLeft += ":";
		strTimeLeft += time.Minute > 9 ? time.Minute+"" : "0"+time.Minute;
		return strTimeLeft;
	
	}
	public static string GetDifTimeToString2(long l){
		
		long difTime = getTime() - l;
		long difTLong = System.DateTime.Now.Ticks - (long)timeDif*10000000 ;
		difTLong -= difTime*10000000;
		
		System.DateTime time = new System.DateTime(difTLong);
		string strTimeLeft = time.Year+"-";
		strTimeLeft += time.Month > 9 ? time.Month+"" : "0"+time.Month;
		strTimeLeft += "-";
		strTimeLeft += time.Day > 9 ? time.Day+"" : "0"+time.Day;

		return strTimeLeft;
		
	}

	public static long getTime(){

      
		System.DateTime date1 = (DateTime.UtcNow);
		long dateT = long.Parse(decimal.ToInt64((decimal.Divide( (decimal)(date1.Ticks - 621355968000000000),10000000))).ToString()) - (long)timeDif;
		return dateT;
	}

	//使用时间
	public static int ComputeUseTime(long l){
		int strTimeLeft = (int)( getTime () - l );
		return strTimeLeft;
	}

	public static string GetTimeToString(int time){
        return Utils.GetTimeString(time);
	}
}
