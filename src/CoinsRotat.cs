using UnityEngine;

public class CoinsRotat : MonoBehaviour {

    public AudioClip PickUp;

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.Rotate(Vector3.left * Time.deltaTime * 250);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Car")
        {
            FindObjectOfType<GameOver>().coins++;
        }
        // Any trigger consumes the coin, but only the car adds to the count. Sound plays only when
        // the Sound pref is exactly on.
        if (PlayerPrefs.GetString("Sound") == "on")
        {
          AudioSource.PlayClipAtPoint(PickUp, transform.position);
        }
        Destroy(gameObject);
    }
}
