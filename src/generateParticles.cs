/*
 * Start builds seven randomized particle templates, one per tag A to G. Update then spawns a
 * random clone of one of them each interval until number is reached, and then removes this
 * component. Each template gets random rules, forces, mass and drag from CreateParticle.
 * buttonFunctions may replace a slot with a panel's edited template.
 */
using UnityEngine;

public class generateParticles : MonoBehaviour
{
    public GameObject[] particles = new GameObject[7]; // particle prefab with the tag of the particle
    /// <summary>
    /// letters has an extra leading "", so index i+1 is the tag for slot i. A random rule pick of
    /// slot 0 yields an entry that particleMovement skips.
    /// </summary>
    public string[] letters = { "", "A", "B", "C", "D", "E", "F", "G" };
    public string[] colors = { "70A37F", "D8C99B", "D8973C", "BD632F", "A4243B", "4C1E4F", "5A609F" };
    public GameObject particle; // particle prefab to be instantiated

    public int number; // number of particles to spawn in
    public float interval = 1;

    float timer;
    bool ready;
    int count;

    void Start()
    {
        ready = false;
        for (int i = 0; i < 7; i++)
        {
            GameObject g = particles[i] = CreateParticle();
            // The tag is set after CreateParticle, which parents the object by the source prefab's
            // tag rather than by this letter.
            g.tag = letters[i + 1];
            g.GetComponent<SpriteRenderer>().color = HexToRGB(colors[i]);
        }
        ready = true;
    }

    void Update()
    {
        if (!ready) return;
        timer += Time.deltaTime;
        if(timer > interval && count < number)
        {
            // Integer Random.Range excludes the upper bound, so the type index is 0..6 and each
            // coordinate is -5..4.
            Instantiate(particles[Random.Range(0, 7)], new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), 0), Quaternion.identity);
            timer = 0;
            count++;
        }
        else if (count >= number)
        {
            // Destroys only this component, which ends spawning. The templates stay in the scene
            // as moving particles, because CreateParticle cleared isPrefab.
            Destroy(this);
        }
    }

    public GameObject CreateParticle()
    {
        Vector2 randomPos = new Vector2(Random.Range(-5, 5), Random.Range(-5, 5));
        GameObject g = Instantiate(particle, new Vector3(randomPos.x, randomPos.y, 0), Quaternion.identity);
        particleMovement p = g.GetComponent<particleMovement>();

        p.isPrefab = false;
        g.transform.parent = GameObject.Find(particle.tag + " Particles").transform;

        // There are seven rule slots, one per type. Random.Range(0, 8) can pick any entry of
        // letters, including the empty one.
        p.attractedTo = new string[] { letters[Random.Range(0, 8)], letters[Random.Range(0, 8)], letters[Random.Range(0, 8)], letters[Random.Range(0, 8)], letters[Random.Range(0, 8)], letters[Random.Range(0, 8)], letters[Random.Range(0, 8)] };
        p.repelsFrom = new string[] { letters[Random.Range(0, 8)], letters[Random.Range(0, 8)], letters[Random.Range(0, 8)], letters[Random.Range(0, 8)], letters[Random.Range(0, 8)], letters[Random.Range(0, 8)], letters[Random.Range(0, 8)] };
        
        p.aForce = Random.Range(10f, 1000f);
        p.rForce = Random.Range(10f, 1000f);
        
        g.GetComponent<Rigidbody2D>().mass = Random.Range(1f, 100f);
        g.GetComponent<Rigidbody2D>().drag  = Random.Range(1f, 100f);
        g.GetComponent<Rigidbody2D>().angularDrag = Random.Range(1f, 100f);

        return g;
    }

    public Color HexToRGB(string hex)
    {
        int red = int.Parse(hex[0].ToString() + hex[1].ToString(), System.Globalization.NumberStyles.HexNumber);
        int green = int.Parse(hex[2].ToString() + hex[3].ToString(), System.Globalization.NumberStyles.HexNumber);
        int blue = int.Parse(hex[4].ToString() + hex[5].ToString(), System.Globalization.NumberStyles.HexNumber);
        return new Color((float)(red) / 255, (float)(green) / 255, (float)(blue) / 255);
    }
}
