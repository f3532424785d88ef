/*
 * Runs an assembly's entry point in this process and returns what it wrote to the console. The
 * args are passed only when Main declares a parameter.
 */
using System;
using System.IO;
using System.Reflection;

namespace SYDATO.Tests
{
    /// <summary>Runs a program's Main the way its command line does and returns what it printed.</summary>
    internal static class ProgramRunner
    {
        private static readonly object ConsoleLock = new object();

        public static string Run(Assembly program, params string[] args)
        {
            // Console.Out is shared by the whole process, so the lock keeps concurrent runs from
            // capturing each other's output. The finally block restores the old writer even when
            // Main throws.
            lock (ConsoleLock)
            {
                var old = Console.Out;
                var writer = new StringWriter();
                Console.SetOut(writer);
                try
                {
                    var main = program.EntryPoint;
                    main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args });
                }
                finally
                {
                    Console.SetOut(old);
                }
                return writer.ToString();
            }
        }
    }
}
