using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace RockVR.Common
{
    public class Platform
    {
        public const PlatformType CURRENT_PLATFORM =
#if UNITY_EDITOR
            PlatformType.EDITOR;
#elif UNITY_ANDROID
            PlatformType.ANDROID;
#elif UNITY_IOS
            PlatformType.IOS;
#elif UNITY_STANDALONE_WIN
            PlatformType.WINDOWS;
#elif UNITY_STANDALONE_OSX
            PlatformType.OSX;
#else
            PlatformType.UNKNOWN;
#endif

        public static bool IsSupported(PlatformType platform)
        {
            switch (platform)
            {
                case PlatformType.EDITOR:
                case PlatformType.ANDROID:
                case PlatformType.IOS:
                case PlatformType.WINDOWS:
                case PlatformType.OSX:
                    {
                        return true;
                    }
            }
            return false;
        }
    }
}
