/*
 * Keeps a registry of handlers, each tied to an owner object and either an integer ID or a string
 * name, plus a queue of pending firings. A handler is indexed by owner for bulk removal and by ID
 * or name for lookup. RunEvent and RunNewEvent never call handlers themselves; they enqueue GEvent
 * wrappers, and a caller must drain the queue with RunData_Get and call Run on each. The registry
 * and the queue have separate locks.
 */
using System;
using System.Collections.Generic;
namespace FENDEZA
{
    public class GEventM
    {
        static GEventM _i;
        public static GEventM I
        {
            get
            {
                if (_i == null)
                    _i = new GEventM();
                return _i;
            }
        }

        /// <summary>
        /// Replaces the shared instance with an empty one, dropping every registration and queued
        /// event for later users of I; code holding the old instance still sees its data.
        /// </summary>
        public static void Dispose()
        {
            _i = new GEventM();
        }
        /// <summary>
        /// 运行事件队列
        /// </summary>
        public Queue<GEvent> _runData = new Queue<GEvent>();
        object _lock_runData = new object();


        /// <summary>
        /// Per-owner flag set true whenever a handler for that owner is registered and removed with
        /// the owner; unknown owners read as false.
        /// </summary>
        Dictionary<object, bool> _data_enable = new Dictionary<object, bool>();
        Dictionary<object, List<GEventRun>> _data_owner = new Dictionary<object, List<GEventRun>>();
        Dictionary<string, List<GEventRun>> _data_eventName = new Dictionary<string, List<GEventRun>>();
        Dictionary<int, List<GEventRun>> _data_eventID = new Dictionary<int, List<GEventRun>>();
        object _lockObj = new object();
        Queue<GEventRun> _tp_run = new Queue<GEventRun>();

        /// <summary>
        /// Returns null when nothing is queued, otherwise the oldest event, first in first out.
        /// </summary>
        public GEvent RunData_Get()
        {
            if (_runData.Count == 0)
                return null;
            lock (_lock_runData)
            {
                return _runData.Dequeue();
            }

        }
        public void RunData_Add(GEventRun d)
        {
            GEvent _event = new GEvent();
            _event._event = d;
            lock (_lock_runData)
            {
                _runData.Enqueue(_event);
            }

        }

        public void EnableEvent(object e, bool bln)
        {
            lock (_lockObj)
            {
                if (_data_enable.ContainsKey(e))
                    _data_enable[e] = bln;
                else
                    _data_enable.Add(e, bln);
            }

        }
        public bool IsEnableEvent(object e)
        {
            lock (_lockObj)
            {
                if (_data_enable.ContainsKey(e))
                    return _data_enable[e];
                return false;
            }
        }

