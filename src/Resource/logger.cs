/*
 * Level-tagged logging to the Unity console. Each public level method passes a fixed level to
 * doLog, which finds the calling method on the stack and prints the level, class, method, message
 * and local time. DumpList prints an int or string list between marker lines.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;


public class Logger :  MonoBehaviour
{
    /// <summary>
    /// The levels only pick a label; nothing filters messages by level.
    /// </summary>
    public const int TRACE = 0; //跟踪。。就是打印出现了哪些类哪些函数。。
    public const int DEBUG = 1; //调试
    public const int INFO = 2; //信息
    public const int WARN = 3; //提示
    public const int ERROR = 4; //错误
    public const int FATAL = 5; //崩溃

    public static void Trace(string msg)
    {
        doLog(TRACE, msg);
    }

    /// <summary>
    /// A member named Debug hides UnityEngine.Debug inside this class, so the calls below spell out
    /// UnityEngine.Debug.
    /// </summary>
    public static void Debug(string msg)
    {
        doLog(DEBUG, msg);
    }

    public static void Info(string msg)
    {
        doLog(INFO, msg);
    }

    public static void Warn(string msg)
    {
        doLog(WARN, msg);
    }

    public static void Error(string msg)
    {
        doLog(ERROR, msg);
    }

    public static void Fatal(string msg)
    {
        doLog(FATAL, msg);
    }

    private static void doLog(int level, string msg)
    {
        StackTrace st = new StackTrace();
        // Frame 0 is doLog and frame 1 the public level method, so frame 2 is its caller; reaching
        // doLog by any other route would name the wrong method.
        MethodBase mb = st.GetFrame(2).GetMethod();

        string levelstr = "";
        // An unknown level leaves the label empty.
        switch (level)
        {
            case TRACE:
                levelstr = "TRACE";
                break;
            case DEBUG:
                levelstr = "DEBUG";
                break;
            case INFO:
                levelstr = "INFO";
                break;
            case WARN:
                levelstr = "WARN";
                break;
            case ERROR:
                levelstr = "ERROR";
                break;
            case FATAL:
                levelstr = "FATAL";
                break;
        }

        // Example: Info with message start, called from Foo.Bar, prints [LOGGER][INFO][Foo][Bar]
        // start followed by the time in brackets.
        UnityEngine.Debug.Log(string.Format("[LOGGER][{0}][{1}][{2}] {3} [{4}]", levelstr, mb.ReflectedType.Name, mb.Name, msg, System.DateTime.Now));
    }

    public static void DumpList(List<int> list, string desc = "")
    {
        UnityEngine.Debug.Log(string.Format("[LOGGER][DUMP][{0}]------------------------------------>", desc));
        // An empty list prints just the opening and closing marker lines.
        foreach (int l in list)
        {
            UnityEngine.Debug.Log(string.Format("[LOGGER][DUMP][{0}]{1}", desc, l));
        }
        UnityEngine.Debug.Log(string.Format("[LOGGER][DUMP][{0}]<------------------------------------", desc));
    }

    public static void DumpList(List<string> list, string desc = "")
    {
        UnityEngine.Debug.Log(string.Format("[LOGGER][DUMP][{0}]------------------------------------>", desc));
        foreach (string l in list)
        {
            UnityEngine.Debug.Log(string.Format("[LOGGER][DUMP][{0}]{1}", desc, l));
        }
        UnityEngine.Debug.Log(string.Format("[LOGGER][DUMP][{0}]<------------------------------------", desc));
    }

}
