// Stand-in for VLB's volumetric beam components: the fields that src/ sets, and nothing drawn.
using UnityEngine;

namespace VLB
{
    public enum CookieChannel
    {
        R,
        G,
        B,
        A
    }

    public enum CookieQuality
    {
        _256,
        _512,
        _1024
    }

    public class VolumetricLightBeam : MonoBehaviour
    {
        public Color color = Color.white;
        public bool colorFromLight = true;
        public float alphaInside = 1;
        public float alphaOutside = 1;
        public float fadeStart;
        public bool noiseEnabled;
        public float noiseIntensity;
        public bool trackChangesDuringPlaytime;
    }

    public class VolumetricLightBeamNew : MonoBehaviour
    {
        public Color color = Color.white;
        public bool colorFromLight = true;
        public float alphaInside = 1;
        public float alphaOutside = 1;
        public float fadeStart;
        public float fadeEnd;
        public bool fadeEndFromLight = true;
        public float fresnelPow;
        public bool noiseEnabled;
        public float noiseIntensity;
        public bool trackChangesDuringPlaytime;
        public bool cookieEnabled;
        public bool cookieInverted;
        public CookieChannel cookieChannel;
        public float cookieThreshold;
        public CookieQuality cookieQuality;
        public Texture cookieTexture;
    }
}
