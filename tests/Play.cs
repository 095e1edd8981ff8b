/*
 * Helpers that run scene commands one by one, look up objects, and capture console output.
 * Parallel tests are turned off because Console.Out and PlayerPrefs are shared by the whole
 * process.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Plays typed commands on the scene, as a player of the example does.</summary>
    static class Play
    {
        public static void Run(params string[] commands)
        {
            foreach (string command in commands)
            {
                Program.Run(command);
            }
        }

        public static GameObject Find(string path) => Program.Find(path);

        public static T Find<T>(string path) => Program.Find(path).GetComponent<T>();

        /// <summary>
        /// Returns only what the commands write to the console.
        /// </summary>
        public static string Log(params string[] commands)
        {
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Run(commands);
            }
            finally
            {
                // Restored in finally, so a failing command never leaves the console redirected
                // for later tests.
                Console.SetOut(console);
            }
            return log.ToString();
        }
    }
}
