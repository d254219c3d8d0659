/*
 * Declares a single parameterless Execute call for objects that perform an action.
 */
using System;

namespace SymeMex
{
    public interface Action
    {
        void Execute();
    }
}
