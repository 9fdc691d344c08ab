/*
 * Reads a delimited text file into a DataTable of string columns, one row per record, growing the
 * column set whenever a record has more fields than any before it and optionally trimming each
 * field.
 */
using System;
using System.Data;
using System.Text;
using Microsoft.VisualBasic.FileIO;

internal sealed class CsvReader
{
	public CsvReader()
	{
	}

	internal static DataTable ReadCsv(string path, bool trimFields, char[] trimChars, Encoding encoding)
	{
		DataTable table = new DataTable();
		int columnCount = 0;
		using (TextFieldParser parser = new TextFieldParser(path, encoding))
		{
			parser.TextFieldType = FieldType.Delimited;
			parser.SetDelimiters(new string[1] { StringTable.Get(23793741) });
			while (!parser.EndOfData)
			{
				string[] fields = parser.ReadFields();
				int length = fields.Length;
				if (length == 0)
				{
					continue;
				}
				// A new column is added only when a record is wider than all earlier ones, e.g. 3
				// fields then 5 adds columns 3 and 4. Earlier rows and shorter later rows leave
				// the extra columns at DBNull.
				if (columnCount < length)
				{
					int addedCount = length - columnCount;
					int existingCount = table.Columns.Count;
					int lastIndex = existingCount + addedCount;
					for (int columnIndex = existingCount; columnIndex < lastIndex; columnIndex++)
					{
						string columnName = StringTable.Get(23842308) + columnIndex;
						table.Columns.Add(columnName, typeof(string));
					}
					columnCount = length;
				}
				DataRow row = table.NewRow();
				for (int fieldIndex = 0; fieldIndex < length; fieldIndex++)
				{
					string field = fields[fieldIndex];
					if (trimFields)
					{
						if (trimChars != null)
						{
							// Each trim character is stripped from both ends in turn, in array
							// order, and then whitespace is stripped.
							for (int charIndex = 0; charIndex < trimChars.Length; charIndex++)
							{
								char trimChar = trimChars[charIndex];
								field = field.Trim(new char[1] { trimChar });
							}
						}
						field = field.Trim();
					}
					// Field i is written to the column whose name is the table prefix plus i,
					// which matches the names created above.
					string fieldColumnName = StringTable.Get(23842308) + fieldIndex;
					row[fieldColumnName] = field;
				}
				table.Rows.Add(row);
			}
		}
		return table;
	}
}
