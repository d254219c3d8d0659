/*
 * A timeline tick that raises OnTickExecuted when its time comes, so that game code can react to a
 * point on a timeline. Subscriptions go through locked accessors onto a private delegate, and
 * Execute invokes that delegate and then marks the tick executed.
 */
using System;
using System.Runtime.CompilerServices;

namespace SymeMex
{
    public class ThrowEventTickEvent : TickEvent
    {
        public class OnTickExecutedEventArgs : EventArgs
        {

        }

        public delegate void OnTickExecutedHandler(object o, OnTickExecutedEventArgs e);
        OnTickExecutedHandler onTickExecuted;

        public event OnTickExecutedHandler OnTickExecuted
        {
            // Synchronized locks on this instance, so adds and removes from different threads
            // cannot lose a subscription.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                onTickExecuted += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                onTickExecuted -= value;
            }
        }

        TimeLinesManager timelinesmanager;

        public bool ExecuteOnce = true;

        double time;
        TickType type;
        bool executed;

        public double Time
        {
            get { return time; }
            set { time = value; }
        }

        public TickType Type
        {
            get { return type; }
            set { type = value; }
        }

        public bool Executed
        {
            get { return executed; }
            set { executed = value; }
        }

        public ThrowEventTickEvent(TimeLinesManager tlm, double time)
        {
            timelinesmanager = tlm;
            Time = time;
        }

        /// <summary>
        /// The two-argument constructor leaves Type at the enum's default value.
        /// </summary>
        public ThrowEventTickEvent(TimeLinesManager tlm, TickType ticktype, double time)
        {
            timelinesmanager = tlm;
            Time = time;
            Type = ticktype;
        }

        public void Execute()
        {
            // Copying to a local first keeps a concurrent removal from turning the delegate null
            // between the check and the call. If a handler throws, Executed stays false.
            OnTickExecutedHandler handler = onTickExecuted;
            if (handler != null)
                handler(this, new OnTickExecutedEventArgs());
            Executed = true;
        }
    }
}
