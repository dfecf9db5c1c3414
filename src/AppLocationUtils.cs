using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Holds lower-cased program folder prefixes and registry key prefixes, each ending in a backslash,
/// used to decide whether a path or key belongs to installed software.
/// </summary>
public sealed class AppLocationUtils
{
	public AppLocationUtils()
	{
		try
		{
			this.mAppPaths = new List<string>();
			this.mAppRegistry = new List<string>();
			// A failure in either step is logged and leaves the object usable, with whatever
			// entries were added before the exception.
			this.PrepaireAppPaths();
			this.PrepaireAppRegistry();
		}
		catch (Exception ex)
		{
			AppContext.Helper.WriteLog("cAppLocationUtils|cAppLocationUtils|", ex);
		}
	}

	private void PrepaireAppPaths()
	{
		try
		{
			this.mAppPaths.Add(AppContext.GetProgramFilesPath().ToLower());
			this.mAppPaths.Add(Path.GetDirectoryName(AppContext.S_PROGRAM_FILES_X86).ToLower() + "\\");
			this.mAppPaths.Add(Path.GetDirectoryName(AppContext.GetProgramFilesX86Path()).ToLower() + "\\");
		}
		catch (Exception ex)
		{
			AppContext.Helper.WriteLog("cAppLocationUtils|PrepaireAppPaths|", ex);
		}
	}

	private void PrepaireAppRegistry()
	{
		try
		{
			this.mAppRegistry.Add(AppContext.S_SOFTWARE_MICROSOFT_WINDOWS_PASSWORD + "\\");
			this.mAppRegistry.Add(AppContext.S_SOFTWARE_MICROSOFT_WINDOWS_NETFRAMEWORKSTRING + "\\");
			this.mAppRegistry.Add(AppContext.S_SOFTWARE_MICROSOFT_ACTIVESETUP + "\\");
		}
		catch (Exception ex)
		{
			AppContext.Helper.WriteLog("cAppLocationUtils|PrepaireAppRegistry|", ex);
		}
	}

	public bool IsApplicationPath(string path)
	{
		bool result = false;
		try
		{
			if (!string.IsNullOrEmpty(path))
			{
				// Appending the separator makes "C:\\Prog" and "C:\\Prog\\" compare the same way.
				if (!path.EndsWith("\\"))
				{
					path += "\\";
				}
				// The test asks whether a stored prefix contains the path, not whether the path
				// starts with a prefix, so only the root itself or a leading part of it matches.
				// The input is not lower-cased, so mixed-case input can fail to match the
				// lower-cased list.
				result = (this.mAppPaths.Count((string p) => p.Contains(path)) > 0);
			}
		}
		catch (Exception ex)
		{
			AppContext.Helper.WriteLog("cAppLocationUtils|IsApplicationPath|", ex);
		}
		return result;
	}

	public bool IsApplicationRegistry(string path)
	{
		bool result = false;
		try
		{
			if (!string.IsNullOrEmpty(path))
			{
				if (!path.EndsWith("\\"))
				{
					path += "\\";
				}
				// Same containment test as for paths; these entries keep their original case, so
				// the comparison is case-sensitive.
				result = (this.mAppRegistry.Count((string p) => p.Contains(path)) > 0);
			}
		}
		catch (Exception ex)
		{
			AppContext.Helper.WriteLog("cAppLocationUtils|IsApplicationRegistry|", ex);
		}
		return result;
	}

	private List<string> mAppPaths;

	private List<string> mAppRegistry;
}
