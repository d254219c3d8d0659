/*
 * Declares a readable and writable integer Count for objects that keep a count.
 */
namespace SymeMex
{
    public interface Counted
    {
        int Count { get; set; }
    }
}
