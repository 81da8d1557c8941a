// Stand-in for RockVR.Video's capture components. Nothing is rendered: while started, each capture
// notes its camera's position and angles every frame, and stopping writes those lines to a new file
// under the data folder's Captures folder.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace RockVR.Video
{
    public class VideoCaptureCtrlBase : MonoBehaviour
    {
        public enum StatusType
        {
            NOT_START,
            STARTED,
            PAUSED,
            STOPPED,
            FINISH
        }

        public static VideoCaptureCtrlBase instance;

        public StatusType status = StatusType.NOT_START;
        public VideoCapture[] videoCaptures = new VideoCapture[0];

        private void Awake()
        {
            instance = this;
        }

        public void StartCapture()
        {
            status = StatusType.STARTED;
        }

        public void StopCapture()
        {
            foreach (VideoCapture capture in videoCaptures)
            {
                capture.WriteFile();
            }
            status = StatusType.FINISH;
        }
    }

    public class VideoCaptureCtrl : VideoCaptureCtrlBase { }

    public class VideoCapture : MonoBehaviour
    {
        public string filePath;

        private readonly List<string> m_frames = new List<string>();

        private void LateUpdate()
        {
            if (VideoCaptureCtrlBase.instance.status == VideoCaptureCtrlBase.StatusType.STARTED)
            {
                m_frames.Add(transform.position + " " + transform.eulerAngles);
            }
        }

        internal void WriteFile()
        {
            string folder = Path.Combine(Application.persistentDataPath, "Captures");
            Directory.CreateDirectory(folder);
            filePath = Path.Combine(folder, "capture_" + System.DateTime.Now.Ticks + ".txt");
            File.WriteAllLines(filePath, m_frames);
            m_frames.Clear();
        }
    }
}
