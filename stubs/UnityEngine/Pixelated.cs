// Stand-in for a pixelation image effect used with the Unity engine: the component only keeps its settings (no effect is drawn here).
using UnityEngine;

/// <summary>
/// The camera's pixelation effect: pixel size and shader.
/// </summary>
public class Pixelated : MonoBehaviour
{
	public float pixelWidth;
	public float pixelHeight;
	public Shader shader;
}
