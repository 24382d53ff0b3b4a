using UnityEngine;
using UnityEngine.UI;

public class HealthBarHandler : MonoBehaviour
{
    public GameObject obj;
    public Canvas health;
    public Slider healthSlider;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // The range is read once, so later changes to mHealth do not rescale the bar.
        healthSlider.maxValue = obj.GetComponent<Health>().mHealth;
        healthSlider.value = obj.GetComponent<Health>().cHealth;
    }

    void Update()
    {
        UpdateHealthBar(obj.GetComponent<Health>().cHealth);
    }

    public void UpdateHealthBar(int health){
        healthSlider.value = health;
    }
}
