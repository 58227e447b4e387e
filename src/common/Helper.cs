/*
 * Reads one string setting from the application config's appSettings section, null when absent.
 */
using System.Configuration;

namespace TianMaoTaoBao_WholePage.common
{
    public static class Helper
    {
        public static string GetValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
