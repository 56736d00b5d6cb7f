// Stand-in for the host program's plug-in interfaces, which no registry serves: only the members that
// the plug-in and the stand-in host (stubs/PlugInHost) use.
using System;
using System.Collections;
using System.Windows.Forms;

namespace OSIsoft.PBSupportToolInterfaces
{
	/// <summary>Marks a class that the host creates as a plug-in.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class IsPlugInAttribute : Attribute
	{
	}

	public class PBSupportToolTypes
	{
		public enum PBFileType { PBFileDisplay, PBFileWorkbook }
		public enum IterationSupport { PBWantsDisplays }
	}

	/// <summary>What the host offers a plug-in.</summary>
	public interface IHost
	{
		/// <summary>Runs one whole pass over the host's files before it returns.</summary>
		void Start(PBSupportToolTypes.IterationSupport support);
	}

	/// <summary>What the host calls on a plug-in.</summary>
	public interface IPlugInCtrl
	{
		string CategoryParent { get; }
		string ToolName { get; }
		UserControl PlugInUserControl { get; }
		bool ShouldBackup { get; }
		IHost Host { set; }
		bool FilesAdded(ArrayList files);
		void ProcessFilename(string filename, PBSupportToolTypes.PBFileType filetype);
		void NoMoreFiles();
	}
}
