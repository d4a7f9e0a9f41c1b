using System.Collections.Generic;
using System.Text;

namespace PridaRix
{
	/// <summary>
	/// Named tables in one text: a line "[Name]" starts a table, the next line is its header and
	/// each later line a row of comma-separated cells ("" is a quote inside a quoted cell). A short
	/// row gets null cells, a long one is cut to the header's width; blank lines are skipped.
	/// </summary>
	public class CSVTableReader
	{
		Dictionary<string, List<List<object>>> _tables = new Dictionary<string, List<List<object>>>();

		public CSVTableReader(string text)
		{
			List<List<object>> table = null;
			int columnCount = 0;
			foreach (string rawLine in text.Split('\n'))
			{
				string line = rawLine.TrimEnd('\r');
				if (line.Trim().Length == 0)
					continue;

				if (line.StartsWith("[") && line.TrimEnd().EndsWith("]"))
				{
					string name = line.Trim();
					table = new List<List<object>>();
					_tables[name.Substring(1, name.Length - 2)] = table;
					columnCount = 0;
					continue;
				}
				// Lines before the first table name belong to no table.
				if (null == table)
					continue;

				List<object> cells = splitLine(line);
				if (0 == columnCount)
				{
					columnCount = cells.Count;
					continue;
				}
				while (cells.Count < columnCount)
					cells.Add(null);
				if (cells.Count > columnCount)
					cells.RemoveRange(columnCount, cells.Count - columnCount);
				table.Add(cells);
			}
		}

		/// <summary>
		/// The rows of the named table, header excluded; an empty list if the text has no such
		/// table.
		/// </summary>
		public List<List<object>> GetTable(string tableName)
		{
			List<List<object>> table;
			if (_tables.TryGetValue(tableName, out table))
				return table;
			return new List<List<object>>();
		}

		static List<object> splitLine(string line)
		{
			List<object> cells = new List<object>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if ('"' != c)
						cell.Append(c);
					else if (i + 1 < line.Length && '"' == line[i + 1])
					{
						cell.Append('"');
						i++;
					}
					else
						quoted = false;
				}
				else if ('"' == c)
					quoted = true;
				else if (',' == c)
				{
					cells.Add(cell.ToString());
					cell.Length = 0;
				}
				else
					cell.Append(c);
			}
			cells.Add(cell.ToString());
			return cells;
		}
	}
}
