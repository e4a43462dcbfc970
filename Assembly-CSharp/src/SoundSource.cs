/*
 * Holds the game's sound clips and stores itself in Vars.soundSource, surviving scene loads.
 * getSnd maps a clip's field name to that clip; any unknown name falls back to snd_btn.
 */
using UnityEngine;

public class SoundSource : MonoBehaviour {
	public AudioClip snd_btn;
	
	public AudioClip snd_drop;
	public AudioClip snd_correct;
	public AudioClip snd_incorrect;
	public AudioClip snd_reset;
	
	void Awake()
	{
		Vars.soundSource = this.GetComponent<SoundSource>();
		DontDestroyOnLoad(this.gameObject);
	}
	
	public AudioClip getSnd(string name){
		AudioClip returnSnd = snd_btn;
		if(name=="snd_btn")returnSnd= snd_btn;
		if(name=="snd_drop")returnSnd= snd_drop;
		if(name=="snd_correct")returnSnd= snd_correct;
		if(name=="snd_incorrect")returnSnd= snd_incorrect;
		if(name=="snd_reset")returnSnd= snd_reset;
		return returnSnd;
	}
}
