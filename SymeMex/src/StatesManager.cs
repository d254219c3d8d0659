/*
 * Runs a small rule-driven state machine: StatesManager holds the current state and steps it once
 * per Update call, states such as StateMultipleRule check their rules on each step, and each rule
 * tests Condition objects and fires Action objects. Conditions read and actions write shared value
 * boxes, so one action's write is seen by any condition on the same box at its next check.
 * ActionChangeState feeds back into the manager, letting a rule switch the machine to another
 * state.
 */
using System;
using System.Collections.Generic;

namespace SymeMex
{
    public class StatesManager
    {
        /// <summary>
        /// Set only when a change replaces a non-null current state; switching away from null
        /// leaves the earlier value in place.
        /// </summary>
        public State PreviousState;
        public State CurrentState;
        public List<State> States = new List<State>();
        public StatesManager()
        {

        }

        /// <summary>
        /// With begin true the state is entered as by the one-argument overload: Begin runs now and
        /// the flags are reset, so Update needs two warm-up steps before the state runs. With begin
        /// false Begin is skipped and the state is marked Active, so the next Update call already
        /// runs it. Passing null clears the current state, after which Update does nothing.
        /// </summary>
        public void ChangeState(State s, bool begin)
        {
            if (CurrentState != null)
            {
                CurrentState.Active = false;
                PreviousState = CurrentState;
            }
            CurrentState = s;
            if (s != null)
            {
                if (begin)
                {
                    s.Begin();
                    s.Beginning = true;
                    s.Active = false;
                    s.Begun = false;
                }
                else
                {
                    s.Active = true;
                }
            }
        }

        /// <summary>
        /// Equivalent to ChangeState(s, true); ActionChangeState switches states through this
        /// overload.
        /// </summary>
        public void ChangeState(State s)
        {
            if (CurrentState != null)
            {
                CurrentState.Active = false;
                PreviousState = CurrentState;
            }
            CurrentState = s;
            if (s != null)
            {
                s.Begin();
                s.Beginning = true;
                s.Active = false;
                s.Begun = false;
            }
        }

        /// <summary>
        /// Advances the current state one step. The flags form a sequence: after ChangeState(s) the
        /// first call sets Begun, the second clears Beginning and sets Active, and the third is the
        /// first to call s.Update. A state with all three flags false is left untouched.
        /// </summary>
        public void Update()
        {
            if (CurrentState != null)
            {
                if (CurrentState.Active)
                    CurrentState.Update();
                else if (CurrentState.Begun)
                {
                    CurrentState.Beginning = false;
                    CurrentState.Active = true;
                }
                else if (CurrentState.Beginning)
                {
                    CurrentState.Begun = true;
                }
            }
        }
    }

    /// <summary>
    /// Begin seeds TimePassed with the ElapsedGameTime of BaseGame.GameTime at entry rather than
    /// with zero, and each Update adds the current value again; the manager's warm-up steps do not
    /// call Update, so those frames are not added.
    /// </summary>
    public class TimeState : State
    {
        public float TimePassed;
        public bool Active { get; set; }
        public bool Beginning { get; set; }
        public bool Begun { get; set; }

        public TimeState()
        {
            Active = false;
        }

        public void Begin()
        {
            TimePassed = (float)BaseGame.GameTime.ElapsedGameTime.TotalSeconds;
        }

        public void Update()
        {
            TimePassed += (float)BaseGame.GameTime.ElapsedGameTime.TotalSeconds;
        }
    }

    /// <summary>
    /// The constructor sizes the array but leaves every slot null, and Update calls into each slot,
    /// so all slots must be filled before the state is updated. Begin does nothing, so the rules'
    /// own Begin is not called on entry.
    /// </summary>
    public class StateMultipleRule: State
    {
        public Rule[] Rules;
        public bool Active { get; set; }
        public bool Beginning { get; set; }
        public bool Begun { get; set; }

        public StateMultipleRule(int rules)
        {
            Rules = new Rule[rules];
            Active = false;
        }

        public void Begin()
        {
        }

        public void Update()
        {
            // Rules run in array order, so later rules see value changes made by earlier ones in
            // the same step, and the loop goes on after a rule whose action changes state.
            foreach (Rule r in Rules)
            {
                r.CheckAndExecute();
            }
        }
    }

    /// <summary>
    /// Fires every action, in array order, when at least one condition holds. Testing stops at the
    /// first true condition, so later ones are not checked that step, which matters for conditions
    /// whose Check changes them, such as ConditionCountDown. With no conditions the rule never
    /// fires.
    /// </summary>
    public class RuleMultipleOr:Rule
    {
        public Condition[] Conditions;
        public Action[] Actions;

        public RuleMultipleOr(int conditions, int actions)
        {
            Conditions = new Condition[conditions];
            Actions = new Action[actions];
        }

        public void Begin()
        {
            foreach (Condition c in Conditions)
            {
                c.Begin();
            }
        }

