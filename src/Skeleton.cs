/*
 * Manages a creature's visible body parts. Awake gathers every BodyPart child, including inactive
 * ones, into per-type lists and an ID-keyed dictionary. Start can share DistributePoints across
 * all parts by random weights, then calls ShowParts. ShowParts activates and flashes the
 * highest-valued part of each type when it reaches a threshold, or any picked torso; the rest are
 * hidden, except default parts on the first pass. AddParts averages values with another skeleton's
 * parts that share IDs, then shows parts again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Skeleton : MonoBehaviour
{
    /// <summary>
    /// A negative value skips the random distribution in Start, leaving each part's Value as set on
    /// the object.
    /// </summary>
    public float DistributePoints = -1.0f;
    /// <summary>
    /// Scales the show threshold, which is this factor divided by the total part count.
    /// </summary>
    public float BodyPartThresholdFactor = 1.0f;
    public List<ArmLeft> ArmsL = new List<ArmLeft>();
    public List<ArmRight> ArmsR = new List<ArmRight>();
    public List<LegLeft> LegsL = new List<LegLeft>();
    public List<LegRight> LegsR = new List<LegRight>();
    public List<Horn> Horns = new List<Horn>();
    public List<Torso> Torso = new List<Torso>();

    private Dictionary<string, BodyPart> _allParts = new Dictionary<string, BodyPart>();
    private float[] _partDistribution;
    private bool _firstPass = true;
    private int _maxChangesAtOnce = 3;
    private int _changesLeft;

    public Dictionary<string, BodyPart> GetPartList()
    {
        return _allParts;
    }

    private void Awake()
    {
        Initialize(ArmsL);
        Initialize(ArmsR);
        Initialize(LegsL);
        Initialize(LegsR);
        Initialize(Horns);
        Initialize(Torso);
    }

    private void Start()
    {
        DoDistribution();

        ShowParts();

        _firstPass = false;
    }

    private void DoDistribution()
    {
        if (DistributePoints >= 0.0f)
        {
            Debug.Log("Total parts: " + _allParts.Count);
            BodyPart[] parts = new BodyPart[_allParts.Count];
            // Copying into an array pairs each part with one weight by position, so the
            // dictionary's enumeration order decides which part gets which weight.
            _allParts.Values.CopyTo(parts, 0);

            _partDistribution = Distribute(_allParts.Count);

            for (int i = 0; i < _allParts.Count; i++)
            {
                // For example, 100 points with weights 0.5, 0.3 and 0.2 give Values of 50, 30 and
                // 20.
                parts[i].Value = _partDistribution[i] * DistributePoints;
            }
        }
    }

    private void Initialize<T>(List<T> list) where T : BodyPart
    {
        // Inactive children are included, so parts that start hidden are still registered.
        var allParts = GetComponentsInChildren<T>(includeInactive: true);
        if (allParts.Length == 0)
        {
            return;
        }
        for (int i = 0; i < allParts.Length; i++)
        {
            AddPartToList(ref list, allParts[i]);
        }
    }

    private void AddPartToList<T>(ref List<T> list, T item) where T : BodyPart
    {
        list.Add(item);
        // Dictionary.Add throws on a repeated key, so each part needs a distinct ID.
        _allParts.Add(item.ID, item);
    }

    private float[] Distribute(int itemCount)
    {
        // Returns random weights normalised to sum to 1; for example, draws of 0.4 and 0.4 become
        // 0.5 and 0.5.
        float[] weights = new float[itemCount];
        float sum = 0.0f;
        for (int i = 0; i < weights.Length; i++)
        {
            weights[i] = UnityEngine.Random.value;
            sum += weights[i];
        }
        for (int i = 0; i < weights.Length; i++)
        {
            weights[i] = weights[i] / sum;
        }

        return weights;
    }

    private void ShowMostProminent<T>(List<T> list) where T : BodyPart
    {
        // Starting at zero means a part with a Value of zero or less is never picked. A list with
        // no positive values therefore falls through to the hide branch for every item.
        float maxValue = 0.0f;
        T mostProminent = null;
        // For example, 10 parts with a factor of 1 give a threshold of 0.1.
        float threshold = (1.0f / _allParts.Count) * BodyPartThresholdFactor;
        foreach (var item in list)
        {
            float value = item.Value;
            if (value > maxValue)
            {
                maxValue = value;
                mostProminent = item;
            }
        }

        if (mostProminent != null)
        {
            Debug.Log(mostProminent.name + " value/threshold: " + mostProminent.Value + "/" + threshold);
        }
        foreach (var item in list)
        {
            if (item == mostProminent && mostProminent != null)
            {
                // Show the most prominent thing if it's large enough
                bool show = mostProminent.Value >= threshold || item is Torso;
                item.gameObject.SetActive(show);
                if (show)
                {
                    item.DoFlash();
                }
            }
            else
            {
                // Hide everything else
                if (_firstPass && item.IsDefault)
                {
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
    }

    public void ShowParts()
    {
        _changesLeft = _maxChangesAtOnce;
        ShowMostProminent(ArmsL);
        ShowMostProminent(ArmsR);
        ShowMostProminent(LegsL);
        ShowMostProminent(LegsR);
        ShowMostProminent(Horns);
        ShowMostProminent(Torso);
    }

    public void AddParts(Dictionary<string, BodyPart> newParts)
    {
        float value = 0.0f;
        foreach (var kv in newParts)
        {
            if (_allParts.ContainsKey(kv.Key))
            {
                // Matching IDs average the two values, so 0.4 and 0.8 give 0.6. IDs this skeleton
                // does not have are ignored.
                _allParts[kv.Key].Value = (_allParts[kv.Key].Value + kv.Value.Value) / 2.0f;
                value = _allParts[kv.Key].Value;
            }
        }
        // Takes the last averaged value in dictionary order, or 0 if no ID matched.
        // DoDistribution, called only from Start, is what reads this field.
        DistributePoints = value;
        ShowParts();
    }
}
