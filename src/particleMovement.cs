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
        if (isPrefab) return;
        int firstTags = 0;
        int secondTags = 0;
        Vector3 force = Vector3.zero;
        Vector3 force2 = Vector3.zero;

        #region force from attraction
        foreach (string s in attractedTo) // for each string in the attractor
        {
            if (!string.IsNullOrEmpty(s)) // if is not "" or null
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag(s)) // for every instance of an object with this tag:
                {
                    // moves towards average of all similar tags
                    if (g.transform != transform)
                    {
                        firstTags += 1;
                        force += (g.transform.position - transform.position).normalized * 1 / Mathf.Pow(Vector2.Distance(g.transform.position, transform.position), 2) * g.GetComponent<Rigidbody2D>().mass;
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
                        secondTags += 1;
                        force2 += (g.transform.position - transform.position).normalized * 1 / Mathf.Pow(Vector2.Distance(g.transform.position, transform.position), 2) * g.GetComponent<Rigidbody2D>().mass;
                    }
                }
            }
        }
        #endregion

        force /= firstTags;
        force2 /= secondTags;

        if (!float.IsNaN(force.x) || !float.IsNaN(force.y)) rb.AddForce(force * speed * aForce * gameManager.GetComponent<gameProperties>().globalForce * Time.deltaTime);
        if (!float.IsNaN(force2.x) || !float.IsNaN(force2.y)) rb.AddForce(force2 * speed * rForce * -1 * gameManager.GetComponent<gameProperties>().globalForce * Time.deltaTime);
    }
}
