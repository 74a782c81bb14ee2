/*
 * Checks that creating and disposing the add-on writes its five start and stop lines to the till
 * log in exact order.
 */
using Plugin;
using Xunit;

namespace Tests
{
    public class EntryPointTests
    {
        [Fact]
        public void StartAndStopWriteTheirLinesToTheTillLogInOrder()
        {
            var log = new RecordingLog();
            // The till log is static, so the recorder replaces it for the whole process.
            Resto.Front.Api.PluginContext.Log = log;

            new EntryPoint().Dispose();

            Assert.Equal(new[]
            {
                "Info View session started.",
                $"Info {Consts.ProjectName} {Consts.ReleaseVersion} ({Consts.ReleaseType}) started.",
                "Info Plugin stopping.",
                "Info View session ended.",
                "Info Plugin stopped.",
            }, log.Lines);
        }
    }
}
