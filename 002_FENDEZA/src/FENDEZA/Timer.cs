/*
 * Counts time in fixed units for a countdown or a count up, fires callbacks per unit and at the
 * end, and offers static date helpers. A caller invokes Start, then calls one of CountTime,
 * CountLocalTime or TotalTime each frame. Each call adds Time.deltaTime and, once a full unit has
 * built up, advances the counters and runs the per-unit or finish callbacks. Pause and Continue
 * gate those calls through _isStart and record paused time. The static methods compare DateTime
 * values, parse six-part time lists, format second counts and find the daily 05:00 reset boundary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Timer
    {
        private float _allTime;                                                      //总时间
        public float _countTime;                                                     //倒计时的剩余时间
        private float _unitTime = 1f;                                                //单位时间1秒
        private float _deltaTime;                                                    //时间变化值
        public bool _isStart;                                                        //是否开始
        public System.DateTime _startTime = System.DateTime.MinValue;                //开始时间
        private System.DateTime _endTime = System.DateTime.MaxValue;
        private float _startFloatTime;                                               //使用 time 开始时间
        private float _endFloatTime;
        private float _pauseFloatTime;                                               //暂停开始时间
        private float _continueFloatTime;                                            //暂停后继续时间
        private float _allPauseFloatTime;                                            //暂停总耗时
        /// <summary>
        /// Set by Start and cleared by Stop. Pause leaves it true, so it tells a paused timer from
        /// a stopped one.
        /// </summary>
        public bool _isCount = false;
        public int ID;
        public object _data;
        private float _lastTime;
        private List<Action<Timer>> OnFinishCount=new List<Action<Timer>>();                        //运行结束做什么事情
        private List<Action<Timer>> OnSecondAfter=new List<Action<Timer>>();                        //每经过一秒


        /// <summary>
        /// Only stores the values, and nothing runs until Start. unitTime is assigned directly,
        /// without going through the UnitTime setter.
        /// </summary>
        public Timer(float allTime = 0, float unitTime = 1f)
        {
            _allTime = allTime;
            _unitTime = unitTime;
        }

        /// <summary>
        /// Delegate equality keeps the same handler from being registered twice.
        /// </summary>
        public void AddFinishEvent(Action<Timer> Events)
        {
            if (!OnFinishCount.Contains(Events))
            {
                OnFinishCount.Add(Events);
            }
        }
        public void AddSecondEvent(Action<Timer> Events)
        {
            if (!OnSecondAfter.Contains(Events))
            {
                OnSecondAfter.Add(Events);
            }
        }
        public void ClearFinishEvent()
        {
            OnFinishCount.Clear();
        }
        public void ClearSecondEvent()
        {
            OnSecondAfter.Clear();
        }
        /// <summary>
        /// Runs the per-unit callbacks by hand, outside the counting methods.
        /// </summary>
        public void SecondAfter()
        {
            for (int i = 0; i < OnSecondAfter.Count; i++)
            {
                OnSecondAfter[i].Invoke(this);
            }
        }

        /// <summary>
        /// 单位时间
        /// </summary>
        public float UnitTime
        {
            get { return _unitTime; }
            set
            {
                // Zero or negative values are rejected with an error log, and the previous unit is
                // kept. A unit of zero would pass the tick test on every frame.
                if (value <= 0)
                {
                    Debug.LogError("单位时间不能小于0秒");
                    return;
                }
                _unitTime = value;
            }
        }
        /// <summary>
        /// 总时间
        /// </summary>
        public float AllTime
        {
            get { return _allTime; }
            set { _allTime = value; }
        }
        public DateTime StartTime
        {
            get { return _startTime; }
        }
        public DateTime EndTime
        {
            get { return _endTime; }
        }

        public float StartFloatTime
        {
            get { return _startFloatTime; }
        }
        public float EndFloatTime
        {
            get { return _endFloatTime; }
        }


        /// <summary>
        /// 开始倒计时 
        /// </summary>
        public void Start(Action<Timer> onStart = null)
        {
            // Resets every counter and records the start and end both as game time (Time.time) and
            // as wall clock time (DateTime.Now). For example, allTime 10 at Time.time 50 gives
            // _endFloatTime 60.
            _isCount = true;
            _deltaTime = 0;
            _allDeltaTime = 0;
            _countTime = _allTime;
            _startFloatTime = Time.time;
            _startTime = DateTime.Now;
            _endFloatTime = Time.time + _allTime;
            _endTime = DateTime.Now.AddSeconds(_allTime);
            _allPauseFloatTime = 0;
            _isStart = true;
            if (onStart != null) onStart(this);
        }

        /// <summary>
        /// 暂停倒计时
        /// </summary>
        public void Pause()
        {
            // Only halts the counting methods; _pauseFloatTime is kept so Continue can measure the
            // pause.
            _isStart = false;
            _pauseFloatTime = Time.time;
        }

        /// <summary>
        /// 继续倒计时
        /// </summary>
        public void Continue()
        {
            _isStart = true;
            _continueFloatTime = Time.time;
            // Adds the paused span to the running total. Paused at 12 and continued at 15 adds 3,
            // and CountLocalTime uses this total to push its finish time back.
            _allPauseFloatTime += _continueFloatTime - _pauseFloatTime;
        }

        /// <summary>
        /// 停止倒计时
        /// </summary>
        public void Stop()
        {
            // Restores _countTime to the full duration, so finish callbacks see _countTime equal
            // to _allTime rather than zero.
            _countTime = _allTime;
            _deltaTime = 0;
            _isStart = false;
            _isCount = false;
        }

        /// <summary>
        /// Countdown whose end is decided by elapsed game time. It finishes when Time.time minus
        /// the start reaches allTime plus all paused time, and this is checked only when a unit
        /// ticks.
        /// </summary>
        public void CountLocalTime()
        {
            if (!_isStart)
            {
                return;
            }
            _deltaTime += Time.deltaTime;
            // Only one unit is consumed per call and the remainder carries over. With unit 1, a
            // 2.5 second frame ticks once and leaves 1.5 for the next call.
            if (_deltaTime >= _unitTime)
            {
                _countTime -= _unitTime;
                _deltaTime -= _unitTime;
                _allDeltaTime += _unitTime;
                // Example: allTime 5, started at 0, with 2 seconds paused in total, finishes at
                // the first tick at or after Time.time 7.
                if ((Time.time - _startFloatTime) >= (_allTime + _allPauseFloatTime))
                {
                    Stop();
                    for (int i = 0; i < OnFinishCount.Count; i++)
                    {
                        OnFinishCount[i].Invoke(this);
                    }
                }
                else
                {
                    for (int i = 0; i < OnSecondAfter.Count; i++)
                    {
                        OnSecondAfter[i].Invoke(this);
                    }
                }
            }
        }
        /// <summary>
        /// Units elapsed since Start. Stop leaves it unchanged, so it keeps the last total after
        /// the timer ends.
        /// </summary>
        private float _allDeltaTime = 0;
        public float AllDeltaTime
        {
            get { return _allDeltaTime; }
        }

        /// <summary>
        /// 计时拿逝去的时间
        /// </summary>
        public void CountTime()
        {
            // Countdown driven by unit ticks alone. With allTime 3 and unit 1, ticks one and two
            // run the per-unit callbacks. Tick three brings _countTime to 0, calls Stop and runs
            // the finish callbacks instead.
            if (!_isStart)
            {
                return;
            }
            _deltaTime += Time.deltaTime;
            if (_deltaTime >= _unitTime)
            {
                _countTime -= _unitTime;
                _deltaTime -= _unitTime;
                _allDeltaTime += _unitTime;
                // Uses <= so that a duration that is not a whole number of units still ends.
                // allTime 2.5 with unit 1 finishes on the third tick, at -0.5.
                if (_countTime <= 0)
                {
                    Stop();
                    for (int i = 0; i < OnFinishCount.Count; i++)
                    {
                        OnFinishCount[i].Invoke(this);
                    }
                }
                else
                {
                    for (int i = 0; i < OnSecondAfter.Count; i++)
                    {
                        OnSecondAfter[i].Invoke(this);
                    }
                }
            }
        }

        /// <summary>
        /// Same value as AllDeltaTime.
        /// </summary>
        public float TotalTimes
        {
            get { return _allDeltaTime; }
        }
        /// <summary>
        /// 计时拿逝去的时间
        /// </summary>
        public void TotalTime()
        {
            // Count-up mode: it adds units and fires the per-unit callbacks with no end.
            // _countTime is untouched, and the finish callbacks never run here.
            if (!_isStart)
            {
                return;
            }
            _deltaTime += Time.deltaTime;
            if (_deltaTime >= _unitTime)
            {
                _allDeltaTime += _unitTime;
                _deltaTime -= _unitTime;
                for (int i = 0; i < OnSecondAfter.Count; i++)
                {
                    OnSecondAfter[i].Invoke(this);
                }
            }
        }

        /// <summary>
        /// Compares calendar dates only and ignores the time of day.
        /// </summary>
        public static bool IsToday(DateTime today, DateTime v)
        {
            return v.Year == today.Year && v.Month == today.Month && v.Day == today.Day;
        }
        /// <summary>
        /// 秒转化为时间天、时、分、秒的描述 
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public static string GetCountTimeDes(int second)
        {
            //天 小时 分 秒
            string des = string.Empty;
            // Peels off days, hours, minutes and seconds in turn and skips any part that is zero.
            // For example, 90061 gives 1天1小时1分1秒, 3600 gives 1小时, and 0 or a negative value gives
            // an empty string.
            int delTime = 60 * 60 * 24;
            if (second >= delTime)
            {
                int rest = second % delTime;
                // (second - rest) / delTime is the whole count of this unit, the same value as
                // second / delTime.
                des = $"{des}{(second - rest) / delTime}天";
                second = rest;
            }
            delTime = 60 * 60;
            if (second >= delTime)
            {
                int rest = second % delTime;
                des = $"{des}{(second - rest) / delTime}小时";
                second = rest;
            }
            delTime = 60;
            if (second >= delTime)
            {
                int rest = second % delTime;
                des = $"{des}{(second - rest) / delTime}分";
                second = rest;
            }
            delTime = 0;
            if (second > delTime)
            {
                des = $"{des}{second}秒";
            }
            return des;
        }


        /// <summary>
        /// 是否在时间内可以做某事
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static bool IsInCanDoTime(List<int> start, List<int> end)
        {
            DateTime startTime = ListToTime(start);
            DateTime endTime = ListToTime(end);
            // Both bounds are exclusive, and an end before the start always yields false.
            if (startTime < DateTime.Now && DateTime.Now < endTime)
            {
                return true;
            }

            return false;
        }
        public static bool IsInCanDoTime(DateTime start, DateTime end)
        {
            if (start < DateTime.Now && DateTime.Now < end)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Expects at least six values in the order year, month, day, hour, minute, second; any
        /// further entries are ignored.
        /// </summary>
        public static DateTime ListToTime(List<int> list)
        {
            // Too few values logs an error and returns default(DateTime), which is
            // DateTime.MinValue.
            if (list.Count < 6)
            {
                Debug.LogError("列表时间条件不足！");
                return default;
            }

            //年
            int year = list[0] < 0 ? DateTime.Now.Year : list[0],
                //月
                month = list[1] < 0 ? DateTime.Now.Month : list[1],
                day = list[2] < 0 ? DateTime.Now.Day : list[2],
                hour = list[3] < 0 ? DateTime.Now.Hour : list[3],
                minute = list[4] < 0 ? DateTime.Now.Minute : list[4],
                second = list[5] < 0 ? DateTime.Now.Second : list[5];
            // A negative entry takes the current value of that part, so [-1,-1,-1,20,0,0] means
            // 20:00:00 today. The DateTime constructor throws on out-of-range parts such as month
            // 13.
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// 检查是否可重置
        /// </summary>
        /// <param name="lastDoTime"></param>
        /// <returns></returns>
        public static bool CanRefreshDo(DateTime lastDoTime)
        {
            // True when the last action happened before the most recent 05:00 boundary.
            return lastDoTime < GetPreRefreshTime();
        }

        /// <summary>
        /// 获取前一个重置的时间
        /// </summary>
        /// <returns></returns>
        public static DateTime GetPreRefreshTime()
        {
            // Starts from 05:00 today and steps back one day if that time is still ahead. At 03:00
            // the result is 05:00 yesterday; at 06:00 it is 05:00 today.
            DateTime refreshTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 5, 0, 0);
            if (DateTime.Now < refreshTime)
            {
                refreshTime = refreshTime.AddDays(-1);
            }
            return refreshTime;
        }
    }

}
