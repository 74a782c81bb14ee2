/*
 * Writes the add-on's start and stop lines through the core logger; PluginContext.Initialize must
 * run first, because Log stays null until then.
 */
using System;
using System.Collections.Generic;

namespace SailPlayPlugin
{
    public static class Plugin
    {
        public static void Run(
            Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
        {
            // The :l format renders each string without quotes.
            PluginContext.Log.Information(
                "{ProjectName:l} {ReleaseVersion:l} ({ReleaseType:l}) started.", projectName, releaseVersion, releaseType);
        }

        public static void Stop()
        {
            PluginContext.Log.Information("Plugin stopping.");
        }
    }
}
