/*
 * Rewrites the file named by the only argument in place, raising the number after each "# VERSION:
 * " marker by one and adding today's local date, while other lines are copied unchanged.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace updateCacheVersion
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 1) {
                Console.WriteLine("Incorrect number of arguments.  Exiting.");
                return;
            }

            if (File.Exists(args[0]) == false) {
                Console.WriteLine("File {0} does not exist.  Exiting.",
                    args[0]);
                return;
            }

            // read
            String[] origLines = File.ReadAllLines(args[0]);

            // process
            String[] newLines = new String[origLines.Length];
            String newLine;
            // The pattern is not anchored, so a marker in the middle of a line also matches.
            Regex reVersion = new Regex(@"(# VERSION: )(\d+)(.*)");
            int i = 0;
            foreach (String origLine in origLines) {
                Match m = reVersion.Match(origLine);
                if (m.Success) {
                    // A number too large for an int makes Convert throw, so the file is left
                    // unwritten.
                    int version = Convert.ToInt32(m.Groups[2].Value);
                    version++;
                    DateTime d = DateTime.Now;
                    String date = " (" + d.Year + "-" + d.Month + "-" +
                        d.Day + ")";
                    // Text before the marker and after the number is dropped, so "x # VERSION: 41
                    // old" becomes "# VERSION: 42" followed by the date.
                    newLine = m.Groups[1].Value + version.ToString() +
                        date;
                }
                else
                    newLine = origLines[i];
                newLines[i++] = newLine;
            }

            // write (suspenders and a belt approach)
            foreach (String line in newLines)
                File.WriteAllLines(args[0], newLines);
        }
    }
}