        /// <summary>
        /// Registers by name, leaving _eventID at 0. When an identical registration already exists,
        /// the returned object is not stored and will never run.
        /// </summary>
        public GEventRun AddEvent(object e, string eventName, Action<GEvent> fn, params object[] fArgs)
        {
            GEventRun eventRun = new GEventRun();
            eventRun._owner = e;
            eventRun._eventName = eventName;
            eventRun._fn = fn;
            eventRun._fArgs = fArgs;
            AddEventData(eventRun);
            return eventRun;
        }
        /// <summary>
        /// Registers by ID, leaving _eventName empty, which later routes the handler to the ID
        /// index.
        /// </summary>
        public GEventRun AddEvent(object e, int eventID, Action<GEvent> fn, params object[] fArgs)
        {
            GEventRun eventRun = new GEventRun();
            eventRun._owner = e;
            eventRun._eventID = eventID;
            eventRun._fn = fn;
            eventRun._fArgs = fArgs;
            AddEventData(eventRun);
            return eventRun;
        }
        void AddEventData(GEventRun e)
        {
            lock (_lockObj)
            {
                List<GEventRun> list;
                // Duplicate check within the owner: an existing entry with a positive ID matches
                // on equal ID, any other on equal name, and both only with an equal delegate (same
                // method and target). Example: owner A adding ID 5 with F twice keeps one entry;
                // adding ID 5 with G keeps both.
                if (_data_owner.ContainsKey(e._owner))
                {
                    list = _data_owner[e._owner];
                    for (int i = 0; i < list.Count; i++)
                    {
                        GEventRun p = list[i];
                        if (p._eventID > 0)
                        {
                            if (p._eventID == e._eventID)
                            {
                                if (p._fn == e._fn)
                                    return;
                            }
                        }
                        else if (p._eventName == e._eventName)
                        {
                            if (p._fn == e._fn)
                                return;
                        }
                    }
                }
                else
                {
                    list = new List<GEventRun>();
                    _data_owner[e._owner] = list;
                }

                list.Add(e);

                // The nested lock on _lockObj is fine because C# locks are re-entrant on the same
                // thread.
                EnableEvent(e._owner, true);

                // An empty name marks an ID registration, so a name registration with an empty
                // name lands in the ID index under ID 0.
                if (e._eventName == string.Empty)
                {
                    if (_data_eventID.ContainsKey(e._eventID))
                        list = _data_eventID[e._eventID];
                    else
                    {
                        list = new List<GEventRun>();
                        _data_eventID[e._eventID] = list;
                    }

                    list.Add(e);
                }
                else
                {
                    if (_data_eventName.ContainsKey(e._eventName))
                        list = _data_eventName[e._eventName];
                    else
                    {
                        list = new List<GEventRun>();
                        _data_eventName[e._eventName] = list;
                    }

                    list.Add(e);
                }

            }
        }
        /// <summary>
        /// Removes the owner's handlers from all three indexes and drops its enable flag. Lists in
        /// the ID and name indexes stay even when emptied, and firings already queued still run.
        /// </summary>
        public void RemoveEventByOwner(object e)
        {
            lock (_lockObj)
            {
                if (!_data_owner.ContainsKey(e))
                    return;
                List<GEventRun> list = _data_owner[e];
                _data_owner.Remove(e);

                if (_data_enable.ContainsKey(e))
                    _data_enable.Remove(e);

                GEventRun eventRun;

                for (int i = 0; i < list.Count; i++)
                {
                    eventRun = list[i];

                    if (eventRun._eventName == string.Empty)
                    {
                        if (_data_eventID.ContainsKey(eventRun._eventID))
                        {
                            _data_eventID[eventRun._eventID].Remove(eventRun);
                        }
                    }
                    else
                    {
                        if (_data_eventName.ContainsKey(eventRun._eventName))
                        {
                            _data_eventName[eventRun._eventName].Remove(eventRun);
                        }
                    }
                }

            }
        }
        public void RunEvent(int eventID)
        {
            List<GEventRun> list;
            lock (_lockObj)
            {
                if (!_data_eventID.ContainsKey(eventID))
                    return;
                list = _data_eventID[eventID];
            }


            for (int i = 0; i < list.Count; i++)
            {
                GEventRun eventRun = list[i];
                // The registration itself is queued, so the handler sees whatever _runArgs that
                // object carries, null unless set elsewhere.
                RunData_Add(eventRun);
            }

        }
        public void RunNewEvent(int eventID, params object[] runArgs)
        {
            List<GEventRun> list;
            lock (_lockObj)
            {
                if (!_data_eventID.ContainsKey(eventID))
                    return;
                list = _data_eventID[eventID];
            }


            for (int i = 0; i < list.Count; i++)
            {
                GEventRun eventRun = list[i];
                // Each firing gets its own copy carrying runArgs, so two firings with different
                // arguments do not overwrite each other; the copy shares the registration's _fArgs
                // array.
                GEventRun e = new GEventRun();
                e._eventID = eventRun._eventID;
                e._eventName = eventRun._eventName;
                e._fArgs = eventRun._fArgs;
                e._runArgs = runArgs;
                e._fn = eventRun._fn;
                e._owner = eventRun._owner;

                RunData_Add(e);
            }
        }
    }

    /// <summary>
    /// One registered handler: _fArgs are fixed at registration, _runArgs are per firing, and an
    /// empty _eventName marks an ID-based entry.
    /// </summary>
    public class GEventRun
    {
        public object _owner;
        public int _eventID;
        public string _eventName = string.Empty;
        public Action<GEvent> _fn;
        public object[] _fArgs;
        public object[] _runArgs;
        public void Run(GEvent e)
        {
            if (_fn != null)
                _fn(e);
        }
    }


}
