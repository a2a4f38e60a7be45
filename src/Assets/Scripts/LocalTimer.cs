using System;
using System.Threading;
using System.Collections;
using UnityEngine;

public class LocalTimer
{
        //定时器
        System.Timers.Timer m_timer;

        protected LocalTimer()
        {
            m_timer = new System.Timers.Timer(1000);
            m_timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer);
            m_timer.AutoReset = true;
            m_timer.Start();
        }

        IEnumerator RunTimer()
        {
            while (true)
            {
                yield return new WaitForSeconds(1);
                ServerTimer += 1;
            }
        }

        public void ResetServerTimer(int timeStamp)
        {
            ServerTimer = timeStamp;
            if (!m_timer.Enabled)
                m_timer.Start();
        }

        //是否同一天
        public bool isSameDay(int time)
        {
            //服务器时间未更新
            if (ServerTimer == -1)
            {
                Debug.LogWarning("Server time is disable!");
            }
            //服务器记录ITmer为-1
            if (time == -1)
            {
                return false;
            }

            long dtStart = Utils.TicksFromServerTimeStamp(time * 60L);
            System.DateTime dtFromServer = new System.DateTime(dtStart);

            if (DateTime.Now.Date == dtFromServer.Date)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //获得距离下次刷新时间
        public int GetRefreshTime()
        {
            System.DateTime ttime = DateTime.Now;
            System.DateTime NextDay = ttime.AddDays(1);

            System.DateTime dtDest = NextDay.Date;
            //另一天与今天差的总天数
            System.TimeSpan delta = dtDest.Subtract(DateTime.Now);
            int minute = (int)delta.TotalMinutes;
            return minute;
        }

        public string GetRefreshTimeStr()
        {
            string clockStr = string.Format("{0:D2}小时{1:D2}分", GetRefreshTime() / 60, GetRefreshTime() % 60);
            return clockStr;
        }

        private void Timer(object source, System.Timers.ElapsedEventArgs e)
        {
            ServerTimer += 1;
        }

        public void StopTimer()
        {
            ServerTimer = -1;
            m_timer.Stop();
        }

        public bool isEnabled()
        {
            return ServerTimer != -1;
        }
        private static LocalTimer _instance;

        public static LocalTimer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LocalTimer();
                }
                return _instance;
            }
        }

        public int ServerTimer = UnixTimeStempNow();

        public static DateTime GetTime(string timeStamp)
        {
            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dateTimeStart.Add(toNow);
        }

        public static string DateTimeToStamp(System.DateTime time)
        {
            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            TimeSpan toNow = time - dateTimeStart;
            return toNow.TotalSeconds.ToString();
        }

        public static int UnixTimeStempNow()
        {
            return (int)((DateTime.Now.Ticks - DateTime.Parse("1970-01-01 00:00:00").Ticks) / 10000000);
        }

    }
