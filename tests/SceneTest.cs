using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the stand-in engine's world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a small scene in an empty world and steps it frame by frame.
/// </summary>
public abstract class SceneTest {
    protected const float FRAME = 0.02f;

    protected SceneTest() {
        Host.Reset();
    }

    protected static void Step(float seconds = FRAME) {
        for (int i = 0; i < Math.Round(seconds / FRAME); i++) {
            Host.Frame(FRAME);
        }
    }

    protected static void Click(GameObject button) {
        button.GetComponent<Button>().onClick.Invoke();
    }

    // A seal built as the example's prefab, live in the scene and chasing the target.
    protected static GameObject Seal(GameObject target) {
        GameObject seal = Scenes.Seal(null);
        seal.GetComponent<AIMovement>().target = target;
        seal.GetComponent<AISlap>().target = target;
        return seal;
    }
}
