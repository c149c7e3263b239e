using UnityEngine;
using UnityEngine.UI;

public class BGM : MonoBehaviour
{
	private AudioSource auioSouce;
	private GameObject music;
	private bool isPlaying=true;


    // Use this for initialization
    void Start()
    {

        // Kept alive across scene loads so the music keeps playing when scenes change.
        DontDestroyOnLoad(gameObject);
		auioSouce = GetComponent<AudioSource>();
		isPlaying =true;

    }

    void Update()
    {
        

    }
	/// <summary>
	/// Each call flips isPlaying, which starts true, so the first call pauses.
	/// </summary>
	public void OnMusic(){
		if(isPlaying){
           auioSouce.Pause();
			Debug.Log("音乐停");
			isPlaying=false;
		}
		else{
		
		auioSouce.Play();
			Debug.Log("音乐开");
			isPlaying=true;
		}
	}
	public void OnExit(){
		Application.Quit();
    }
}
