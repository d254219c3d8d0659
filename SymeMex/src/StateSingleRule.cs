/*
 * Wraps one rule with an optional action: Begin starts the rule and then runs the action, while
 * each Update lets the rule check its condition and apply itself.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public class StateSingleRule : State
    {
        #region Fields

        public Action action;
        public Rule Rule;

        #endregion

        #region Properties
        public bool Active { get; set; }
        public bool Beginning { get; set; }
        public bool Begun { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves Rule null, so Rule must be assigned before Begin or Update, which call it without
        /// a check.
        /// </summary>
        public StateSingleRule(Action a)
        {
            Active = false;
            action = a;
        }
        public StateSingleRule(Rule r, Action a)
        {
            Rule = r;
            Active = false;
            action = a;
        }
        public StateSingleRule(Rule r)
            :this(r, null)
        {
        }
        #endregion

        #region Methods

        public void Begin()
        {
            Rule.Begin();
            // A null action means the state has no action, and Begin only starts the rule.
            if (action != null)
            {
                action.Execute();
            }
        }

        public void Update()
        {
            Rule.CheckAndExecute();
        }

        #endregion
    }
}
