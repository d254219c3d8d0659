/*
 * Declares saving to, and loading from, a path given as a string.
 */
namespace SymeMex
{
    public interface Save
    {
        void Save(string path);
        void Load(string path);
    }
}
