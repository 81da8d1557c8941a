/*
 * Feeds hand-built packets through Receive and checks what they build and change: groups and
 * deletion, HD models, head and scan movement, LED colour and opening, brut fades and matrix
 * pixels. Create's type byte chooses the fixture and its aux values shape it. Later Simple,
 * Complex and Matrix packets, matched to it by id, drive it. The expected numbers follow fixed
 * scales: positions are in hundredths with x negated, and angles and openings are in tenths of a
 * degree.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VLB;
using Xunit;

/// <summary>Jobs 1 to 5: the stage and its fixtures built and moved by the console's packets.</summary>
public class StageTests : StageTest
{
    private static readonly Color Red = new Color(1, 0, 0);

    [Fact]
    public void PacketsBuildACubeInAGroupAndDeleteAllClearsTheStage()
    {
        // End x −500 and y 200 put the group at (5, 2, 0), and rotationY 900 gives 270. The cube's
        // x 100 and z −50 are local (−1, 0, −0.5), which the group's turn makes (0.5, 0, −1), so
        // the cube sits at (5.5, 2, −1).
        Receive(Create(1, 68), Create(2, 85, x: 100, z: -50, r: 255, g: 0, b: 0), Create(3, 69, x: -500, y: 200, rotationY: 900));

        Near(new Vector3(5, 2, 0), Find("New Game Object").transform.position);
        Transform cube = Find("New Game Object/Cube(Clone)").transform;
        Near(new Vector3(5.5f, 2, -1), cube.position);
        Near(new Vector3(0, 270, 0), cube.eulerAngles);
        Rgb(Red, Get<MeshRenderer>("New Game Object/Cube(Clone)").material.color);

        // A lone 42 byte clears the stage, taking the group and its cube with it.
        Receive(new byte[] { 42 });
        Assert.Null(Find("New Game Object"));
        Assert.Null(Find("New Game Object/Cube(Clone)"));

        // A group opened inside another joins it at once; a packet cut short is skipped, not read again.
        Receive(Create(5, 68), Create(6, 68), new byte[] { 43, 0, 0 }, Create(7, 85));
        Assert.Single(FindAll("New Game Object/New Game Object/Cube(Clone)"));
    }

    [Fact]
    public void HdModelsTakeIds1To22AndAGroupEndWithNoGroupMakesNothing()
    {
        // aux[0] picks the model: 0 and 23 make nothing and 22 makes 22(Clone). The end packet
        // with no group open adds nothing, so one tagged object remains.
        Receive(Create(1, 88, aux: new ushort[] { 0 }), Create(2, 88, aux: new ushort[] { 23 }), Create(3, 69), Create(4, 88, aux: new ushort[] { 22 }));

        Assert.Equal(new[] { "22(Clone)" }, Object.FindObjectsOfType<GameObject>().Where(go => go.tag == "Ixdevia").Select(go => go.name));
    }

    [Fact]
    public void ComplexPacketsMoveTheMovingHeadScanAndExtLeds()
    {
        // Ids 1 to 4 become the moving head, the scan and the two Ext LEDs.
        Receive(Create(1, 77), Create(2, 73), Create(3, 67), Create(4, 75));
        // Head: pan 900 turns Mirror 90° about y and tilt 450 turns DummyMirror 45°. Opening 200
        // is a 20° spot, gobo 4 a cookie named 5, and prism faces 4 lights Prisma4, while Wash
        // stays at 30°. The scan's pan 900 becomes 270° about x, and the Ext LEDs' opening 100
        // becomes 10°.
        Receive(Complex(1, 200, 255, 900, 450, 4, 4, 0), Complex(2, 200, 255, 900, 0, 0, 0, 0), Complex(3, 100, 255, 0, 0, 0, 0, 0), Complex(4, 100, 255, 0, 0, 0, 0, 0));

        Near(new Vector3(0, 90, 0), Find("Moving(Clone)/Mirror").transform.localRotation.eulerAngles);
        Near(new Vector3(45, 0, 0), Find("Moving(Clone)/Mirror/DummyMirror").transform.localRotation.eulerAngles);
        Light spot = Get<Light>("Moving(Clone)/Mirror/DummyMirror/Prisma4/Spot1");
        Assert.True(spot.enabled);
        Rgb(Red, spot.color);
        Assert.Equal(20, spot.spotAngle);
        Assert.Equal("5", spot.cookie.name);
        Assert.Equal(30, Get<Light>("Moving(Clone)/Mirror/DummyMirror/Wash").spotAngle);
        Near(new Vector3(270, 0, 0), Find("Scan(Clone)/Mirror").transform.localRotation.eulerAngles);
        Assert.Equal(20, Get<Light>("Scan(Clone)/Mirror/DummyMirror/Prisma1/Spot").spotAngle);
        foreach (string led in new[] { "LEDRoundExt(Clone)/Spot", "LEDRectExt(Clone)/Spot" })
        {
            Rgb(Red, Get<Light>(led).color);
            Rgb(Red, Get<VolumetricLightBeam>(led).color);
            Assert.Equal(10, Get<Light>(led).spotAngle);
        }
    }

    [Fact]
    public void PrismFacesSwitchTheBeamsWashTakesTheColourAndAGoboPastTheListGivesNoCookie()
    {
        // Prism faces 1 keeps Prisma1 and switches Prisma4 off. Wash 255 puts the red in the Wash
        // light and leaves the spot's red at 0. Gobo 2 gives cookie 3, one past the gobo, as 4
        // gave 5.
        Receive(Create(1, 73), Complex(1, 100, 255, 0, 0, 2, 1, 255));
        Assert.True(Get<VolumetricLightBeamNew>("Scan(Clone)/Mirror/DummyMirror/Prisma1/Spot").enabled);
        Assert.False(Get<VolumetricLightBeamNew>("Scan(Clone)/Mirror/DummyMirror/Prisma4/Spot1").enabled);
        Assert.Equal(0, Get<Light>("Scan(Clone)/Mirror/DummyMirror/Prisma1/Spot").color.r);
        Assert.Equal(1, Get<Light>("Scan(Clone)/Mirror/DummyMirror/Wash").color.r);
        Assert.Equal("3", Get<VolumetricLightBeamNew>("Scan(Clone)/Mirror/DummyMirror/Prisma1/Spot").cookieTexture.name);

        // Faces 4 with wash 0 moves the red to Prisma4's spots. Gobo 128 lies past the cookie
        // list, so the light and the beam both get null.
        Receive(Complex(1, 100, 255, 0, 0, 128, 4, 0));
        Assert.False(Get<Light>("Scan(Clone)/Mirror/DummyMirror/Prisma1/Spot").enabled);
        Assert.True(Get<Light>("Scan(Clone)/Mirror/DummyMirror/Prisma4/Spot4").enabled);
        Assert.Equal(1, Get<Light>("Scan(Clone)/Mirror/DummyMirror/Prisma4/Spot4").color.r);
        Assert.Null(Get<Light>("Scan(Clone)/Mirror/DummyMirror/Prisma4/Spot4").cookie);
        Assert.Null(Get<VolumetricLightBeamNew>("Scan(Clone)/Mirror/DummyMirror/Prisma4/Spot4").cookieTexture);
    }

    [Fact]
    public void SimplePacketsColourAndOpenTheLeds()
    {
        // Opening 250 gives 25°, and the green reaches both the Light and its beam on each LED.
        Receive(Create(1, 80), Create(2, 84), Simple(1, 250, 0, 255, 0), Simple(2, 250, 0, 255, 0));

        foreach (string led in new[] { "LEDRound(Clone)/Spot", "LEDRect(Clone)/Spot" })
        {
            Rgb(new Color(0, 1, 0), Get<Light>(led).color);
            Rgb(new Color(0, 1, 0), Get<VolumetricLightBeam>(led).color);
            Assert.Equal(25, Get<Light>(led).spotAngle);
            Assert.Equal(3, Get<Light>(led).intensity);
        }
    }

    [Fact]
    public void BrutRisesAtOnceAndFalls20AFrame()
    {
        // aux {2, 1} gives two lamps, the second a clone of the first, and the 200 shows on both
        // at once. At 0 the red falls 20 a frame: 180 after Receive, 180 − 8 × 20 = 20 after eight
        // more frames, then 0.
        Receive(Create(1, 66, aux: new ushort[] { 2, 1 }), Simple(1, 300, 200, 0, 0));
        Light[] lamps = { Get<Light>("Brut(Clone)/Lamp"), Get<Light>("Brut(Clone)/Lamp(Clone)") };
        Assert.All(lamps, l => Assert.Equal(200 / 255f, l.color.r, 3));
        Assert.All(lamps, l => Assert.Equal(30, l.spotAngle));

        Receive(Simple(1, 300, 0, 0, 0));
        Assert.All(lamps, l => Assert.Equal(180 / 255f, l.color.r, 3));
        Frames(8);
        Assert.All(lamps, l => Assert.Equal(20 / 255f, l.color.r, 3));
        Frames(1);
        Assert.All(lamps, l => Assert.Equal(0, l.color.r));
    }

    [Fact]
    public void MatrixPacketsColourThePanelsPixelsAndTheRibaltasCells()
    {
        // Panel at x −300 with aux {3, 2}: 3 columns by 2 rows, one unit apart, filled row by row.
        // Pixel 0 is at (3, 1, 0) and pixel 5 at (5, 0, 0). The ribalta's aux gives two cells.
        Receive(Create(1, 78, x: -300, aux: new ushort[] { 3, 2 }), Create(2, 82, aux: new ushort[] { 2, 1, 0, 0, 150, 10, 50 }));
        // The panel reads three bytes per pixel in order (red, green, blue, then 9s); the
        // ribalta's two cells get blue then red.
        Receive(Matrix(1, 0, 0, 255, 0, 255, 0, 0, 0, 255, 0, 0, 0, 255, 9, 9, 9, 9, 9, 9, 9, 9, 9), Matrix(2, 0, 0, 255, 0, 0, 0, 255, 255, 0, 0));

        List<GameObject> pixels = FindAll("Panel(Clone)/Pixels/Pixel");
        Near(new Vector3(3, 1, 0), pixels[0].transform.position);
        Near(new Vector3(5, 0, 0), pixels[5].transform.position);
        Rgb(Red, pixels[0].GetComponent<MeshRenderer>().material.color);
        Rgb(new Color(0, 0, 1), pixels[2].GetComponent<MeshRenderer>().material.color);
        List<GameObject> cells = FindAll("Ribalta(Clone)/Cell(Clone)");
        Rgb(new Color(0, 0, 1), cells[0].GetComponent<Light>().color);
        Rgb(Red, cells[1].GetComponent<VolumetricLightBeamNew>().color);
        Assert.Equal(15, cells[1].GetComponent<Light>().spotAngle);
        Assert.Equal(2.5f, cells[1].GetComponent<Light>().intensity);
    }

    [Fact]
    public void MatrixLinesDimmerPanTiltAndMirroringFollowTheirRules()
    {
        // 1350 bytes are 450 pixels at three bytes each.
        byte[] line = Enumerable.Repeat((byte)255, 1350).ToArray();
        Receive(Create(1, 78, aux: new ushort[] { 30, 16 }), Create(2, 72, aux: new ushort[] { 3, 1, 1, 0 }), Create(3, 74, aux: new ushort[] { 1, 1, 0, 0, 2 }));
        Receive(Matrix(1, 0, 0, 255, 1, line.Take(90).ToArray()), Matrix(2, 900, 0, 255, 1, line));
        List<GameObject> pixels = FindAll("Panel(Clone)/Pixels/Pixel");
        Rgb(new Color(0, 0, 0), pixels[449].GetComponent<MeshRenderer>().material.color);
        Rgb(Color.white, pixels[450].GetComponent<MeshRenderer>().material.color);
        Rgb(Color.white, pixels[479].GetComponent<MeshRenderer>().material.color);
        // A line-1 packet leaves MovingPanel's pan at 0 despite pan 900; with three columns its
        // first pixel sits at x 2.
        Near(Vector3.zero, Find("MovingPanel(Clone)/Pan").transform.localRotation.eulerAngles);
        Assert.Equal(2, FindAll("MovingPanel(Clone)/Pan/Tilt/Pixels/Pixel")[0].transform.localPosition.x);

        Receive(Matrix(1, 0, 0, 51, 0, line), Matrix(2, 900, 450, 255, 0, line), Matrix(3, 0, 0, 255, 0, 255, 255, 255, 255, 255, 255));
        Assert.Equal(0.2f, pixels[0].GetComponent<MeshRenderer>().material.color.r, 3);
        Assert.Equal(0.2f, pixels[479].GetComponent<MeshRenderer>().material.color.r, 3);
        Near(new Vector3(0, 90, 0), Find("MovingPanel(Clone)/Pan").transform.localRotation.eulerAngles);
        Near(new Vector3(45, 0, 0), Find("MovingPanel(Clone)/Pan/Tilt").transform.localRotation.eulerAngles);
        // PanelZ lays its pixels along z, the second at z 1.
        Assert.Equal(1, FindAll("PanelZ(Clone)/Pixels/Pixel")[1].transform.localPosition.z);
    }
}
