// Tests through the stand-in host as the program joins the plug-in. Windows Forms needs a display:
// run under xvfb-run.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GartaNix;
using Host;
using Xunit;

namespace ModifyCodePage.Tests
{
	public class ModifyCodePageControlTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own random folder and no
		/// files are shared.
		/// </summary>
		readonly string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		PlugInHost m_host;

		// Writes each name's content into this test's folder, then starts and shows the host on those files.
		ModifyCodePageControl Start(params string[] namesAndContents)
		{
			Directory.CreateDirectory(m_folder);
			// Names and contents alternate, so six arguments give three files; an odd trailing
			// name is dropped by the integer division.
			string[] files = new string[namesAndContents.Length / 2];
			for (int i = 0; i < files.Length; i++)
			{
				files[i] = Path.Combine(m_folder, namesAndContents[2 * i]);
				File.WriteAllText(files[i], namesAndContents[2 * i + 1]);
			}
			// The constructor calls FilesAdded with these paths before the host is shown.
			m_host = new PlugInHost(files);
			m_host.Show();
			return (ModifyCodePageControl)m_host.PlugIn;
		}

		string Content(string name) => File.ReadAllText(Path.Combine(m_folder, name));

		// The grid's rows as "name=codepage", with this test's folder left out of the name.
		static string[] Rows(Control plugIn) =>
			((DataGridView)plugIn.Controls["dataGridView1"]).Rows.Cast<DataGridViewRow>()
				.Select(r => Path.GetFileName((string)r.Cells[0].Value) + "=" + r.Cells[1].Value).ToArray();

		/// <summary>
		/// m_host stays null when a test never calls Start.
		/// </summary>
		public void Dispose()
		{
			m_host?.Dispose();
			if (Directory.Exists(m_folder))
				Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Workbook map 932, one localized PD entry, one unlocalized PD entry and an Other entry
		/// whose last field is empty.
		/// </summary>
		const string Book = "932\nPD,Overview,1252\nPD,Detail,\nOther,notes.txt,\n";

		[Fact]
		public void HostFindsCreatesAndShowsThePlugIn()
		{
			ModifyCodePageControl plugIn = Start("a.pdi", "1252\n");
			Assert.Equal("Tools - Modify CodePage", m_host.Text);
			Assert.Same(m_host, plugIn.Parent);
			Assert.True(plugIn.Visible);
		}

		[Fact]
		public void ReadAndModifyAreEnabledOnlyWhenTheHostHandsFiles()
		{
			Control plugIn = Start("a.pdi", "1252\n");
			Assert.True(plugIn.Controls["Read"].Enabled && plugIn.Controls["Modify"].Enabled);
			// The first host is closed here because the next Start replaces m_host, and Dispose
			// closes only that one.
			m_host.Dispose();
			plugIn = Start();
			Assert.False(plugIn.Controls["Read"].Enabled || plugIn.Controls["Modify"].Enabled);
		}

		[Fact]
		public void ComboListsCodePagesBelow1999With1252Preselected()
		{
			ComboBox combo = Start("a.pdi", "1252\n").getComboBox();
			Assert.NotEmpty(combo.Items);
			foreach (string item in combo.Items)
			{
				Match m = Regex.Match(item, @"^0x([0-9A-F]{4}) \((\d+)\) .+");
				Assert.True(m.Success, item);
				int codePage = int.Parse(m.Groups[2].Value);
				Assert.Equal(codePage, Convert.ToInt32(m.Groups[1].Value, 16));
				Assert.True(codePage < 1999, item);
			}
			Assert.StartsWith("0x04E4 (1252) ", combo.Text);
		}

		[Fact]
		public void ReadListsEachMapAndEachDisplayEntryWithoutWriting()
		{
			Control plugIn = Start("a.pdi", "1252\n", "b.pdi", "\n", "c.piw", Book);
			((Button)plugIn.Controls["Read"]).PerformClick();
			// The Other entry gets no row, and an empty map field shows as "Not localized".
			Assert.Equal(new[] { "a.pdi=1252", "b.pdi=Not localized", "c.piw=932",
				"c.piw:Overview=1252", "c.piw:Detail=Not localized" }, Rows(plugIn));
			Assert.Equal(Book, Content("c.piw"));
			Assert.Equal("\n", Content("b.pdi"));
		}

		[Fact]
		public void ModifyBacksUpThenWritesTheChosenCodePageIntoEveryMap()
		{
			ModifyCodePageControl plugIn = Start("a.pdi", "1252\n", "b.pdi", "\n", "c.piw", Book);
			ComboBox combo = plugIn.getComboBox();
			// Text typed by hand that is too short or not hex writes nothing and leaves the host running.
			foreach (string text in new[] { "", "0xZZZZ" })
			{
				// Setting Text by hand bypasses the list, so the Modify click sees input that is
				// not one of the combo's entries.
				combo.Text = text;
				((Button)plugIn.Controls["Modify"]).PerformClick();
				Assert.Equal(Book, Content("c.piw"));
			}
			combo.SelectedItem = combo.Items.Cast<string>().First(item => item.StartsWith("0x04E3 (1251) "));
			((Button)plugIn.Controls["Modify"]).PerformClick();
			Assert.Equal(new[] { "a.pdi=1251", "b.pdi=1251", "c.piw=1251",
				"c.piw:Overview=1251", "c.piw:Detail=1251" }, Rows(plugIn));
			Assert.Equal("1251\n", Content("a.pdi"));
			Assert.Equal("1251\n", Content("b.pdi"));
			// Only the PD entries and the book's own map change; the Other entry keeps its empty
			// field.
			Assert.Equal("1251\nPD,Overview,1251\nPD,Detail,1251\nOther,notes.txt,\n", Content("c.piw"));
			// Each backup holds the file as it was before Modify, since the host copies only when
			// no .bak exists.
			Assert.Equal("1252\n", Content("a.pdi.bak"));
			Assert.Equal("\n", Content("b.pdi.bak"));
			Assert.Equal(Book, Content("c.piw.bak"));
		}
	}
}
