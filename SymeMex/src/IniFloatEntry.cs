/*
 * A named float setting exchanged as text through Word. Default keeps the constructor value as
 * text, and the implicit conversion lets the entry stand in for a float.
 */
namespace SymeMex
{
    public class IniFloatEntry : IniEntry
    {
        public float Value { get; set; }
        public string Name { get; set; }

        public string Word
        {
            get { return Value.ToString(); }
            // float.Parse and ToString both follow the current culture's number format, and
            // malformed text throws.
            set { Value = float.Parse(value); }
        }
        public string Default { get; set; }

        public IniFloatEntry(string name, float value)
        {
            this.Name = name;
            this.Value = value;
            this.Default = value.ToString();
        }

        public static implicit operator float(IniFloatEntry item)
        {
            return item.Value;
        }
    }
}
