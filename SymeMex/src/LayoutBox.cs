/*
 * Keeps a box's screen-space rectangle and its attached layout rules in step with its position,
 * scale and rotation, and tests points against it. Setting Position, Scale or Rotation recomputes
 * the scaled Rectangle and then re-runs every rule in Items, so rules always see current geometry.
 * CheckHit works separately: it maps the point back into the box's unscaled, unrotated local
 * space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
  public class LayoutBox
  {
    Vector2 position;
    public Vector2 Position
    {
      get { return position; }
      set
      {
        position = value;
        UpdateAll();
      }
    }
    float scale;
    public float Scale
    {
      get { return scale; }
      set
      {
        scale = value;
        UpdateAll();
      }
    }
    float rotation;
    public float Rotation
    {
      get { return rotation; }
      set
      {
        rotation = value;
        UpdateAll();
      }
    }
    public ImageOrigin OriginType;
    public Vector2 Origin;
    public RectangleF Rectangle;
    public int Width, Height;
    public float ActualWidth, ActualHeight;

    public Color Color { get; set; }

    public List<LayoutRule> Items = new List<LayoutRule>();

    /// <summary>
    /// Setting Position runs UpdateAll while Width, Height and Scale are still zero. Setting Scale
    /// to 1 runs it again once the size is known. Items is already empty at this point, so no rules
    /// run here.
    /// </summary>
    public LayoutBox(Vector2 position, int width, int height, ImageOrigin origintype)
    {
      Position = position;
      Width = width;
      Height = height;
      OriginType = origintype;
      Scale = 1;
      UpdateRectangle();
    }

    public LayoutBox(Vector2 position, int width, int height) : this(position, width, height, ImageOrigin.Center) { }

    // Check if point collides with box
    public bool CheckHit(Vector2 point)
    {
      Matrix objecttransform = Matrix.CreateTranslation(new Vector3(0, 0, 0)) *
          Matrix.CreateScale(Scale) *
          Matrix.CreateRotationZ(Rotation) *
          Matrix.CreateTranslation(new Vector3(Position, 0));

      // This local variable hides the Origin field and uses the unscaled size, because scale is
      // already removed by the inverse transform.
      Vector2 Origin = ImageOriginsCollection.GetOrigin(Width, Height, OriginType);
      Rectangle inrec = new Rectangle(-(int)Origin.X, -(int)Origin.Y, Width, Height);

      Vector2 realpoint = Vector2.Transform(point, Matrix.Invert(objecttransform));

      // Coordinates are truncated to int, so a point at local x = -0.7 tests as 0.
      if (inrec.Contains((int)realpoint.X, (int)realpoint.Y)) return true;

      return false;
    }

    /// <summary>
    /// Scale multiplies the size, so Width 100 with Scale 2 gives ActualWidth 200. The origin is
    /// measured on that scaled size and subtracted from Position, giving the top-left corner.
    /// Rotation plays no part.
    /// </summary>
    public void UpdateRectangle()
    {
      float actualwidth = Width * Scale;
      float actualheight = Height * Scale;

      Vector2 o = ImageOriginsCollection.GetOrigin(actualwidth, actualheight, OriginType);
      Origin = o;

      float xpos = Position.X - o.X;
      float ypos = Position.Y - o.Y;

      Rectangle = new RectangleF(xpos, ypos, actualwidth, actualheight);
      ActualWidth = actualwidth;
      ActualHeight = actualheight;
    }

    public void AddItem(LayoutRule rule)
    {
      Items.Add(rule);
      // The owner is set before Update so the rule can read this box's geometry on its first run.
      rule.LayoutBox = this;
      rule.Update();
    }

    public void UpdateAll()
    {
      UpdateRectangle();
      foreach (LayoutRule rule in Items)
      {
        rule.Update();
      }
    }
  }
}
