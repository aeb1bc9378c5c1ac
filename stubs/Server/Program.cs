// Starts the backend stand-in: dotnet run --project stubs/Server -- <api port> <game port> [<game port> ...] [--cert-pem <file>]
var pem = Array.IndexOf(args, "--cert-pem");
var ports = args.Where((a, i) => pem < 0 || i < pem).Select(int.Parse).ToArray();
new Backend(ports[0], ports[1..], pem < 0 ? null : args[pem + 1]).Start();
Console.WriteLine($"Web API on http://127.0.0.1:{ports[0]}, game server on ports {string.Join(", ", ports[1..])}");
Thread.Sleep(Timeout.Infinite);
