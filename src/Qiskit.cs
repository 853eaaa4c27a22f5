using UnityEngine;

public class Qiskit : MonoBehaviour
{
    /// <summary>
    /// Runs ping once and blocks Start until it ends, logging its output.
    /// </summary>
    private void Start()
    {
        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo()
        {
            FileName = "ping",
            Arguments = "google.com",
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        System.Diagnostics.Process p = new System.Diagnostics.Process()
        {
            StartInfo = startInfo,
        };
        p.Start();
        Debug.Log(p.StandardOutput.ReadToEnd());

    }
}
