// Stand-in for the Unity engine: the UI parts that the scripts in src/ use.
namespace UnityEngine.UI;

/// <summary>
/// Value is not clamped to maxValue here, unlike Unity's Slider.
/// </summary>
public class Slider : Behaviour { public float maxValue, value; }

public class Image : Behaviour { public Color color; }
