/*
 * Drives a scene in which clicking an object whose tag contains A toggles the QiChongGuan
 * animator's Bool parameter. Button handlers load named scenes, and OnMusic pauses or resumes the
 * shared music while swapping the music button icon. Start must run before OnMusic: it finds the
 * object tagged BGM01, or instantiates the bgm01 prefab, and caches that object's AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Sample;

public class SceneControl : MonoBehaviour
{

    public Camera mainCrma;
    private RaycastHit objhit;
    private Ray _ray;
    public GameObject QiChongGuan;
    public GameObject bgm01;
    private Animator anim;
    private bool isTrue;
    private GameObject BGM01;
    private AudioSource audioSo ;
    private GameObject music;

	//设置图标
	public Sprite JingYin;
	public Sprite BuJingYin;

	// Use this for initialization
	void Start()
    {
		music = GameObject.Find("music");
        anim = QiChongGuan.GetComponent<Animator>();
        // isTrue starts true, so the first tap sets "Bool" true and the second sets it false.
        isTrue = true;

        // Reusing a music object that survived from an earlier scene avoids creating a second
        // player when this scene is loaded again.
        BGM01 = GameObject.FindGameObjectWithTag("BGM01");
        if (BGM01 != null)
        {
            audioSo = BGM01.GetComponent<AudioSource>();
        }
        else
        {
            BGM01 = Instantiate(bgm01);
            audioSo = BGM01.GetComponent<AudioSource>();
        }



    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
        
        _ray = mainCrma.ScreenPointToRay(Input.mousePosition);
        // Only hits within 100 units count, and the tag check matches any tag containing A.
        if (Physics.Raycast(_ray, out objhit, 100))
        {
            GameObject go = objhit.collider.gameObject;
            if (go.tag.Contains("A"))
            {

                if (isTrue)
                {
                    anim.SetBool("Bool", true);
                    isTrue = false;
                }
                else
                {
                    anim.SetBool("Bool", false);
                    isTrue = true;
                }

            }

     
        }
        }

    }
    /// <summary>
    /// Each of these handlers loads its scene by name in single mode, replacing the current scene,
    /// and the name must be listed in the build settings.
    /// </summary>
    public void OnWenWuJiXi()
    {
        SceneManager.LoadScene("JieXi");
    }
    public void OnAR()
    {
        SceneManager.LoadScene("QiChongGuan");
    }

    public void OnTongHan()
    {
        SceneManager.LoadScene("TongHan");
    }
    public void OnShiHan()
    {
        SceneManager.LoadScene("ShiHan");
    }
    public void OnShiZhi()
    {
        SceneManager.LoadScene("ShiZhi");
    }
    public void OnYinTa()
    {
        SceneManager.LoadScene("YinTa");
    }
    public void OnLanPing()
    {
        SceneManager.LoadScene("LanPing");
    }
    public void OnBaiPing()
    {
        SceneManager.LoadScene("BaiPing");
    }
    public void OnYinWan()
    {
        SceneManager.LoadScene("YinWan");
    }
//当调用onmusic的时候

	public void OnMusic()
	{
		

		// Reads the AudioSource's live state, so a clip that has finished counts as stopped and
		// the next tap plays it again.
		if (audioSo.isPlaying)
		{

			music.GetComponent<Button>().image.sprite = JingYin;
			audioSo.Pause();
			Debug.Log("关");

		}
		else
		{
			music.GetComponent<Button>().image.sprite = BuJingYin;

			audioSo.Play();
			Debug.Log("开");

		}
		
		
	}

	public void quit()
	{
		Application.Quit();
	}

}
