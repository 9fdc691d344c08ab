// Stand-in for Microsoft.VisualBasic.FileIO.TextFieldParser and FieldType (Debian's Mono has no Microsoft.VisualBasic.dll at run time).
// Delimited fields only; a field in double quotes may hold delimiters, line breaks and doubled quotes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.VisualBasic.FileIO
{
    public enum FieldType
    {
        Delimited,
        FixedWidth
    }

    public class TextFieldParser : IDisposable
    {
        private readonly TextReader reader;
        private string[] delimiters = new string[0];

        public TextFieldParser(string path, Encoding defaultEncoding)
        {
            reader = new StreamReader(path, defaultEncoding);
        }

        public FieldType TextFieldType { get; set; }

        public bool EndOfData
        {
            get { return reader.Peek() < 0; }
        }

        public void SetDelimiters(params string[] delimiters)
        {
            this.delimiters = delimiters;
        }

        public string[] ReadFields()
        {
            string line = reader.ReadLine();
            if (line == null)
            {
                return null;
            }
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            int i = 0;
            while (true)
            {
                if (quoted)
                {
                    if (i >= line.Length)
                    {
                        string next = reader.ReadLine();
                        if (next == null)
                        {
                            break;
                        }
                        field.Append('\n');
                        line = next;
                        i = 0;
                    }
                    else if (line[i] == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i += 2;
                    }
                    else if (line[i] == '"')
                    {
                        quoted = false;
                        i++;
                    }
                    else
                    {
                        field.Append(line[i++]);
                    }
                    continue;
                }
                if (i >= line.Length)
                {
                    break;
                }
                string delimiter = Array.Find(delimiters, d => !string.IsNullOrEmpty(d) && string.CompareOrdinal(line, i, d, 0, d.Length) == 0);
                if (delimiter != null)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    i += delimiter.Length;
                }
                else if (line[i] == '"' && field.ToString().Trim().Length == 0)
                {
                    field.Clear();
                    quoted = true;
                    i++;
                }
                else
                {
                    field.Append(line[i++]);
                }
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
