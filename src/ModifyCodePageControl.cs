using System;
using System.Windows.Forms;
using OSIsoft.PBSupportToolInterfaces;
using OSIsoft.PB.PDIPIW;
using System.Diagnostics;

namespace GartaNix
{
	[IsPlugIn()]
	public partial class ModifyCodePageControl : System.Windows.Forms.UserControl, IPlugInCtrl
	{

        /// <summary>
        /// The code page to write during the next host pass. Any value of zero or below means the
        /// pass only reads.
        /// </summary>
        int m_nNewCodepage = -1;

        // put in the important functions

		public virtual bool FilesAdded(System.Collections.ArrayList files)
		{
            // Both buttons need at least one file to iterate over, so they stay disabled while the
            // list is empty.
            if (files.Count > 0)
            {
                Read.Enabled = true;
                Modify.Enabled = true;
                return true;
            }
            else
            {
                Read.Enabled = false;
                Modify.Enabled = false;
                return false;
            }
		}
		public virtual bool ProcessWorkbook(object book)
		{
			return false;

		}

        public virtual bool ProcessDisplay(object display, object book)
		{
			return false;
		}
		public virtual void ProcessFilename(string filename, PBSupportToolTypes.PBFileType filetype)
		{

            // uint.MaxValue marks a file whose map is not localized, so it gets a row even though
            // it has no real code page.
            uint codePage;

            if (filetype == PBSupportToolTypes.PBFileType.PBFileDisplay)
            {
                PDI display = new PDI();
                display.load(filename);
                UnicodeMBCSMap um = display.UnicodeMBCSMap;

                // update unicode/mbcs map on the display
                if (m_nNewCodepage > 0)
                {
                    um.CodePage = (uint)m_nNewCodepage;
                    um.update(true);
                }

                // verify that we have a localize symbol
                if (um.isLocalized())
                    codePage = um.CodePage;
                else
                    codePage = uint.MaxValue;

                // The map and the display are disposed only after the row is added, because the
                // code page is read from the map.
                AddRow(filename, codePage);

                // free PIWLib objects
                um.Dispose();
                display.Dispose();
            }
            else if (filetype == PBSupportToolTypes.PBFileType.PBFileWorkbook)
            {
                PIW book = new PIW();
                book.load(filename);
                UnicodeMBCSMap um = book.UnicodeMBCSMap;

                // update unicode/mbcs map on the parent book
                if (m_nNewCodepage > 0)
                {
                    um.CodePage = (uint)m_nNewCodepage;
                    um.update(true);
                }


                // verify that we have a localize symbol

                if (um.isLocalized())
                    codePage = um.CodePage;
                else
                    codePage = uint.MaxValue;

                AddRow(filename, codePage);

                // The book's own map is released before the table of contents is walked; the book
                // itself stays loaded until all entries are done.
                um.Dispose();

                // get a pointer to the table of contents in the book
                TOCList toc = book.TOC;

                for (int i = 0; i < toc.Count; i++)
                {
                    // On a display item? Process it.
                    TOCEntry entry = toc[i];
                    // Only display links carry their own map. Every entry is still disposed,
                    // whatever its link type.
                    if (entry.LinkType == LinkType.PD)
                    {
                        // display item
                        String embeddedDisplayName = filename + ":" + entry.TOCEntryName;


                        UnicodeMBCSMap umtoc = entry.UnicodeMBCSMap;

                        // update unicode/mbcs map on the embedded display
                        if (m_nNewCodepage > 0)
                        {
                            umtoc.CodePage = (uint)m_nNewCodepage;
                            umtoc.update(true);
                        }

                        // verify that we have a localize symbol
                        if (umtoc.isLocalized())
                            codePage = umtoc.CodePage;
                        else
                            codePage = uint.MaxValue;

                        AddRow(embeddedDisplayName, codePage);
                        umtoc.Dispose();

                    }
                    entry.Dispose();
                }
                toc.Dispose();
                book.Dispose();
            }

		}

		public virtual bool ProcessSymbol(object symbolAsObj, object display)
		{
			return false;
		}

		public virtual bool NoMoreSymbols()
		{
            return true;
		}

        public virtual void NoMoreFiles()
		{
		}
		public virtual void Activate()
		{
		}
		public virtual void Deactivate()
		{
		}

        // and userinterface things

        private void AddRow(string filename, uint codePage)
        {
            // uint.MaxValue marks a map that is not localized
            if (codePage == uint.MaxValue)
                dataGridView1.Rows.Add(filename, "Not localized");
            else
                dataGridView1.Rows.Add(filename, codePage.ToString());
        }

        private void Read_Click(object sender, EventArgs e)
        {
            // we need to read the codepage
            dataGridView1.Rows.Clear();
            m_nNewCodepage = -1;
            m_host.Start(PBSupportToolTypes.IterationSupport.PBWantsDisplays);
        }

        private void Modify_Click(object sender, EventArgs e)
        {
            // we need to modify codepage
            dataGridView1.Rows.Clear();
            // This relies on the combo text starting with "0x" and four hex digits, as built in
            // the constructor. For example, "0x04E4 (1252) ..." gives "04E4", which parses to
            // 1252. Text that is shorter or not hex, typed by hand or left empty when 1252 was
            // not offered, starts no pass.
            String valuestring = this.comboBox1.Text.Length < 6 ? "" : this.comboBox1.Text.Substring(2, 4);

            if (!int.TryParse(valuestring, System.Globalization.NumberStyles.HexNumber, null, out m_nNewCodepage))
                return;
            m_host.Start(PBSupportToolTypes.IterationSupport.PBWantsDisplays);
            // A second pass with -1 re-reads every file, so the grid shows the stored result
            // instead of the value that was requested.
            dataGridView1.Rows.Clear();
            m_nNewCodepage = -1;
            m_host.Start(PBSupportToolTypes.IterationSupport.PBWantsDisplays);


            
        }
	}
}
