using UnityEngine;

/// <summary>
/// Holds a damage value and a type string, read through getDmg and getType.
/// </summary>
public class ProjData : MonoBehaviour {
    private int dmg;
    private string type;
    public ProjData(int dmg, string type) {
        this.dmg = dmg;
        this.type = type;
    }

    public int getDmg(){
        return dmg;
    }

    public string getType() {
        return type;
    }


}
public class Projectile : MonoBehaviour
{
    public Rigidbody rb;
    public int damage = 5; // Damage dealt to targets
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Enemies take damage and the projectile is removed. Player contacts are ignored, and anything
    /// else stops it in place.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        
        GameObject other = collision.gameObject;
        // Handle collision with enemies, other projectiles, and the player
        if (other.CompareTag("Enemy"))
        {
            // Every object tagged Enemy needs a Health component here.
            other.GetComponent<Health>().TakeDamage(damage); // Deal damage
            Destroy(gameObject); // Destroy the projectile
        }
        else if (!other.CompareTag("Player"))
        {
            // For walls or other surfaces, stick/stop movement
            rb.linearVelocity = Vector3.zero;
        }
    }
}
