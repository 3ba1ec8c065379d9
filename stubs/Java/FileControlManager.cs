// Stand-in for the app's Java helper com.plugin.util.stragecontrol.FileControlManager, which works on
// the app's internal storage: here the activity's files folder, a real folder on this machine.
using System;
using System.IO;
using System.Linq;
using android.app;

namespace com.plugin.util.stragecontrol
{
	public class FileControlManager
	{
		public static string GetFileDirPath(Activity activity)
		{
			return activity.getFilesDir();
		}

		/// <summary>
		/// The names in the files folder, one a line, sorted; a folder's name ends in '/'.
		/// </summary>
		public static string GetFileDirList(Activity activity)
		{
			return List(activity.getFilesDir());
		}

		/// <summary>
		/// The names in a folder inside the files folder; empty where it does not exist.
		/// </summary>
		public static string GetFileDirListTarget(Activity activity, string path)
		{
			string folder = Path.Combine(activity.getFilesDir(), path);
			return Directory.Exists(folder) ? List(folder) : string.Empty;
		}

		private static string List(string folder)
		{
			var names = Directory.GetDirectories(folder).Select(entry => Path.GetFileName(entry) + "/")
				.Concat(Directory.GetFiles(folder).Select(Path.GetFileName))
				.OrderBy(name => name, StringComparer.Ordinal);
			return string.Join("\n", names);
		}

		/// <summary>
		/// Removes everything inside the files folder and keeps the folder.
		/// </summary>
		public static void DeleteFileDir(Activity activity)
		{
			string folder = activity.getFilesDir();
			foreach (string entry in Directory.GetDirectories(folder))
			{
				Directory.Delete(entry, true);
			}
			foreach (string entry in Directory.GetFiles(folder))
			{
				File.Delete(entry);
			}
		}

		/// <summary>
		/// Removes a file or folder inside the files folder.
		/// </summary>
		public static void DeleteFileDirTarget(Activity activity, string path)
		{
			string target = Path.Combine(activity.getFilesDir(), path);
			if (Directory.Exists(target))
			{
				Directory.Delete(target, true);
			}
			else if (File.Exists(target))
			{
				File.Delete(target);
			}
		}

		/// <summary>
		/// Copies a file between full paths; false, throwing nothing, when it cannot.
		/// </summary>
		public static bool CopyFile(string from, string to)
		{
			try
			{
				File.Copy(from, to, true);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
