using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using ElraRo.Base;

/// <summary>
/// The scan engine's base: the run state (pause, stop) and the removal of found files, folders
/// and services, shared by SecurityScanner, WebScanner and RegistryCleaner.
/// </summary>
public partial class CleanerBase
{
    private volatile bool pauseRequested;

    public bool PauseApp()
    {
        return this.pauseRequested;
    }

    public bool StopApp()
    {
        return AppContext.StopRequested;
    }

    /// <summary>
    /// Resets the pause state before a scan or clean (the stop flag is AppContext.StopRequested).
    /// </summary>
    public void ResetPause()
    {
        this.pauseRequested = false;
    }

    /// <summary>
    /// True when the run is stopped; waits out a pause first when asked.
    /// </summary>
    public bool IsStopped(bool waitWhilePaused)
    {
        while (waitWhilePaused && this.PauseApp() && !this.StopApp())
        {
            Thread.Sleep(250);
        }
        return this.StopApp();
    }

    /// <summary>
    /// Deletes a found file; with orFolder a found folder of that name is deleted too.
    /// </summary>
    public bool DeleteFile(ScanResult item, bool orFolder)
    {
        try
        {
            string path = item.FullPath;
            if (orFolder && Directory.Exists(path))
            {
                return this.DeleteFolder(item);
            }
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
            return !File.Exists(path);
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("CleanerBase|DeleteFile", ex);
            return false;
        }
    }

    /// <summary>
    /// Stops a found service and deletes it (FileName holds the service name).
    /// </summary>
    public bool DeleteService(ScanResult item)
    {
        try
        {
            using (ServiceController serviceController = new ServiceController(item.FileName))
            {
                if (serviceController.Status != ServiceControllerStatus.Stopped)
                {
                    serviceController.Stop();
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30.0));
                }
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("CleanerBase|StopService", ex);
        }
        try
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("sc.exe", "delete \"" + item.FileName + "\"")
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("CleanerBase|DeleteService", ex);
            return false;
        }
    }

    /// <summary>
    /// Deletes a found folder with everything in it.
    /// </summary>
    public bool DeleteFolder(ScanResult item)
    {
        try
        {
            string path = item.FullPath;
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            return !Directory.Exists(path);
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("CleanerBase|DeleteFolder", ex);
            return false;
        }
    }
}
