public static class Enums
{
    public enum Camera
    {
        Camera1,
        Camera2,
        Camera3
    }

    /// <summary>
    /// A and B mark the glide's ends; the glide orders its cameras by this value.
    /// </summary>
    public enum CameraType
    {
        None = 0,
        A = 1,
        B = 2
    }

    public enum CameraState
    {
        None,
        Navigating,
        Moving
    }
}