        public bool Check()
        {
            foreach (Condition c in Conditions)
            {
                if (c.Check())
                    return true;
            }
            return false;
        }
        public void Execute()
        {
            foreach (Action a in Actions)
            {
                a.Execute();
            }
        }

        public void CheckAndExecute()
        {
            bool ok = false;
            foreach (Condition c in Conditions)
            {
                if (c.Check())
                {
                    ok = true;
                    break;
                }
            }

            if (ok)
            {
                foreach (Action a in Actions)
                {
                    a.Execute();
                }
            }
        }
    }

    /// <summary>
    /// Fires every action only when all conditions hold. Testing stops at the first false
    /// condition, leaving later ones unchecked for that step. With no conditions the check passes,
    /// so the actions run on every call.
    /// </summary>
    public class RuleMultipleAnd : Rule
    {
        public Condition[] Conditions;
        public Action[] Actions;

        public RuleMultipleAnd(int conditions, int actions)
        {
            Conditions = new Condition[conditions];
            Actions = new Action[actions];
        }

        public void Begin()
        {
            foreach (Condition c in Conditions)
            {
                c.Begin();
            }
        }

        public bool Check()
        {
            foreach (Condition c in Conditions)
            {
                if (!c.Check())
                    return false;
            }
            return true;
        }

        public void Execute()
        {
            foreach (Action a in Actions)
            {
                a.Execute();
            }
        }

        public void CheckAndExecute()
        {
            bool ok = true;
            foreach (Condition c in Conditions)
            {
                if (!c.Check())
                {
                    ok = false;
                    break;
                }
            }

            if (ok)
            {
                foreach (Action a in Actions)
                {
                    a.Execute();
                }
            }
        }
    }

    public class RuleSingle : Rule
    {
        public Condition Condition;
        public Action Action;

        public RuleSingle(Condition c, Action a)
        {
            this.Condition = c;
            this.Action = a;
        }

        public void Begin()
        {
            this.Condition.Begin();
        }

        public bool Check()
        {
            return this.Condition.Check();
        }

        public void Execute()
        {
            this.Action.Execute();
        }


        public void CheckAndExecute()
        {
            if (this.Condition.Check())
            {
                this.Action.Execute();
            }
        }
    }

    /// <summary>
    /// CheckAndExecute runs exactly one of the two actions per call, while Execute on its own runs
    /// only ThenAction. ActionEmpty can fill a branch that should do nothing.
    /// </summary>
    public class RuleSingleElse : Rule
    {
        public Condition Condition;
        public Action ThenAction;
        public Action ElseAction;

        public RuleSingleElse(Condition condition, Action thenAction, Action elseAction)
        {
            this.Condition = condition;
            this.ThenAction = thenAction;
            this.ElseAction = elseAction;
        }

        public void Begin()
        {
            this.Condition.Begin();
        }

        public bool Check()
        {
            return this.Condition.Check();
        }

        public void Execute()
        {
            this.ThenAction.Execute();
        }

        public void CheckAndExecute()
        {
            if (this.Condition.Check())
            {
                this.ThenAction.Execute();
            }
            else
            {
                this.ElseAction.Execute();
            }
        }
    }
    
    /// <summary>
    /// The box is read at each Check, so writes made to it after construction are seen.
    /// </summary>
    public class ConditionValueBool : Condition
    {
        ValueBool variable;
        bool value;

        public ConditionValueBool(ValueBool var, bool val)
        {
            variable = var;
            value = val;
        }

        public void Begin()
        {
        }

        public bool Check()
        {
            return (variable.Value.Equals(value));
        }
    }

    public class ConditionValueEquals<T> : Condition
    {
        Value<T> variable;
        T value;

        public ConditionValueEquals(Value<T> var, T val)
        {
            variable = var;
            value = val;
        }

        public void Begin()
        {
        }

        public bool Check()
        {
            return (variable.value.Equals(value));
        }
    }

    /// <summary>
    /// Strictly less: equal values make CompareTo return zero and fail. With a bound of 5, a box
    /// holding 5 gives false and one holding 4 gives true.
    /// </summary>
    public class ConditionValueLess<T> : Condition where T : IComparable
    {
        Value<T> variable;
        T value;

        public ConditionValueLess(Value<T> var, T val)
        {
            variable = var;
            value = val;
        }

        public void Begin()
        {
        }

