using UnityEngine;
using UnityEngine.UI;
using Sample;

/// <summary>
/// Keeps the model visible after tracking stops: it follows Target while that is active, then is
/// parked under cubePos once Target goes inactive.
/// </summary>
public class TuoKa1 : MonoBehaviour
{

    public Transform TuoKaTransfrom;
    public GameObject cubePos;

    public Transform TargetTransfrom;
    public GameObject Target;


    public GameObject cube;
    public bool isFirst;
    private bool isParked;


    // Use this for initialization
    void Start()
    {
        //初始的时候默认没动物模型
        cube.SetActive(false);
        isParked = false;
    }

    // Update is called once per frame
    void Update()
    {
        // After the model is parked, isParked stays true, so it is never placed on Target again.
        if (!isParked)
        {
            FollowTarget();
        }
        // Runs every frame, so while Target is inactive the parked pose is applied again each
        // frame.
        ParkUnderCubePos();
    }

    private void FollowTarget()
    {
        if (Target.activeSelf )
        {
           

                cube.transform.parent = Target.transform;
                cube.transform.position = TargetTransfrom.position;
                cube.SetActive(true);
            isFirst = true;

        }

    }
    private void ParkUnderCubePos()
    {
        if (isFirst &&  !Target.activeSelf)
        {


            cube.transform.parent = cubePos.transform;
            Debug.Log(TuoKaTransfrom.localPosition);
            // Copies TuoKaTransfrom's local pose, applied relative to cubePos.
            cube.transform.localPosition = TuoKaTransfrom.localPosition;
            cube.transform.localRotation = TuoKaTransfrom.localRotation;
            cube.SetActive(true ); 
            isParked = true;

        }
    }
}
