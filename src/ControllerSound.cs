/*
 * Plays clips from listSound by index on four separate AudioSources, starting clip 0 on channel 0
 * at Start, and toggles pausing of all audio.
 */
using UnityEngine;

public class ControllerSound : Singleton<ControllerSound> {

	private int checkMute;

	public AudioSource audio0;
	public AudioSource audio1;
	public AudioSource audio2;
	public AudioSource audio3;

	public AudioClip[] listSound;





	private void Start() {
		Sound0 (0);    
    }
	

	public void Sound0(int i){
		audio0.clip = listSound [i];
		audio0.Play();
	}
	public void Sound1(int i){
		audio1.clip = listSound [i];
		audio1.Play();
	}
	public void Sound2(int i){
		audio2.clip = listSound [i];
		audio2.Play();
	}
	public void Sound3(int i){
		audio3.clip = listSound [i];
		audio3.Play();
	}
	public void Mute(){
		// checkMute flips between 0 and 1 on each call, so calls alternate between pausing and
		// resuming all audio through AudioListener.pause.
		Sound1 (1);
		if (checkMute == 0) {
			AudioListener.pause = true;
			checkMute = 1;
		} else if (checkMute == 1) {
			AudioListener.pause = false;
			checkMute = 0;
		}
	}

}
