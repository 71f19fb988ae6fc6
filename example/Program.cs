// Starts the example host: one command a line from standard input, a frame for each, and what it drew after each.
Example.Host host = new Example.Host();
for (string line = System.Console.ReadLine(); line != null; line = System.Console.ReadLine()) System.Console.Write(host.Run(line));
