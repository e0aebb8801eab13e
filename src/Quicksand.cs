/*
 * Freezes the parent of any collider tagged Car that enters: every wheel collider in the scene and
 * its CarController are disabled, and its Rigidbody is made kinematic. For half a second Update
 * sinks it 0.01 units per frame and tilts it. QuickSand then stops that, sets slow motion at 0.1
 * and raises the camera's smach flag.
 */
using UnityEngine;

public class Quicksand : MonoBehaviour {
    GameObject Car;
    public bool quick;
    GameObject Camera;
    public WheelCollider[] Weel;
    private void Start()
    {
        Camera = GameObject.Find("Camera");
    }
    private void Update()
    {
        if(quick)
        {
            Car.transform.position -= new Vector3(0, 0.01f, 0); 
            Car.transform.Rotate(-transform.right * Time.deltaTime * 20);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Car")
        {
            Weel = FindObjectsOfType(typeof(WheelCollider)) as WheelCollider[];
            for (int i = 0; i < Weel.Length; i++)
            {
                Weel[i].enabled = false;
            }
            quick = true;
            Car = other.transform.parent.gameObject;
            other.transform.parent.GetComponent<CarController>().enabled = false;
            other.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
            Invoke("QuickSand", 0.5f);
            
        }
    }
    void QuickSand()
    {
        quick = false;
        Time.timeScale = 0.1f;
        Camera.GetComponent<CameraControll>().smach = true;
    }
}
