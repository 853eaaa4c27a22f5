using UnityEngine;

public class Qiskit : MonoBehaviour
{
    // What ping is run with; a scene can point it at another host.
    public string Arguments = "google.com";

    /// <summary>
    /// Runs ping once and blocks Start until it ends, logging its output.
    /// </summary>
    private void Start()
    {
        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo()
        {
            FileName = "ping",
            Arguments = Arguments,
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        using System.Diagnostics.Process p = new System.Diagnostics.Process()
        {
            StartInfo = startInfo,
        };
        p.Start();
        Debug.Log(p.StandardOutput.ReadToEnd());

    }
}
