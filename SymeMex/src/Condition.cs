/*
 * Declares a condition contract with a Begin call and a boolean Check.
 */
namespace SymeMex
{
    public interface Condition
    {
        void Begin();
        bool Check();
    }
}
