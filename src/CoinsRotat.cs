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
        // Any trigger consumes the coin, but only the car adds to the count. Only "off" silences
        // the sound, so a missing key plays it.
        if (PlayerPrefs.GetString("Sound") != "off")
        {
          AudioSource.PlayClipAtPoint(PickUp, transform.position);
        }
        Destroy(gameObject);
    }
}
