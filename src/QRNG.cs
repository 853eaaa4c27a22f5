/*
 * Reads numbers from a file named qiskit_randoms, one per line, and scales each to an int. When
 * Enabled, Awake seeds Unity's Random with the first value. Lines that fail to parse are replaced
 * by Unity random values and counted. For the first three seconds after level load, an on-screen
 * label reports the value count and how many values were generated.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class QRNG : MonoBehaviour
{
    public static QRNG Instance;
    public static bool Enabled = true;

    private int[] _values;
    private int _randomizedValues;

    private void Awake()
    {
        Instance = this;
        ReadValues();
        if (Enabled && _values != null && _values.Length > 0)
        {
            Random.InitState(_values[0]);
        }
    }

    public void ReadValues()
    {
        List<int> values = new List<int>();
        _randomizedValues = 0;
        // The relative path resolves against the process working directory, and the constructor
        // throws if no such file exists.
        StreamReader reader = new StreamReader("qiskit_randoms");
        while (!reader.EndOfStream)
        {
            if (float.TryParse(reader.ReadLine(), NumberStyles.Float, CultureInfo.InvariantCulture, out float t))
            {
                // Each parsed float is multiplied by int.MaxValue, so 0.5 becomes about 1.07
                // billion.
                int value = (int)(t * int.MaxValue);
                Debug.Log(value);
                values.Add(value);
            }
            else
            {
                _randomizedValues ++;
                // These fallback values come from Random before Awake reseeds it, since seeding
                // happens only after reading.
                values.Add((int)(Random.value * int.MaxValue));
            }
        }
        reader.Close();
        _values = values.ToArray();

        Debug.Log("Values read: " + values.Count);
    }

    public int[] GetValues()
    {
        // Reads on demand if called before Awake has filled the array.
        if (_values == null)
        {
            Debug.LogWarning("Trying to read qrng values before initialization! Reading values now.");
            ReadValues();
        }
        return _values;
    }

    private void OnGUI()
    {
        if (Enabled && Time.timeSinceLevelLoad < 3.0f)
        {
            if (_randomizedValues == 0)
            {
                GUILayout.Label($"QRNG enabled successfully, values: {GetValues().Length}");
            }
            else
            {
                GUILayout.Label($"Some QRNG values failed, total values: {GetValues().Length}, generated: {_randomizedValues}");
            }
        }
    }
}
