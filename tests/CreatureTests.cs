using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CreatureTests
{
    [Fact]
    public void SpawnerFillsUpOneEdibleASpawnDelayInsideItsRect()
    {
        Game.Load("PlayScene");
        Object.FindObjectOfType<Eater>().enabled = false;
        Engine.Run(Engine.Step);

        // InitialCount at Start, and one more at once in the first FixedUpdate.
        var edibles = Object.FindObjectsOfType<Edible>();
        Assert.Equal(6, edibles.Length);
        Assert.All(edibles, e => Assert.True(Math.Abs(e.transform.position.x) <= 5 && Math.Abs(e.transform.position.y) <= 5));
        Engine.Run(1.1f);
        Assert.Equal(7, Object.FindObjectsOfType<Edible>().Length);
        Engine.Run(10.0f);
        Assert.Equal(10, Object.FindObjectsOfType<Edible>().Length);
    }

    [Fact]
    public void EatingDestroysTheEdibleTriggersTheMouthAndAveragesSharedParts()
    {
        Game.Load("PlayScene");
        var eater = Object.FindObjectOfType<Eater>();
        eater.enabled = false;
        Engine.Run(0.1f);
        Edible[] edibles = Object.FindObjectsOfType<Edible>();
        foreach (var e in edibles)
        {
            e.transform.position = new Vector3(100, 100, 0);
        }
        Edible meal = edibles[0];
        meal.transform.position = Vector3.zero;
        Dictionary<string, BodyPart> parts = eater.transform.GetComponentInChildren<Skeleton>().GetPartList();
        var expected = parts.ToDictionary(p => p.Key, p => (p.Value.Value + meal.GetSkeleton().GetPartList()[p.Key].Value) / 2);
        eater.enabled = true;
        Engine.Run(Engine.Step);

        Assert.True(meal == null);
        Assert.Contains("Eat", eater.MouthObject.GetComponent<Animator>().Triggers);
        Assert.All(parts, p => Assert.Equal(expected[p.Key], p.Value.Value));
    }

    [Fact]
    public void DistributedPointsAddUpOnEachEdible()
    {
        Game.Load("PlayScene");
        Engine.Run(0.04f);

        Assert.All(Object.FindObjectsOfType<Edible>(), e => Assert.Equal(1.0f, e.GetSkeleton().GetPartList().Values.Sum(p => p.Value), 0.001f));
    }

    [Fact]
    public void OnlyTheMostProminentPartOfAKindShowsAndIDsAreUnique()
    {
        Engine.Reset();
        var creature = new GameObject("Creature");
        ArmLeft strong = Part<ArmLeft>(creature, "A", 0.3f, false);
        ArmLeft weak = Part<ArmLeft>(creature, "B", 0.1f, false);
        LegLeft small = Part<LegLeft>(creature, "C", 0.05f, false);
        LegLeft standard = Part<LegLeft>(creature, "D", 0.0f, true);
        Torso torso = Part<Torso>(creature, "E", 0.01f, false);
        Skeleton skeleton = creature.AddComponent<Skeleton>();
        Engine.Run(Engine.Step);

        // Five parts give a threshold of 0.2; a Torso shows below it, and defaults on the first pass.
        Assert.True(strong.gameObject.activeSelf);
        Assert.False(weak.gameObject.activeSelf);
        Assert.False(small.gameObject.activeSelf);
        Assert.True(standard.gameObject.activeSelf);
        Assert.True(torso.gameObject.activeSelf);
        skeleton.ShowParts();
        Assert.False(standard.gameObject.activeSelf);

        var twins = new GameObject("Twins");
        Part<Horn>(twins, "H", 0.0f, false);
        Part<Horn>(twins, "H", 0.0f, false);
        Assert.Throws<ArgumentException>(() => twins.AddComponent<Skeleton>());
    }

    [Fact]
    public void AFlashingPartBlinksAndGetsItsAlphaBack()
    {
        Engine.Reset();
        var horn = new GameObject("Horn");
        var sprite = horn.AddComponent<SpriteRenderer>();
        sprite.color.a = 0.5f;
        horn.AddComponent<Horn>().DoFlash();
        var seen = new HashSet<float>();
        for (int i = 0; i < 45; i++)
        {
            Engine.Run(Engine.Step);
            seen.Add(sprite.color.a);
        }
        Assert.Equal(new HashSet<float> { 0, 1 }, seen);
        Engine.Run(0.2f);
        Assert.Equal(0.5f, sprite.color.a);
    }

    private static T Part<T>(GameObject creature, string id, float value, bool isDefault) where T : BodyPart
    {
        var part = new GameObject(id);
        part.transform.SetParent(creature.transform);
        T bodyPart = part.AddComponent<T>();
        bodyPart.ID = id;
        bodyPart.Value = value;
        bodyPart.IsDefault = isDefault;
        return bodyPart;
    }
}
