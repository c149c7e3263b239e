/*
 * On each left click, casts a ray from mainCrma through the cursor for up to 100 units and logs
 * when the hit object's tag contains A or B.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 
public class MouseScene : MonoBehaviour {
    public Camera mainCrma;
    public GameObject cube;
    private RaycastHit objhit;
    private Ray _ray;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    { 
        if(Input.GetMouseButtonDown(0))
        {
            _ray = mainCrma.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(_ray,out objhit, 100))
            { GameObject go = objhit.collider.gameObject;
                // Contains matches any tag that includes the letter, so both checks can fire for a
                // single hit.
                if(go.tag.Contains("A"))
                {
                    Debug.Log("aaa");
                   
                }
                if (go.tag.Contains("B"))
                {
                    Debug.Log("aaa");
                }
                
              
                  
            }
        }
	}
}
