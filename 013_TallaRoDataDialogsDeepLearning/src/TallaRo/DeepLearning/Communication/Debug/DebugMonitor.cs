/*
 * Keeps a bounded, thread-safe log of debug events for the console. RecordEvent turns a string,
 * server message or client message into an event, which gives a colored one-line summary, child
 * lines and full text. Each event is stored with its time. Readers take Lock, read Events, then
 * UnLock, because Events exposes the live list rather than a copy.
 */
using Common;
using Locomotive.CommunicationProtocol;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace TallaRo.DeepLearning.Communication.Debug
{
    internal static class DebugMonitor
    {
        /// <summary>
        /// Guards events; RecordEvent, the Events getter and Lock/UnLock all use it, and Monitor
        /// reentrancy lets Events be read while Lock is held.
        /// </summary>
        static object locker = new object();
        private static List<MonitorEntry> events = new List<MonitorEntry>();

        internal interface IEvent
        {
            string[] Children { get; }
            string Short { get; }
            string Pretty { get; }
            Color Color { get; }
        }

        internal class MonitorEntry
        {
            public DateTime Time;
            public IEvent Event;

            public MonitorEntry(DateTime time, IEvent @event)
            {
                Time = time;
                Event = @event;
            }
        }

        class StringEvent : IEvent
        {
            public string Value { get; set; }
            public string[] Children { get { return new string[0]; } }
            public string Short { get { return "[MESG] " + Value; } }
            public Color Color { get { return Color.Black; } }
            public string Pretty { get { return Value; } }

            public StringEvent(string value)
            {
                Value = value;
            }
        }

        /// <summary>
        /// Parses the message text as a JSON object in the constructor, so a message whose ToString
        /// is not a JSON object throws there.
        /// </summary>
        abstract class ProtoEvent<T> : IEvent
        {
            private string prettyPrinted;
            private List<string> children = new List<string>();
            public readonly T Value;
            public string[] Children { get { return children.ToArray(); } }
            public abstract string Short { get; }
            public abstract Color Color { get; }
            public string Pretty => prettyPrinted;
            /// <summary>
            /// The message text cut to at most 80 characters, e.g. a 200-character message shows
            /// its first 80.
            /// </summary>
            protected string ShortValue { get { string str = this.Value.ToString(); return str.Substring(0, Math.Min(str.Length, 80)); } }

            public ProtoEvent(T value)
            {
                Value = value;
                ParseData(value);
            }

            protected void ParseData(Object data)
            {
                string json = JsonConvert.SerializeObject(JObject.Parse(data.ToString()), Formatting.Indented);
                // Each non-empty line of the indented JSON becomes one child entry in the console
                // tree.
                string[] jsonParts = json.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                prettyPrinted = json;
                children.AddRange(jsonParts);
            }
        }

        class ClientEvent : ProtoEvent<ClientMessage>
        {
            public override string Short { get { return "[SEND] " + ShortValue; } }
            public override Color Color { get { return Color.DarkBlue; } }

            public ClientEvent(ClientMessage value) : base(value) { }
        }

        class ServerEvent : ProtoEvent<ServerMessage>
        {
            public override string Short { get { return "[RECV] " + ShortValue; } }
            public override Color Color { get { return Color.DarkGreen; } }

            public ServerEvent(ServerMessage value) : base(value) { }
        }

        internal static void RecordEvent(object obj)
        {
            lock (locker)
            {
                IEvent ev = null;
                // Strings are checked first, then server messages, then client messages; anything
                // else is logged by its ToString.
                if (obj is string str)
                    ev = new StringEvent(str);
                else if (obj is ServerMessage message)
                    ev = new ServerEvent(message);
                else if (obj is ClientMessage clientMessage)
                    ev = new ClientEvent(clientMessage);
                else
                    ev = new StringEvent("Unknown event " + obj.ToString());

                // Drops the oldest entry once there are more than 500, so the list holds at most
                // 501 entries.
                if (events.Count > 500)
                {
                    events.RemoveAt(0);
                }
                events.Add(new MonitorEntry(DateTime.Now, ev));
            }
        }

        internal static IList<MonitorEntry> Events {
            get {
                // AsReadOnly wraps the live list, so the lock here does not cover later
                // enumeration; callers need Lock/UnLock.
                lock (locker) { return events.AsReadOnly(); }
            }
        }

        internal static void Lock()
        {
            Monitor.Enter(locker);
        }

        internal static void UnLock()
        {
            Monitor.Exit(locker);
        }
    }
}
