// Stand-in for the Unity player executable: boots the game in the mode of args[0] and reads
// commands, one a line, from standard input until EOF or "quit".
using System;

namespace StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Player.Boot(args.Length > 0 ? args[0] : "Editor");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                string output = Player.Run(line);
                if (output.Length > 0) Console.WriteLine(output);
                if (line.Trim() == "quit") break;
            }
        }
    }
}
