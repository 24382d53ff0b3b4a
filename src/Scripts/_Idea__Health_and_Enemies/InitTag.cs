using UnityEngine;

public class InitTag : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // Only direct children are retagged, and deeper descendants keep their tags.
        foreach (Transform child in transform)
        {
            child.tag = transform.tag;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
