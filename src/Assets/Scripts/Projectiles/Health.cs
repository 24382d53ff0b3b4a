using UnityEngine;

public class Health : MonoBehaviour
{
    public int mHealth = 100; // Max health
    public int cHealth = 100; // Current health

    public int cc;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    public void Start()
    {
        // Current health always starts full, replacing any Inspector value.
        cHealth = mHealth;
    }

    // Update is called once per frame
    void Update()
    {
        cc = cHealth;
    }
    
    /// <summary>
    /// Health can drop below zero. At zero or below, this object is destroyed.
    /// </summary>
    public void TakeDamage(int damage)
    {
        cHealth -= damage;
        if (cHealth <= 0)
        {
            Destroy(gameObject); // Destroy the enemy
        }
    }

    public int GetCHealth() {
        return cHealth;
    }

    public int GetMHealth() {
        return mHealth;
    }
}
