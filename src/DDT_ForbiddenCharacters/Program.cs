/*
 * Reads the single file named on the command line as UTF-8, line by line, and records each
 * character code above 255 with its 1-based line and column. The findings collect in a
 * DDT_ForbiddenChars list. If any exist, they are saved as XML to a fixed path. A read error
 * prints its message, and whatever was found before it is still written.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Linq;


namespace DDT_ForbiddenCharacters
{
    internal class Program
    {
        static void Main(string[] args)
        {
            // Validate arguments
            if (1 != args.Count())
            {
                // Any argument count other than one prints usage and waits for Enter before
                // exiting.
                Console.WriteLine("Invalid argument number. Usage:");
                Console.WriteLine("  " + Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]) + " <DDT file>");
                Console.WriteLine("       --> <DDT file>: the DDT2000 source file (absolut) to check.");
                Console.WriteLine();
                Console.WriteLine("Press any key to quit.");
                Console.ReadLine();

                return;
            }

            // Read file
            Console.WriteLine("Read file [{0}].", Path.GetFileNameWithoutExtension(args[0]));
            DDT_ForbiddenChars forbiddenCharacters = new DDT_ForbiddenChars();

            try
            {
                StreamReader streamReader = new StreamReader(args[0], Encoding.UTF8);
                string line = streamReader.ReadLine();
                Int32 lineCounter = 1;

                while (line != null)
                {
                    for (Int32 idx = 0; idx < line.Length; idx++)
                    {
                        // A character outside the Basic Multilingual Plane is two UTF-16 units,
                        // both above 255, so it yields two entries.
                        if (line[idx] > 255)
                        {
                            // idx is zero-based, so idx 4 is stored as position 5.
                            forbiddenCharacters.Add(lineCounter, idx + 1, line[idx]);
                        }
                    }

                    lineCounter++;
                    line = streamReader.ReadLine();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Write file
            if (forbiddenCharacters.GetList.Count > 0)
            {
                XDocument xmlFile = new XDocument(new XDeclaration("1.0", "utf-8", null));
                // ToXml returns null for an empty list, so the count check above guarantees a root
                // element.
                xmlFile.Add(forbiddenCharacters.ToXml());
                xmlFile.Save(@"C:\DDT2000data\checkBaseDDT\ForbiddenCharacters.xml");
                Console.WriteLine(@"Create file [C:\DDT2000data\checkBaseDDT\ForbiddenCharacters.xml]");
            }
        }
    }
}
