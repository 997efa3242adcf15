using System.Configuration;
using System.IO;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2;

/// <summary>The settings steps of the program's start.</summary>
public static class Startup
{
    /// <summary>
    /// A user settings file that cannot be read (cut short, hand-edited) is removed, so the program
    /// starts with the default settings instead of failing at its first settings read.
    /// </summary>
    public static void CheckSettings()
    {
        try
        {
            ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            _ = Settings.Default.UpgradeRequired;
        }
        catch (ConfigurationErrorsException ex)
        {
            string file = ex.Filename ?? (ex.InnerException as ConfigurationErrorsException)?.Filename;
            if (file != null && File.Exists(file))
            {
                File.Delete(file);
            }
            Settings.Default.Reload();
        }
    }

    /// <summary>The first run of a new version carries the previous version's user settings over, once.</summary>
    public static void UpgradeSettings()
    {
        if (Settings.Default.UpgradeRequired)
        {
            Settings.Default.Upgrade();
            Settings.Default.UpgradeRequired = false;
            Settings.Default.Save();
        }
    }
}
