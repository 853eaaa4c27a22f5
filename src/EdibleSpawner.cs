/*
 * Keeps a population of Edible instances inside this RectTransform's area. Start spawns
 * InitialCount of them at random points. After that, once more than SpawnDelay seconds have
 * passed, a physics step adds one more if fewer than MaxEdiblesCount are active in the scene.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class EdibleSpawner : MonoBehaviour
{
    public Edible EdiblePrefab;
    public int InitialCount = 5;
    public int MaxEdiblesCount = 10;
    [Range(0.01f, 100.0f)]
    public float SpawnDelay = 1.0f;

    private RectTransform _rt;
    private Vector3 _spawnPos;
    /// <summary>
    /// A negative value means FixedUpdate has not spawned yet, so its first step spawns immediately
    /// if under the cap.
    /// </summary>
    private float _lastSpawn = -1.0f;

    private void Awake()
    {
        _rt = GetComponent<RectTransform>();
    }

    private void Start()
    {
        for (int i = 0; i < InitialCount; i++)
        {
            SpawnEdible();
        }
    }

    private int GetEdibleCount()
    {
        // Counts every active Edible in the scene, including ones this spawner did not create.
        return FindObjectsOfType<Edible>().Length;
    }

    private void SpawnEdible()
    {
        // Parent should not really matter on an edible object, so using this transform's parent.
        Edible e = Instantiate(EdiblePrefab, _rt.parent);
        e.transform.position = GetRandomPosition();
    }

    private Vector3 GetRandomPosition()
    {
        var rect = _rt.rect;
        // Picks a uniform point across the rect, treating the transform position as its centre.
        // For example, width 10 at x = 3 gives x between -2 and 8.
        _spawnPos.x = _rt.position.x + (Random.value * rect.width) - (rect.width / 2);
        _spawnPos.y = _rt.position.y + (Random.value * rect.height) - (rect.height / 2);
        return _spawnPos;
    }

    private void FixedUpdate()
    {
        if (_lastSpawn < 0.0f || Time.timeSinceLevelLoad - _lastSpawn > SpawnDelay)
        {
            if (GetEdibleCount() < MaxEdiblesCount)
            {
                Debug.Log("Spawned enemy");
                SpawnEdible();
            }
            // The timer restarts even when the cap blocked a spawn, so the next try waits a full
            // delay again.
            _lastSpawn = Time.timeSinceLevelLoad;
        }
    }
}
