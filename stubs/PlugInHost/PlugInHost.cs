// Stand-in for the host program that loads plug-ins: it finds the plug-in in its own folder, shows its
// control and runs passes over the files given on its command line. Nothing more.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OSIsoft.PBSupportToolInterfaces;

namespace Host
{
	public class PlugInHost : Form, IHost
	{
		readonly ArrayList m_files;

		public PlugInHost(string[] files)
		{
			m_files = new ArrayList(files);
			PlugIn = FindPlugIn();
			PlugIn.Host = this;
			Text = PlugIn.CategoryParent + " - " + PlugIn.ToolName;
			ClientSize = PlugIn.PlugInUserControl.Size;
			PlugIn.PlugInUserControl.Dock = DockStyle.Fill;
			Controls.Add(PlugIn.PlugInUserControl);
			PlugIn.FilesAdded(m_files);
		}

		public IPlugInCtrl PlugIn { get; private set; }

		/// <summary>Creates the first public type in this folder's assemblies that is marked [IsPlugIn]
		/// and implements IPlugInCtrl.</summary>
		static IPlugInCtrl FindPlugIn()
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			foreach (string dll in Directory.GetFiles(folder, "*.dll"))
				foreach (Type type in Assembly.LoadFrom(dll).GetExportedTypes())
					if (type.IsDefined(typeof(IsPlugInAttribute), false) && typeof(IPlugInCtrl).IsAssignableFrom(type))
						return (IPlugInCtrl)Activator.CreateInstance(type);
			throw new InvalidOperationException("No plug-in in " + folder);
		}

		public void Start(PBSupportToolTypes.IterationSupport support)
		{
			foreach (string file in m_files)
			{
				if (PlugIn.ShouldBackup && !File.Exists(file + ".bak"))
					File.Copy(file, file + ".bak");
				PlugIn.ProcessFilename(file, file.EndsWith(".piw", StringComparison.OrdinalIgnoreCase)
					? PBSupportToolTypes.PBFileType.PBFileWorkbook : PBSupportToolTypes.PBFileType.PBFileDisplay);
			}
			PlugIn.NoMoreFiles();
		}

		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new PlugInHost(args));
		}
	}
}
