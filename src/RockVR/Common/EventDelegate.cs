/*
 * Holds two public callbacks: OnError, which takes an int error code, and OnComplete, which takes
 * no arguments.
 */
namespace RockVR.Common
{
    public class EventDelegate
    {
        public delegate void ErrorDelegate(int error);

        public delegate void CompleteDelegate();

        public ErrorDelegate OnError;
        public CompleteDelegate OnComplete;
    }
}
