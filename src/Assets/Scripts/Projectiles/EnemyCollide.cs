using UnityEngine;

public class EnemyCollide : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Acts only on the first contact of a collision. Tags other than Projectile and Player are
    /// ignored.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        GameObject other = collision.gameObject;
        if (other.CompareTag("Projectile"))
        {
            ProjData projD = other.GetComponent<ProjData>();
            projD.getDmg();
        }
        else if (other.CompareTag("Player"))
        {
            
        }
    }
}
