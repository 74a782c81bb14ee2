/*
 * Serilog sink that renders each event's message and forwards it to the host plugin log, mapping
 * Serilog levels onto the host's Error, Info and Warn calls.
 */
using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage(_formatProvider);

            if (logEvent.Level == LogEventLevel.Error)
            {
                // Only Error events pass their exception on to the host log.
                if (logEvent.Exception != null)
                    PluginContext.Log.Error(message, logEvent.Exception);

                else
                    PluginContext.Log.Error(message);
            }
            else if (logEvent.Level == LogEventLevel.Information)
            {
                PluginContext.Log.Info(message);
            }
            else
            {
                // Every level other than Error and Information lands here, including Fatal, Debug
                // and Verbose.
                PluginContext.Log.Warn(message);
            }
        }
    }
}
