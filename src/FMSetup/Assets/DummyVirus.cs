/*
 * When Health falls to a tenth of its maximum or below, replaces the object with a clone at a
 * random nearby spot.
 */
using UnityEngine;

public class DummyVirus : MonoBehaviour
{
    Health health;
    private const float escapeRatio = 0.1f;
    private const int maxX = 5;
    private const int maxZ = 5;
    void Start()
    {
        health = GetComponent<Health>();
    }

    // Update is called once per frame
    void Update()
    {
        if (health.GetCHealth() <= health.GetMHealth() * escapeRatio)
        {
            // Integer Range excludes its upper bound, so each offset runs from -5 to 4.
            Vector3 randomPos = new Vector3(Random.Range(-maxX, maxX), 0, Random.Range(-maxZ, maxZ));
            Vector3 newPosition = transform.position + randomPos;
            Instantiate(gameObject, newPosition, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
