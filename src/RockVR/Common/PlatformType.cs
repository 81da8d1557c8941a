namespace RockVR.Common
{
    public enum PlatformType
    {
        EDITOR,
        ANDROID,
        IOS,
        WINDOWS,
        OSX,
        UNKNOWN
    }
}
