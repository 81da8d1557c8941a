/*
 * Shows a smoothed frame time and FPS in the Text component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RockVR.Common
{
    public class FPSDisplay : MonoBehaviour
    {
        float deltaTime = 0.0f;
        Text text;

        void Start()
        {
            text = GetComponent<Text>();
        }

        void Update()
        {
            // This is an exponential moving average that moves 10% toward the latest delta each
            // frame, e.g. 0.02 toward 0.03 gives 0.021.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
            float ms = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            text.text = string.Format("{0:0.0} ms ({1:0.} fps)", ms, fps);
        }
    }
}
