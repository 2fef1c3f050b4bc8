/*
 * Fetches the diary viewer's localized texts. One ResourceManager, made on first use, serves every
 * property, and each property looks up its own key for Culture; a null Culture, its starting
 * value, means the thread's current UI culture.
 */
namespace DiaryViewer
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// The diary viewer's texts from Forms.resx, in the current UI culture.
	/// </summary>
	internal class Forms
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					// The base name must be the embedded resource's namespace-qualified name, or
					// the first lookup throws MissingManifestResourceException.
					resourceMan = new ResourceManager("DiaryViewer.Forms", typeof(Forms).Assembly);
				}
				return resourceMan;
			}
		}

		internal static CultureInfo Culture { get; set; }

		/// <summary>
		/// A key missing from the resources gives null, not an exception.
		/// </summary>
		internal static string user { get { return ResourceManager.GetString("user", Culture); } }
		internal static string full { get { return ResourceManager.GetString("full", Culture); } }
		internal static string found { get { return ResourceManager.GetString("found", Culture); } }
		internal static string entries { get { return ResourceManager.GetString("entries", Culture); } }
		internal static string current { get { return ResourceManager.GetString("current", Culture); } }
		internal static string diaryError { get { return ResourceManager.GetString("diaryError", Culture); } }
		internal static string errors { get { return ResourceManager.GetString("errors", Culture); } }
		internal static string warning { get { return ResourceManager.GetString("warning", Culture); } }
		internal static string fileWildcard { get { return ResourceManager.GetString("fileWildcard", Culture); } }
	}
}
