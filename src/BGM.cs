/*
 * Keeps a background-music object alive across scene loads. OnMusic switches its AudioSource
 * between paused and playing, with isPlaying recording which one applies, and OnExit quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGM : MonoBehaviour
{
	private AudioSource audioSource;
	private GameObject music;
	private bool isPlaying=true;


    // Use this for initialization
    void Start()
    {

        DontDestroyOnLoad(gameObject);
		audioSource = GetComponent<AudioSource>();
		isPlaying =true;

    }

    void Update()
    {
        

    }
	public void OnMusic(){
		if(isPlaying){
           // Pause keeps the playback position, so the later Play resumes from there rather than
           // restarting the clip.
           audioSource.Pause();
			Debug.Log("音乐停");
			isPlaying=false;
		}
		else{
		
		audioSource.Play();
			Debug.Log("音乐开");
			isPlaying=true;
		}
	}
	public void OnExit(){
		Application.Quit();
    }
}
