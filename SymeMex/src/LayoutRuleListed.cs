/*
 * Declares the same rule contract as LayoutRule, but bound to a LayoutBoxListed instead.
 */
namespace SymeMex
{
    public interface LayoutRuleListed
    {
        LayoutBoxListed LayoutBox { get; set; }

        void Update();
    }
}
