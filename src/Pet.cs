using UnityEngine;

/// <summary>
/// Fuel pickup: spins in place and refills the car to 100 when touched.
/// </summary>
public class Pet : MonoBehaviour {
    public float quantity;
    public AudioClip PickUp;
    void Update()
    {
        gameObject.transform.Rotate(Vector3.forward * Time.deltaTime * 50);
    }
    private void OnTriggerEnter(Collider other)
    {
        // Any collider destroys the pickup, but only one tagged "Car" is refuelled; the car must
        // carry Petrol on that same object.
        if (other.transform.tag == "Car")
        {
            other.transform.GetComponent<Petrol>()._petrol = 100;
        }
        // Only "off" silences the sound, so a missing key plays it, as in the menu.
        if (PlayerPrefs.GetString("Sound") != "off")
        {
            AudioSource.PlayClipAtPoint(PickUp, transform.position);
        }
        Destroy(gameObject);

    }

}
