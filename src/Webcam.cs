using UnityEngine;

public class Webcam : MonoBehaviour
{
	void Start()
	{
		// Uses the default camera device. Assigning through renderer.material gives this object
		// its own material instance.
		WebCamTexture texture = new WebCamTexture();
		Renderer renderer = GetComponent<Renderer>();
		renderer.material.mainTexture = (Texture)texture;

		texture.Play();		
	}
}
