/*
 * Declares a timed event with a tick type, an Executed flag, a time and Execute; the Tick value is
 * another name for TickOnce.
 */
using System;

namespace SymeMex
{
    public interface TickEvent
    {
        TickType Type { get; set; }
        bool Executed { get; set; }
        double Time { get; set; }

        void Execute();
    }

    public enum TickType
    {
        TickOnce, TickRepeat,
        Tick = TickOnce
    }
}
