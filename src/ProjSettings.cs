/*
 * Reads app settings and ODBC connection strings from configuration and turns app-relative paths
 * into absolute URLs. The static fields read their settings once, when the class is first used.
 */
using System.Configuration;

public static class ProjSettings
{
    public enum DsnKinds { DTS_User }

    public static readonly string SystemEncryptkey = GetAppSetting("SystemEncryptkey", "");
    public static readonly string TimeOut = GetAppSetting("TimeOut", "");
    /// <summary>
    /// Only the exact lowercase "true" turns this on.
    /// </summary>
    public static readonly bool ClientDebugMode = GetAppSetting("ClientDebugMode", "") == "true";

    public static string GetAppSetting(string key, string defaultValue)
    {
        return ConfigurationManager.AppSettings[key] ?? defaultValue;
    }

    public static string GetOdbcConnSettings(DsnKinds kind)
    {
        // The connection string's name must equal the enum member name, such as "DTS_User".
        return ConfigurationManager.ConnectionStrings[kind.ToString()].ConnectionString;
    }

    public static string ResolveURL(string path)
    {
        return System.Web.VirtualPathUtility.ToAbsolute("~/" + path);
    }
}
