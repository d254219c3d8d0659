/*
 * Declares a settable name, word and default string for one entry.
 */
namespace SymeMex
{
    public interface IniEntry
    {
        string Name { get; set; }
        string Word { get; set; }
        string Default { get; set; }
    }
}
