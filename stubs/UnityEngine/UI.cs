// Stand-in for the Unity engine: the UI parts that the scripts in src/ use.
namespace UnityEngine.UI;

public class Slider : Behaviour
{
    public float minValue, maxValue = 1;
    float current;
    public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
}

public class Image : Behaviour { public Color color; }
