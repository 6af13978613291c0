// Stand-in for the CsvFile reader/writer library (CsvFileReader, CsvFileWriter, EmptyLineBehavior).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CsvFile
{
	/// <summary>What ReadRow does with an empty line.</summary>
	public enum EmptyLineBehavior
	{
		NoColumns,
		EmptyColumn,
		EndOfFile
	}

	public class CsvFileReader : IDisposable
	{
		readonly StreamReader m_Reader;
		readonly EmptyLineBehavior m_EmptyLineBehavior;

		public CsvFileReader(Stream stream, EmptyLineBehavior emptyLineBehavior = EmptyLineBehavior.NoColumns)
		{
			m_Reader = new StreamReader(stream, Encoding.UTF8, true);
			m_EmptyLineBehavior = emptyLineBehavior;
		}

		/// <summary>Fills columns with the next row's cells; false at the end of the stream.</summary>
		public bool ReadRow(List<string> columns)
		{
			columns.Clear();
			string line;
			while ((line = m_Reader.ReadLine()) != null && line.Length == 0)
			{
				if (m_EmptyLineBehavior == EmptyLineBehavior.NoColumns) return true;
				if (m_EmptyLineBehavior == EmptyLineBehavior.EmptyColumn) { columns.Add(string.Empty); return true; }
				if (m_EmptyLineBehavior == EmptyLineBehavior.EndOfFile) return false;
			}
			if (line == null) return false;
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; ; i++)
			{
				if (i == line.Length)
				{
					if (!quoted) break;
					string next = m_Reader.ReadLine();
					if (next == null) break;
					cell.Append('\n');
					line = next;
					i = -1;
					continue;
				}
				char c = line[i];
				if (quoted)
				{
					if (c != '"') cell.Append(c);
					else if (i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
					else quoted = false;
				}
				else if (c == '"') quoted = true;
				else if (c == ',') { columns.Add(cell.ToString()); cell.Length = 0; }
				else cell.Append(c);
			}
			columns.Add(cell.ToString());
			return true;
		}

		public void Dispose()
		{
			m_Reader.Dispose();
		}
	}

	public class CsvFileWriter : IDisposable
	{
		readonly StreamWriter m_Writer;

		public CsvFileWriter(string path)
		{
			m_Writer = new StreamWriter(path, false, Encoding.UTF8);
		}

		/// <summary>Writes one row; cells holding a comma, quote or line break are quoted.</summary>
		public void WriteRow(List<string> columns)
		{
			for (int i = 0; i < columns.Count; i++)
			{
				if (i > 0) m_Writer.Write(',');
				string cell = columns[i] ?? string.Empty;
				if (cell.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
					cell = "\"" + cell.Replace("\"", "\"\"") + "\"";
				m_Writer.Write(cell);
			}
			m_Writer.WriteLine();
		}

		public void Dispose()
		{
			m_Writer.Dispose();
		}
	}
}
