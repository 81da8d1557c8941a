/*
 * Runs an external program synchronously with no window and logs its standard output once it ends.
 * Any exception from starting or running it is caught and logged instead of thrown.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace RockVR.Common
{
    public class CmdProcess
    {
        public static void Run(string procName, string arguments)
        {
            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = procName;
                proc.StartInfo.Arguments = arguments;
                // redirect the output
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.CreateNoWindow = true;
                // do not delegate the execution to the shell!!!
                proc.StartInfo.UseShellExecute = false;
                proc.Start();
                // Standard error is read asynchronously and, with no handler attached, discarded.
                // Standard output is read to the end before waiting for exit.
                proc.BeginErrorReadLine();
                Debug.Log(proc.StandardOutput.ReadToEnd());
                proc.WaitForExit();
                proc.Close();
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
    }
}
