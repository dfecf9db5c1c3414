using System;
using System.Timers;

namespace App.Dashboard
{
    /// <summary>
    /// The tray notifier's offer countdown: from 00:59:59, one second a tick. Each tick reports the time
    /// left as hh:mm:ss; at zero the timer stops and reports that the countdown ran out.
    /// </summary>
    public sealed class CountdownTimer
    {
        private readonly Timer timer = new Timer(1000);

        public TimeSpan TimeLeft = new TimeSpan(0, 59, 59);

        public event Action<string> TimerElapsedEvent;

        public event Action CountdownElapsedEvent;

        public CountdownTimer()
        {
            timer.Elapsed += delegate { Tick(); };
        }

        public void PerformAction()
        {
            timer.Start();
        }

        public void CloseThis()
        {
            timer.Stop();
        }

        public void Tick()
        {
            TimeLeft -= TimeSpan.FromSeconds(1);
            if (TimerElapsedEvent != null)
            {
                TimerElapsedEvent(TimeLeft.ToString(@"hh\:mm\:ss"));
            }
            if (TimeLeft <= TimeSpan.Zero)
            {
                CloseThis();
                if (CountdownElapsedEvent != null)
                {
                    CountdownElapsedEvent();
                }
            }
        }
    }
}
