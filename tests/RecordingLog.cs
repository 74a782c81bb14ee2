/*
 * Records each till log call as a line prefixed with its method's name; parallel runs are off
 * because every test shares the till's static log.
 */
using System;
using System.Collections.Generic;
using Resto.Front.Api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal sealed class RecordingLog : ILog
    {
        public readonly List<string> Lines = new List<string>();

        public void Error(string message) => Lines.Add("Error " + message);
        public void Error(string message, Exception exception) => Lines.Add("Error " + message + " / " + exception.Message);
        public void Info(string message) => Lines.Add("Info " + message);
        public void Warn(string message) => Lines.Add("Warn " + message);
    }
}
