/*
 * Drives player exactly as typed lines would, through Start and Line, then inspects the loaded
 * scene with the stub finders. Every test's Play reruns Start and reloads "Game", replacing the
 * static state of player and SceneManager. xUnit runs tests within one class one at a time, which
 * this shared static state relies on.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class jobs
{
    static void Play(int particles, params string[] lines)
    {
        player.Start(particles);
        foreach (string line in lines)
        {
            player.Line(line);
        }
    }

    /// <summary>
    /// Leaves out template particles so only spawned or generated ones count.
    /// </summary>
    static GameObject[] Particles() => Object.FindObjectsOfType<particleMovement>().Where(m => !m.isPrefab).Select(m => m.gameObject).ToArray();

    [Fact]
    public void RandomWorldMakesSevenTypesThenItsParticlesAndGoes()
    {
        Play(5);
        GameObject manager = GameObject.FindWithTag("Game Manager");
        generateParticles g = manager.GetComponent<generateParticles>();
        player.Line("frames 300");
        // The seven types come out tagged A to G in order, each coloured from colors through
        // HexToRGB.
        Assert.Equal(new[] { "A", "B", "C", "D", "E", "F", "G" }, g.particles.Select(p => p.tag));
        Assert.Equal(g.colors.Select(g.HexToRGB), g.particles.Select(p => p.GetComponent<SpriteRenderer>().color));
        Assert.Equal(12, Particles().Length);
        Assert.Null(manager.GetComponent<generateParticles>());
    }

    [Fact]
    public void AttractedParticleComesNearerAndRepelledOneMovesAway()
    {
        // One click on A's B cell makes A attracted to B. Two clicks on B's A cell make B repel A.
        Play(0, "new", "new", "rule A B", "rule B A", "rule B A", "spawn A", "spawn B");
        Transform a = player.Panel("A").existingParticles[0].transform;
        Transform b = player.Panel("B").existingParticles[0].transform;
        a.position = new Vector3(0, 0, 0);
        b.position = new Vector3(3, 0, 0);
        // Twenty frames at 0.1 s each is 2 s. A should move right but stay left of B, while B is
        // pushed past x 3.
        player.Line("frames 20");
        Assert.True(a.position.x > 0 && a.position.x < b.position.x);
        Assert.True(b.position.x > 3);
    }

    [Fact]
    public void NewTypeGetsNextLetterWindowButtonAndPrefab()
    {
        Play(0, "new", "new");
        buttonFunctions canvas = GameObject.Find("Canvas").GetComponent<buttonFunctions>();
        generateParticles g = GameObject.FindWithTag("Game Manager").GetComponent<generateParticles>();
        Assert.Equal(new[] { "A", "B" }, new[] { player.Panel("A").text.text, player.Panel("B").text.text });
        // Two "new" commands activate the first two buttons, and the third stays inactive as Game
        // left it.
        Assert.Equal(new[] { true, true, false }, canvas.panelButtons.Take(3).Select(b => b.activeSelf));
        Assert.Equal(new[] { "A", "B" }, g.particles.Take(2).Select(p => p.tag));
        Assert.Equal(canvas.HexToRGB(canvas.colors[1]), g.particles[1].GetComponent<SpriteRenderer>().color);
        Assert.Same(player.Panel("B").particlePrefab, g.particles[1]);
    }

    [Fact]
    public void RuleCellCyclesAttractRepelNeutralOnPrefabAndSpawned()
    {
        Play(0, "new", "spawn A");
        buttonFunctions panel = player.Panel("A");
        // Index 1 is the B cell, because cells are made in letter order.
        particleProperties cell = panel.gameObject.GetComponentsInChildren<particleProperties>()[1];
        particleMovement[] rules = { panel.particlePrefab.GetComponent<particleMovement>(), panel.existingParticles[0].GetComponent<particleMovement>() };
        // Three clicks cycle the cell through green and attract B, then red and repel B, then gray
        // with both slots empty.
        foreach (var (color, attract, repel) in new (Color, string, string)[] { (Color.green, "B", null), (Color.red, null, "B"), (Color.gray, "", "") })
        {
            player.Line("rule A B");
            Assert.Equal(color, cell.img.color);
            Assert.All(rules, m => Assert.Equal((attract, repel), (m.attractedTo[1], m.repelsFrom[1])));
        }
    }

    [Fact]
    public void TuningMultipliesOnPrefabAndSpawnedAndShowsIt()
    {
        Play(0, "new", "spawn A", "mass A 2", "drag A 3", "attract A 2", "repel A 0.5");
        buttonFunctions panel = player.Panel("A");
        foreach (GameObject g in new[] { panel.particlePrefab, panel.existingParticles[0] })
        {
            Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
            particleMovement m = g.GetComponent<particleMovement>();
            // Start values are mass 1, drag and angularDrag 1, and forces 50. So the commands give
            // mass 2, drags 3, attract 50×2 = 100 and repel 50×0.5 = 25.
            Assert.Equal((2f, 3f, 3f, 100f, 25f), (rb.mass, rb.drag, rb.angularDrag, m.aForce, m.rForce));
        }
        Assert.Equal(new[] { "MASS: 2", "DRAG: 3", "ATTRACT FORCE: 100", "REPEL FORCE: 25" }, new[] { panel.massText, panel.dragText, panel.attractText, panel.repelText }.Select(t => t.text));
    }

    [Fact]
    public void SpawnedParticleMovesUnderItsHolderAndIsListed()
    {
        Play(0, "new", "spawn A");
        GameObject p = Assert.Single(Particles());
        Assert.Same(GameObject.Find("A Particles").transform, p.transform.parent);
        Assert.Equal(new[] { p }, player.Panel("A").existingParticles);
    }

    [Fact]
    public void ClearRemovesOnlyThatTypesParticles()
    {
        Play(0, "new", "new", "spawn A", "spawn A", "spawn B", "clear A");
        Assert.Equal(new[] { "B" }, Particles().Select(p => p.tag));
        Assert.Empty(player.Panel("A").existingParticles);
    }

    [Fact]
    public void GlobalForceAndTimeScaleWithinOneTo64()
    {
        Play(0, "force 2", "time 4");
        gameProperties game = GameObject.FindWithTag("Game Manager").GetComponent<gameProperties>();
        Assert.Equal((2f, "FORCE: 2", 4f, "TIME SCALE: 4"), (game.globalForce, game.forceText.text, Time.timeScale, game.timeText.text));
        // 100 is expected to clamp to 64, and 0.001 to read back as 1.
        player.Line("time 100");
        Assert.Equal(64f, Time.timeScale);
        player.Line("time 0.001");
        Assert.Equal("TIME SCALE: 1", game.timeText.text);
    }

    [Fact]
    public void WindowButtonHidesAndShowsPanel()
    {
        Play(0, "new", "window A");
        GameObject panel = player.Panel("A").gameObject;
        Assert.False(panel.activeSelf);
        player.Line("window A");
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void PanelFollowsMouseWhileHeldOnly()
    {
        Play(0, "new", "move A 100 200");
        Transform panel = player.Panel("A").transform;
        // With the stub camera, (100, 200) maps to x (100−400)×10/600 = −5 and y (200−300)×10/600
        // ≈ −1.67.
        Vector3 mouse = Camera.main.ScreenToWorldPoint(new Vector3(100, 200, 0));
        Assert.Equal(new Vector3(mouse.x, mouse.y - 9, 0), panel.position);
        Input.mousePosition = new Vector3(500, 500, 0);
        // The handle was released, so a new mouse position and a frame must leave the panel where
        // it is.
        player.Line("frames 1");
        Assert.Equal(new Vector3(mouse.x, mouse.y - 9, 0), panel.position);
    }

    [Fact]
    public void ResetReloadsTheScene()
    {
        Play(0, "new", "spawn A", "force 2", "reset");
        // The templates sit outside the reloaded scene, so no particle script remains and only the
        // Canvas buttonFunctions is found.
        Assert.Empty(Object.FindObjectsOfType<particleMovement>());
        Assert.Single(Object.FindObjectsOfType<buttonFunctions>());
        Assert.Equal("FORCE: 1", GameObject.FindWithTag("Game Manager").GetComponent<gameProperties>().forceText.text);
    }

    [Fact]
    public void ParticleWithNoRuleTargetAndTypePrefabStayPut()
    {
        // "rule A C" points at a type that was never made, and "rule B B" points B at itself.
        // Neither should move A's particle or B's prefab.
        Play(0, "new", "new", "rule A C", "rule B B", "spawn A", "spawn B");
        Transform a = player.Panel("A").existingParticles[0].transform;
        Vector3 start = a.position;
        player.Line("frames 10");
        Assert.Equal(start, a.position);
        Assert.Equal(new Vector3(0, -999, 0), player.Panel("B").particlePrefab.transform.position);
    }
}
