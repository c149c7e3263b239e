using UnityEngine;

public class ExitGame : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
       
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	    public void  onQuit()
    {
        // Has no effect in the Editor and only quits a built player.
        Application.Quit();

       
	}




}
