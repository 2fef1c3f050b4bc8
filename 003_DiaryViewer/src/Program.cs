using System;
using System.Windows.Forms;

namespace DiaryViewer
{
	static class Program
	{
		/// <summary>
		/// DiaryViewer.exe [diary] [lang]: lang 1 is English.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(args.Length > 0 ? new DiaryViewer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0) : new DiaryViewer());
		}
	}
}
