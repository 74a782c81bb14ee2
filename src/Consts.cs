/*
 * Constants shared by the plugin: the license module id for the entry attribute, plus the logging
 * endpoints and the project and release values attached to every log event.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "<SENTRY_DSN>";
        public const string ElkUrl = "https://logs.example";
        public const string ReleaseVersion = "2.0.0.655752970";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sailplay";
        public const string SourceName = "plugin";
        public const string PluginName = "SailPlayPlugin";
    }
}
