/*
 * Keeps a named save profile as a line-based text file and moves game progress between that file
 * and shared static state. Load reads only the name and date and remembers the path. Apply later
 * rereads that path and copies four tutorial flags and each stage's result into the tutorial
 * Checks arrays and the Data.Stages entries. Save writes that state back, and Create writes a
 * fresh file. Lines are matched by position, so Save, Create and Apply must keep the same line
 * order and stage order.
 */
using System;
using SymeMex;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;

namespace DalbeNix
{
    public class FarmProfile : Profile
    {
        public string Name
        {
            get;
            set;
        }

        public DateTime Date
        {
            get;
            set;
        }

        /// <summary>
        /// Set by Load and Create and read by Apply, so one of them must run before Apply.
        /// </summary>
        public string Path;

        public FarmProfile()
        {
        }

        public FarmProfile(string name)
        {
            Name = name;
        }

        public bool Load(string path)
        {
            this.Path = path;

            TextReader txtReader = new StreamReader(path);
            try
            {
                Name = txtReader.ReadLine();

                // Save writes the date in the current culture's default format, so this parse
                // reads it back under that same culture and throws on a missing or malformed line.
                Date = DateTime.Parse(txtReader.ReadLine());
            }
            finally
            {
                // The file is closed even when a line fails to parse.
                txtReader.Close();
            }

            // Failures surface as exceptions, so the result is true whenever the method returns.
            return true;
        }

        public void Save(string folder)
        {
            // The name alone picks the file, so Save, Create and Delete reach the same file for a
            // given folder and name, and Save leaves Path unchanged.
            string fullFileName = folder + @"\" + Name + ".save";
            TextWriter txtWriter = new StreamWriter(fullFileName, false);
            txtWriter.WriteLine(Name);
            txtWriter.WriteLine(Date);
            // The four flags go in the order Apply reads them back.
            txtWriter.WriteLine(SellingTutorial.Checks[0]);
            txtWriter.WriteLine(SellingTutorial.Checks[1]);
            txtWriter.WriteLine(MapTutorial.Checks[0]);
            txtWriter.WriteLine(WindowTutorial.Checks[0]);

            foreach (StageEntry entry in Data.Stages)
            {
                // Each stage takes three lines: this label, a status and a time; Apply skips the
                // label.
                txtWriter.WriteLine(entry.Level + " - " + entry.Name);
                // Gold is tested first, so a gold stage is written as "Gold" and Apply restores
                // Completed from it.
                if (entry.Gold)
                {
                    txtWriter.WriteLine("Gold");
                }
                else if (entry.Completed)
                {
                    txtWriter.WriteLine("Completed");
                }
                else
                {
                    txtWriter.WriteLine("Not Completed");
                }
                txtWriter.WriteLine(entry.Time);
                
            }

            txtWriter.Close();
        }

        public void Create(string folder)
        {
            // Setting Path lets a following Apply read the file just written.
            Path = folder + @"\" + Name + ".save";

            string fullFileName = folder + @"\" + Name + ".save";
            TextWriter txtWriter = new StreamWriter(fullFileName, false);
            // New profiles start with every tutorial flag set to true.
            bool tutorialsDefault = true;
            txtWriter.WriteLine(Name);
            txtWriter.WriteLine(Date);
            txtWriter.WriteLine(tutorialsDefault);
            txtWriter.WriteLine(tutorialsDefault);
            txtWriter.WriteLine(tutorialsDefault);
            txtWriter.WriteLine(tutorialsDefault);

            foreach (StageEntry entry in Data.Stages)
            {
                txtWriter.WriteLine(entry.Level + " - " + entry.Name);
                txtWriter.WriteLine("Not Completed");
                txtWriter.WriteLine(0);

            }

            txtWriter.Close();
        }

        public void Delete(string folder)
        {
            string fullFileName = folder + @"\" + Name + ".save";
            // A missing file is ignored.
            if (File.Exists(fullFileName))
            {
                File.Delete(fullFileName);
            }
        }

        public void Apply()
        {
            TextReader txtReader;
            txtReader = new StreamReader(Path);
            try
            {
                // These skip the name and date lines that Load already read.
                txtReader.ReadLine();
                txtReader.ReadLine();
                SellingTutorial.Checks[0] = bool.Parse(txtReader.ReadLine());
                SellingTutorial.Checks[1] = bool.Parse(txtReader.ReadLine());
                MapTutorial.Checks[0] = bool.Parse(txtReader.ReadLine());
                WindowTutorial.Checks[0] = bool.Parse(txtReader.ReadLine());

                string input;
                foreach (StageEntry entry in Data.Stages)
                {
                    // Stages are matched by position, not by this label, so a changed stage order
                    // loads results onto the wrong entries.
                    txtReader.ReadLine();
                    input = txtReader.ReadLine();
                    // A null line means the file ended early, and unknown text also leaves the
                    // entry's current values in place.
                    if (input != null)
                    {
                        if (input.Equals("Gold"))
                        {
                            entry.Gold = true;
                            entry.Completed = true;
                        }
                        else if (input.Equals("Completed"))
                        {
                            entry.Gold = false;
                            entry.Completed = true;
                        }
                        else if (input.Equals("Not Completed"))
                        {
                            entry.Gold = false;
                            entry.Completed = false;
                        }
                    }

                    input = txtReader.ReadLine();
                    if (input != null)
                    {
                        // A non-numeric time throws here, and the finally block still closes the
                        // reader.
                        entry.Time = int.Parse(input);
                    }
                }
            }
            finally
            {
                txtReader.Close();
            }
        }
    }
}
