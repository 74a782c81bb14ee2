/*
 * Checks which till log method the IikoSink hands each Serilog level to, with the message rendered
 * from its template.
 */
using System;
using Plugin.Extensions;
using Serilog;
using Serilog.Events;
using Xunit;

namespace Tests
{
    public class IikoSinkTests
    {
        /// <summary>
        /// Fatal and Debug are expected in Warn, and Fatal loses its exception; only Error with an
        /// exception goes through the two-argument Error, which appends the exception's message.
        /// </summary>
        [Theory]
        [InlineData(LogEventLevel.Error, true, "Error Order 7 / boom")]
        [InlineData(LogEventLevel.Error, false, "Error Order 7")]
        [InlineData(LogEventLevel.Information, false, "Info Order 7")]
        [InlineData(LogEventLevel.Warning, false, "Warn Order 7")]
        [InlineData(LogEventLevel.Fatal, true, "Warn Order 7")]
        [InlineData(LogEventLevel.Debug, false, "Warn Order 7")]
        public void EachLevelGoesToItsTillLogMethod(LogEventLevel level, bool withException, string expected)
        {
            var log = new RecordingLog();
            Resto.Front.Api.PluginContext.Log = log;
            var exception = withException ? new InvalidOperationException("boom") : null;

            // Verbose lets Debug through, and the logger is disposed before the assertion.
            using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
                logger.Write(level, exception, "Order {Number}", 7);

            Assert.Equal(new[] { expected }, log.Lines);
        }
    }
}
