/*
 * Declares a readable and writable Active flag for objects that can be switched on or off.
 */
namespace SymeMex
{
    public interface Activated
    {
        bool Active { get; set; }
    }
}
