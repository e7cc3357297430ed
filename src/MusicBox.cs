/*
 * Plays the clips in track one after another on the attached AudioSource, wrapping back to the
 * start of the array. It plays only while music is on and gameplay is not waiting.
 */
using UnityEngine;

public class MusicBox : MonoBehaviour
{
	public AudioClip[] track;
	int currentID;
	private AudioSource audioTrack;
	private GameOptions options;
	
	void Awake() {
		audioTrack =GetComponent<AudioSource>();
		options = FindObjectOfType<GameOptions>().GetComponent<GameOptions>();
		audioTrack.clip = null;
	}

	void Update()
	{
		if(!options.isOnMusic)
		{
			return;
		}
		if (GameplayControl.instance.isWaiting)
        {
			return;
		}

		if(audioTrack.isPlaying)
		{
			return;
		}

		// currentID starts at 0 and is incremented before the first play, so with three clips the
		// order is 1, 2, 0.
		currentID++;
		if(currentID >=track.Length)
		{
			currentID = 0;
		}

		audioTrack.clip = track[currentID];
		audioTrack.Play();

	}
}
