/*
 * Logs text lines to a file; Begin must come before Log, and End closes the writer.
 */
namespace SymeMex
{
    using System.IO;

    public class LogManager
    {
        public string Path;
        public TextWriter Writer;

        public LogManager(string path)
        {
            this.Path = path;
        }

        public void Begin()
        {
            this.Writer = new StreamWriter(this.Path, false); // true adds, false rewrites
        }

        public void Log(string text)
        {
            this.Writer.WriteLine(text);
            // Flushing each line puts it in the file even if End is never called.
            this.Writer.Flush();
        }

        public void End()
        {
            this.Writer.Close();
        }
    }
}
