// Stand-in for the display/workbook file library, which no registry serves. It does not read the real
// binary formats but a plain-text one (see README.md):
//   display file:  first line is its map, the code page in decimal, or empty when not localized;
//   workbook file: first line is the book's own map the same way, then one line per table-of-contents
//                  entry, LINKTYPE,NAME,CODEPAGE (no comma in NAME; CODEPAGE empty when not localized).
// A map is always the last field of its own line, and storing it changes that field only.
using System;
using System.Collections.Generic;
using System.IO;

namespace OSIsoft.PB.PDIPIW
{
	public enum LinkType { PD, Other }

	/// <summary>The code page map of one display, workbook or workbook entry.</summary>
	public class UnicodeMBCSMap : IDisposable
	{
		readonly string m_file;
		readonly int m_line;
		bool m_localized;

		internal UnicodeMBCSMap(string file, string[] lines, int line)
		{
			m_file = file;
			m_line = line;
			string value = lines[line].Substring(lines[line].LastIndexOf(',') + 1);
			m_localized = value.Length > 0;
			if (m_localized)
				CodePage = uint.Parse(value);
		}

		public uint CodePage { get; set; }

		public bool isLocalized()
		{
			return m_localized;
		}

		/// <summary>Stores CodePage in the file the map came from; the flag is not used here.</summary>
		public void update(bool flag)
		{
			string[] lines = File.ReadAllLines(m_file);
			lines[m_line] = lines[m_line].Substring(0, lines[m_line].LastIndexOf(',') + 1) + CodePage;
			File.WriteAllLines(m_file, lines);
			m_localized = true;
		}

		public void Dispose()
		{
		}
	}

	public class PDI : IDisposable
	{
		public UnicodeMBCSMap UnicodeMBCSMap { get; private set; }

		public void load(string filename)
		{
			UnicodeMBCSMap = new UnicodeMBCSMap(filename, File.ReadAllLines(filename), 0);
		}

		public void Dispose()
		{
		}
	}

	public class PIW : IDisposable
	{
		public UnicodeMBCSMap UnicodeMBCSMap { get; private set; }
		public TOCList TOC { get; private set; }

		public void load(string filename)
		{
			string[] lines = File.ReadAllLines(filename);
			UnicodeMBCSMap = new UnicodeMBCSMap(filename, lines, 0);
			TOC = new TOCList();
			for (int i = 1; i < lines.Length; i++)
				TOC.Add(new TOCEntry(filename, lines, i));
		}

		public void Dispose()
		{
		}
	}

	/// <summary>The table of contents of a workbook.</summary>
	public class TOCList : List<TOCEntry>, IDisposable
	{
		public void Dispose()
		{
		}
	}

	public class TOCEntry : IDisposable
	{
		internal TOCEntry(string file, string[] lines, int line)
		{
			string[] fields = lines[line].Split(',');
			LinkType = (LinkType)Enum.Parse(typeof(LinkType), fields[0]);
			TOCEntryName = fields[1];
			UnicodeMBCSMap = new UnicodeMBCSMap(file, lines, line);
		}

		public LinkType LinkType { get; private set; }
		public string TOCEntryName { get; private set; }
		/// <summary>The map of the display this entry embeds.</summary>
		public UnicodeMBCSMap UnicodeMBCSMap { get; private set; }

		public void Dispose()
		{
		}
	}
}
