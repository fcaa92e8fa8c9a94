/*
 * Provides the shared driver used by every test class. Scenes are loaded with a per-process data
 * folder, command strings are run in order, and objects are read by path. Waits poll a condition
 * while advancing Host time under a wall-clock limit. WithoutServer marks a server path
 * unreachable for the duration of an action. Output.Of captures console output written during an
 * action.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Sorula.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Sorula.Tests
{
    // Drives the example's scenes and commands, as a player would, on the game-server stand-in.
    public static class Play
    {
        /// <summary>
        /// Adding the process id gives separate test processes separate folders under the temp
        /// directory.
        /// </summary>
        public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "sorula-tests-" + Environment.ProcessId);

        public static void Load(string scene)
        {
            // The variable is set before Commands.Start and the scene load, so anything that reads
            // it during them sees DataPath.
            Environment.SetEnvironmentVariable("SORULA_DATA_PATH", DataPath);
            Commands.Start();
            Host.LoadScene(scene);
            Host.RunFrame();
        }

        public static void Do(params string[] commands)
        {
            foreach (string command in commands) Commands.Run(command);
        }

        // The progress files the game has saved (all but the sign-in).
        public static string[] SavedGames()
        {
            // CreateDirectory returns the folder even when it already exists, so the listing works
            // on a fresh run too.
            return Directory.GetFiles(Directory.CreateDirectory(Path.Combine(DataPath, "gameData")).FullName, "*.xml").Where(f => !f.EndsWith("userData.xml")).ToArray();
        }

        public static string Text(string path)
        {
            return Commands.Find(path).GetComponent<Text>().text;
        }

        public static bool Active(string path)
        {
            return Commands.Find(path).activeInHierarchy;
        }

        public static void Until(Func<bool> done, double seconds = 10)
        {
            Stopwatch clock = Stopwatch.StartNew();
            // The limit is measured by Stopwatch in real time, not in the 0.02 steps passed to
            // Host.Run. A slow machine therefore gets fewer steps before the "timed out" failure.
            while (!done())
            {
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
                Host.Run(0.02);
            }
        }

        public static void UntilText(string path, string text, double seconds = 10)
        {
            Until(() => Text(path) == text, seconds);
        }

        // Runs the action while the game server's PATH gets no answer, as on a network failure.
        public static void WithoutServer(string path, Action action)
        {
            Commands.Server.Unreachable.Add(path);
            try
            {
                action();
            }
            finally
            {
                // The path is removed in finally, so a failing action cannot leave the server
                // unreachable for later tests.
                Commands.Server.Unreachable.Remove(path);
            }
        }
    }
}

namespace Sorula.Tests
{
    public static class Output
    {
        // What the scripts print (Debug.Log) while the action runs.
        public static string Of(System.Action action)
        {
            System.IO.TextWriter console = System.Console.Out;
            System.IO.StringWriter log = new System.IO.StringWriter();
            // Console.Out is process-wide, so captures must not overlap. The original writer is
            // restored even when the action throws, and in that case nothing is returned.
            System.Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                System.Console.SetOut(console);
            }
            return log.ToString();
        }
    }
}
