/*
 * Swaps Wall for WallDie once a collider tagged Car enters this object's trigger.
 */
using UnityEngine;

public class Well : MonoBehaviour
{
    public GameObject WallDie;
    public GameObject Wall;

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Exact, case-sensitive tag match; any other tag leaves both objects unchanged.
        if (other.transform.tag == "Car")
        {
            Wall.SetActive(false);
            WallDie.SetActive(true);
        }
    }
}
