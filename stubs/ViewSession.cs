// Stand-in for the view library Awesome.Iiko.ViewSession, which no registry serves: no views are
// drawn here, so the session only logs that it starts and ends.
using Serilog;

namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
            Log.Information("View session started.");
        }

        public static void Shutdown()
        {
            Log.Information("View session ended.");
        }
    }
}
