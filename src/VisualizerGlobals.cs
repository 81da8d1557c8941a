/*
 * Holds shared visualizer assets and scene state. LoadObjects fills the gobo textures, the
 * primitive and fixture prefabs keyed by enum, the HD prefabs and the camera list. StandarizeSpot
 * sets up a light and its volumetric beam component and adds the light to fogLights. The FogLevel
 * setter then clamps the level to 0–2 and rescales the beam alpha of every registered light from
 * that light's intensity. Only lights that went through StandarizeSpot respond to fog changes.
 */
using System.Collections.Generic;
using UnityEngine;
using VLB;
using RockVR.Video;

public class VisualizerGlobals
{
    /// <summary>
    /// Holds the clamped fog multiplier; it is written only through FogLevel.
    /// </summary>
    private float _fogLevel;

    /// <summary>
    /// Indexed from 0, so after LoadObjects gobo file N sits at index N-1.
    /// </summary>
    public List<Texture> cookies = new List<Texture>();

    /// <summary>
    /// LoadObjects must run only once per instance: it clears cookies but not these collections,
    /// and Dictionary.Add throws on an existing key.
    /// </summary>
    public Dictionary<ObjectsPrimitive, GameObject> objPrimitive = new Dictionary<ObjectsPrimitive, GameObject>();
    public Dictionary<ObjectsFixture, GameObject> objFixtures = new Dictionary<ObjectsFixture, GameObject>();
    public List<GameObject> objHD = new List<GameObject>();

    //camera
    public List<Camera> mainCameras = new List<Camera>();
    
    /// <summary>
    /// A one-element array whose only slot LoadObjects sets to the MaterialColors resource.
    /// </summary>
    public Material[] emiterMaterialArray = new Material[1];

