/*
 * Lists the phases of a screen: transitioning on, active, transitioning off and hidden.
 */
namespace SymeMex
{
    public enum ScreenState
    {
        TransitionOn, Active, TransitionOff, Hidden
    }
}
