/*
 * Pairs of button handlers show and hide eight image objects. OnBn activates img_n and OnImg_n
 * deactivates it, and no handler touches another image, so several images can be open at once.
 */
using UnityEngine;

public class ZhaoPian : MonoBehaviour
{

	/// <summary>
	/// Each field must be assigned in the Inspector, because an unassigned one throws when its
	/// handler runs.
	/// </summary>
	public GameObject img_1;
	public GameObject img_2;
	public GameObject img_3;
	public GameObject img_4;
	public GameObject img_5;
	public GameObject img_6;

	public GameObject img_7;
	public GameObject img_8;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{


	}

	public void OnB1()
	{
		img_1.SetActive(true);
	}
	public void OnImg_1()
	{
		img_1.SetActive(false);
	}

	public void OnB2()
	{
		img_2.SetActive(true);
	}
	public void OnImg_2()
	{
		img_2.SetActive(false);
	}



	public void OnB3()
	{
		img_3.SetActive(true);
	}
	public void OnImg_3()
	{
		img_3.SetActive(false);
	}




	public void OnB4()
	{
		img_4.SetActive(true);
	}
	public void OnImg_4()
	{
		img_4.SetActive(false);
	}



	public void OnB5()
	{
		img_5.SetActive(true);
	}
	public void OnImg_5()
	{
		img_5.SetActive(false);
	}


	public void OnB6()
	{
		img_6.SetActive(true);
	}
	public void OnImg_6()
	{
		img_6.SetActive(false);
	}

	public void OnB7()
	{
		img_7.SetActive(true);
	}
	public void OnImg_7()
	{
		img_7.SetActive(false);
	}

	public void OnB8()
	{
		img_8.SetActive(true);
	}
	public void OnImg_8()
	{
		img_8.SetActive(false);
	}



}
