/*
 * Writes an appSettings key of the program's own .config file (Cyriren.exe.config), so the next start reads it;
 * the running process sees the new value at once too.
 */
namespace Cyriren.Helpers
{
    using System.Configuration;

    public static class AppSettingsHelper
    {
        public static void Set(string key, bool value)
        {
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var settings = configuration.AppSettings.Settings;

            if (settings[key] == null)
                settings.Add(key, value.ToString().ToLower());
            else
                settings[key].Value = value.ToString().ToLower();

            configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
