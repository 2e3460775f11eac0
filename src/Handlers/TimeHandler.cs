/*
 * Runs an action once on a thread-pool thread after the given milliseconds; disposing the returned
 * timer before then cancels it.
 */
using System;
using System.Timers;

namespace Edibles.Core.Handlers
{
    public static class TimeHandler
    {
		public static IDisposable SetTimout(Action method, int timeout)
		{
			var timer = new Timer(timeout);
            timer.Elapsed += (object se, System.Timers.ElapsedEventArgs ea) => method.Invoke();
            timer.AutoReset = false;
            timer.Enabled = true;
            timer.Start();

            return timer;
		}
    }
}
