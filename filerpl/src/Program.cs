/*
 * Reads a text file, replaces every occurrence of one string with another, and writes the result
 * to a new file in a chosen encoding. Main accepts four or five command-line arguments. With four,
 * it appends a fifth so both forms share one path. Any other count prints a usage message instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace filerpl {
    class Program {

        static void Main(string[] args) {
            // With exactly four arguments, "Default" is added as the encoding name, so the
            // five-argument branch below handles both cases.
            if (args.Length == 4) {
                List<string> argList = new List<string>() { };
                foreach (string item in args) {
                    argList.Add(item);
                }
                argList.Add("Default");
                args = argList.ToArray();
            }
            if (args.Length == 5) {
                // Surrounding double quotes are trimmed from each argument. The source is always
                // read with Encoding.Default. Replace is ordinal and case-sensitive, and it throws
                // if originalString is empty.
                string filePath = args[0].Trim(new char[] { '"' }), originalString = args[1].Trim(new char[] { '"' }),
                targetString = args[2].Trim(new char[] { '"' }), targetFilePath = args[3].Trim(new char[] { '"' }),
                encodingName = args[4].Trim(new char[] { '"' }), content = File.ReadAllText(filePath, Encoding.Default).Replace(originalString, targetString);
                // FileMode.Create overwrites an existing target file.
                using (FileStream targetStream = new FileStream(targetFilePath, FileMode.Create)) {
                    // Encoding names are compared case-insensitively. "Default" selects GB2312,
                    // not Encoding.Default.
                    if (string.Compare(encodingName, "Default", true) == 0) {
                        using (StreamWriter writer = new StreamWriter(targetStream, Encoding.GetEncoding("GB2312"))) {
                            // WriteLine adds a line terminator after the content, so the output
                            // ends with one extra newline.
                            writer.WriteLine(content);
                        }
                    } else if (string.Compare(encodingName, "UTF8", true) == 0) {
                        using (StreamWriter writer = new StreamWriter(targetStream, Encoding.UTF8)) {
                            writer.WriteLine(content);
                        }
                    } else if (string.Compare(encodingName, "Unicode", true) == 0) {
                        using (StreamWriter writer = new StreamWriter(targetStream, Encoding.Unicode)) {
                            writer.WriteLine(content);
                        }
                    } else if (string.Compare(encodingName, "ASC", true) == 0) {
                        using (StreamWriter writer = new StreamWriter(targetStream, Encoding.ASCII)) {
                            writer.WriteLine(content);
                        }
                    } else {
                        // Any unrecognised encoding name falls back to Encoding.Default.
                        using (StreamWriter writer = new StreamWriter(targetStream, Encoding.Default)) {
                            writer.WriteLine(content);
                        }
                    }
                }
            } else {
                Console.WriteLine("\r\nReplace some words in the assigned file.\r\n\r\nfielrpl.exe [filePath] [originalString] [targetString] [targetFilePath]\r\n\r\nThe four arguments are all required arguments.\r\n                ");
            }
        }
    }
}
