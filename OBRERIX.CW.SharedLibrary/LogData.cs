/*
 * Buffers log messages per integer log type and hands them in batches to DumpMessageEvent from a
 * background thread. Each LogData sets how many seconds its type waits between hand-overs.
 * LogThread polls once a second and copies and clears each due buffer under _logLock before
 * raising the event. A type must be registered with CreateLogType before AddLog keeps its
 * messages. Close flushes every pending buffer regardless of due time and then stops the loop.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace OBRERIX.CW.SharedLibrary
{
    public class LogData
    {
        /// <summary>
        /// Seconds, as passed to DateTime.AddSeconds.
        /// </summary>
        private int _dumpInterval;
        public DateTime DumpMessageTime { get { return _dumpMessageTime; } }
        private DateTime _dumpMessageTime;
        public List<LogMessage> Messages { get { return _messages; } }
        /// <summary>
        /// Null until the first AddMessage, so readers check for null as well as a zero count.
        /// </summary>
        private List<LogMessage> _messages;

        public LogData(int dumpInterval)
        {
            _dumpInterval = dumpInterval;
            // The first due time is one interval from now. Run moves it one interval past each dump.
            _dumpMessageTime = DateTime.Now.AddSeconds(dumpInterval);
        }

        /// <summary>
        /// Measured from the time of the dump, not from the previous due time. With a 10-second
        /// interval, a dump found due at t+11 sets the next due time to t+21.
        /// </summary>
        public void SetNextDumpTime()
        {
            _dumpMessageTime = DateTime.Now.AddSeconds(_dumpInterval);
        }

        public void AddMessage(LogMessage message)
        {
            if (_messages == null)
                _messages = new List<LogMessage>();
            _messages.Add(message);
        }
    }

    public class LogMessage
    {
        public string Message;
    }

    public class LogThread
    {
        /// <summary>
        /// Raised with the log type and a new copy of its messages, from Run on the log thread or
        /// from Close on the caller's thread. Both hold _logLock while raising it, so AddLog and
        /// CreateLogType calls from other threads wait for the handlers.
        /// </summary>
        public event Action<int, List<LogMessage>> DumpMessageEvent;
        private bool _running;
        private Thread _thread;

        private Dictionary<int, LogData> _logs;
        private object _logLock = new object();

        public void Initial()
        {
            // A second call while running does nothing, so only one polling thread is started.
            if (_running)
                return;

            _running = true;
            _thread = new Thread(Run);
            _thread.Start();
        }

        /// <summary>
        /// 關閉Log執行緒
        /// 並且傾印記憶體中尚未記錄的
        /// </summary>
        public void Close()
        {
            if (!_running)
                return;

            //先傾印一次記憶體
            if (_logs != null)
            {
                if (DumpMessageEvent != null)
                {
                    lock (_logLock)
                    {
                        foreach (var one in _logs)
                        {
                            if (one.Value.Messages == null ||
                                one.Value.Messages.Count == 0)
                            {
                                continue;
                            }

                            // Close hands over a copy and clears the messages, so Run does not hand them over again.
                            List<LogMessage> list = new List<LogMessage>(one.Value.Messages);
                            one.Value.Messages.Clear();

                            DumpMessageEvent(one.Key, list);
                        }
                    }
                }
            }
            // Run checks this flag before each pass, so its thread ends after its current
            // one-second sleep.
            _running = false;
        }
        /// <summary>
        /// A type that is already registered keeps its first LogData, and the new one is ignored.
        /// </summary>
        public void CreateLogType(int logType, LogData data)
        {
            lock (_logLock)
            {
                if (_logs == null)
                    _logs = new Dictionary<int, LogData>();

                if (_logs.ContainsKey(logType))
                    return;

                _logs.Add(logType, data);
            }
        }
        /// <summary>
        /// Messages for an unregistered type are dropped silently.
        /// </summary>
        public void AddLog(int logType, LogMessage message)
        {
            lock (_logLock)
            {
                if (_logs == null || !_logs.ContainsKey(logType))
                    return;

                _logs[logType].AddMessage(message);
            }
        }

        private void Run()
        {
            while (_running)
            {
                if (_logs != null)
                {
                    if (DumpMessageEvent != null)
                    {
                        lock (_logLock)
                        {
                            foreach (var one in _logs)
                            {
                                if (one.Value.Messages == null ||
                                    one.Value.Messages.Count == 0)
                                {
                                    continue;
                                }

                                //還沒到傾印時間就不傾印記憶體
                                if (DateTime.Now < one.Value.DumpMessageTime)
                                {
                                    continue;
                                }

                                //用副本傾印記憶體資料
                                List<LogMessage> list = new List<LogMessage>(one.Value.Messages);
                                one.Value.Messages.Clear();
                                // The due time moves only on a dump. A type that sat idle past its
                                // due time dumps its next message at the first poll.
                                one.Value.SetNextDumpTime();

                                DumpMessageEvent(one.Key, list);
                            }
                        }
                    }
                }

                // Sets the granularity, so a buffer is handed over up to about a second after it
                // falls due.
                Thread.Sleep(1000);
            }
        }
    }
}
