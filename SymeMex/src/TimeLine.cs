/*
 * Advances a clock in seconds and fires tick events whose time has come: one-shot ticks fire once,
 * and repeating ticks fire near each multiple of their period.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public class TimeLine
    {
        public double CurrentTime;

        public TimeLineStartType StartType;

        public List<TickEvent> TickEvents = new List<TickEvent>();

        public TimeLine()
        {

        }

        public TimeLine(TimeLineStartType startType)
        {
            StartType = startType;
        }

        public void Update(GameTime gametime)
        {
            CurrentTime += gametime.ElapsedGameTime.TotalSeconds;

            foreach (TickEvent tick in TickEvents)
            {
                if (tick.Type == TickType.Tick && tick.Executed == false)
                {
                    if (tick.Time <= CurrentTime)
                    {
                        tick.Execute();
                    }
                }
                else if (tick.Type == TickType.TickRepeat)
                {
                    // Fires when the time since the last multiple is under this frame's step, so
                    // one frame a period fires; with period 2 and 1/60 s frames, 4.01 fires but
                    // 4.03 does not.
                    if (CurrentTime % tick.Time < gametime.ElapsedGameTime.TotalSeconds)
                    {
                        tick.Execute();
                    }
                }
            }
        }

        public void Restart()
        {
            // Only the clock resets; Executed flags stay set, so one-shot ticks that already fired
            // do not fire again.
            CurrentTime = 0;
        }
    }
}
