/*
 * A layout box that can also serve as a list entry. It owns a list of layout rules and re-runs all
 * of them whenever its Rectangle is assigned, so items follow the box when it moves or resizes.
 * The input, draw, focus and selection members are empty virtual hooks for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    public class LayoutBoxListed : Listed
    {
        public float Scale
        {
            get
            {
                return scale;
            }
            set
            {
                // Setting Scale does not re-run the rules; scaled items pick up the new value on
                // the next Rectangle assignment or UpdateAll.
                scale = value;
            }
        }
        private float scale;
        public bool InView { get; set; }
        public int Index{ get; set; }

        public RectangleF Rectangle
        {
            get
            {
                return rect;
            }
            set
            {
                rect = value;
                // Any assignment, even of an equal rectangle, repositions every item.
                UpdateAll();
            }
        }
        private RectangleF rect;
        /// <summary>
        /// Never set here, so it starts at 0.
        /// </summary>
        public float Opacity { get; set; }
        List<LayoutRuleListed> Items = new List<LayoutRuleListed>();
        public LayoutBoxListed()
        {
            InView = true;
            Active = true;
            Hidden = false;
            
        }
        public bool CheckHit(Vector2 point)
        {
            return Rectangle.Contains(point);
        }

        public void AddItem(LayoutRuleListed rule)
        {
            Items.Add(rule);
            // The rule reads its LayoutBox while updating, so the box is assigned before the first
            // Update places the item.
            rule.LayoutBox = this;
            rule.Update();
        }
        public void Clear()
        {
            // Removes the rules without clearing their LayoutBox or moving their items.
            Items.Clear();
        }
        public void UpdateAll()
        {
            foreach (LayoutRuleListed rule in Items)
            {
                rule.Update();
            }
        }

        public virtual void Update()
        {

        }
        public virtual void HandleInput()
        {
            
        }
        public virtual void Draw(SpriteBatch spriteBatch)
        {

        }
        public virtual bool Active
        { 
            get; 
            set;
        }
        public virtual bool Hidden 
        { 
            get; 
            set;
        }
        public virtual bool Focused 
        { 
            get; 
            set; 
        }
        public virtual bool Selected 
        { 
            get; 
            set; 
        }
        public virtual void Select()
        {

        }
        public virtual void DeSelect()
        {

        }
        public virtual void Focus()
        {

        }
        public virtual void DeFocus()
        {

        }
    }
}
