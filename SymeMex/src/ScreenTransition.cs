namespace SymeMex
{
    /// <summary>
    /// Base of the screen transitions such as FadeToColor.
    /// </summary>
    public class ScreenTransition
    {
    }
}
