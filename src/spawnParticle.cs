using UnityEngine;

public class spawnParticle : MonoBehaviour
{
    public GameObject parent; // gameobject holder for this script
    public GameObject particle; // particle prefab to be instantiated; the default value of which should be changed in the panels
    /// <summary>
    /// The three-argument call inside resolves to Unity's Object.Instantiate, not this method.
    /// </summary>
    public void Instantiate()
    {
        Vector2 randomPos = new Vector2(Random.Range(-5, 5), Random.Range(-5, 5));
        GameObject g = Instantiate(particle, new Vector3(randomPos.x, randomPos.y, 0), Quaternion.identity);
        g.GetComponent<particleMovement>().isPrefab = false; // turns this into an actual particle to be able to move with force
        g.transform.parent = GameObject.Find(particle.tag + " Particles").transform;
        // Registering here lets panel edits of mass, drag, forces and rules reach this particle.
        parent.GetComponent<buttonFunctions>().existingParticles.Add(g);
    }
}
