/*
 * Declares a settable float Scale; the scaling layout rules cast their items to this interface.
 */
namespace SymeMex
{
    public interface Scaled
    {
        float Scale { get; set; }
    }
}
