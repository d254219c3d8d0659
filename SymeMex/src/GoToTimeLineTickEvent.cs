/*
 * A timeline tick that, when executed, makes the manager switch to a destination timeline,
 * applying that timeline's restart rule.
 */
using System;
namespace SymeMex
{
    public class GoToTimeLineTickEvent : TickEvent
    {
        TimeLinesManager timelinesmanager;
        TimeLine DestinationTimeLine;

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

        /// <summary>
        /// The three-argument constructor leaves Type at the enum's default value.
        /// </summary>
        public GoToTimeLineTickEvent(TimeLinesManager tlm, TimeLine destTimeline, double time)
        {
            timelinesmanager = tlm;
            DestinationTimeLine = destTimeline;
            Time = time;
        }

        public GoToTimeLineTickEvent(TimeLinesManager tlm, TimeLine destTimeline, TickType ticktype, double time)
        {
            timelinesmanager = tlm;
            DestinationTimeLine = destTimeline;
            Time = time;
            Type = ticktype;
        }

        public void Execute()
        {
            // The switch happens inside the old timeline's Update loop, so its remaining events
            // are still checked this frame, and the destination first advances on the manager's
            // next Update.
            timelinesmanager.SetCurrentTimeLine(DestinationTimeLine);
            Executed = true;
        }
    }
}
