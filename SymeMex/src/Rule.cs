/*
 * Declares a rule with Begin, Check and Execute calls, plus a combined CheckAndExecute.
 */
namespace SymeMex
{
    public interface Rule
    {
        void Begin();
        bool Check();
        void Execute();
        void CheckAndExecute();
    }
}
