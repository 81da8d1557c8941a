using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityStandIn;

/// <summary>
/// The start: loads the stage scene, runs its frames in real time and, between frames, carries out
/// the typed commands, one a line, until quit or the end of input. Usage: [DATA_FOLDER].
/// </summary>
public static class Program
{
    private const float FrameSeconds = 0.02f;

    public static int Main(string[] args)
    {
        string dataFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixdevia3D");
        StageScene scene = StageScene.Load(dataFolder);

        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double lastFrame = 0;
        double waitUntil = 0;
        while (!Player.HasQuit)
        {
            double now = clock.Elapsed.TotalSeconds;
            Player.Frame((float)(now - lastFrame));
            lastFrame = now;
            Player.MouseX = Player.MouseY = Player.Scroll = 0;
            Player.MouseButton = -1;
            Player.PointerOverUI = false;
            Thread.Sleep(TimeSpan.FromSeconds(FrameSeconds));

            string command;
            if (clock.Elapsed.TotalSeconds < waitUntil)
            {
                continue;
            }
            if (lines.TryTake(out command))
            {
                waitUntil = Execute(scene, command, clock.Elapsed.TotalSeconds);
            }
            else if (lines.IsCompleted)
            {
                Application.Quit();
            }
        }
        // UDPReceive's listener thread stays blocked in Receive, so the process is ended here.
        Environment.Exit(0);
        return 0;
    }

    /// <summary>Carries out one command; returns the time until which no other is taken.</summary>
    private static double Execute(StageScene scene, string line, double now)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length > 0 ? words[0] : "")
            {
                case "":
                    break;
                case "click":
                    scene.Click(words[1], words[2], words.Skip(3).Select(w => (object)int.Parse(w)).ToArray());
                    break;
                case "slider":
                    scene.Slide(words[1], Number(words[2]));
                    break;
                case "mouse":
                    Player.MouseButton = int.Parse(words[1]);
                    Player.MouseX = Number(words[2]);
                    Player.MouseY = Number(words[3]);
                    Player.PointerOverUI = words.Length > 4 && words[4] == "ui";
                    break;
                case "scroll":
                    Player.Scroll = Number(words[1]);
                    break;
                case "wait":
                    return now + Number(words[1]);
                case "show":
                    Console.Write(StageScene.Show());
                    break;
                case "send":
                    byte[] packet = Convert.FromHexString(string.Concat(words.Skip(1)));
                    using (UdpClient client = new UdpClient())
                    {
                        client.Send(packet, packet.Length, "127.0.0.1", 38998);
                    }
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot do '" + line + "': " + (e.InnerException ?? e).Message);
        }
        return now;
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
