/*
 * Declares a settable float Rotation for objects that can be rotated.
 */
namespace SymeMex
{
    public interface Rotated
    {
        float Rotation { get; set; }
    }
}
