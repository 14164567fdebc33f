using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public static void Build(int level)
    {
        Screen.SetResolution(800, 480, false);
        Engine.Clear();
        if (level == 0)
        {
            Menu();
        }
        else
        {
            Level();
        }
    }

    private static T Named<T>(string name) where T : UnityEngine.Object, new()
    {
        T asset = new T();
        asset.name = name;
        return asset;
    }

    private static void Menu()
    {
        GameObject go = new GameObject("menu");
        menu_all menu = new menu_all();
        // Each Texture or AudioClip field gets a fresh asset named after the field, so the GUI
        // records and the log show the field's own name.
        foreach (FieldInfo field in typeof(menu_all).GetFields().Where(f => f.FieldType == typeof(Texture) || f.FieldType == typeof(AudioClip)))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
            asset.name = field.Name;
            field.SetValue(menu, asset);
        }
        menu.music = go.AddComponent(new AudioSource());
        // Seventeen custom styles, style0 to style16; a button with empty text records its style's
        // name instead.
        menu.mySkin = new GUISkin { customStyles = Enumerable.Range(0, 17).Select(i => new GUIStyle { name = "style" + i }).ToArray() };
        // Added only after its fields and the AudioSource are set, because AddComponent runs any
        // Awake at once.
        go.AddComponent(menu);
        new GameObject("AdMob").AddComponent(new AdmobInterstitial());
        new GameObject("Chartboost").AddComponent(new ChartBoost());
        new GameObject("Heyzap").AddComponent(new HeyZap());
        new GameObject("Leadbolt").AddComponent(new LeadboltAd());
    }

    private static void Level()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent(new Collider());
        GameObject fireSound = new GameObject("EnemyFireSound");
        fireSound.AddComponent(new AudioSource { clip = Named<AudioClip>("EnemyFire"), loop = true, mute = true }).Play();
        GameObject flame = new GameObject("flame");
        // Taken out of the engine's list, so the flame is never updated, described or found by
        // name; it exists only as the object handed to SoldierAI.
        Engine.objects.Remove(flame);
        GameObject soldier = new GameObject("Soldier");
        // This starts the soldier 15 units from the player at the origin, since 9² + 12² = 15².
        soldier.transform.position = new Vector3(9, 0, 12);
        soldier.AddComponent(new NavMeshAgent { speed = 2 });
        Animation animation = soldier.AddComponent(new Animation());
        AnimationClip walk = Named<AnimationClip>("walk"), attack = Named<AnimationClip>("attack"), idle = Named<AnimationClip>("idle");
        walk.length = idle.length = 1;
        attack.length = 0.5f;
        foreach (AnimationClip clip in new[] { walk, attack, idle })
        {
            animation.AddClip(clip, clip.name);
        }
        soldier.AddComponent(new SoldierAI { attackDist = 5, model = soldier.transform, targetPoint = player.transform, flame = flame, posGo = soldier.transform, moveAnim = walk, attackAnim = attack, idleAnim = idle });
    }
}

public static class Program
{
    public static void Main()
    {
        Engine.loadScene = Scenes.Build;
        Scenes.Build(0);
        Engine.Frame();
        string seen = Show(null);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // An empty line gives an empty verb, which matches no command and only runs one frame.
            string verb = words.Length > 0 ? words[0] : "";
            if (verb == "wait")
            {
                // This runs Math.Round(seconds / 0.1) frames, e.g. "wait 1.2" gives 12, and no
                // extra frame follows.
                Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else
            {
                if (verb == "click")
                {
                    // A click runs its own press and release frames; the frame below then runs one
                    // more unless the game has quit.
                    Engine.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                }
                else if (verb == "key")
                {
                    Engine.Key(Enum.Parse<KeyCode>(words[1]));
                }
                else if (verb == "send")
                {
                    GameObject.Find(words[1]).SendMessage(words[2]);
                }
                if (!Engine.quit)
                {
                    Engine.Frame();
                }
            }
            seen = Show(seen);
        }
    }

    private static string Show(string last)
    {
        string now = Engine.Describe();
        // The first call passes null, so the description is always printed once at start.
        if (now != last)
        {
            Console.Write(now);
        }
        return now;
    }
}
