using UnityEngine;
using UnityEngine.UI;

public class BGM01 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Persists across loads only when started in one of these two scenes.
        if (Application.loadedLevelName == "QiChongGuan" || Application.loadedLevelName == "JieXi")
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
