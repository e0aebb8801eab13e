/*
 * Moves this transform among preset views. k indexes both PosCam and Cars; Update eases toward
 * PosCam[k] and lets only that car spin, and Click steps k with wraparound. Menu reads k as the
 * current choice.
 */
using UnityEngine;

public class Selection : MonoBehaviour {
    public Transform[] PosCam;
    public GameObject[] Cars;
    public int k; 
    public AudioClip ClickClip;
    void Start () {
        k = 0;
	}
    private void OnEnable()
    {
        // Resets k to 0 whenever the object is enabled.
        k = 0;
    }
    // Update is called once per frame
    void Update () {
        // Each frame covers 5 * deltaTime of the remaining distance, about 8 percent at 60 fps.
        transform.position = Vector3.Lerp(transform.position, PosCam[k].position, Time.deltaTime * 5);
        Cars[k].GetComponent<Rotation>().enabled = true;
        if(k == 0)
        {
            // Stops both neighbours, wrapping at the ends, so only the car at k spins after a step
            // either way.
            Cars[Cars.Length - 1].GetComponent<Rotation>().enabled = false;
        }
        else
        {
            Cars[k - 1].GetComponent<Rotation>().enabled = false;
        }
        if(k == Cars.Length - 1)
        {
            Cars[0].GetComponent<Rotation>().enabled = false;
        }
        else
        {
            Cars[k + 1].GetComponent<Rotation>().enabled = false;
        }
	}

    public void ClickSource()
    {
        if (PlayerPrefs.GetString("Sound") == "off")
        {
            AudioSource.PlayClipAtPoint(ClickClip, transform.position, 0);
        }
        else
        {
            AudioSource.PlayClipAtPoint(ClickClip, transform.position, 1);
        }
    }

    public void Click(int i)
    {
        ClickSource();
        // With 5 views, k 4 plus 1 wraps to 0 and k 0 minus 1 wraps to 4.
        if (i > 0)
        {
            if (k != PosCam.Length - 1)
                k += i;
            else
                k = 0;
        }
        else
        {
            if (k != 0)
                k += i;
            else
                k = PosCam.Length - 1;
        }

    }
}
