/*
 * Lists mapping modes: normal, stretch along X only, stretch along Y only, or no stretch.
 */
namespace SymeMex
{
    public enum MapRectangleType
    {
        Normal, StretchX, StretchY, NoStretch
    }
}
