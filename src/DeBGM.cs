using UnityEngine;
using UnityEngine.UI;
public class DeBGM : MonoBehaviour
{

    private GameObject BGM01;
    // Use this for initialization
    void Start()
    {

        // Destroys the first object tagged BGM01, if any, so its music stops here.
        BGM01 = GameObject.FindGameObjectWithTag("BGM01");
        if (BGM01 != null)
        {
            Destroy(BGM01);
        }

    }
    // Update is called once per frame
    void Update()
    {


    }
}
