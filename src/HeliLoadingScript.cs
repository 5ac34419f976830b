using UnityEngine;

public class HeliLoadingScript : MonoBehaviour 
{
	private float timer;
	private bool loaded;

	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1;
		timer = 0;
		loaded = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!loaded) 
		{
			timer += Time.deltaTime;
		}

		// The loaded flag makes sure the next level is requested only once.
		if (timer >= 3.0f && !loaded) 
		{
			loaded = true;
			LoadNext ();
		}

	}

	//Loads the level
	void LoadNext()
	{
		// Loads the next scene in build order. The last scene has no next index.
		Application.LoadLevel (Application.loadedLevel + 1); 
	}

}
