// Plays the part of the Unity host: builds the checkup or the surgery scene in code, starts it, and turns
// the player's moves, read one a line from standard input, into collisions, clock time and button presses.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

bool checkup = args.FirstOrDefault() == "checkup";
if (checkup)
{
    ObjectControllerScript c = Make("Controller").AddComponent<ObjectControllerScript>();
    c.oxygen = Target("Oxygen");
    c.thermometer = Target("Thermometer");
    c.stethoscpe = Target("Stethoscope");
    c.BP = Target("BP");
    c.capsule = Target("Capsule");
    c.angioplasty = Target("angioplasty");
    c.BpMsg = Make("BpMsg");
    c.BPMsg2 = Make("BPMsg2");
    c.DoneMsg = Make("DoneMsg");
    c.DoneMsg.SetActive(false);
    c.advicePanel = Make("AdvicePanel");
    Tool("MaskTool", "Mask", 3);
    Tool("ThermometerTool", "ThermometerTip", 2);
    Tool("StethoscopeTool", "StethoscopeHead", 2);
    Tool("BPTool", "BPCuff", 2);
    Tool("CapsuleTool", "CapsulePill", 2);
    Tool("AngioplastyTool", "Catheter", 2);
}
else if (args.FirstOrDefault() == "surgery")
{
    ObjectControllerSurgeroy s = Make("Controller").AddComponent<ObjectControllerSurgeroy>();
    s.syringe = Part("Syringe");
    s.marker = Part("Marker");
    s.blade = Part("Blade");
    s.cloth = Part("Cloth");
    s.seperator = Part("Seperator");
    s.skin = Part("Skin");
    s.skin2 = Part("Skin2");
    s.boneCracker = Part("BoneCracker");
    s.ribs = Make("Ribs");
    Make("RibsCollider", Make("RibsBone", s.ribs));
    s.ribsTray = Make("RibsTray");
    s.ribsTray.AddComponent<ObjectCollision>();
    s.ribsTray.AddComponent<Image>().enabled = false;
    s.ribsTray.AddComponent<Animator>();
    s.lungs = Part("Lungs");
    s.lungs2 = Part("Lungs2");
    s.zoomPanel = Make("ZoomPanel");
    s.lungsBack = Part("LungsBack");
    s.lungsBack2 = Part("LungsBack2");
    s.ribsBandage = Part("RibsBandage");
    s.skinBack = Part("SkinBack");
    s.skinBack2 = Part("SkinBack2");
    s.arrowForBtn = Make("ArrowForBtn");
    s.needlePack = Part("NeedlePack");
    s.tape = Part("Tape");
    s.CompleteMSg = Make("CompleteMsg");
    GameObject ribcage = Make("Ribcage");
    ribcage.AddComponent<RibsFixScript>();
    ribcage.AddComponent<Image>().enabled = false;
}
else
{
    Console.Error.WriteLine("usage: dotnet run --project example -- checkup|surgery < moves.txt");
    return 1;
}
// The scene's next button: its script hides an Image of its own when pressed.
GameObject next = Make("NextButton");
next.AddComponent<ObjectCollision>();
next.AddComponent<Image>().enabled = false;

Engine.Start();
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 3 && word[0] == "drop" && GameObject.Find(word[1]) is GameObject tool && GameObject.Find(word[2]) is GameObject target)
    {
        Engine.Collide(tool, target);
    }
    else if (word.Length == 2 && word[0] == "wait")
    {
        Engine.Advance(float.Parse(word[1], CultureInfo.InvariantCulture));
    }
    else if (word.Length == 3 && word[0] == "press")
    {
        MonoBehaviour script = GameObject.Find(word[1])?.GetComponent<MonoBehaviour>();
        script?.GetType().GetMethod(word[2])?.Invoke(script, null);
    }
    Print();
}
return 0;

// One line: the controller's step and the objects that show; groups that only hold a tool's collider are left out.
void Print()
{
    int step = checkup ? ObjectControllerScript.objectHandler : ObjectControllerSurgeroy.objectHandler;
    var shown = Engine.Objects.Where(go => go.activeInHierarchy && go.GetComponent<Image>()?.enabled != false
        && (go.transform.childCount == 0 || go.GetComponent<Behaviour>() != null));
    Console.WriteLine($"step {step}: " + string.Join(" ", shown.Select(go => go.name)));
}

static GameObject Make(string name, GameObject parent = null)
{
    GameObject go = new GameObject(name);
    go.transform.parent = parent?.transform;
    return go;
}

// A checkup target: ObjectCollision, a disabled Image, a disabled Animator and an inactive message child.
static GameObject Target(string name)
{
    GameObject go = Make(name);
    go.AddComponent<ObjectCollision>();
    go.AddComponent<Image>().enabled = false;
    go.AddComponent<Animator>().enabled = false;
    Make(name + "Msg", go).SetActive(false);
    return go;
}

// A tool whose collider sits depth parents below its root.
static void Tool(string name, string collider, int depth)
{
    GameObject go = Make(name);
    for (int i = 1; i < depth; i++)
    {
        go = Make(name + i, go);
    }
    Make(collider, go);
}

// A chest part brought to the ribcage: an Animator and a child, which the ribcage destroys.
static GameObject Part(string name)
{
    GameObject go = Make(name);
    go.AddComponent<Animator>();
    Make(name + "Mark", go);
    return go;
}
