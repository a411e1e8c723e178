// A plain stand-in for Unity's scene manager, not Unity's. Register and Frame are the stand-in's own, for the player in example/.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode
{
    Single
}

public static class SceneManager
{
    // the loaded scene's objects; none before the first load
    internal static List<GameObject> objects;
    static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();

    public static void Register(string name, System.Action build) => scenes[name] = build;

    /// <summary>
    /// Builds the scene at once here; Unity completes a load in the next frame.
    /// </summary>
    public static void LoadScene(string name, LoadSceneMode mode)
    {
        objects = new List<GameObject>();
        scenes[name]();
    }

    internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);

    // one frame: Start once, then Update, on each enabled script of the active objects; then the physics step
    public static void Frame()
    {
        foreach (GameObject g in objects.ToArray())
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (objects.Contains(g) && g.activeInHierarchy && g.components.Contains(b) && b.enabled) b.Frame();
            }
        }
        foreach (GameObject g in Active())
        {
            g.GetComponent<Rigidbody2D>()?.Step();
        }
    }
}
