/*
 * Runs a console program in-process by loading its assembly by name, invoking its entry point with
 * given arguments and capturing what it prints. One test checks that a manifest's version line is
 * incremented and stamped with today's date; the other checks the messages for wrong argument
 * counts and a missing file.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace updateCacheVersion.Tests
{
    public class ProgramTests
    {
        static String Run(params String[] args)
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try {
                Assembly.Load("updateCacheVersion").EntryPoint.Invoke(null, new object[] { args });
            }
            finally {
                // Restoring in finally keeps later tests from writing into this discarded writer
                // if the entry point throws.
                Console.SetOut(console);
            }
            return output.ToString().Trim();
        }

        [Fact]
        public void RaisesEveryVersionLineWithTodaysDate()
        {
            String file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "CACHE MANIFEST", "# VERSION: 7 (old)", "index.html" });
            DateTime d = DateTime.Now;
            Run(file);
            // Month and day are unpadded, so March 5 expects "-3-5".
            Assert.Equal(new[] { "CACHE MANIFEST", "# VERSION: 8 (" + d.Year + "-" + d.Month + "-" + d.Day + ")", "index.html" },
                File.ReadAllLines(file));
            File.Delete(file);
        }

        [Fact]
        public void WrongArgumentsAndMissingFilePrintTheirMessages()
        {
            Assert.Equal("Incorrect number of arguments.  Exiting.", Run());
            Assert.Equal("Incorrect number of arguments.  Exiting.", Run("a", "b"));
            String missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Assert.Equal("File " + missing + " does not exist.  Exiting.", Run(missing));
            // The program must not create the missing file.
            Assert.False(File.Exists(missing));
        }
    }
}
