/*
 * Declares a state with Active, Beginning and Begun flags, and Begin and Update calls.
 */
namespace SymeMex
{
    public interface State
    {
        bool Active { get; set; }
        bool Beginning { get; set; }
        bool Begun { get; set; }

        void Begin();
        void Update();
    }
}
