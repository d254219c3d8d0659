/*
 * Declares a single parameterless Update call for objects that can be updated.
 */
namespace SymeMex
{
    public interface Updated
    {
        void Update();
    }
}