    /// <summary>
    /// Filled by StandarizeSpot; FogLevel walks this list to restyle each beam.
    /// </summary>
    public List<Light> fogLights = new List<Light>();
    /// <summary>
    /// Write-only. It clamps to [0, 2], so 3.5 becomes 2. It then sets each beam's inside and
    /// outside alpha to intensity/5 times the level, e.g. intensity 2.5 with fog 2 gives alpha 1.
    /// </summary>
    public float FogLevel
    {
        set
        {
            if (value < 0) //Just in case is -2, do the following thing
                _fogLevel = 0.0f;
            else if (value > 2.0)
                _fogLevel = 2.0f;
            else
                _fogLevel = value;

            foreach (Light l in fogLights)
            {
                // If a light has both beam types in its children, the older type is used; the
                // newer one is used only when the older one is absent.
                VolumetricLightBeam v = l.GetComponentInChildren<VolumetricLightBeam>();
                VolumetricLightBeamNew vnew = l.GetComponentInChildren<VolumetricLightBeamNew>();
                if (v != null)
                {
                    v.alphaInside = l.intensity/5.0f * _fogLevel;
                    v.alphaOutside = v.alphaInside;
                }
                else
                {
                    vnew.alphaInside = l.intensity / 5.0f * _fogLevel;
                    vnew.alphaOutside = vnew.alphaInside;
                }
            }
        }
    }
    public void LoadObjects()
    {
        // Resources.Load returns null for a missing path, and the cast passes that null on into
        // the collections.
        emiterMaterialArray[0] = (Material)Resources.Load("MaterialColors", typeof(Material));

        cookies.Clear();
        // Loads Gobos/1 through Gobos/128 in order, 128 textures in all.
        for (int i = 1; i <= 128; i++)
        {
            cookies.Add((Texture)Resources.Load("Gobos/" + i, typeof(Texture)));
        }

        objPrimitive.Add(ObjectsPrimitive.Cube, (GameObject)Resources.Load("Primitives/Cube", typeof(GameObject)));
        objPrimitive.Add(ObjectsPrimitive.Cylinder, (GameObject)Resources.Load("Primitives/Cylinder", typeof(GameObject)));
        objPrimitive.Add(ObjectsPrimitive.Cone, (GameObject)Resources.Load("Primitives/Cone", typeof(GameObject)));
        objPrimitive.Add(ObjectsPrimitive.Sphere, (GameObject)Resources.Load("Primitives/Sphere", typeof(GameObject)));
        objPrimitive.Add(ObjectsPrimitive.Pyramid, (GameObject)Resources.Load("Primitives/Pyramid", typeof(GameObject)));

        objFixtures.Add(ObjectsFixture.Movinghead1, (GameObject)Resources.Load("Fixtures/Moving", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.Scan1, (GameObject)Resources.Load("Fixtures/Scan", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.LEDRound1, (GameObject)Resources.Load("Fixtures/LEDRound", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.LEDRect1, (GameObject)Resources.Load("Fixtures/LEDRect", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.Panel1, (GameObject)Resources.Load("Fixtures/Panel", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.PanelZ1, (GameObject)Resources.Load("Fixtures/PanelZ", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.MovingPanel1, (GameObject)Resources.Load("Fixtures/MovingPanel", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.Fog1, (GameObject)Resources.Load("Fixtures/Fog", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.Ribalta1, (GameObject)Resources.Load("Fixtures/Ribalta", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.Brut1, (GameObject)Resources.Load("Fixtures/Brut", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.LEDRound2, (GameObject)Resources.Load("Fixtures/LEDRoundExt", typeof(GameObject)));
        objFixtures.Add(ObjectsFixture.LEDRect2, (GameObject)Resources.Load("Fixtures/LEDRectExt", typeof(GameObject)));

        // Loads the 22 prefabs HDs/1 to HDs/22 into indices 0 to 21.
        objHD.Add((GameObject)Resources.Load("HDs/1", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/2", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/3", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/4", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/5", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/6", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/7", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/8", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/9", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/10", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/11", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/12", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/13", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/14", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/15", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/16", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/17", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/18", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/19", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/20", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/21", typeof(GameObject)));
        objHD.Add((GameObject)Resources.Load("HDs/22", typeof(GameObject)));
        
        // First adds the active cameras tagged MainCamera, then the camera of each
        // VideoCaptureCtrl. The list is never cleared, so a repeated call adds the cameras again.
        foreach (Camera cam in GameObject.FindObjectsOfType<Camera>())
        {
            if (cam.tag == "MainCamera")
            {
                mainCameras.Add(cam);
            }
        }

        foreach (VideoCaptureCtrl cam in GameObject.FindObjectsOfType<VideoCaptureCtrl>())
        {
            // Only the first capture of each controller contributes a camera.
            mainCameras.Add(cam.videoCaptures[0].GetComponent<Camera>());
        }
    }
    /// <summary>
    /// Intensity is a percentage mapped onto 0–5, e.g. 60 gives light intensity 3.0 and beam alpha
    /// 0.6. Distance is used directly as the light range.
    /// </summary>
    public void StandarizeSpot(Light l, byte distance, byte intensity)
    {
        VolumetricLightBeam v = l.GetComponentInChildren<VolumetricLightBeam>();
        VolumetricLightBeamNew vnew = l.GetComponentInChildren<VolumetricLightBeamNew>();

        l.intensity = 5.0f * (intensity / 100.0f); //Max intensity is 5
        l.range = distance;
        // ForcePixel makes Unity render this light per pixel instead of allowing vertex lighting.
        l.renderMode = LightRenderMode.ForcePixel;

        if (v != null)
        {
            v.trackChangesDuringPlaytime = true;

            v.noiseEnabled = true;
            v.noiseIntensity = 0.5f;

            v.alphaInside = l.intensity / 5.0f;
            v.alphaOutside = v.alphaInside;
            // Old-style beams start fading at 90% of the distance, e.g. distance 20 gives 18.
            v.fadeStart = distance * 0.9f;
        }
        else
        {
            vnew.noiseEnabled = true;
            vnew.noiseIntensity = 0.3f;
            vnew.fadeEndFromLight = false;
            // fadeEnd is set explicitly to 3.9 times the distance and fadeStart to half of that,
            // e.g. distance 20 gives 78 and 39.
            vnew.fadeEnd = distance * 3.9f;
            vnew.fadeStart = vnew.fadeEnd / 2.0f;
            vnew.fresnelPow = 0.5f;

            vnew.cookieEnabled = true;
            vnew.cookieInverted = true;
            vnew.cookieChannel = CookieChannel.R;
            vnew.cookieThreshold = 0.00f;


            vnew.alphaInside = l.intensity / 5.0f;
            vnew.alphaOutside = vnew.alphaInside;
            vnew.cookieQuality = CookieQuality._1024;

            vnew.trackChangesDuringPlaytime = true;
        }

        // The alpha set above ignores the current fog level until FogLevel is next written.
        // Calling this twice for one light adds it to the list twice.
        fogLights.Add(l);
    }
}
