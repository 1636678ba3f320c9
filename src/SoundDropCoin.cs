using UnityEngine;

public class SoundDropCoin : SoundBase {

	// Use this for initialization
	protected override void Awake () {
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		AudioSource	source	= GetComponent<AudioSource>();
		
		// Playback skips the first 0.3 s of the clip; this is set after base.Start in case that
		// step destroyed the object for having no clip.
		source.time		= 0.3f;
		
	}
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}
}
