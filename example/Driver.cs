// The two-player driver: each client runs in its own AssemblyLoadContext (its own engine, Photon client
// and game statics); only the in-process Photon server's assembly is shared. `wait` runs both clients'
// frames at the fixed step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

public class Driver
{
    const float Step = 0.02f;
    readonly SortedDictionary<string, Func<string, bool>> clients = new SortedDictionary<string, Func<string, bool>>();
    readonly TextWriter output;

    class ClientContext : AssemblyLoadContext
    {
        readonly string dir;

        public ClientContext(string dir)
        {
            this.dir = dir;
        }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(dir, name.Name + ".dll");
            return name.Name == "Stubs" || name.Name == "Game" || name.Name == "Example" ? LoadFromAssemblyPath(path) : null;
        }
    }

    public Driver(TextWriter output)
    {
        this.output = output;
        PunServer.Server server = new PunServer.Server();
        string dir = Path.GetDirectoryName(typeof(Driver).Assembly.Location);
        foreach (string letter in new[] { "A", "B" })
        {
            Assembly example = new ClientContext(dir).LoadFromAssemblyPath(Path.Combine(dir, "Example.dll"));
            MethodInfo start = example.GetType("Client").GetMethod("Start");
            clients[letter] = (Func<string, bool>)start.Invoke(null, new object[] { letter, output, server, Step });
        }
    }

    public void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
        {
            Frames((int)Math.Round(seconds / Step));
        }
        else if (clients.TryGetValue(words[0], out Func<string, bool> client) && words.Length == 2)
        {
            // Key, press and touch last one frame: both clients run it.
            if (client(words[1]))
            {
                Frames(1);
            }
        }
        else if (words[0] != "")
        {
            output.WriteLine("? " + line.Trim() + ": commands begin with A or B, or are `wait SECONDS`");
        }
    }

    void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            foreach (Func<string, bool> client in clients.Values)
            {
                client("frame");
            }
        }
    }
}
