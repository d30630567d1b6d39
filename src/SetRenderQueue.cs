using UnityEngine;

/// <summary>
/// Puts its renderer's material in a fixed render queue, so particles draw in front of the NGUI
/// panels. The queue belongs to the material: after the renderer gets a new material, Reset()
/// applies it again.
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
	public int renderQueue = 3000;

	void Start()
	{
		Reset();
	}

	public void Reset()
	{
		Renderer r = GetComponent<Renderer>();
		if (r != null && r.material != null)
			r.material.renderQueue = renderQueue;
	}
}
