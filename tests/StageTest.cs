/*
 * Base of the test classes. xUnit makes a new instance for each test, so every test gets a fresh
 * DataFolder and a freshly loaded scene, with the UDP listener off, run one frame. Tests act
 * through the scene and the static Player, advance time with Frames and feed packets with Receive.
 * They find objects by their slash-joined hierarchy path. Create, Simple, Complex and Matrix build
 * the console's packet kinds with a little-endian BinaryWriter. Player's input and clock are
 * static, so the assembly attribute turns off parallel runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's stage scene in a fresh data folder and speaks the console's packets to it.
/// </summary>
public abstract class StageTest
{
    /// <summary>
    /// A new GUID-named folder under temp for each test instance, so one test's saves and captures
    /// are not seen by another; "N" gives 32 hex digits without dashes.
    /// </summary>
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "ixdevia-tests", Guid.NewGuid().ToString("N"));
    protected StageScene Scene;

    protected StageTest()
    {
        // With listen: false, packets arrive only through Receive. The one frame lets the scene
        // run once before a test acts.
        Scene = StageScene.Load(DataFolder, listen: false);
        Frames(1);
    }

    /// <summary>
    /// 0.02 s per frame by default, so 50 frames are one second; the tests' frame counts for glides
    /// and fades are worked out from this.
    /// </summary>
    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        for (int i = 0; i < count; i++)
        {
            Player.Frame(deltaTime);
        }
    }

    /// <summary>Queues the packets as UDPReceive's listener does, then runs the frames that read them.</summary>
    protected void Receive(params byte[][] packets)
    {
        // Each packet goes into the buffer as a List<byte>, the element type the buffers hold. The
        // two frames that follow give the game manager its turn to apply them.
        UDPReceive udp = Scene.Objects["GameManager"].GetComponent<UDPReceive>();
        (udp.flipFlop ? udp.arrayFlip : udp.arrayFlop).AddRange(packets.Select(p => p.ToList()));
        Frames(2);
    }

    protected static GameObject Find(string path)
    {
        return FindAll(path).FirstOrDefault();
    }

    /// <summary>The active objects at that path, in the order they were made.</summary>
    protected static List<GameObject> FindAll(string path)
    {
        // PathOf joins names from the root with /, so objects sharing a name under the same
        // parents all match: every pixel of a panel has one path and FindAll returns them all.
        return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => PathOf(go) == path).ToList();
    }

    protected static T Get<T>(string path)
    {
        // When nothing is at the path, Find gives null and this throws NullReferenceException
        // rather than returning null.
        return Find(path).GetComponent<T>();
    }

    private static string PathOf(GameObject go)
    {
        return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
    }

    /// <summary>
    /// Layout: 43, a zero uint, id as uint, type, three shorts of 100, x, y, z as ints, three
    /// rotation shorts with only Y set, r, g, b and two fixed bytes, then seven ushorts of aux. Aux
    /// is zero-padded or cut at seven, giving 53 bytes in all.
    /// </summary>
    protected static byte[] Create(int id, byte type, int x = 0, int y = 0, int z = 0, short rotationY = 0, byte r = 255, byte g = 255, byte b = 255, ushort[] aux = null)
    {
        return Packet(w =>
        {
            w.Write((byte)43);
            w.Write(0u);
            w.Write((uint)id);
            w.Write(type);
            w.Write((short)100); w.Write((short)100); w.Write((short)100);
            w.Write(x); w.Write(y); w.Write(z);
            w.Write((short)0); w.Write(rotationY); w.Write((short)0);
            w.Write(new[] { r, g, b, (byte)10, (byte)60 });
            for (int i = 0; i < 7; i++)
            {
                w.Write(aux != null && i < aux.Length ? aux[i] : (ushort)0);
            }
        });
    }

    /// <summary>
    /// 49, id as ushort, opening, then r, g, b: 8 bytes. Opening 250 comes out as a 25° spot in the
    /// tests.
    /// </summary>
    protected static byte[] Simple(int id, short opening, byte r, byte g, byte b)
    {
        return Packet(w => { w.Write((byte)49); w.Write((ushort)id); w.Write(opening); w.Write(new[] { r, g, b }); });
    }

    /// <summary>
    /// 50, id, opening, r followed by five zero bytes, pan, tilt, gobo, a zero short, prism faces,
    /// a zero short, wash: 23 bytes in all.
    /// </summary>
    protected static byte[] Complex(int id, short opening, byte r, short pan, short tilt, ushort gobo, byte prismFaces, byte wash)
    {
        return Packet(w =>
        {
            w.Write((byte)50); w.Write((ushort)id); w.Write(opening);
            w.Write(new byte[] { r, 0, 0, 0, 0, 0 });
            w.Write(pan); w.Write(tilt); w.Write(gobo); w.Write((short)0); w.Write(prismFaces); w.Write((short)0); w.Write(wash);
        });
    }

    /// <summary>
    /// 51, id, pan, tilt, dimmer, line, then the pixel bytes as given, three per pixel, after a
    /// 10-byte head.
    /// </summary>
    protected static byte[] Matrix(int id, short pan, short tilt, byte dimmer, short line, params byte[] pixels)
    {
        return Packet(w => { w.Write((byte)51); w.Write((ushort)id); w.Write(pan); w.Write(tilt); w.Write(dimmer); w.Write(line); w.Write(pixels); });
    }

    private static byte[] Packet(Action<BinaryWriter> write)
    {
        MemoryStream stream = new MemoryStream();
        write(new BinaryWriter(stream));
        return stream.ToArray();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        // Both values are rounded to 2 decimals and compared, so differences of about 0.005 or
        // more fail.
        Assert.Equal(expected.x, actual.x, 2);
        Assert.Equal(expected.y, actual.y, 2);
        Assert.Equal(expected.z, actual.z, 2);
    }

    protected static void Rgb(Color expected, Color actual)
    {
        // Compared to 3 decimals; alpha is not checked.
        Assert.Equal(expected.r, actual.r, 3);
        Assert.Equal(expected.g, actual.g, 3);
        Assert.Equal(expected.b, actual.b, 3);
    }
}
