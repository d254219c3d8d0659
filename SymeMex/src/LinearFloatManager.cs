/*
 * Animates a single float linearly over time, as an Animation driven by the manager's clock. A
 * move runs from the current Value to a target. ValueChange holds the start and end values plus
 * the First and Last times that Update interpolates between. Further moves wait in a queue and
 * start from wherever Value is, either when the current move finishes or when nothing is moving.
 * Nothing in this class sets State to Ended, so the manager keeps updating it until other code
 * does.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public class LinearFloatManager : Animation
    {
        public Queue<Move<float>> Values = new Queue<Move<float>>();
        public float CurrentTime;
        public Change<float> ValueChange;
        public bool Moving;

        public float StartTime { get; set; }
        public AnimationState State { get; set; }

        public float Value { get; set; }

        public LinearFloatManager(float value)
        {
            Value = value;

            ValueChange = new Change<float>(Value, Value, 0);
            StartTime = 0;
            State = AnimationState.NotStarted;
        }

        /// <summary>
        /// Either way the current move is replaced, starting from Value as it is now. With
        /// keepothers false, queued moves are dropped; with true, they run after this move.
        /// </summary>
        public void MoveTo(float value, float length, bool keepothers)
        {
            if (!keepothers)
                Values.Clear();
            // CurrentTime is the time last seen from the clock, so a new move starts at the current
            // time.
            ValueChange.Set(Value, value, length, CurrentTime);

            Moving = true;
        }

        public void MoveTo(float value, float length)
        {
            Values.Clear();
            ValueChange.Set(Value, value, length, CurrentTime);

            Moving = true;
        }

        /// <summary>
        /// Value jumps to fromvalue immediately, before the move is set up.
        /// </summary>
        public void MoveFromTo(float fromvalue, float tovalue, float length, bool keepothers)
        {
            this.Value = fromvalue;
            if (!keepothers)
                Values.Clear();
            ValueChange.Set(Value, tovalue, length, CurrentTime);

            Moving = true;
        }

        public void MoveFromTo(float fromvalue, float tovalue, float length)
        {
            MoveFromTo(fromvalue, tovalue, length, false);
        }

        /// <summary>
        /// Queued moves do not start here. Update starts the next one when idle or when the current
        /// move ends.
        /// </summary>
        public void AddMove(float value, float length)
        {
            Values.Enqueue(new Move<float>(value, length));
        }

        public void Begin(float Current)
        {
            CurrentTime = Current;
            State = AnimationState.Animating;
        }

        public void Update(float Current)
        {
            CurrentTime = Current;
            if (Moving)
            {
                // The comparison is strict, so at exactly Last the move still interpolates and
                // reaches Percentage 1.
                if (Current > ValueChange.Last)
                {
                    // Value snaps to the exact end. The next queued move starts in this same frame
                    // from that value, timed from the CurrentTime set above.
                    Value = ValueChange.End;
                    Moving = false;
                    if (Values.Count != 0)
                    {
                        Move<float> next = Values.Dequeue();
                        MoveTo(next.Value, next.Length, true);
                    }
                }
                else
                {
                    // With First 5 and Last 7, Current 6 gives Percentage 0.5. Easings.Linear
                    // takes this as the time over a duration of 1, with Start as the base and End
                    // minus Start as the change.
                    float Percentage = (Current - ValueChange.First) / (ValueChange.Last - ValueChange.First);
                    Value = Easings.Linear(Percentage, ValueChange.Start, ValueChange.End - ValueChange.Start, 1);

                }
            }
            else
            {
                if (Values.Count != 0)
                {
                    Move<float> next = Values.Dequeue();
                    MoveTo(next.Value, next.Length, true);
                }
            }
        }
    }
}
