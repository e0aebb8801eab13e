/*
 * Drains fuel at three units a second, showing it as truncated text and as a fill bar where 100 is
 * full. Pet refills it to 100.
 */
using UnityEngine;
using UnityEngine.UI;
public class Petrol : MonoBehaviour {
    public Text petrol;
    public Image PetrolFon;
    public float _petrol;
    public GameObject Car;
    public bool _isdead;
	void Awake () {
        petrol = GameObject.Find("PetrolUI").GetComponent<Text>();
        PetrolFon = GameObject.Find("PetrolFon").GetComponent<Image>();
	}
	
	void Update () {
        petrol.text = System.Convert.ToString((int)_petrol);
        _petrol -= Time.deltaTime * 3;
        PetrolFon.fillAmount = _petrol / 100;
       // _isdead limits DestResp to a single call.
       if(_petrol <= 0 && !_isdead)
        {
            _isdead = true;
            Car.GetComponent<DesResp>().DestResp();
        }
	}
}
