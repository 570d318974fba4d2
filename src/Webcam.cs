/*
 * Shows the default webcam's live feed as this renderer's main texture and stops capture on
 * destroy.
 */
using UnityEngine;

public class Webcam : MonoBehaviour
{
	WebCamTexture texture;

	void Start()
	{
		texture = new WebCamTexture();
		Renderer renderer = GetComponent<Renderer>();
		renderer.material.mainTexture = texture;

		texture.Play();		
	}

	void OnDestroy()
	{
		if (texture != null) texture.Stop();
	}
}
