/*
 * Combines the position, scale and colour contracts with a settable Text as the button's content.
 */
namespace SymeMex
{
    public interface Button : Positioned, Scaled, Colored
    {
        Text Content { get; set; }
    }
}
