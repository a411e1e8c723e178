using UnityEngine;

public class particleMovement : MonoBehaviour
{
    // tags of particle types that this particle is attracted to
    public string[] attractedTo;
    // tags of particle types that this particle is repelled from
    public string[] repelsFrom;
    public Rigidbody2D rb;
    public float speed;
    public float aForce;
    public float rForce;
    public int id;
    public bool isPrefab;
    public GameObject gameManager;

    void Start()
    {
        gameManager = GameObject.FindWithTag("Game Manager");
    }

    void Update()
    {
        // Templates carry the rules but must not move.
        if (isPrefab) return;
        int attractors = 0;
        int repellers = 0;
        Vector3 attraction = Vector3.zero;
        Vector3 repulsion = Vector3.zero;

        #region force from attraction
        foreach (string s in attractedTo) // for each string in the attractor
        {
            if (!string.IsNullOrEmpty(s)) // if is not "" or null
            {
                // Looked up every frame for each non-empty entry. Repeated entries count the same
                // particles again.
                foreach (GameObject g in GameObject.FindGameObjectsWithTag(s)) // for every instance of an object with this tag:
                {
                    // moves towards average of all similar tags
                    if (g.transform != transform)
                    {
                        attractors += 1;
                        // Inverse-square pull scaled by the other's mass. Example: distance 2,
                        // mass 4 gives unit direction × 1/4 × 4, magnitude 1.
                        attraction += (g.transform.position - transform.position).normalized * 1 / Mathf.Pow(Vector2.Distance(g.transform.position, transform.position), 2) * g.GetComponent<Rigidbody2D>().mass;
                    }
                }
            }
        }
        #endregion

        #region force from repel
        foreach (string s in repelsFrom) // for each string in the repeller
        {
            if (!string.IsNullOrEmpty(s)) // if is not "" or null
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag(s)) // for every instance of an object with this tag:
                {
                    // moves away from average of all similar tags
                    if (g.transform != transform)
                    {
                        repellers += 1;
                        repulsion += (g.transform.position - transform.position).normalized * 1 / Mathf.Pow(Vector2.Distance(g.transform.position, transform.position), 2) * g.GetComponent<Rigidbody2D>().mass;
                    }
                }
            }
        }
        #endregion

        // Averaging keeps the force from growing with the number of matches. With zero matches,
        // 0/0 makes every component NaN, and the check below then skips AddForce.
        attraction /= attractors;
        repulsion /= repellers;

        if (!float.IsNaN(attraction.x) || !float.IsNaN(attraction.y)) rb.AddForce(attraction * speed * aForce * gameManager.GetComponent<gameProperties>().globalForce * Time.deltaTime);
        // Same formula as attraction, negated with -1 to push away.
        if (!float.IsNaN(repulsion.x) || !float.IsNaN(repulsion.y)) rb.AddForce(repulsion * speed * rForce * -1 * gameManager.GetComponent<gameProperties>().globalForce * Time.deltaTime);
    }
}
