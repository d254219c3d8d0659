/*
 * A named string setting whose Word is the value itself. It does no parsing, so any text read from
 * the file is accepted.
 */
namespace SymeMex
{
    public class IniStringEntry : IniEntry
    {
        public string Value { get; set; }
        public string Name { get; set; }

        public string Word
        {
            get { return Value; }
            set { Value = value; }
        }
        public string Default { get; set; }

        public IniStringEntry(string name, string value)
        {
            this.Name = name;
            this.Value = value;
            this.Default = value;
        }

        /// <summary>
        /// The single-argument form uses the text as the name, the value and the default alike.
        /// </summary>
        public IniStringEntry(string value)
        {
            this.Name = value;
            this.Value = value;
            this.Default = value;
        }

        public static implicit operator string(IniStringEntry item)
        {
            return item.Value;
        }
    }
}
