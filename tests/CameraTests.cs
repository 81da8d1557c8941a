/*
 * Drives the loaded stage through clicks, slider moves and one-frame mouse states, then reads back
 * camera poses, the three per-camera models and UI text. Time moves in StageTest's 0.02 s frames,
 * so 50 frames make one second of glide. Find sees only active objects, which is how the tests
 * notice a camera being switched off. Models instead goes through Scene.Objects, so it still
 * reaches those cameras. Input holds a mouse state for exactly one frame and then clears it, so
 * nothing carries over into later frames.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using VLB;
using Xunit;

/// <summary>Jobs 6 to 11: fog, the camera list, navigation, the A/B glide, recording and settings.</summary>
public class CameraTests : StageTest
{
    /// <summary>
    /// Positions of Camera2 and Camera3, which the glide tests make A and B; the midpoint and both
    /// ends of the glide are checked against them.
    /// </summary>
    private static readonly Vector3 Camera2Pose = new Vector3(-15, 6, 10);
    private static readonly Vector3 Camera3Pose = new Vector3(0, 15, 2);

    [Fact]
    public void FogSliderSetsEveryRegisteredBeamsAlphaWithinZeroToTwo()
    {
        Receive(Create(1, 80), Create(2, 73));
        VolumetricLightBeam led = Get<VolumetricLightBeam>("LEDRound(Clone)/Spot");
        VolumetricLightBeamNew spot = Get<VolumetricLightBeamNew>("Scan(Clone)/Mirror/DummyMirror/Prisma1/Spot");
        Assert.Equal(0.6f, led.alphaInside, 3);

        // The expected values fit alpha = 0.6 × fog with fog held within 0..2: 1.5 gives 0.9; 3 is
        // held at 2 and gives 1.2; −1 is held at 0 and gives 0. The Slider itself does not clamp,
        // so the holding is the program's, and both beam kinds follow it.
        Scene.Slide("Fog", 1.5f);
        Assert.Equal(0.9f, led.alphaInside, 3);
        Assert.Equal(0.9f, spot.alphaOutside, 3);
        Scene.Slide("Fog", 3);
        Assert.Equal(1.2f, spot.alphaInside, 3);
        Scene.Slide("Fog", -1);
        Assert.Equal(0, led.alphaInside);
    }

    [Fact]
    public void CameraListSelectsOneCameraResetsItAndKeepsAAndBUnique()
    {
        // Picking camera 2 switches Camera1 off and leaves camera 2 as the only model marked
        // FirstSelected.
        Scene.Click("CameraItem2", "OnCameraClick");
        Frames(1);
        Assert.Null(Find("Camera1"));
        Assert.NotNull(Find("Camera2"));
        Assert.Equal(new[] { false, true, false }, Models().Select(m => m.FirstSelected));

        Scene.Click("CamerasUI", "OnResetButtonClick");
        Near(new Vector3(0, 4, 20), Find("Camera2").transform.position);
        Near(new Vector3(10, 180, 0), Find("Camera2").transform.eulerAngles);

        // Argument 1 asks for A and 2 for B, and each role sits on at most one camera: after these
        // clicks camera 2 holds A and camera 1 B. Giving B to camera 3 then clears it from camera
        // 1.
        Scene.Click("CameraItem1", "OnABClick", 1);
        Scene.Click("CameraItem2", "OnABClick", 1);
        Assert.Equal(new[] { Enums.CameraType.B, Enums.CameraType.A, Enums.CameraType.None }, Models().Select(m => m.Type));
        Scene.Click("CameraItem3", "OnABClick", 2);
        Assert.Equal(new[] { Enums.CameraType.None, Enums.CameraType.A, Enums.CameraType.B }, Models().Select(m => m.Type));
        Assert.Equal(new Color(1, 200 / 255f, 0), Get<UnityEngine.UI.Image>("CamerasUI/CameraItem3/CameraItem3B").color);
    }

    [Fact]
    public void MouseSteersTheSelectedCameraUnlessOverUiAndTheModelFollows()
    {
        Transform camera = Find("Camera1").transform;
        // Left button (0) from the start pose (10, 180, 0): x 5 turns yaw by 10° and y 2 lowers
        // pitch by 4° to 6, so 2° per unit. The same input over UI changes nothing.
        Input(0, 5, 2);
        Near(new Vector3(6, 190, 0), camera.eulerAngles);
        Input(0, 5, 2, overUI: true);
        Near(new Vector3(6, 190, 0), camera.eulerAngles);

        Vector3 before = camera.position;
        // Right button (1) pans in the camera's own frame: x 1 moves it −0.12 along its local x.
        // Rotation is unchanged, so camera.rotation still turns the offset into world space.
        Input(1, 1, 0);
        Near(before + camera.rotation * new Vector3(-0.12f, 0, 0), camera.position);
        // Scroll has to be set before Input, which zeroes it after its frame. Button −1 means none
        // is held, so only the scroll acts: 1 moves the camera 2 along local z, on top of the
        // earlier pan.
        Player.Scroll = 1;
        Input(-1, 0, 0);
        Near(before + camera.rotation * new Vector3(-0.12f, 0, 2), camera.position);
        // Camera1's model keeps up with the pose the mouse produced.
        Near(camera.position, Models()[0].Position);
        Near(camera.eulerAngles, Models()[0].Angle);
    }

    [Fact]
    public void GlideGoesFromAToBInTheSlidersSecondsAndBackWhenLooping()
    {
        // Camera 2 becomes A and camera 3 B; starting the glide swaps Camera1 for GlideCamera.
        Scene.Click("CameraItem2", "OnABClick", 1);
        Scene.Click("CameraItem3", "OnABClick", 2);
        Scene.Click("StartStop", "OnClick");
        Assert.Null(Find("Camera1"));
        // 124 frames are 2.48 s; the settings test expects the midpoint after 74 frames (1.48 s)
        // at 3 s, so each case is about half the glide time.
        Frames(124);
        Near((Camera2Pose + Camera3Pose) / 2, Find("GlideCamera").transform.position);
        // Another 4 s runs past the end; without Loop the camera rests at B.
        Frames(200);
        Near(Camera3Pose, Find("GlideCamera").transform.position);

        Scene.Slide("Speed", 2.5f);
        Assert.Equal("2.5s", Get<TMPro.TextMeshProUGUI>("CameraABUI/SpeedLabel").text);
        // Loop is turned on, then stop and start restarts the glide from A at 2.5 s.
        Scene.Click("Loop", "OnClick");
        Scene.Click("StartStop", "OnClick");
        Scene.Click("StartStop", "OnClick");
        // Records 300 single-frame positions (6 s). At 0.02 s a frame, 2.5 s is 125 frames, so B
        // is expected within frames 115–130 and the return to A within another 115–130 after that.
        // The 0.2 distance and the windows absorb frame rounding.
        List<Vector3> path = Enumerable.Range(0, 300).Select(i => { Frames(1); return Find("GlideCamera").transform.position; }).ToList();
        int atB = path.FindIndex(p => Distance(p, Camera3Pose) < 0.2f);
        Assert.InRange(atB, 115, 130);
        // FindIndex starting at atB returns an index into the whole path, hence the bounds offset
        // by atB.
        Assert.InRange(path.FindIndex(atB, p => Distance(p, Camera2Pose) < 0.2f), atB + 115, atB + 130);

        Scene.Click("StartStop", "OnClick");
        Assert.Null(Find("GlideCamera"));
        Assert.NotNull(Find("Camera1"));
    }

    [Fact]
    public void RecordingFollowsTheCameraInViewAndEndsWithTheFilePath()
    {
        Scene.Click("Record", "OnClick");
        Frames(2);
        Assert.Equal("Recording...", Get<TMPro.TextMeshProUGUI>("RecorderUI/RecorderStatus").text);
        // RecorderCamera copies whichever camera is in view: Camera1 at first, GlideCamera during
        // the glide, and still GlideCamera after camera 1 is picked from the list mid-glide.
        Near(Find("Camera1").transform.position, Find("RecorderCamera").transform.position);

        Scene.Click("CameraItem2", "OnABClick", 1);
        Scene.Click("CameraItem3", "OnABClick", 2);
        Scene.Click("StartStop", "OnClick");
        Frames(10);
        Near(Find("GlideCamera").transform.position, Find("RecorderCamera").transform.position);
        Scene.Click("CameraItem1", "OnCameraClick");
        Frames(1);
        Near(Find("GlideCamera").transform.position, Find("RecorderCamera").transform.position);

        // Stopping removes RecorderCamera and replaces the status text with the written file's
        // path inside DataFolder's Captures folder.
        Scene.Click("Record", "OnClick");
        Frames(1);
        Assert.Null(Find("RecorderCamera"));
        string path = Get<TMPro.TextMeshProUGUI>("RecorderUI/RecorderStatus").text;
        Assert.StartsWith(Path.Combine(DataFolder, "Captures"), path);
        Assert.Equal(13, File.ReadAllLines(path).Length);
    }

    [Fact]
    public void SettingsSavedOnQuitComeBackAtTheNextStart()
    {
        // Speed, fog, the A/B roles and a 10° yaw turn of Camera1 are all changed before Quit
        // writes the save.
        Scene.Slide("Speed", 3);
        Scene.Slide("Fog", 0.7f);
        Scene.Click("CameraItem2", "OnABClick", 1);
        Scene.Click("CameraItem3", "OnABClick", 2);
        Input(0, 5, 0);
        UnityEngine.Application.Quit();

        // A new scene on the same DataFolder reads the save back: label 3.0s, fog 0.7, the roles,
        // Camera1 at yaw 190. Its 3 s glide reaches the midpoint after 74 frames.
        Scene = StageScene.Load(DataFolder, listen: false);
        Frames(1);
        Assert.Equal("3.0s", Get<TMPro.TextMeshProUGUI>("CameraABUI/SpeedLabel").text);
        Assert.Equal(0.7f, Get<UnityEngine.UI.Slider>("Options/Fog").value);
        Assert.Equal(new[] { Enums.CameraType.None, Enums.CameraType.A, Enums.CameraType.B }, Models().Select(m => m.Type));
        Near(new Vector3(10, 190, 0), Find("Camera1").transform.eulerAngles);
        Scene.Click("StartStop", "OnClick");
        Frames(74);
        Near((Camera2Pose + Camera3Pose) / 2, Find("GlideCamera").transform.position);

        // The second Quit writes again, and the saved LoopTime still holds 3.
        UnityEngine.Application.Quit();
        Assert.Equal(3, SaveManager.Load<IxdeviaSave>("IxdeviaSave").LoopTime);
    }

    /// <summary>
    /// Goes through Scene.Objects rather than Find because selecting or gliding switches cameras
    /// off. The order Camera1, Camera2, Camera3 is what the array assertions compare against.
    /// </summary>
    private List<CameraModel> Models()
    {
        return new[] { "Camera1", "Camera2", "Camera3" }.Select(c => Scene.Objects[c].GetComponent<CameraBehaviour>().DefaultValues).ToList();
    }

    /// <summary>One frame with that mouse button held and that movement.</summary>
    private static void Input(int button, float x, float y, bool overUI = false)
    {
        Player.MouseButton = button;
        Player.MouseX = x;
        Player.MouseY = y;
        Player.PointerOverUI = overUI;
        Frames(1);
        // Back to idle after the frame: no button (−1), no movement or scroll, pointer off the UI.
        Player.MouseButton = -1;
        Player.MouseX = Player.MouseY = Player.Scroll = 0;
        Player.PointerOverUI = false;
    }

    private static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }
}
