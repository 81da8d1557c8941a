/*
 * Covers the program run as its own process, the options and exit buttons, and small helper
 * components. The first test starts the built example with dotnet, types a script of console
 * commands into its standard input and checks the printout. The other tests work on the in-process
 * scene that StageTest loads. Probe is an empty subclass that gives SingletonBehaviour a concrete
 * type to create and drop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RockVR.Common;
using RockVR.Video.Demo;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class Probe : SingletonBehaviour<Probe> { }

/// <summary>Jobs 12 and 13, and the start as a user types to it.</summary>
public class ProgramTests : StageTest
{
    [Fact]
    public void TheStartTakesConsoleDatagramsAndTypedCommandsUntilQuit()
    {
        // The one test that starts UDPReceive's listener: the start's own process, fed typed lines.
        string lines = string.Join("\n", "wait 0.3",
            "send " + Convert.ToHexString(Create(1, 68)),
            "send " + Convert.ToHexString(Create(2, 83, x: 100, r: 0, g: 0, b: 255)),
            "send " + Convert.ToHexString(Create(3, 69, y: 300)),
            "wait 0.3", "show", "click GameUI OnTopClick", "send 2a", "wait 0.3", "show", "quit", "");
        // Script: wait, send three packets as hex (a group, a blue sphere at x 100, the group's
        // end at y 300), show, click the top button, send 2a (byte 42, which clears the stage as
        // in StageTests), show again, quit. The example dll is run with DataFolder as its
        // argument.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Ixdevia3D.Example.dll") + "\" \"" + DataFolder + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (Process example = Process.Start(start))
        {
            // Closing stdin after the whole script lets the process reach the end of its input.
            // ReadToEnd returns once the process closes its output, and the 30 s wait bounds the
            // exit.
            example.StandardInput.Write(lines);
            example.StandardInput.Close();
            string output = example.StandardOutput.ReadToEnd();
            Assert.True(example.WaitForExit(30000));

            // x 100 negated and y 300 in hundredths put the sphere at (−1, 3, 0). The first show
            // lists it and the second, after 2a, does not, hence exactly one line.
            Assert.Single(output.Split('\n'), l => l.StartsWith("New Game Object/Sphere(Clone) pos (-1.00, 3.00, 0.00)"));
            Assert.Contains("  colour RGBA(0.000, 0.000, 1.000, 1.000)", output);
            Assert.Contains("window Ixdevia3D: topmost off", output);
            Assert.True(File.Exists(Path.Combine(DataFolder, "IxdeviaSave.json")));
        }
    }

    [Fact]
    public void OptionsPanelShowsAndHidesAndExitSavesAndQuits()
    {
        // The first click hides the options panel, so Find gets null for the inactive Fog slider;
        // the second click shows it again.
        Scene.Click("GameUI", "OnShowClick");
        Assert.Null(Find("Options/Fog"));
        Scene.Click("GameUI", "OnShowClick");
        Assert.NotNull(Find("Options/Fog"));

        Scene.Click("GameUI", "OnExitClick");
        Assert.True(Player.HasQuit);
        Assert.True(SaveManager.FileExist("IxdeviaSave"));
    }

    [Fact]
    public void CarriedHelpersDoTheirParts()
    {
        // CmdProcess.Run writes to Console, so its output is captured by swapping Console.Out. The
        // finally block puts the real writer back even when a call throws.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            CmdProcess.Run("echo", "from a process");
            // A program that cannot start yields a line containing Error: rather than an exception
            // escaping.
            CmdProcess.Run("/no/such/program", "");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.StartsWith("from a process", log.ToString());
        Assert.Contains("Error: ", log.ToString());
        // CURRENT_PLATFORM is reported unsupported here, while WINDOWS is supported.
        Assert.False(Platform.IsSupported(Platform.CURRENT_PLATFORM));
        Assert.True(Platform.IsSupported(PlatformType.WINDOWS));

        // FPSDisplay and AutoRotate share one object, so a single frame has FPSDisplay write into
        // the Text beside it and AutoRotate turn the object by (2, 2, 0).
        GameObject helpers = new GameObject("Helpers");
        Text fps = helpers.AddComponent<Text>();
        helpers.AddComponent<FPSDisplay>();
        helpers.AddComponent<AutoRotate>();
        // Copies its Target's pose: Camera1 starts at (0, 4, 20) facing (10, 180, 0), the same
        // pose Reset gives camera 2.
        TranformCopyPath copy = new GameObject("Copy").AddComponent<TranformCopyPath>();
        copy.Target = Find("Camera1").transform;
        zenvivel.Toggle loop = Get<zenvivel.Toggle>("CameraABUI/Loop");
        int changes = 0;
        // Counts only changes that leave the toggle on; one OnClick should give exactly one.
        loop.OnChangeValue.AddListener(() => changes += loop.IsOn ? 1 : 0);
        loop.OnClick();
        Frames(1);
        Assert.Equal(1, changes);
        Assert.Equal("2.0 ms (500 fps)", fps.text);
        Near(new Vector3(2, 2, 0), helpers.transform.eulerAngles);
        Near(new Vector3(0, 4, 20), copy.transform.position);
        Near(new Vector3(10, 180, 0), copy.transform.eulerAngles);

        // Instance makes the singleton on first use, on an object named __Probe, and hands back
        // that same object afterwards.
        Probe probe = Probe.Instance;
        Assert.Same(probe, Probe.Instance);
        Assert.Equal("__Probe", probe.gameObject.name);
        // Once marked, the object goes with the next scene load and Instance then makes a new one.
        probe.SetToDestroOnLoad();
        Player.LoadScene();
        Assert.Null(Find("__Probe"));
        Assert.NotSame(probe, Probe.Instance);
    }
}