        public bool Check()
        {
            if (variable.value.CompareTo(value) < 0)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Strictly greater; a box equal to the bound fails.
    /// </summary>
    public class ConditionValueMore<T> : Condition where T : IComparable
    {
        Value<T> variable;
        T value;

        public ConditionValueMore(Value<T> var, T val)
        {
            variable = var;
            value = val;
        }

        public void Begin()
        {
        }

        public bool Check()
        {
            if (variable.value.CompareTo(value) > 0)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Reference box around a value: conditions and actions built on the same instance share it, so
    /// an action's write is visible to those conditions at their next check.
    /// </summary>
    public class Value<T>
    {
        public T value;

        public Value(T v)
        {
            this.value = v;
        }
    }
    public class ValueBool
    {
        public bool Value;

        public ValueBool(bool b)
        {
            this.Value = b;
        }
    }
    public class ValueInt
    {
        public int Value;

        public ValueInt(int b)
        {
            this.Value = b;
        }
    }
    public class ValueFloat
    {
        public float Value;

        public ValueFloat(float b)
        {
            this.Value = b;
        }
    }
    public class ValueVector2
    {
        public Microsoft.Xna.Framework.Vector2 Value;

        public ValueVector2(Microsoft.Xna.Framework.Vector2 b)
        {
            this.Value = b;
        }
    }
    public class ValueColor
    {
        public Microsoft.Xna.Framework.Graphics.Color Value;

        public ValueColor(Microsoft.Xna.Framework.Graphics.Color b)
        {
            this.Value = b;
        }
    }
    public class ValueByte
    {
        public byte Value;

        public ValueByte(byte b)
        {
            this.Value = b;
        }
    }

    /// <summary>
    /// Compound assignment narrows the result back to byte, so outside a checked context it wraps:
    /// 3 minus 5 leaves 254.
    /// </summary>
    public class ActionValueByteSubtract : Action
    {
        Value<byte> variable;
        byte value;
        public ActionValueByteSubtract(Value<byte> var, byte val)
        {
            variable = var;
            value = val;
        }

        public void Execute()
        {
            variable.value-=value;
        }
    }

    /// <summary>
    /// Wraps the same way: 250 plus 10 leaves 4.
    /// </summary>
    public class ActionValueByteAdd : Action
    {
        Value<byte> variable;
        byte value;
        public ActionValueByteAdd(Value<byte> var, byte val)
        {
            variable = var;
            value = val;
        }

        public void Execute()
        {
            variable.value +=value;
        }
    }

    public class ActionValueIntSubtract : Action
    {
        Value<int> variable;
        int value;
        public ActionValueIntSubtract(Value<int> var, int val)
        {
            variable = var;
            value = val;
        }

        public void Execute()
        {
            variable.value -= value;
        }
    }

    public class ActionValueIntAdd : Action
    {
        Value<int> variable;
        int value;
        public ActionValueIntAdd(Value<int> var, int val)
        {
            variable = var;
            value = val;
        }

        public void Execute()
        {
            variable.value += value;
        }
    }

    /// <summary>
    /// Uses the one-argument ChangeState, so the target's Begin runs at once and its Update waits
    /// for the warm-up steps. When run from a rule of a StateMultipleRule, the switch takes effect
    /// immediately while the remaining rules of that step still run.
    /// </summary>
    public class ActionChangeState : Action
    {
        StatesManager statesmanager;
        State state;
        public ActionChangeState(StatesManager manager, State s)
        {
            statesmanager = manager;
            state = s;
        }

        public void Execute()
        {
            statesmanager.ChangeState(state);
        }
    }

    /// <summary>
    /// Fails and decrements on each Check until Count reaches zero, then holds on every later
    /// Check. Starting at 3, the first three checks return false, leaving 2, 1 and 0, and the
    /// fourth and later return true. Begin does nothing, so re-entering a state does not restore
    /// the count; a negative start moves away from zero.
    /// </summary>
    public class ConditionCountDown : Condition
    {
        public bool Active { get; set; }

        public int Count;

        public ConditionCountDown(int count)
        {
            Count = count;            
        }

        public void Begin()
        {
        }

        public bool Check()
        {
            if (Count == 0)
                return true;

            Count--;
            return false;
            
        }
    }

    public class ActionChangeSprite : Action
    {
        MultipleSprite spritesmanager;
        int sprite;

        public ActionChangeSprite(MultipleSprite manager, int spr)
        {
            spritesmanager = manager;
            sprite = spr;
        }

        public void Execute()
        {
            spritesmanager.SetSprite(sprite);
        }
    }

    public class ActionEmpty : Action
    {
        public ActionEmpty() {
        }

        public void Execute()
        {
            
        }
    }

    /// <summary>
    /// Acts only on entry: Begin runs the optional action, Update does nothing, and the machine
    /// stays here until something calls ChangeState. The parameterless constructor stores null,
    /// which Begin skips.
    /// </summary>
    public class StateEmpty : State
    {
        Action action;

        public StateEmpty(Action a)
        {
            this.action = a;
        }

        public StateEmpty()
            :this(null)
        {
        }

        public bool Active { get; set; }

        public bool Beginning { get; set; }

        public bool Begun { get; set; }

        public void Begin()
        {
            if (action != null)
                action.Execute();
        }

        public void Update()
        {
        }
    }

    /// <summary>
    /// Both values are stored as given, with nothing tying Caret to the length of Text.
    /// </summary>
    public class TextState
    {
        public string Text = "";
        public int Caret = 0;

        public TextState(string text, int caret)
        {
            this.Text = text;
            this.Caret = caret;
        }
    }
}
