/*
 * Orbits the camera around target using touch input. A one-finger drag changes the yaw and pitch
 * angles, and a two-finger pinch changes the orbit distance. LateUpdate then rebuilds the camera's
 * rotation and position from those three values each frame. OnMusic separately toggles an
 * AudioSource and swaps the icon on the music button.
 */
using UnityEngine;
using UnityEngine.UI;
public class Controls : MonoBehaviour
{
    public GameObject target;
    /// <summary>
    /// Degrees per unit of axis input before the 0.02 factor in Update, so a Mouse X of 1 turns x
    /// by 250 * 0.02 = 5 degrees.
    /// </summary>
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    /// <summary>
    /// Each pinch step shrinks this only while it is above 1.5 and grows it only while it is below
    /// 15.5. Starting from 40, it can therefore only be reduced until it drops under 15.5.
    /// </summary>
    public float distance = 40f;
    Vector3 offset = new Vector3();

    /// <summary>
    /// Yaw and pitch in degrees, seeded from the object's Euler angles in Start and read by
    /// LateUpdate.
    /// </summary>
    public float x = 0.0f;

    public float y = 0.0f;
    /// <summary>
    /// Finger positions from the previous frame of the current pinch, which isEnlarge compares
    /// against the new ones.
    /// </summary>
    private Vector2 oldPosition1;
    private Vector2 oldPosition2;
    public Sprite JingYin;
    public Sprite BuJingYin;
    public AudioSource audioSo;
    private GameObject music;

    void Start()
    {
        // OnMusic expects a scene object named music that has a Button, and swaps that button's
        // image sprite.
        music = GameObject.Find("music");
        //Init the rotation euler-angles 
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
    }

    void Update()
    {
        // Only a single moving touch rotates the camera, and the drag amount is read from the
        // Mouse X and Mouse Y axes rather than from the touch itself.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            //default Touch Perss Touch phase;
            if (touch.phase == TouchPhase.Moved)
            {
                x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                // Subtraction inverts vertical drag relative to pitch, and the result is clamped
                // to yMinLimit..yMaxLimit.
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                y = ClampAngle(y, yMinLimit, yMaxLimit);
            }
        }
        if (Input.touchCount > 1)
        {
            // A new pinch starts from its own first points, not the last pinch's or zero.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
            {
                oldPosition1 = Input.GetTouch(0).position;
                oldPosition2 = Input.GetTouch(1).position;
            }
            // Otherwise movement of either finger counts as a pinch step.
            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {//当任何一个手指在移动的时候
                //1.计算当前坐标
                Vector2 newPosition1 = Input.GetTouch(0).position;
                Vector2 newPosition2 = Input.GetTouch(1).position;

                // Old positions hold this pinch's points from the frame before.
                if (isEnlarge(oldPosition1, oldPosition2, newPosition1, newPosition2))
                {
                    // Spreading the fingers moves the camera in by 0.15 per moved frame. For
                    // example, 1.6 becomes 1.45, and then it stops because 1.45 is not above 1.5.
                    if (distance > 1.5)
                    {
                        distance -= 0.15f;
                    }
                }
                else
                {
                    if (distance < 15.5f)
                    {
                        distance += 0.15f;
                    }
                }
                oldPosition1 = newPosition1;
                oldPosition2 = newPosition2;
            }
        }
    }
    /// <summary>
    /// Compares finger spacing before and after. Equal spacing returns false, so a pinch frame with
    /// no spacing change still adds 0.15 to distance.
    /// </summary>
    bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        //方法（1）计算坐标值的画the distance between two points
        float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        if (leng1 < leng2)
        {
            //放大手势
            return true;
        }
        else
        {
            //缩小手势
            return false;
        }
    }

    /// <summary>
    /// Runs after Update, so it uses this frame's angles. With x = y = 0 and distance 10, the
    /// camera lands at target.position + (0, 0, -10), facing along +Z.
    /// </summary>
    public void LateUpdate()
    {
        if (target)
        {
            ClampAngle(y, yMinLimit, yMaxLimit);
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            offset.Set(0, 0, -distance);
            Vector3 position = rotation * offset + target.transform.position;
            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Wraps by 360 at most once and then clamps. With the default -20..80 range, -370 becomes -10
    /// and stays -10, while 100 is clamped to 80.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
    /// <summary>
    /// The audio and the button icon change together, and the isPlaying field (starting true) holds
    /// the state instead of querying audioSo.
    /// </summary>
    public void OnMusic()
    {
        if (isPlaying)
        {

            music.GetComponent<Button>().image.sprite = JingYin;
            audioSo.Pause();
            isPlaying = false;
            Debug.Log("关");
        }
        else
        {
            music.GetComponent<Button>().image.sprite = BuJingYin;
            audioSo.Play();
            isPlaying = true;
            Debug.Log("开");

        }
    }

    private bool isPlaying = true;



}
