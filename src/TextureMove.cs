using UnityEngine;

public class TextureMove : MonoBehaviour {
	private float time;
	private float offset;
	private float offX;
	private float offY;
	private float fps=25;

	// Use this for initialization
	void Start ()
	{

		
	}
	
	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		// Advances one frame at 25 fps.
		if (time >1/fps) {

			offset = offset+1;
			time = 0;
		}

		// Stops on frame 6 of a 7-column strip, leaving the offset at 6/7.
		if(offset == 6)
		{
			this.enabled = false;
		}
		renderer.material.mainTextureOffset = new Vector2 (offset/7f, 0);
		
	}
}
