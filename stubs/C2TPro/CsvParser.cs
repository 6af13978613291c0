// Stand-in for the C2TPro CSV-to-table runtime: the CsvParser that its generated *Table.cs classes call.
using System.Collections.Generic;
using System.Text;

namespace C2TPro
{
	public static class CsvParser
	{
		/// <summary>Splits CSV text into rows of cells (RFC 4180 quoting: "" is a quote, quoted cells may hold commas and line breaks). Blank lines are skipped.</summary>
		public static string[][] Parse(string csv)
		{
			List<string[]> rows = new List<string[]>();
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false, any = false;
			if (csv.Length > 0 && csv[0] == '\uFEFF') csv = csv.Substring(1);
			for (int i = 0; i < csv.Length; i++)
			{
				char c = csv[i];
				if (quoted)
				{
					if (c != '"') cell.Append(c);
					else if (i + 1 < csv.Length && csv[i + 1] == '"') { cell.Append('"'); i++; }
					else quoted = false;
				}
				else if (c == '"') { quoted = true; any = true; }
				else if (c == ',') { row.Add(cell.ToString()); cell.Length = 0; any = true; }
				else if (c == '\r' || c == '\n')
				{
					if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n') i++;
					EndRow(rows, row, cell, ref any);
				}
				else { cell.Append(c); any = true; }
			}
			EndRow(rows, row, cell, ref any);
			return rows.ToArray();
		}

		static void EndRow(List<string[]> rows, List<string> row, StringBuilder cell, ref bool any)
		{
			if (any)
			{
				row.Add(cell.ToString());
				rows.Add(row.ToArray());
			}
			row.Clear();
			cell.Length = 0;
			any = false;
		}
	}
}
