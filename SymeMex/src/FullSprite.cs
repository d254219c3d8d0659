/*
 * Declares position, rotation, scale and colour together, without inheriting the single-property
 * interfaces such as Positioned or Scaled.
 */
namespace SymeMex
{
    public interface FullSprite
    {
        Microsoft.Xna.Framework.Vector2 Position { get; set; }
        float Rotation { get; set; }
        float Scale { get; set; }
        Microsoft.Xna.Framework.Graphics.Color Color { get; set; }
    }
}
