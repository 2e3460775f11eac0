// Stand-in for the Android platform (Android.OS with the main looper, Android.Net, Android.Text), written for this app.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public void PutString(string key, string value)
        {
            strings[key] = value;
        }

        public string GetString(string key)
        {
            return strings.TryGetValue(key, out var value) ? value : null;
        }
    }

    // The main looper: one UI thread runs posted work in order; async void methods of the app count as outstanding work.
    internal static class Looper
    {
        static readonly object gate = new object();
        static readonly Queue<Action> queue = new Queue<Action>();
        static int operations;

        internal static readonly SynchronizationContext Context = new UiContext();

        internal static void Post(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        // Runs work until nothing is queued, no async void operation is outstanding and no layout is pending
        // (and, with a deadline, until then). A stuck operation is given up on after a minute without progress.
        internal static void Run(DateTime? until = null)
        {
            var progress = DateTime.UtcNow;
            while (!App.Phone.Closed)
            {
                Action next = null;
                lock (gate)
                {
                    if (queue.Count > 0)
                        next = queue.Dequeue();
                }
                if (next != null)
                {
                    next();
                    progress = DateTime.UtcNow;
                    continue;
                }
                if (Widget.Spinner.Layout())
                    continue;

                var now = DateTime.UtcNow;
                var waiting = Volatile.Read(ref operations) > 0 && now - progress < TimeSpan.FromMinutes(1);
                if (!waiting && !(until > now))
                    return;
                lock (gate)
                {
                    if (queue.Count == 0)
                        Monitor.Wait(gate, 50);
                }
            }
        }

        sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                Looper.Post(() => d(state));
            }

            public override void OperationStarted()
            {
                Interlocked.Increment(ref operations);
            }

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref operations);
                lock (gate)
                    Monitor.PulseAll(gate);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        Uri(string text)
        {
            Boxed = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }
    }
}

namespace Android.Text
{
    public static class Html
    {
        // The text without its tags.
        public static Java.Lang.ICharSequence FromHtml(string source)
        {
            var text = Regex.Replace(source, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            return new Java.Lang.String(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")));
        }
    }
}
