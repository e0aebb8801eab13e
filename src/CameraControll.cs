/*
 * Keeps the camera trailing the car at an offset taken at start. OtherView switches between a
 * fixed-angle view and a view that looks at the car. When smach is set, Update swings the camera
 * toward the CamSmach point instead and, after a few frames, sets gameover on the car's DesResp.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraControll : MonoBehaviour {

    public float smoothing = 5;

    public GameObject SmachCam, CamObj, Car;
    public bool smach;
    
    float t;

    Vector3 angle;
    Vector3 offset, offset2;

    public bool isTwoView;

    void Start () {
        CamObj = GameObject.Find("CamPoint");
        Car = FindObjectOfType<CarController>().gameObject;
        SmachCam = GameObject.Find("CamSmach");
        // Both offsets come from the starting layout; offset2 is measured from the CamPoint object
        // rather than from this camera.
        offset = transform.position - Car.transform.position;
        offset2 = CamObj.transform.position - Car.transform.position;
        angle = transform.eulerAngles;
    }


    void Update()
    {
        if(smach)
        {
            // t grows by 0.1 per rendered frame regardless of frame time, so game over is flagged
            // after roughly six frames.
            t = t + 0.1f;
            transform.position = Vector3.Slerp(transform.position, SmachCam.transform.position, 0.1f);
            transform.LookAt(Car.transform);
            if(t>0.5f)
            {
                Car.GetComponent<DesResp>().gameover = true;
            }
        }
    }

    void FixedUpdate ()
    {
        // Following stops entirely if CamPoint was not found, and while smach is set only Update
        // moves the camera.
        if (CamObj != null)
        {
            if(smach==false){
            Vector3 followPos = Car.transform.position + offset;
                Vector3 followPos2 = Car.transform.position + offset2;

                if (!isTwoView)
                {
                    // The Lerp factor smoothing*deltaTime (5 * 0.02 = 0.1 with a 0.02 s step)
                    // closes a tenth of the gap each physics step. The starting angles are
                    // reapplied so this view never rotates.
                    transform.position = Vector3.Lerp(transform.position, followPos, smoothing * Time.deltaTime);
                    transform.eulerAngles = angle;
                }
                else
                {
                    transform.LookAt(Car.transform);
                    transform.position = Vector3.Lerp(transform.position, followPos2, smoothing * Time.deltaTime);
                }
            }
        }
    }


    public void OtherView()
    {
        if (isTwoView)
        {
            isTwoView = false;
        }
        else
        {
            isTwoView = true;
        }
    }
}
