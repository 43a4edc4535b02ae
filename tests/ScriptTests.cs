/*
 * Checks the checkup and surgery controllers and the collision scripts against the stub engine.
 * Each test builds its objects with the helpers and calls Engine.Start if it needs start-up. It
 * then moves the simulated clock with Engine.Advance and makes contacts with Engine.Collide. It
 * asserts on activeSelf, on Image and Animator state and on the static objectHandler step counter.
 * Controller<T> names each object after its field, so Active and StepThrough can compare plain
 * field names step by step.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the controllers' step counters are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    public ScriptTests()
    {
        // xUnit makes a new instance for each test, so this Reset runs before every test and gives
        // it an empty object list, no pending invokes and a clock at zero.
        Engine.Reset();
    }

    private static GameObject Make(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        return go;
    }

    // A controller whose every GameObject field holds an object named after the field.
    private static T Controller<T>() where T : MonoBehaviour, new()
    {
        T controller = Make("Controller").AddComponent<T>();
        // GetFields with no flags takes public fields only; each new object is an active root, so
        // it counts in Active until the controller hides it.
        foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            field.SetValue(controller, Make(field.Name));
        }
        return controller;
    }

    private static string[] Active(MonoBehaviour controller)
    {
        // Uses activeSelf, not activeInHierarchy, so a child's own flag counts even under a hidden
        // parent; names are sorted so the result does not depend on the order objects were made.
        return Engine.Objects.Where(go => go.activeSelf && go != controller.gameObject).Select(go => go.name).OrderBy(n => n).ToArray();
    }

    // Moves the controller on once a step; after each, the objects active are those shown so far. A name
    // behind "-" is one the step hides: it is made active first, so that the hiding shows.
    private static void StepThrough(MonoBehaviour controller, Action moveOn, params string[] steps)
    {
        // Names are only added across steps, never dropped except by "-", so an object shown at
        // one step must still be active at every later one; an empty step asserts that moving on
        // changes nothing.
        var expected = Active(controller).ToHashSet();
        foreach (string step in steps)
        {
            foreach (string name in step.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (name.StartsWith("-"))
                {
                    // Looks in Engine.Objects because GameObject.Find skips inactive objects;
                    // First throws if no object has the name. Example: "BpMsg -capsule" makes
                    // capsule active, then expects BpMsg shown and capsule hidden after the press.
                    Engine.Objects.First(go => go.name == name.Substring(1)).SetActive(true);
                    expected.Remove(name.Substring(1));
                }
                else
                {
                    expected.Add(name);
                }
            }
            moveOn();
            Assert.Equal(expected.OrderBy(n => n), Active(controller));
        }
    }

    // A target: ObjectCollision and a disabled Image, and unless bare, a disabled Animator and an inactive
    // message child.
    private static ObjectCollision Target(GameObject go, bool bare = false)
    {
        go.AddComponent<Image>().enabled = false;
        // A bare target gets no message child, so GetChild(0) on it would throw, and no Animator.
        if (!bare)
        {
            go.AddComponent<Animator>().enabled = false;
            Make("Msg", go).SetActive(false);
        }
        return go.AddComponent<ObjectCollision>();
    }

    // A tool whose collider, returned, sits depth parents below its root.
    private static GameObject Tool(string collider, int depth, out GameObject root)
    {
        // Example: depth 3 gives Tool, Part, Part, then the collider, so the root is the
        // collider's third ancestor; depth 1 puts the collider straight under the root.
        GameObject go = root = Make("Tool");
        for (int i = 1; i < depth; i++)
        {
            go = Make("Part", go);
        }
        return Make(collider, go);
    }

    [Fact]
    public void CheckupStepsFromOxygenToTheDoneMessage()
    {
        ObjectControllerScript c = Controller<ObjectControllerScript>();
        // Hidden before Start so DoneMsg is missing from StepThrough's starting set and its own
        // step can show it.
        c.DoneMsg.SetActive(false);
        ObjectCollision button = Target(Make("Button"), bare: true);
        AdsManager.LoadAdmobInterstitial();
        Engine.Start();
        // Expects Start to clear the interstitial loaded just before it.
        Assert.False(AdsManager.interstitialLoaded);

        // At 14.5 s only the advice panel and the button should be up; the next half second, to 15
        // s, brings oxygen and hides the panel.
        Engine.Advance(14.5f);
        Assert.Equal(new[] { "advicePanel", "Button" }, Active(c));
        StepThrough(c, () => Engine.Advance(0.5f), "oxygen -advicePanel");
        StepThrough(c, button.MoveToNext, "thermometer", "stethoscpe", "BP", "BpMsg -capsule", "capsule", "BPMsg2",
            "angioplasty", "DoneMsg", "");
    }

    [Fact]
    public void SurgeryStepsFromSyringeToTheCompleteMessage()
    {
        ObjectControllerSurgeroy c = Controller<ObjectControllerSurgeroy>();
        ObjectCollision button = Target(Make("Button"), bare: true);
        Engine.Start();

        Engine.Advance(0.5f);
        Assert.Equal(new[] { "Button" }, Active(c));
        StepThrough(c, () => Engine.Advance(0.5f), "syringe");
        StepThrough(c, button.MoveToNextInSurgery, "marker", "blade", "cloth", "seperator", "skin", "skin2",
            "boneCracker", "ribs ribsTray", "lungs", "lungs2", "zoomPanel", "-zoomPanel lungsBack", "lungsBack2", "",
            "ribsBandage", "skinBack", "skinBack2", "arrowForBtn", "needlePack", "tape", "CompleteMSg", "");
    }

    [Fact]
    public void ToolOnCheckupTargetShowsItPopsItAndMovesOn()
    {
        ObjectControllerScript c = Controller<ObjectControllerScript>();
        ObjectCollision oxygen = Target(c.oxygen);
        Engine.Start();
        Engine.Advance(15f);

        // The collision comes at 15 s, as oxygen shows. The checks then expect the Animator still
        // off at 19.5 s and on with the Image at 20 s. At 21 s the Image and message should be
        // hidden, the step should be 2 and the thermometer shown.
        Engine.Collide(Tool("Tip", 2, out _), c.oxygen);
        Image image = oxygen.GetComponent<Image>();
        GameObject message = oxygen.transform.GetChild(0).gameObject;
        Assert.True(image.enabled && message.activeSelf);
        Engine.Advance(4.5f);
        Assert.False(oxygen.GetComponent<Animator>().enabled);
        Engine.Advance(0.5f);
        Assert.True(oxygen.GetComponent<Animator>().enabled && image.enabled);
        Engine.Advance(1f);
        Assert.False(image.enabled || message.activeSelf);
        Assert.Equal(2, ObjectControllerScript.objectHandler);
        Assert.True(c.thermometer.activeSelf);
    }

    [Fact]
    public void RibsOnTrayMoveTheSurgeryOnOnce()
    {
        ObjectControllerSurgeroy c = Controller<ObjectControllerSurgeroy>();
        // Controller named the object ribsTray after its field; it gets the name RibsTray that
        // Program's scene gives it.
        c.ribsTray.name = "RibsTray";
        ObjectCollision tray = Target(c.ribsTray);
        Animator animator = tray.GetComponent<Animator>();
        Engine.Start();
        Engine.Advance(1f);
        // Sets the static step to 9 and calls SetObject directly rather than pressing through the
        // earlier steps.
        ObjectControllerSurgeroy.objectHandler = 9;
        c.SetObject();

        // The collision comes at 1 s. The checks expect no trigger at 1.5 s. At 2 s they expect
        // the "anim" trigger, step 10, lungs shown and the tray's ObjectCollision gone.
        Engine.Collide(Tool("Ribs", 2, out _), c.ribsTray);
        Engine.Advance(0.5f);
        Assert.Empty(animator.triggers);
        Engine.Advance(0.5f);
        Assert.Equal(new[] { "anim" }, animator.triggers);
        Assert.Equal(10, ObjectControllerSurgeroy.objectHandler);
        Assert.True(c.lungs.activeSelf);
        Assert.Null(c.ribsTray.GetComponent<ObjectCollision>());

        // HideObjects at 5 s and MoveToNext at 6 s went with the component.
        Engine.Advance(5f);
        Assert.False(animator.enabled);
        Assert.Equal(10, ObjectControllerSurgeroy.objectHandler);
    }

    [Fact]
    public void ChestPartOnRibcagePopsAndMovesTheSurgeryOn()
    {
        ObjectControllerSurgeroy c = Controller<ObjectControllerSurgeroy>();
        GameObject ribcage = Make("Ribcage");
        ribcage.AddComponent<RibsFixScript>();
        Image image = ribcage.AddComponent<Image>();
        image.enabled = false;
        Animator animator = c.syringe.AddComponent<Animator>();
        GameObject mark = Make("Mark", c.syringe);
        Engine.Start();
        // Lets the controller's start-up invokes run first; in the surgery walk-through the
        // syringe only appears at 1 s.
        Engine.Advance(1f);

        Engine.Collide(c.syringe, ribcage);
        Assert.True(image.enabled);
        Assert.Equal(new[] { "anim" }, animator.triggers);
        // Destroying the mark takes it out of the engine's list and, by setting its parent to
        // null, out of the syringe's children.
        Assert.DoesNotContain(mark, Engine.Objects);
        Assert.Equal(0, c.syringe.transform.childCount);
        Assert.Equal(2, ObjectControllerSurgeroy.objectHandler);
        Assert.True(c.marker.activeSelf);
    }

    [Theory]
    [InlineData("Mask", 3, "destroyed")]
    [InlineData("Skin", 2, "deactivated")]
    [InlineData("Bandage", 2, "kept")]
    [InlineData("Tip", 2, "destroyed")]
    public void ColliderNameDecidesWhatBecomesOfTheTool(string collider, int depth, string outcome)
    {
        // Named NotTarget so no special target name applies; with no Engine.Start, no Start method
        // runs before the collision.
        GameObject target = Make("NotTarget");
        Target(target);
        GameObject tip = Tool(collider, depth, out GameObject root);

        Engine.Collide(tip, target);
        // The outcome is destroyed when the root is gone from the engine, otherwise kept or
        // deactivated by the root's own activeSelf; the collider sits under a Part, so the root is
        // what these cases track.
        Assert.Equal(outcome, !Engine.Objects.Contains(root) ? "destroyed" : root.activeSelf ? "kept" : "deactivated");
    }

    [Theory]
    [InlineData("BP")]
    [InlineData("Capsule")]
    [InlineData("angioplasty")]
    [InlineData("NotYet")]
    public void NamedTargetsShowButDoNotMoveOnByThemselves(string name)
    {
        ObjectCollision target = Target(Make(name));

        // With no checkup controller in the scene, a MoveToNext would throw.
        Engine.Collide(Tool("Tip", 2, out _), target.gameObject);
        // Six seconds on, the oxygen test expects Image and message hidden; these names expect
        // both still shown and the Animator never enabled.
        Engine.Advance(6f);
        Assert.True(target.GetComponent<Image>().enabled && target.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(target.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void TargetWithNoChildAndNoAnimatorStillMovesOn()
    {
        ObjectControllerScript c = Controller<ObjectControllerScript>();
        // With no message child and no Animator, the run is still expected to end with the Image
        // hidden and the step at 2.
        ObjectCollision oxygen = Target(c.oxygen, bare: true);
        Engine.Start();
        Engine.Advance(15f);

        Engine.Collide(Tool("Tip", 2, out _), c.oxygen);
        Engine.Advance(6f);
        Assert.False(oxygen.GetComponent<Image>().enabled);
        Assert.Equal(2, ObjectControllerScript.objectHandler);
    }
}
