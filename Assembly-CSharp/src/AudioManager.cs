using UnityEngine;

public class AudioManager : Singleton<AudioManager> {
	AudioSource source;

	void Awake(){
		source = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Plays the clip once, only while sound is on: Vars.snd 0, what a fresh install reads.
	/// </summary>
	public void Play(AudioClip clip){
		if(Vars.snd != 0) return;
		source.PlayOneShot(clip);
	}
}
