/*
 * Provides a button handler that loads the QiChongGuan scene, replacing the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShouJieMian : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void OnShouJieMian()
    {
        SceneManager.LoadScene("QiChongGuan");
    }
}
