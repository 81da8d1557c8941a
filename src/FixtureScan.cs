/*
 * Drives a scanner model from channel values decoded by ObjectComplex.ReadData: pan turns a
 * mirror, tilt turns the head below it, and the prism and gobo angles rotate a prism part and five
 * spot transforms. The constructor finds each part by its child path in the instantiated prefab.
 * Colour, wash and face-count changes all lead into UpdateColors, which recomputes every light at
 * once. Each rotation keeps the last applied angle for its axis, because Transform.Rotate adds to
 * the current orientation.
 */
using System.Collections.Generic;
using UnityEngine;
using VLB;

public class FixtureScan : ObjectComplex
{
    /// <summary>
    /// The prefab's Mirror child is pan, turned about its X axis; head is the DummyMirror child
    /// under it, turned about Z by tilt, so tilt follows every pan turn.
    /// </summary>
    protected Transform head;
    protected Transform pan;

    /// <summary>
    /// These are the last angles applied, in degrees after the offset. Each update turns by the old
    /// angle minus the new one, so a repeated value turns nothing.
    /// </summary>
    private float lastPanRotate = 0;
    private float lastTiltRotate = 0;
    private Transform prisma4;

    private float lastPrismaRotate = 0;

    private List<Transform> gobos = new List<Transform>();
    private float lastGoboRotate = 0;

    /// <summary>
    /// Index 0 is the single Prisma1 spot and indices 1 to 4 are the Prisma4 spots. UpdateColors
    /// switches them by these indices, and vls holds their beams in the same order.
    /// </summary>
    private List<Light> lights = new List<Light>();
    private List<VolumetricLightBeamNew> vls = new List<VolumetricLightBeamNew>();
    private VolumetricLightBeam vlswash;
    private Light washLight;

    private Color color = new Color();
    private VisualizerGlobals visGlobals;

