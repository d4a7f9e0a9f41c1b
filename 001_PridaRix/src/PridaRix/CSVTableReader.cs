// Text format: one text asset holds any number of named tables. A line "[TableName]" starts a
// table; the next line is its header (column names) and every later line up to the next
// "[TableName]" is one row. Cells are separated by commas; a cell in double quotes may hold
// commas, and "" inside it is one quote. Blank lines are skipped. A row with fewer cells than
// the header gets null for the missing ones; cells past the header's width are dropped. The
// header is not part of the rows.
using System.Collections.Generic;
using System.Text;

namespace PridaRix
{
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
