/*
 * Tweens one float over time. A move stores start, end and a time window in ValueChange. Each
 * Update call takes the current time and eases Value between start and end with a quadratic in-out
 * curve. Further targets wait in the Values queue and start one after another, each beginning at
 * the time of the Update that finished the one before. CurrentTime keeps the last time passed to Begin
 * or Update, and that is the start time used when a move is set.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace SymeMex
{
    public class FloatManager : Animation
    {
        public float Value { get; set; }
        public float StartTime { get; set; }
        public AnimationState State { get; set; }
        /// <summary>
        /// Pending moves run in first-in, first-out order after the current one ends; MoveTo and
        /// MoveFromTo without keepothers set to true discard them.
        /// </summary>
        public Queue<Move<float>> Values = new Queue<Move<float>>();
        public float CurrentTime = 0;
        public Change<float> ValueChange;
        public bool Moving = false;
        //constructors
        public FloatManager(float value)
        {
            Value = value;
            ValueChange = new Change<float>(Value, Value, 0);
            StartTime = 0;
            State = AnimationState.NotStarted;
        }

        //animation methods
        public void MoveTo(float value, float length, bool keepothers)
        {
            // With keepothers false the queue is dropped, so only this move remains. The move
            // starts from the current Value and at CurrentTime, so call Begin or Update with the current
            // time first.
            if (!keepothers)
            {
                Values.Clear();
            }
            ValueChange.Set(Value, value, length, CurrentTime);
            Moving = true;
        }
        public void MoveTo(float value, float length)
        {
            Values.Clear();
            ValueChange.Set(Value, value, length, CurrentTime);
            Moving = true;

        }
        public void MoveFromTo(float fromvalue, float tovalue, float length, bool keepothers)
        {
            // Setting Value first makes the tween start from fromvalue rather than from wherever
            // the previous tween had reached.
            Value = fromvalue;
            if (!keepothers)
            {
                Values.Clear();
            }
            ValueChange.Set(Value, tovalue, length, CurrentTime);
            Moving = true;

        }
        public void MoveFromTo(float fromvalue, float tovalue, float length)
        {
            MoveFromTo(fromvalue, tovalue, length, false);
        }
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
                // Once time passes Last, the value snaps to End, so a late frame never overshoots.
                // The next queued move then starts from that End at this CurrentTime.
                if (Current > ValueChange.Last)
                {
                    Value = ValueChange.End;
                    Moving = false;
                    if (Values.Count > 0)
                    {
                        Move<float> temp = Values.Dequeue();
                        MoveTo(temp.Value, temp.Length, true);
                    }
                }
                else
                {
                    // Turns elapsed time into a 0..1 fraction and eases with duration 1. For
                    // example, First 2, Last 4 and Current 3 give Time 0.5, and QuadInOut returns
                    // Start plus half the change.
                    float Time = (Current - ValueChange.First) / (ValueChange.Last - ValueChange.First);
                    Value = Easings.QuadInOut(Time, ValueChange.Start, ValueChange.End - ValueChange.Start, 1);
                }
            }
            else
            {
                // An idle manager picks up a move added by AddMove on its next Update.
                if (Values.Count > 0)
                {
                    Move<float> temp = Values.Dequeue();
                    MoveTo(temp.Value, temp.Length, true);
                }
            }

        }
    }
    
}