    public FixtureScan(GameObject prefab, VisualizerGlobals vg, byte distance, byte intensity)
    {
        visGlobals = vg;
        pan = prefab.GetComponentInChildren<Transform>().Find("Mirror");
        head = pan.GetComponentInChildren<Transform>().Find("DummyMirror");

        // Spot1 to Spot4 sit under Prisma4, so they turn with the prism rotation as well as with
        // their own gobo rotation.
        prisma4 = head.GetComponentInChildren<Transform>().Find("Prisma4").GetComponent<Transform>();
        gobos.Add(head.GetComponentInChildren<Transform>().Find("Prisma1/Spot").GetComponent<Transform>());
        gobos.Add(head.GetComponentInChildren<Transform>().Find("Prisma4/Spot1").GetComponent<Transform>());
        gobos.Add(head.GetComponentInChildren<Transform>().Find("Prisma4/Spot2").GetComponent<Transform>());
        gobos.Add(head.GetComponentInChildren<Transform>().Find("Prisma4/Spot3").GetComponent<Transform>());
        gobos.Add(head.GetComponentInChildren<Transform>().Find("Prisma4/Spot4").GetComponent<Transform>());

        washLight = prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Wash").GetComponent<Light>();
        vg.StandarizeSpot(washLight, distance, intensity);
        vlswash = washLight.GetComponentInChildren<VolumetricLightBeam>();
        lights.Add(prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Prisma1/Spot").GetComponent<Light>());
        lights.Add(prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Prisma4/Spot1").GetComponent<Light>());
        lights.Add(prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Prisma4/Spot2").GetComponent<Light>());
        lights.Add(prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Prisma4/Spot3").GetComponent<Light>());
        lights.Add(prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Prisma4/Spot4").GetComponent<Light>());
        vls.Add(prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Prisma1/Spot").GetComponent<Light>().GetComponentInChildren<VolumetricLightBeamNew>());
        vls.Add(prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Prisma4/Spot1").GetComponent<Light>().GetComponentInChildren<VolumetricLightBeamNew>());
        vls.Add(prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Prisma4/Spot2").GetComponent<Light>().GetComponentInChildren<VolumetricLightBeamNew>());
        vls.Add(prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Prisma4/Spot3").GetComponent<Light>().GetComponentInChildren<VolumetricLightBeamNew>());
        vls.Add(prefab.GetComponentInChildren<Transform>().Find("Mirror/DummyMirror/Prisma4/Spot4").GetComponent<Light>().GetComponentInChildren<VolumetricLightBeamNew>());

        foreach (Light l in lights)
        {
            vg.StandarizeSpot(l, distance, intensity);
        }
        foreach (VolumetricLightBeamNew vl in vls)
        {
            // With colorFromLight off, each beam uses the colour written in UpdateColors instead
            // of taking it from its light.
            vl.colorFromLight = false;
        }
        vlswash.colorFromLight = false;

        // ReadData calls an update only when a value changes, so these explicit calls are what
        // first run UpdateColors. All beams start black, and face count 0 leaves only the Prisma1
        // spot enabled.
        color1r = 0;
        color1g = 0;
        color1b = 0;

        UpdateColor1r();
        UpdateColor1g();
        UpdateColor1b();
    }

    public override void UpdatePanAngle()
    {
        // panAngle is in tenths of a degree with a 180 degree offset. A value of 900 gives -90 -
        // 180 = -270, and from the starting 0 the mirror turns 0 - (-270) = 270 degrees about X.
        float newAngle = -(panAngle / 10f) - 180;
        float rotation = lastPanRotate - newAngle;
        pan.Rotate(rotation, 0, 0);
        lastPanRotate = newAngle;
    }

    public override void UpdateTiltAngle()
    {
        // A tilt of 450 gives 45 - 180 = -135, so from the starting 0 the head turns 135 degrees
        // about Z. Unlike pan, the angle is not negated.
        float newAngle = (tiltAngle / 10f) - 180;
        float rotation = lastTiltRotate - newAngle;
        head.Rotate(0, 0, rotation);
        lastTiltRotate = newAngle;
    }

    public override void UpdateColor1r()
    {
        // Each byte maps to 0..1, so 255 gives 1.0 and 128 gives about 0.502. Every channel change
        // recomputes all the lights.
        color.r = (float)color1r / 255;
        UpdateColors();
    }

    public override void UpdateColor1g()
    {
        color.g = (float)color1g / 255;
        UpdateColors();
    }

    public override void UpdateColor1b()
    {
        color.b = (float)color1b / 255;
        UpdateColors();
    }

    private void UpdateColors()
    {
        // A face count of 0 or 1 shows only the Prisma1 spot and its beam; 2 or more shows the
        // four Prisma4 spots instead, so one set is always off.
        bool state = prismaFaceCount > 1;
        lights[0].enabled = !state;
        lights[1].enabled = state;
        lights[2].enabled = state;
        lights[3].enabled = state;
        lights[4].enabled = state;
        vls[0].enabled = !state;
        vls[1].enabled = state;
        vls[2].enabled = state;
        vls[3].enabled = state;
        vls[4].enabled = state;

        Color beamColor = color;
        // Wash splits the base colour between the spots and the wash light. With wash 64 and red
        // 1.0, the spots get 191/255, about 0.749, and the wash light gets 64/255, about 0.251;
        // the two sum to the base.
        int beamLevel = 255 - wash;
        beamColor.r = beamColor.r * ((float)beamLevel / 255);
        beamColor.g = beamColor.g * ((float)beamLevel / 255);
        beamColor.b = beamColor.b * ((float)beamLevel / 255);
        Color washColor = color;
        washColor.r = washColor.r * ((float)wash / 255);
        washColor.g = washColor.g * ((float)wash / 255);
        washColor.b = washColor.b * ((float)wash / 255);

        foreach (Light l in lights)
        {
            l.color = beamColor;
        }

        foreach (VolumetricLightBeamNew vl in vls)
        {
            vl.color.r = beamColor.r;
            vl.color.g = beamColor.g;
            vl.color.b = beamColor.b;
        }

        washLight.color = washColor;
        vlswash.color.r = washColor.r;
        vlswash.color.g = washColor.g;
        vlswash.color.b = washColor.b;
    }

    public override void UpdateWash()
    {
        UpdateColors();
    }

    public override void UpdatePrismaRotateAngle()
    {
        // The prism angle is used raw, with no tenths scale or offset. Going from 100 to 250 turns
        // Prisma4 by -150 about Y.
        float rotation = lastPrismaRotate - prismaRotateAngle;
        prisma4.Rotate(0, rotation, 0);
        lastPrismaRotate = prismaRotateAngle;
    }

    public override void UpdatePrismaFaceCount()
    {
        UpdateColors();
    }

    public override void UpdateGoboRotateAngle()
    {
        float rotation = lastGoboRotate - goboRotateAngle;
        foreach (Transform gobo in gobos)
        {
            gobo.Rotate(0, 0, rotation);
        }
        lastGoboRotate = goboRotateAngle;
    }

    public override void UpdateGoboId()
    {
        foreach (Light l in lights)
        {
            // goboId indexes vg.cookies directly, and any id at or beyond the count clears the
            // cookie. Ids read by ReadData are never negative.
            if (goboId < visGlobals.cookies.Count) l.cookie = visGlobals.cookies[goboId];
            else l.cookie = null;
        }
        foreach (VolumetricLightBeamNew vl in vls)
        {
            if (goboId < visGlobals.cookies.Count) vl.cookieTexture = visGlobals.cookies[goboId];
            else vl.cookieTexture = null;
        }
    }

    public override void UpdateOpeningAngle()
    {
        // The opening angle is also in tenths of a degree. A value of 250 gives 25 degree spots
        // and a 35 degree wash light, which is always 10 degrees wider.
        washLight.spotAngle = openingAngle / 10f + 10;
        foreach (Light l in lights)
        {
            l.spotAngle = openingAngle / 10f;
        }
    }
}
