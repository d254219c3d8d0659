/*
 * A named boolean setting exchanged as text through Word. Default keeps the constructor value as
 * text, and the implicit conversion lets the entry stand in for a bool.
 */
namespace SymeMex
{
    public class IniBoolEntry : IniEntry
    {
        public bool Value { get; set; }
        public string Name { get; set; }

        public string Word
        {
            get { return Value.ToString(); }
            // bool.Parse accepts only "true" or "false", ignoring case, and throws on anything
            // else.
            set { Value = bool.Parse(value); }
        }
        public string Default { get; set; }

        public IniBoolEntry(string name, bool value)
        {
            this.Name = name;
            this.Value = value;
            this.Default = value.ToString();
        }

        public static implicit operator bool(IniBoolEntry item)
        {
            return item.Value;
        }
    }
}
