// A plain stand-in for the Unity engine's host side: what the player does to load, run and feed a scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static List<GameObject> loaded = new List<GameObject>();
        public static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static int frames;
        public static bool quit;

        // Puts the object and its children into the scene and runs each script's Main.
        public static void Load(GameObject g)
        {
            loaded.Add(g);
            g.SendMessage("Main");
            foreach (var child in g.transform.children) Load(child.gameObject);
        }

        // Starts what is new, then updates every loaded object, then removes what was destroyed.
        public static void Frame()
        {
            var scripts = loaded.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.GetType().GetMethod("Start")?.Invoke(script, null);
                script.started = true;
            }
            foreach (var script in scripts) script.GetType().GetMethod("Update")?.Invoke(script, null);
            loaded.RemoveAll(destroyed.Contains);
            foreach (var g in destroyed) g.transform.parent = null;
            destroyed.Clear();
            keysUp.Clear();
            frames++;
        }

        public static void Click(GameObject g)
        {
            g.SendMessage("OnMouseDown");
            g.SendMessage("OnMouseUp");
        }

        public static void ReleaseKey(KeyCode key) => keysUp.Add(key);
    }
}
