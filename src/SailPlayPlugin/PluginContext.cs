using Plugin;
using Serilog;
using Serilog.Core;

namespace SailPlayPlugin
{
    public static class PluginContext
    {
        /// <summary>
        /// The logger that the add-on's core writes through, with the core's source context.
        /// </summary>
        public static ILogger Log { get; private set; }

        public static void Initialize()
        {
            Log = Serilog.Log.ForContext(Constants.SourceContextPropertyName, Consts.PluginName);
        }
    }
}
