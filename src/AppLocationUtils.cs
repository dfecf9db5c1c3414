/*
 * Decides whether a file-system path or a registry key path lies under one of a few fixed roots.
 * The constructor fills two prefix lists once, and IsApplicationPath and IsApplicationRegistry
 * then test a caller's path against them with a starts-with check. Each step logs and swallows its
 * own exceptions, so a failed setup leaves a partly filled list and the tests return false for
 * whatever is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public sealed class AppLocationUtils
{
	public AppLocationUtils()
	{
		try
		{
			// Both lists are created before the Prepare calls, because those calls add to them.
			this.mAppPaths = new List<string>();
			this.mAppRegistry = new List<string>();
			this.PrepareAppPaths();
			this.PrepareAppRegistry();
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cAppLocationUtils|cAppLocationUtils|", ex);
		}
	}

	private void PrepareAppPaths()
	{
		try
		{
			this.mAppPaths.Add(AppContext.GetProgramFilesPath().ToLower());
			// These two entries are the parent directory of the given value, lower-cased and ended
			// with a backslash.
			this.mAppPaths.Add(Path.GetDirectoryName(AppContext.S_PROGRAM_FILES_X86).ToLower() + "\\");
			this.mAppPaths.Add(Path.GetDirectoryName(AppContext.GetProgramFilesX86Path()).ToLower() + "\\");
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cAppLocationUtils|PrepareAppPaths|", ex);
		}
	}

	private void PrepareAppRegistry()
	{
		try
		{
			this.mAppRegistry.Add(AppContext.S_SOFTWARE_MICROSOFT_WINDOWS_PASSWORD + "\\");
			this.mAppRegistry.Add(AppContext.S_SOFTWARE_MICROSOFT_WINDOWS_NETFRAMEWORKSTRING + "\\");
			this.mAppRegistry.Add(AppContext.S_SOFTWARE_MICROSOFT_ACTIVESETUP + "\\");
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cAppLocationUtils|PrepareAppRegistry|", ex);
		}
	}

	public bool IsApplicationPath(string path)
	{
		bool result = false;
		try
		{
			if (!string.IsNullOrEmpty(path))
			{
				// A backslash is added so a whole folder name must match: with a stored prefix
				// "c:\apps\", input "C:\Apps" becomes "c:\apps\" and matches, while "C:\Apps2"
				// becomes "c:\apps2\" and does not.
				if (!path.EndsWith("\\"))
				{
					path += "\\";
				}
				// The path, lower-cased like the list, matches when it starts with a stored prefix.
				result = (this.mAppPaths.Count((string p) => path.ToLower().StartsWith(p)) > 0);
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cAppLocationUtils|IsApplicationPath|", ex);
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
				// Same prefix test as for paths; these entries keep their original case, so
				// the comparison is case-sensitive.
				result = (this.mAppRegistry.Count((string p) => path.StartsWith(p)) > 0);
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cAppLocationUtils|IsApplicationRegistry|", ex);
		}
		return result;
	}

	private List<string> mAppPaths;

	private List<string> mAppRegistry;
}
