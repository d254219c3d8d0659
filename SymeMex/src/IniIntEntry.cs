/*
 * A named integer setting exchanged as text through Word. Default keeps the constructor value as
 * text, and the implicit conversion lets the entry stand in for an int.
 */
namespace SymeMex
{
    public class IniIntEntry : IniEntry
    {
        public int Value { get; set; }
        public string Name { get; set; }

        public string Word
        {
            get { return Value.ToString(); }
            // Throws on non-numeric text, and on values outside the int range.
            set { Value = int.Parse(value); }
        }
        public string Default { get; set; }

        public IniIntEntry(string name, int value)
        {
            this.Name = name;
            this.Value = value;
            this.Default = value.ToString();
        }

        public static implicit operator int(IniIntEntry item)
        {
            return item.Value;
        }
    }
}
