/*
 * Tests drive the program end to end by invoking its entry point through reflection, with console
 * output captured and console input replaced. xUnit builds a fresh instance per test, so each test
 * gets its own temporary folder as working directory, and Dispose undoes the console and directory
 * changes before deleting it. Tests write a UTF-8 source file, run the program, then check printed
 * messages and the XML report.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace DDT_ForbiddenCharacters.Tests
{
    /// <summary>
    /// Runs the program's Main as a user does, each test in its own working directory.
    /// On Linux the Windows report path is one file of that whole name in the working directory.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private const string ReportName = @"C:\DDT2000data\checkBaseDDT\ForbiddenCharacters.xml";

        /// <summary>
        /// Created per instance, so reports from different tests never meet.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("ddt-").FullName;
        private readonly string _previousFolder = Directory.GetCurrentDirectory();
        private readonly TextWriter _previousOut = Console.Out;
        private readonly TextReader _previousIn = Console.In;

        public ProgramTests()
        {
            Directory.SetCurrentDirectory(_folder);
        }

        public void Dispose()
        {
            Console.SetOut(_previousOut);
            Console.SetIn(_previousIn);
            Directory.SetCurrentDirectory(_previousFolder);
            Directory.Delete(_folder, true);
        }

        private string Run(params string[] args)
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            // One empty line is supplied as input, so any read of a line or key by the program
            // returns instead of waiting.
            Console.SetIn(new StringReader(Environment.NewLine));
            typeof(DDT_ForbiddenChars).Assembly.EntryPoint.Invoke(null, new object[] { args });
            return output.ToString();
        }

        private string WriteDdt(string content)
        {
            string path = Path.Combine(_folder, "source.ddt");
            File.WriteAllText(path, content, Encoding.UTF8);
            return path;
        }

        /// <summary>
        /// On Windows the rooted report name wins in Path.Combine; on Linux backslashes are not
        /// separators, so it resolves inside the test folder.
        /// </summary>
        private string ReportPath => Path.Combine(_folder, ReportName);

        [Fact]
        public void CharactersAboveLatin1AreReportedWithLineAndPosition()
        {
            string output = Run(WriteDdt("Prix: 5 €\ncafé\nl’été\n"));

            // The logged name drops folder and extension.
            Assert.Contains("Read file [source].", output);
            Assert.Contains("Create file [" + ReportName + "]", output);
            var reported = XDocument.Load(ReportPath).Root.Elements("FORBIDDEN-CHARACTER")
                .Select(e => (e.Element("LINE").Value, e.Element("POSITION").Value, e.Element("CHARACTER").Value));
            // Positions are 1-based per line: "Prix: 5 €" puts € at 9, and é (U+00E9) is within
            // Latin-1 so café is skipped.
            Assert.Equal(new[] { ("1", "9", "€"), ("3", "2", "’") }, reported);
        }

        [Fact]
        public void FileWithoutForbiddenCharactersWritesNoReport()
        {
            string output = Run(WriteDdt("café\nplain line\n"));

            Assert.DoesNotContain("Create file", output);
            Assert.False(File.Exists(ReportPath));
        }

        [Fact]
        public void NoArgumentPrintsUsage()
        {
            string output = Run();

            Assert.Contains("Invalid argument number. Usage:", output);
            Assert.DoesNotContain("Read file", output);
        }

        [Fact]
        public void MissingFilePrintsExceptionMessageAndWritesNoReport()
        {
            string missing = Path.Combine(_folder, "missing.ddt");

            string output = Run(missing);

            // This is the FileNotFoundException message text for the full path.
            Assert.Contains("Could not find file '" + missing + "'.", output);
            Assert.False(File.Exists(ReportPath));
        }
    }
}
