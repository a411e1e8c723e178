// Does the Unity player's part: makes the prefabs, plays the "Game" scene and turns typed lines into its clicks.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shared static state, built by Start, used by Game when the scene loads and by Line afterwards,
/// so Start must run before any Line. Calling Start again replaces all of it.
/// </summary>
public class player
{
    /// <summary>
    /// Template particle: tagged "A", with a rigidbody and empty rule slots. It is given to the
    /// canvas as defaultParticle and to generateParticles.
    /// </summary>
    static GameObject particle;
    /// <summary>
    /// Created before LoadScene replaces SceneManager.objects, so neither template is in the loaded
    /// scene list. Frame, Find and FindObjectsOfType never see it.
    /// </summary>
    static GameObject panel;
    static int number;
    static buttonFunctions canvas;
    static gameProperties game;

    /// <summary>
    /// The optional first argument is the particle count for the random world. Each stdin line is
    /// one command, and a failing command is printed while the loop goes on.
    /// </summary>
    static void Main(string[] args)
    {
        Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Line(line);
            }
            catch (Exception e)
            {
                // MonoBehaviour.Call runs Start and Update through reflection Invoke, which wraps
                // their exceptions. Unwrapping one level prints the real exception.
                e = e.InnerException ?? e;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public static void Start(int particles)
    {
        number = particles;
        // Time.timeScale is static, so a "time" command from an earlier run would carry over.
        Time.timeScale = 1;
        particle = new GameObject("Particle") { tag = "A" };
        particle.AddComponent<SpriteRenderer>();
        particleMovement m = particle.AddComponent<particleMovement>();
        m.rb = particle.AddComponent<Rigidbody2D>();
        m.rb.drag = 1;
        m.rb.angularDrag = 1;
        // Seven slots, one per letter index. Empty means no rule.
        m.attractedTo = Enumerable.Repeat("", 7).ToArray();
        m.repelsFrom = Enumerable.Repeat("", 7).ToArray();
        // Show and the tests leave out objects flagged this way, so templates are never reported
        // as live particles.
        m.isPrefab = true;
        m.speed = 1;
        m.aForce = 50;
        m.rForce = 50;

        panel = new GameObject("Panel");
        buttonFunctions b = panel.AddComponent<buttonFunctions>();
        b.spawnParticle = panel.AddComponent<spawnParticle>();
        b.spawnParticle.parent = panel;
        b.text = Text(panel, "");
        b.massText = Text(panel, "MASS: 1");
        b.dragText = Text(panel, "DRAG: 1");
        b.attractText = Text(panel, "ATTRACT FORCE: " + m.aForce);
        b.repelText = Text(panel, "REPEL FORCE: " + m.rForce);
        // One cell per letter, in letter order. The "rule" command finds a cell by particleName,
        // and index i matches the slot in attractedTo and repelsFrom.
        for (int i = 0; i < 7; i++)
        {
            particleProperties cell = Child(panel, b.letters[i]).AddComponent<particleProperties>();
            cell.particleName = b.letters[i];
            cell.index = i;
            cell.buttonFunctions = b;
            cell.img = cell.gameObject.AddComponent<Image>();
        }
        // The "move" command presses and releases this handle.
        Child(panel, "Handle").AddComponent<moveUIPanel>().panel = panel;

        // Registering must come first, because LoadScene looks the builder up by name and calls it
        // immediately.
        SceneManager.Register("Game", Game);
        SceneManager.LoadScene("Game", LoadSceneMode.Single);
    }

    static void Game()
    {
        // The MainCamera tag is what Camera.main searches for.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject c = new GameObject("Canvas");
        canvas = c.AddComponent<buttonFunctions>();
        canvas.panels = new[] { panel };
        canvas.defaultParticle = particle;
        canvas.panelButtons = new GameObject[7];
        // All seven window buttons start inactive. One empty "<letter> Particles" holder is also
        // made per letter.
        for (int i = 0; i < 7; i++)
        {
            canvas.panelButtons[i] = Child(c, canvas.letters[i] + " Button");
            canvas.panelButtons[i].AddComponent<windowButton>();
            canvas.panelButtons[i].SetActive(false);
            new GameObject(canvas.letters[i] + " Particles");
        }
        GameObject manager = new GameObject("Game Manager") { tag = "Game Manager" };
        game = manager.AddComponent<gameProperties>();
        game.forceText = Text(c, "FORCE: 1");
        game.timeText = Text(c, "TIME SCALE: 1");
        generateParticles g = manager.AddComponent<generateParticles>();
        g.particle = particle;
        g.number = number;
        // With 0 particles the generator is disabled, so Frame never runs it and the world starts
        // empty.
        g.enabled = number > 0;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject g = new GameObject(name);
        // Setting Transform.parent also lists g among the parent's children.
        // GetComponentsInChildren, Destroy and Instantiate rely on that list.
        g.transform.parent = parent.transform;
        return g;
    }

    static TextMeshProUGUI Text(GameObject parent, string text)
    {
        TextMeshProUGUI t = Child(parent, "Text").AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// A letter outside canvas.letters gives index -1 and throws. A button with no window yet
    /// throws a NullReferenceException, which Main prints.
    /// </summary>
    public static buttonFunctions Panel(string letter) => Button(letter).window.GetComponent<buttonFunctions>();

    static windowButton Button(string letter) => canvas.panelButtons[Array.IndexOf(canvas.letters, letter)].GetComponent<windowButton>();

    public static void Line(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parses in the invariant culture, so "0.5" reads as one half whatever the machine's
        // locale. For example, "mass A 2" calls Panel("A").ChangeParticleMass(2).
        float X(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w.FirstOrDefault())
        {
            // A blank or all-space line yields no words, so it does nothing.
            case null:
                break;
            case "new":
                canvas.InstantiatePanel(0);
                break;
            case "rule":
                // Simulates a click on the cell named w[2] in panel w[1]. GetComponentsInChildren
                // returns nothing for a hidden panel, so First then throws.
                Panel(w[1]).gameObject.GetComponentsInChildren<particleProperties>().First(p => p.particleName == w[2]).OnPointerClick(new PointerEventData());
                break;
            case "mass":
                Panel(w[1]).ChangeParticleMass(X(2));
                break;
            case "drag":
                Panel(w[1]).ChangeParticleDrag(X(2));
                break;
            case "attract":
                Panel(w[1]).ChangeParticleAttractForce(X(2));
                break;
            case "repel":
                Panel(w[1]).ChangeParticleRepelForce(X(2));
                break;
            case "spawn":
                Panel(w[1]).spawnParticle.Instantiate();
                break;
            case "clear":
                Panel(w[1]).DestroyAllParticles();
                break;
            case "window":
                Button(w[1]).SetActive();
                break;
            case "move":
                // Press, move the mouse, then one frame so the handle's Update can follow the
                // mouse, then release.
                moveUIPanel handle = Panel(w[1]).gameObject.GetComponentsInChildren<moveUIPanel>()[0];
                handle.OnPointerDown(new PointerEventData());
                Input.mousePosition = new Vector3(X(2), X(3), 0);
                SceneManager.Frame();
                handle.OnPointerUp(new PointerEventData());
                break;
            case "force":
                game.EditSpeed(X(1));
                break;
            case "time":
                game.EditTimeScale(X(1));
                break;
            case "reset":
                canvas.Reset();
                break;
            case "frames":
                // A count of 0 or less runs no frames.
                for (int i = int.Parse(w[1]); i > 0; i--)
                {
                    SceneManager.Frame();
                }
                break;
            case "show":
                Show();
                break;
            default:
                throw new ArgumentException("unknown line: " + line);
        }
    }

    static void Show()
    {
        Console.WriteLine(game.forceText.text + ", " + game.timeText.text);
        // Only buttons that already have a window are listed, whether that window is shown or
        // hidden.
        foreach (windowButton b in canvas.panelButtons.Select(g => g.GetComponent<windowButton>()).Where(b => b.window != null))
        {
            buttonFunctions p = b.window.GetComponent<buttonFunctions>();
            Console.WriteLine("panel " + p.text.text + " at " + Place(b.window) + (b.window.activeSelf ? " shown: " : " hidden: ") + string.Join(", ", new[] { p.massText, p.dragText, p.attractText, p.repelText }.Select(t => t.text)));
        }
        foreach (particleMovement m in UnityEngine.Object.FindObjectsOfType<particleMovement>().Where(m => !m.isPrefab))
        {
            Console.WriteLine("particle " + m.gameObject.tag + " at " + Place(m.gameObject) + " mass " + m.rb.mass + " drag " + m.rb.drag + " attract " + m.aForce + " repel " + m.rForce
                + " attracted to [" + string.Join(" ", m.attractedTo) + "] repels from [" + string.Join(" ", m.repelsFrom) + "]");
        }
    }

    /// <summary>
    /// Two decimals, so an x of 1.5 prints as 1.50.
    /// </summary>
    static string Place(GameObject g) => "(" + g.transform.position.x.ToString("0.00") + ", " + g.transform.position.y.ToString("0.00") + ")";
}
