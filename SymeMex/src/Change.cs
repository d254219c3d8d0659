/*
 * Plain timing records for interpolation: Change pairs a start and end value with an absolute time
 * window, and Move holds only a target and duration, to be turned into a Change when its turn
 * comes.
 */
namespace SymeMex
{
    /// <summary>
    /// Describes a change from Start to End over Length seconds. It starts at First and ends at
    /// Last, which equals First plus Length, so 2 + 0.5 gives 2.5.
    /// </summary>
    public class Change<T>
    {
        public T Start, End;
        /// <summary>
        /// Last is stored rather than computed, so assigning First or Length directly leaves it
        /// stale; Set keeps the three consistent.
        /// </summary>
        public float First, Last, Length;

        public Change(T start, T end, float length, float first)
        {
            this.Start = start;
            this.End = end;
            this.First = first;
            this.Length = length;
            this.Last = first + length;
        }

        /// <summary>
        /// Without a start time the window begins at 0, so Last equals length.
        /// </summary>
        public Change(T start, T end, float length)
        {
            this.Start = start;
            this.End = end;
            this.First = 0;
            this.Length = length;
            this.Last = length;
        }
        public void Set(T start, T end, float length, float first)
        {
            this.Start = start;
            this.End = end;
            this.First = first;
            this.Length = length;
            this.Last = first + length;
        }
        public void Set(T start, T end, float length)
        {
            this.Start = start;
            this.End = end;
            this.First = 0;
            this.Length = length;
            this.Last = length;
        }
    }

    /// <summary>
    /// Holds no start value or time; LinearFloatManager supplies both when it dequeues the move.
    /// </summary>
    public class Move<T>
    {
        public T Value;
        public float Length;

        public Move(T value, float length)
        {
            Value = value;
            Length = length;
        }
    }
}
