// The host's part, as Unity plays it: builds the named scene, runs its frames, and passes the player's clicks
// and typing to the scripts. Usage: dotnet run --project example -- SCENE [COMMAND ...]
// Given a scene and no command, it reads the commands from standard input, one a line, until the input ends.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Sorula.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exit code 2 means no scene was given.
            if (args.Length == 0)
            {
                Console.WriteLine("kullanım: SCENE [\"yaz OBJECT TEXT\" | \"tikla OBJECT METHOD [ARG]\" | \"ata Class.field VALUE\" | \"bekle SECONDS\" | goster] ...");
                return 2;
            }
            Commands.Start();
            Host.LoadScene(args[0]);
            // One frame runs before the first command, so the scene's scripts have started when it
            // arrives.
            Host.RunFrame();
            // Standard input is read only when no command is given on the line.
            foreach (string command in args.Length > 1 ? args.Skip(1) : Typed())
            {
                Console.WriteLine("> " + command);
                try
                {
                    Commands.Run(command);
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException)
                {
                    Console.WriteLine(e.Message);
                }
            }
            return 0;
        }

        private static IEnumerable<string> Typed()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                {
                    yield return line;
                }
            }
        }
    }
}
