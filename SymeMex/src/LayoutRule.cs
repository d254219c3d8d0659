/*
 * Declares a layout rule bound to a LayoutBox and applied by calling Update.
 */
namespace SymeMex
{
    public interface LayoutRule
    {
        LayoutBox LayoutBox { get; set; }

        void Update();
    }
}
