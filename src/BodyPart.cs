/*
 * Base component for one body part. It holds an ID, a Value weight and a default flag. DoFlash
 * blinks the part's SpriteRenderer by switching its alpha for about a second, then puts the
 * starting alpha back.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour
{
    public string ID;
    public float Value;
    public bool IsDefault;

    private SpriteRenderer _sr;

    private void Awake()
    {
    }

    public void DoFlash()
    {
        // If this object has no SpriteRenderer, nothing flashes. _sr is cached here because Awake
        // leaves it unset.
        if (TryGetComponent(out _sr))
        {
            StartCoroutine(Flash());
        }
    }

    private System.Collections.IEnumerator Flash()
    {
        var time = 1.0f;
        var flashInterval = 0.1f;
        var color = _sr.color;
        var originalAlpha = color.a;
        while (time > 0.0f)
        {
            // Alpha is 1 in the first half of each 0.1 s interval and 0 in the second half. For
            // example, at 0.23 s the phase is 0.03 / 0.1 = 0.3, so alpha is 1.
            color.a = (Time.timeSinceLevelLoad % flashInterval) / flashInterval < 0.5f ? 1 : 0;
            _sr.color = color;

            time -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        color.a = originalAlpha;
        _sr.color = color;
    }
}
