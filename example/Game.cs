// The host's part: builds the objects that the scene held, then plays it from commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
    // Loads the scene's objects in the scene's order, with the prefabs that Manager instantiates.
    public static void Build()
    {
        // Each Fondo() or Banner() call builds a new tree, so the loaded menu objects stay
        // separate from the unloaded templates handed to Manager below.
        Host.Load(Fondo());
        Host.Load(Banner());
        var timeBanner = new GameObject("TimeBanner");
        timeBanner.AddComponent<TextMesh>();
        Host.Load(timeBanner);
        var manager = new GameObject("manager");
        var script = manager.AddComponent<Manager>();
        Placeholders(script);
        manager.AddComponent<AudioSource>();
        // Built but never loaded, so they get no frames; Instantiate copies one and loads the
        // copy, its name ending in (Clone).
        script.ImagCub = Tile().transform;
        script.Fondo = Fondo().transform;
        script.Banner = Banner().transform;
        script.TimeBanner = timeBanner;
        // Added before Load, which walks children only when it is called, so TodasImag is loaded
        // too, its Main running after the manager's.
        Child(manager, "TodasImag").AddComponent<TodasImg>();
        Host.Load(manager);
    }

    static GameObject Banner()
    {
        var banner = new GameObject("Banner");
        var nivel = Child(banner, "Nivel");
        nivel.AddComponent<Nivel>();
        nivel.AddComponent<TextMesh>();
        Child(banner, "Subir").AddComponent<CambiarNivel>().Subir = 1;
        Child(banner, "Bajar").AddComponent<CambiarNivel>().Subir = -1;
        Child(banner, "siguiente").AddComponent<siguiente>();
        return banner;
    }

    static GameObject Fondo()
    {
        var fondo = new GameObject("Fondo");
        fondo.AddComponent<PanelFondo>();
        var picture = Child(fondo, "ImgFondo");
        Placeholders(picture.AddComponent<ImgFondo>());
        picture.AddComponent<Renderer>();
        // The backdrop test expects the picture to wrap back to exactly this height.
        picture.transform.position = new Vector3(0, -1.36f, 0);
        return fondo;
    }

    static GameObject Tile()
    {
        var tile = new GameObject("ImagCub");
        var img = tile.AddComponent<Img>();
        Placeholders(img);
        tile.AddComponent<Renderer>();
        // Must follow Placeholders, or the clip would still be null.
        tile.AddComponent<AudioSource>().clip = img.sound;
        // The stub's Animation.Play sends Destruirpref to the tile's scripts as soon as
        // animcionDest plays.
        img.animcionDest.events.Add("Destruirpref");
        // Play looks clips up by name, and Placeholders named them after their fields.
        tile.AddComponent<Animation>().clips.AddRange(new[] { img.animcion, img.animcionRest, img.animcionDest });
        return tile;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // Blank art, sound and clips, each named after its field.
    static void Placeholders(MonoBehaviour script)
    {
        // Public instance fields only, matched by exact type: arrays or subclasses of these types
        // stay as they are.
        foreach (var field in script.GetType().GetFields())
            if (field.FieldType == typeof(Texture) || field.FieldType == typeof(AudioClip) || field.FieldType == typeof(AnimationClip))
            {
                var placeholder = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
                placeholder.name = field.Name;
                field.SetValue(script, placeholder);
            }
    }

    // One line per loaded object that shows something or takes clicks.
    static void Print()
    {
        Console.WriteLine("--");
        // The printed number is the Host.loaded index that "click N" takes; it shifts when a frame
        // removes destroyed objects, so read it from the latest listing.
        for (int i = 0; i < Host.loaded.Count; i++)
        {
            var g = Host.loaded[i];
            var text = g.GetComponent<TextMesh>();
            var renderer = g.GetComponent<Renderer>();
            var animation = g.GetComponent<Animation>();
            var audio = g.GetComponent<AudioSource>();
            // Clickable means a component with a public OnMouseUp or OnMouseDown.
            var clicks = g.components.Any(c => (c.GetType().GetMethod("OnMouseUp") ?? c.GetType().GetMethod("OnMouseDown")) != null);
            if (text == null && renderer == null && audio == null && !clicks) continue;
            Console.WriteLine($"{i} {g.name} at {g.transform.position} scale {g.transform.localScale}"
                + (text != null ? $" text \"{text.text}\"" : "")
                + (renderer != null ? $" texture {renderer.material.mainTexture?.name ?? "-"}" : "")
                + (animation != null ? $" clip {animation.played?.name ?? "-"}" : "")
                + (audio != null ? $" sound {audio.played?.name ?? "-"}" : ""));
        }
    }

    static void Main()
    {
        Build();
        // One frame first, so each script's Start has run before the first listing.
        Host.Frame();
        Print();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var frames = 1;
            if (words.Length == 2 && words[0] == "click") Host.Click(Host.loaded[int.Parse(words[1])]);
            else if (words.Length == 1 && words[0] == "esc") Host.ReleaseKey(KeyCode.Escape);
            else if (words.Length == 2 && words[0] == "wait") frames = (int)(double.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime);
            else
            {
                Console.WriteLine("commands: click N, esc, wait S");
                continue;
            }
            // Stops early once Host.quit is set.
            for (int i = 0; i < frames && !Host.quit; i++) Host.Frame();
            Print();
        }
    }
}
