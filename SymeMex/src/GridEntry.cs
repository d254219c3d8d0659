/*
 * Declares GridEntry, an empty class with only a parameterless constructor.
 */
namespace SymeMex
{
    public class GridEntry
    {
        public GridEntry() { }
    }
}
