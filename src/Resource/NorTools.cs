/*
 * Static timing helpers: a delay counter that grows by frame time, and millisecond stamps taken
 * from DateTime.UtcNow ticks and cut to their low digits so short intervals can be compared.
 * StartDelay resets the counter that GetDelayTime grows. getTime and getCurrentTimeScond make the
 * truncated stamps, and getTimeDiffrents and getTimeDiffrent subtract a stored stamp from them,
 * wrapping negative results. The static timeDif is shared by both stamp methods.
 */
using UnityEngine;
using System;


/// <summary>
/// 常用方法
/// </summary>
public class NorTools
{

    //延迟时间计算起点
    private static float delayTime;
    /// <summary>
    /// 开始计算时间
    /// </summary>
    public static void StartDelay()
    {
        delayTime = 0;
    }

    /// <summary>
    /// 获取计算延迟时间,基于StartDelay
    /// </summary>
    /// <returns></returns>
    public static float GetDelayTime()
    {
        // Adds only the last frame's deltaTime per call, so the total tracks elapsed time only
        // when called once every frame after StartDelay.
        delayTime += Time.deltaTime;
        return delayTime;
    }


    public static long timeDif = 0L;

    // 获取时间戳，比较用的原始值
    public static long getOrgTime()
    {
        // Raw tick count, in 100-nanosecond units, with no offset and no timeDif applied.
        return DateTime.UtcNow.Ticks;
    }

    //获取当前本地时间,isShort:true为毫秒级时间，false为秒级时间
    public static long getTime(bool isShort)
    {
        if (isShort)
        {
            // Ticks minus a fixed offset and timeDif, divided by 10000 to give milliseconds;
            // Substring(9) keeps the digits from index 9 on, so a 13-digit count leaves its last 4
            // digits, 0 to 9999.
            String ms = decimal.ToInt64(decimal.Divide((DateTime.UtcNow.Ticks - 621355968000000000L - timeDif), 10000)).ToString().Substring(9);
            return long.Parse(ms);
        }
        else
        {
            return decimal.ToInt64(decimal.Divide((DateTime.UtcNow.Ticks - 621355968000000000L - timeDif), 10000));
        }
    }

    //获取差异时间,l传入的tick是毫秒级的，xml中的minmis。ms+ 21/06/17 验证时间校正25995ms，/1000得秒。
    public static float getTimeDiffrents(long l)
    {
        long timeDiff = getTime(true) - l;//毫秒级
        if (timeDiff < 0)
        {
            // Wraps when the truncated stored stamp is ahead: now 200 and l 9800 give -9600, plus
            // 10000 is 400 ms, returned as 0.4.
            timeDiff = 10000 + timeDiff;
        }
        float time = timeDiff / 1000f;//转换成秒
        return time;
    }







    //以下两个用于冷却系统，以秒为单位，解决DateTime问题

    private static DateTime dt = DateTime.UtcNow;

    //获取当前时间,500s时间，返回10倍长度的秒值
    public static long getCurrentTimeScond(bool isShort)
    {
        if (isShort)
        {
            // Here timeDif is subtracted after the millisecond conversion; Substring(8) keeps the
            // digits from index 8 on, so a 13-digit value leaves its last 5 digits, 0 to 99999.
            String ms = (decimal.ToInt64(decimal.Divide((DateTime.UtcNow.Ticks - 621355968000000000L), 10000)) - timeDif).ToString();
            return long.Parse(ms.Substring(8));
        }
        else
        {
            return ((decimal.ToInt64(decimal.Divide((DateTime.UtcNow.Ticks - 621355968000000000L), 10000))) - timeDif);
        }
    }

    //获取时间间隔,l传入的tick是ms级的，xml中的minmis。500s时获取10倍秒。0预留
    public static float getTimeDiffrent(long l)
    {
        long timeDiff = getCurrentTimeScond(true) - l;//ms级
        if (timeDiff < 0)
        {
            // Wraps to match that 5-digit range: now 500 and l 99500 give -99000, plus 100000 is
            // 1000, divided by 1000 gives 1.0.
            timeDiff = 100000 + timeDiff;
        }
        float time = timeDiff / 1000f;//10倍秒级别
        return time;
    }
}
