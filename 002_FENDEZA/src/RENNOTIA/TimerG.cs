/*
 * Schedules repeating callbacks on unscaled time. Entries are kept in a list sorted by next run
 * time, so Update can stop at the first entry not yet due. Add computes the first run time and
 * inserts the entry in order. Update fires due entries and reschedules each by removing and
 * reinserting it. Finished or flagged entries are recycled into a static pool that GetItem and
 * RecycleItem share across all instances. Remove only flags an entry, which is dropped when Update
 * reaches it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class TimerG
    {
        public class TimerGData
        {
            public float _firstTime;//第一次间隔时间
            public float _interval;//间隔执行时间时间
            /// <summary>
            /// A count above zero limits the runs; zero or less repeats until the entry is removed.
            /// </summary>
            public int _runCount;//执行次数
            public Action<TimerGData> _runFn;//执行的方法
            public float _nextTime;//下次执行的时间
            public bool isRemove;
            public object _ex;
            public object[] _exs;
            public UnityEngine.Object _exU;
            public UnityEngine.Object[] _exUs;
        }

        /// <summary>
        /// Kept in ascending _nextTime order. Within this class, AddTimerG is the only code that
        /// inserts entries.
        /// </summary>
        public List<TimerGData> _timerGs = new List<TimerGData>();

        /// <summary>
        /// Callers adding a TimerGData directly must set _firstTime and _interval before this,
        /// because _nextTime is computed here.
        /// </summary>
        public void Add(TimerGData d)
        {
            // A negative _firstTime falls back to one interval, and zero schedules the first run
            // for the next moment unscaled time moves past now. Time.unscaledTime ignores
            // Time.timeScale, so slowing or stopping time scale does not delay these timers.
            if (d._firstTime >= 0)
                d._nextTime = Time.unscaledTime + d._firstTime;
            else
                d._nextTime = Time.unscaledTime + d._interval;
            AddTimerG(d);
        }
        /// <summary>
        /// Takes a pooled entry and returns it as the handle for Remove. With interval 2 and
        /// runCount 3 added at time 10, the callback runs just after 10, 12 and 14, and the entry
        /// is then recycled.
        /// </summary>
        public TimerGData Add(float interval, int runCount, Action<TimerGData> runFn, float firstInterval = 0)
        {
            TimerGData data = GetItem();
            data._interval = interval;
            data._runCount = runCount;
            data._runFn = runFn;
            data._firstTime = firstInterval;
            Add(data);
            return data;
        }

        /// <summary>
        /// Inserts before the first entry with a later time, so equal times keep insertion order.
        /// Times [1,3,3] plus 3 gives [1,3,3,3]; plus 2 gives [1,2,3,3].
        /// </summary>
        void AddTimerG(TimerGData d)
        {
            if (_timerGs.Count == 0)
                _timerGs.Add(d);
            else
            {
                for (int i = 0; i < _timerGs.Count; i++)
                {
                    if (d._nextTime < _timerGs[i]._nextTime)
                    {
                        _timerGs.Insert(i, d);
                        break;
                    }
                    else if (i == _timerGs.Count - 1)
                    {
                        _timerGs.Add(d);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only sets the flag. The entry leaves the list and returns to the pool when an Update
        /// scan reaches it, which happens only after every earlier entry is due.
        /// </summary>
        public void Remove(TimerGData timerGData)
        {
            timerGData.isRemove = true;
        }

        public void Clear()
        {
            _timerGs.Clear();
        }

        private TimerGData _temp;
        private int _i;
        public void Update()
        {
            // Sorted order lets the scan end at the first entry that is not yet due.
            for (_i = 0; _i < _timerGs.Count; _i++)
            {
                _temp = _timerGs[_i];
                if (_temp.isRemove)
                {
                    _timerGs.RemoveAt(_i);
                    _i--;
                    RecycleItem(_temp);
                }
                else if (Time.unscaledTime > _temp._nextTime)
                {
                    // Strict > means an entry due exactly now waits for a later frame.
                    if (_temp._runFn != null)
                        _temp._runFn(_temp);
                    _temp._nextTime += _temp._interval;
                    // A zero interval runs once a frame: its next time is now, not yet passed.
                    if (_temp._interval <= 0)
                        _temp._nextTime = Time.unscaledTime;
                    // The callback may have cleared or shrunk the list; then the index is past the
                    // end and the pass ends.
                    if (_i >= _timerGs.Count)
                    {
                        return;
                    }
                    // The entry is taken out and, unless its runs are used up, reinserted by its
                    // new time. _i-- keeps the scan on whichever entry moved into this slot.
                    _timerGs.RemoveAt(_i);
                    _i--;
                    // Only positive counts tick down: runCount 1 runs once and is then recycled,
                    // while 0 or a negative count never reaches recycling here.
                    if (_temp._runCount > 0)
                    {
                        _temp._runCount--;
                        if (_temp._runCount <= 0)
                        {
                            RecycleItem(_temp);
                            continue;
                        }
                    }
                    AddTimerG(_temp);
                }
                else
                {
                    return;
                }
            }
        }
        #region cache
        /// <summary>
        /// A static pool shared by every TimerG; the lock serializes access to the queue across
        /// threads.
        /// </summary>
        private static Queue<TimerGData> _cache_ds = new Queue<TimerGData>();
        public static TimerGData GetItem()
        {
            lock (_cache_ds)
            {
                if (_cache_ds.Count > 0)
                {
                    return _cache_ds.Dequeue();
                }
            }
            return new TimerGData();
        }

        public static void RecycleItem(TimerGData d)
        {
            // Every field is reset, so a reused entry carries no old callback, payload or removal
            // flag.
            d._firstTime = 0;
            d._interval = 0;
            d._runCount = 0;
            d._runFn = null;
            d._nextTime = 0;
            d.isRemove = false;
            d._ex = null;
            d._exs = null;
            d._exU = null;
            d._exUs = null;
            lock (_cache_ds)
            {
                _cache_ds.Enqueue(d);
            }
        }
        #endregion
    }
}
