/*
 * Declares a settable integer Width and Height for objects that have a size.
 */
namespace SymeMex
{
    public interface Sized
    {
        int Width { get; set; }
        int Height { get; set; }
    }
}
