/*
 * Drives a particle-type editor. InstantiatePanel runs on the spawning instance: it clones a
 * panel, builds a hidden template particle for the next letter and hands it to the panel's own
 * buttonFunctions, to generateParticles and to a window button. The panel's copy then edits that
 * template and every particle listed in existingParticles, which spawnParticle fills. Edits keep
 * the template and those particles in step. letters and colors are read by the same index, so each
 * slot gets one tag and one color.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Globalization;
using UnityEngine.SceneManagement;

public class buttonFunctions : MonoBehaviour
{
    public GameObject[] panels;
    public GameObject defaultParticle;
    public TextMeshProUGUI text;
    public TextMeshProUGUI massText;
    public TextMeshProUGUI dragText;
    public TextMeshProUGUI attractText;
    public TextMeshProUGUI repelText;
    public GameObject particlePrefab;
    public spawnParticle spawnParticle;
    public List<GameObject> existingParticles = new List<GameObject>();
    // names and colors need to be the same number
    public string[] letters = { "A", "B", "C", "D", "E", "F", "G"};
    public string[] colors = { "70A37F", "D8C99B", "D8973C", "BD632F", "A4243B", "4C1E4F", "5A609F"};
    /// <summary>
    /// On the spawning instance this is the slot for the next panel. On a panel's copy it is set to
    /// that panel's own slot.
    /// </summary>
    public int currentParticle;
    public GameObject[] panelButtons;

    /// <summary>
    /// Each call uses slot currentParticle and then advances it, so the first call makes A and the
    /// second makes B.
    /// </summary>
    public void InstantiatePanel(int i)
    {
        GameObject panel = Instantiate(panels[i]);
        panel.GetComponent<buttonFunctions>().SetParticleName(letters[currentParticle]);
        panel.GetComponent<buttonFunctions>().currentParticle = currentParticle;

        panelButtons[currentParticle].SetActive(true);
        panelButtons[currentParticle].GetComponent<windowButton>().window = panel;

        //create particle prefabs for each particle typetype && spawn a particle on the click of a button
        particlePrefab = Instantiate(defaultParticle);
        // The template is flagged as a prefab, so particleMovement.Update returns early. It is
        // also parked at y -999, which keeps it out of view.
        particlePrefab.GetComponent<particleMovement>().isPrefab = true;
        particlePrefab.transform.position = new Vector3(0, -999, 0);
        particlePrefab.tag = letters[currentParticle];
        particlePrefab.GetComponent<SpriteRenderer>().color = HexToRGB(colors[currentParticle]);
        panel.GetComponent<buttonFunctions>().particlePrefab = particlePrefab;
        panel.GetComponent<buttonFunctions>().spawnParticle.particle = particlePrefab;
        // Replaces the template that generateParticles spawns for this slot, so later random
        // spawns use the edited type.
        GameObject.FindWithTag("Game Manager").GetComponent<generateParticles>().particles[currentParticle] = particlePrefab;

        currentParticle++;
    }

    public void SetParticleName(string name)
    {
        text.text = name;
    }

    /// <summary>
    /// stage follows particleProperties: 0 clears both rules to "", 1 attracts and 2 repels. index
    /// picks the rule slot. The unused side is set to null or "", and particleMovement skips both.
    /// </summary>
    public void SetParticleProperties(int stage, string name, int index)
    {
        switch (stage)
        {
            case 0:
                particlePrefab.GetComponent<particleMovement>().attractedTo[index] = "";
                particlePrefab.GetComponent<particleMovement>().repelsFrom[index] = "";
                ChangeExistingParticleRules(stage, name, index);
                break;
            case 1:
                particlePrefab.GetComponent<particleMovement>().attractedTo[index] = name;
                particlePrefab.GetComponent<particleMovement>().repelsFrom[index] = null;
                ChangeExistingParticleRules(stage, name, index);
                break;
            case 2:
                particlePrefab.GetComponent<particleMovement>().attractedTo[index] = null;
                particlePrefab.GetComponent<particleMovement>().repelsFrom[index] = name;
                ChangeExistingParticleRules(stage, name, index);
                break;
        }
    }

    /// <summary>
    /// Applies the same rule change to every listed particle, so already-spawned particles match
    /// the template.
    /// </summary>
    public void ChangeExistingParticleRules(int stage, string name, int index)
    {
        // Change rules of already-spawned particles
        foreach(GameObject g in existingParticles)
        {
            switch (stage)
            {
                case 0:
                    g.GetComponent<particleMovement>().attractedTo[index] = "";
                    g.GetComponent<particleMovement>().repelsFrom[index] = "";
                    break;
                case 1:
                    g.GetComponent<particleMovement>().attractedTo[index] = name;
                    g.GetComponent<particleMovement>().repelsFrom[index] = null;
                    break;
                case 2:
                    g.GetComponent<particleMovement>().attractedTo[index] = null;
                    g.GetComponent<particleMovement>().repelsFrom[index] = name;
                    break;
            }
        }
    }

    /// <summary>
    /// Scales the template's mass and writes that one value to every listed particle, so they all
    /// end up equal. For example, a template mass of 2 with multiplier 0.5 gives 1 for all of them.
    /// </summary>
    public void ChangeParticleMass(float multiplier)
    {
        float m = particlePrefab.GetComponent<Rigidbody2D>().mass;
        m = m * multiplier;
        particlePrefab.GetComponent<Rigidbody2D>().mass = m;
        foreach (GameObject g in existingParticles)
        {
            g.GetComponent<Rigidbody2D>().mass = m;
        }
        massText.text = "MASS: " + m.ToString();
    }

    public void ChangeParticleDrag(float multiplier)
    {
        // Angular drag is the base. Both drag and angular drag receive the product, so after one
        // call they are equal.
        float d = particlePrefab.GetComponent<Rigidbody2D>().angularDrag;
        d = d * multiplier;
        particlePrefab.GetComponent<Rigidbody2D>().angularDrag = d;
        particlePrefab.GetComponent<Rigidbody2D>().drag = d;
        foreach (GameObject g in existingParticles)
        {
            g.GetComponent<Rigidbody2D>().angularDrag = d;
            g.GetComponent<Rigidbody2D>().drag = d;
        }
        dragText.text = "DRAG: " + d.ToString();
    }

    /// <summary>
    /// aForce is the factor particleMovement multiplies into attraction. Listed particles get the
    /// template's scaled value, not their own.
    /// </summary>
    public void ChangeParticleAttractForce(float multiplier)
    {
        float aForce = particlePrefab.GetComponent<particleMovement>().aForce;
        aForce = aForce * multiplier;
        particlePrefab.GetComponent<particleMovement>().aForce = aForce;
        foreach (GameObject g in existingParticles)
        {
            g.GetComponent<particleMovement>().aForce = aForce;
        }
        attractText.text = "ATTRACT FORCE: " + aForce.ToString();
    }

    public void ChangeParticleRepelForce(float multiplier)
    {
        float rForce = particlePrefab.GetComponent<particleMovement>().rForce;
        rForce = rForce * multiplier;
        particlePrefab.GetComponent<particleMovement>().rForce = rForce;
        foreach (GameObject g in existingParticles)
        {
            g.GetComponent<particleMovement>().rForce = rForce;
        }
        repelText.text = "REPEL FORCE: " + rForce.ToString();
    }

    /// <summary>
    /// The template itself is not in the list and survives. Clearing the list stops later edits
    /// from touching destroyed objects.
    /// </summary>
    public void DestroyAllParticles()
    {
        foreach(GameObject g in existingParticles)
        {
            Destroy(g);
        }
        existingParticles.Clear();
    }

    /// <summary>
    /// Reloads the "Game" scene on its own, discarding every panel, template and particle.
    /// </summary>
    public void Reset()
    {
        SceneManager.LoadScene("Game", LoadSceneMode.Single);
    }

    /// <summary>
    /// Reads three two-digit hex pairs as red, green and blue, then scales each to 0..1. For
    /// example, "FF8000" gives 255, 128, 0, which becomes (1, 0.502, 0). It needs six hex digits
    /// and no leading '#'.
    /// </summary>
    public Color HexToRGB(string hex)
    {
        int red = int.Parse(hex[0].ToString() + hex[1].ToString(), NumberStyles.HexNumber);
        int green = int.Parse(hex[2].ToString() + hex[3].ToString(), NumberStyles.HexNumber);
        int blue = int.Parse(hex[4].ToString() + hex[5].ToString(), NumberStyles.HexNumber);
        return new Color((float)(red) / 255, (float)(green) / 255, (float)(blue) / 255);
    }
}
