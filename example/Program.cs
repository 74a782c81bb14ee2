using System;
using Plugin;

namespace Example
{
    internal static class Program
    {
        // The till's part: create the add-on, and dispose it once a line is typed.
        private static void Main()
        {
            using (new EntryPoint())
                Console.ReadLine();
        }
    }
}
