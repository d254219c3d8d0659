/*
 * Lists two ways to start a timeline: continue it or restart it.
 */
namespace SymeMex
{
    public enum TimeLineStartType
    {
        Continue,Restart
    }
}
