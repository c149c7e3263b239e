/*
 * Controls a detail view. Start hides the text and picture panels and caches DongHuaWuTi's
 * Animator. Toggle handlers flip each panel, close handlers only hide them, OnWenWuChaiJie flips
 * the animator's Bool parameter, and OnBack returns to the JieXi scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mainControl : MonoBehaviour
{
    public GameObject WenZiJieXi;
    public GameObject TuPianZhanShi;
    public GameObject DongHuaWuTi;
    private Animator animator;
    /// <summary>
    /// Starts false, so the first OnWenWuChaiJie tap sets Bool to true.
    /// </summary>
    private bool isAnima;
    // Use this for initialization
    void Start()
    {
        WenZiJieXi.active = false;
        TuPianZhanShi.active = false;
        animator = DongHuaWuTi.GetComponent<Animator>();


    }

    // Update is called once per frame
    void Update()
    {


    }
    public void OnWenziJieXi()
    {
        if (!WenZiJieXi.active)
        {
            WenZiJieXi.SetActive(true);
        }

        else if (WenZiJieXi.active)
        {
            WenZiJieXi.SetActive(false);
        }
    }
    public void OnTuPianZhanShi()
    {
        if (!TuPianZhanShi.active)
        {
            TuPianZhanShi.SetActive(true);
        }
        else
        {
            TuPianZhanShi.SetActive(false);
        }
    }
    /// <summary>
    /// These close-only handlers hide their panel whatever its current state, unlike the toggles
    /// above.
    /// </summary>
    public void OnWenZi()
    {
        WenZiJieXi.SetActive(false);
    }
    public void OnTuPian()
    {
        TuPianZhanShi.SetActive(false);
    }

    public void OnWenWuChaiJie()
    {
        if (!isAnima)
        {
            animator.SetBool("Bool", true);
            isAnima = true;
        }
        else
        {
            animator.SetBool("Bool", false);
            isAnima = false;
        }
    }
    public void OnBack()
    {
        SceneManager.LoadScene("JieXi");
    }
}
