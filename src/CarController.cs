/*
 * Drives the car from touch buttons. Awake finds the UI objects by name, hooks pointer down and up
 * events to the steering and brake flags, and builds WheelData for the front wheels and then the
 * back wheels. Each physics step, FixedUpdate turns those flags into a clamped steer value and a
 * negative accel. It also casts a ray down to detect flight and count airtime. Then CarMove sets
 * the wheel angles and torques, and UpdateWheels moves the wheel meshes to match their colliders.
 * GameOver reads AirTime, and the Controller preference chooses between two input layouts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CarController : MonoBehaviour
{
	public GameObject SliderAx;
	public float speed;
    float speed2;

    /// <summary>
    /// Steering rate: while a button is held, steer moves by Accelerometr per second, and it is
    /// then clamped to [-1,1].
    /// </summary>
    public float Accelerometr = 1f;

    /// <summary>
    /// Back-wheel rpm limit; past plus or minus MaxSpeed, CarMove applies rpm squared as brake
    /// torque.
    /// </summary>
    public float MaxSpeed = 1500;

    public WheelCollider[] WColForward, WColBack;
    public Transform COM;//Точка центра машины
    public Transform[] wheelsF;
    public Transform[] wheelsB;

	public bool breaking;
	public bool CarFly;
	public float AirTime;

	/// <summary>
	/// maxSteer is the front-wheel angle in degrees at full steer, maxAccel scales motor torque,
	/// and maxBrake scales the rpm-squared brake torque.
	/// </summary>
	public float maxSteer = 30, maxAccel = 25, maxBrake = 50;
	/// <summary>
	/// How far below its start height a wheel mesh hangs when its collider touches no ground.
	/// </summary>
	public float wheelOffset = 0.1f;
	/// <summary>
	/// A grounded wheel mesh is placed this far above its contact point, measured along the car's
	/// up axis.
	/// </summary>
	public float wheelRadius = 0.13f;
	/// <summary>
	/// Spin rates in degrees per second, about the car's up and forward axes, applied only while
	/// airborne and a button is held.
	/// </summary>
	public float RotateUp = 13;
	public float RotateForward = 8;
    /// <summary>
    /// Roll rate in degrees per second about the forward axis, applied whenever a steering button
    /// is held.
    /// </summary>
    public float Rotation = 30;
    float accel, steer;

	public GameObject Buttonleft, Buttonright,Buttonleft2, Buttonright2,Brake,Airtime;
	bool ButtonLeft, ButtonRight;

    /// <summary>
    /// Velocity estimated from the position change over the last physics step.
    /// </summary>
    public Vector3 SpeedScore;
    private Vector3 Old_Pos;

    public bool BigCar;

    /// <summary>
    /// Airtime of the current jump only. It resets on landing, while AirTime keeps summing across
    /// all jumps.
    /// </summary>
    float airtimenow;

	protected WheelData[] wheels;


	/// <summary>
	/// Pairs a wheel mesh with its collider, its starting local position and its accumulated spin
	/// angle in degrees.
	/// </summary>
	public class WheelData
	{
		public Transform wheelTransform;
		public WheelCollider col;
		public Vector3 wheelStartPos;
		public float rotation = 0;
	}
    /// <summary>
    /// Distance to the ground beyond which the car counts as flying; BigCar lowers it from 2 to 1.
    /// </summary>
    float flyHeight = 2;


    void Awake()
	{
        speed2 = speed;
        if (BigCar)
        {
            flyHeight = 1;
        }
        // The airtime popup's parent is hidden until a jump. Each of these objects must exist
        // under its exact name, or the dereferences below throw.
        Airtime = GameObject.Find("Airtime");
        Airtime.transform.parent.gameObject.SetActive(false);
        SliderAx = GameObject.Find("Slider");
        Buttonleft2 = GameObject.Find("ButtonLeft2");
        Buttonright2 = GameObject.Find("ButtonRight2");
        Brake = GameObject.Find("Brake");
        EventTrigger triggerL2 = Buttonleft2.GetComponent<EventTrigger>();
        EventTrigger triggerR2 = Buttonright2.GetComponent<EventTrigger>();

        EventTrigger trigger = Brake.GetComponent<EventTrigger>();

        Buttonleft = GameObject.Find("ButtonLeft");
        Buttonright = GameObject.Find("ButtonRight");
        EventTrigger triggerL = Buttonleft.GetComponent<EventTrigger>();
	    EventTrigger triggerR = Buttonright.GetComponent<EventTrigger>();

	    // Each listener is shared by both button sets, so either layout sets the same flag.
	    // PointerDown raises the flag and PointerUp clears it, and data.Use marks the event as
	    // used.
	    EventTrigger.TriggerEvent OnClickL = new EventTrigger.TriggerEvent();
	    OnClickL.AddListener((data) => { data.Use(); ButtonLeft = true; });
	    triggerL.triggers.Add (new EventTrigger.Entry { callback = OnClickL, eventID = EventTriggerType.PointerDown });
        triggerL2.triggers.Add(new EventTrigger.Entry { callback = OnClickL, eventID = EventTriggerType.PointerDown });

        EventTrigger.TriggerEvent OnClickUpL = new EventTrigger.TriggerEvent();
	    OnClickUpL.AddListener((data) => { data.Use(); ButtonLeft = false;});
	    triggerL.triggers.Add (new EventTrigger.Entry { callback = OnClickUpL, eventID = EventTriggerType.PointerUp });
        triggerL2.triggers.Add(new EventTrigger.Entry { callback = OnClickUpL, eventID = EventTriggerType.PointerUp });

        EventTrigger.TriggerEvent OnClickR = new EventTrigger.TriggerEvent();
	    OnClickR.AddListener((data) => { data.Use(); ButtonRight = true; });
	    triggerR.triggers.Add (new EventTrigger.Entry { callback = OnClickR, eventID = EventTriggerType.PointerDown });
	    triggerR2.triggers.Add(new EventTrigger.Entry { callback = OnClickR, eventID = EventTriggerType.PointerDown });

        EventTrigger.TriggerEvent OnClickUpR = new EventTrigger.TriggerEvent();
	    OnClickUpR.AddListener((data) => { data.Use(); ButtonRight = false;});
	    triggerR.triggers.Add (new EventTrigger.Entry { callback = OnClickUpR, eventID = EventTriggerType.PointerUp });
        triggerR2.triggers.Add(new EventTrigger.Entry { callback = OnClickUpR, eventID = EventTriggerType.PointerUp });

        // Brake holds only while pressed. In layout 0, FixedUpdate overwrites this flag every
        // step.
        EventTrigger.TriggerEvent OnClickBrake = new EventTrigger.TriggerEvent();
        OnClickBrake.AddListener((data) => { data.Use(); breaking = true; });
        trigger.triggers.Add(new EventTrigger.Entry { callback = OnClickBrake, eventID = EventTriggerType.PointerDown });

        EventTrigger.TriggerEvent OnClickUpBrake = new EventTrigger.TriggerEvent();
        OnClickUpBrake.AddListener((data) => { data.Use(); breaking = false; });
        trigger.triggers.Add(new EventTrigger.Entry { callback = OnClickUpBrake, eventID = EventTriggerType.PointerUp });



        if (PlayerPrefs.GetInt("Controller") == 1)
        {
            FindObjectOfType<ButtonControll>().Controllers[0].SetActive(false);
            FindObjectOfType<ButtonControll>().Controllers[1].SetActive(true);
        }
        else
        {
            FindObjectOfType<ButtonControll>().Controllers[1].SetActive(false);
            FindObjectOfType<ButtonControll>().Controllers[0].SetActive(true);
        }


        // Seeding Old_Pos keeps the first SpeedScore from measuring the distance from the origin.
        Old_Pos = transform.position;

		GetComponent<Rigidbody>().centerOfMass = COM.localPosition;

		// Front wheels fill the first WColForward.Length slots and back wheels fill the rest. Each
		// mesh array must be at least as long as its collider array.
		wheels = new WheelData[WColForward.Length+WColBack.Length];

		for (int i = 0; i < WColForward.Length; i++) {
			wheels[i] = SetupWheels (wheelsF[i], WColForward[i]);
		}
		for (int i = 0; i < WColBack.Length; i++) {
			wheels[i+WColForward.Length] = SetupWheels (wheelsB[i], WColBack[i]);
		}
	}

	/// <summary>
	/// Stores the mesh's starting local position so an ungrounded wheel can hang relative to it.
	/// </summary>
	WheelData SetupWheels(Transform wheel, WheelCollider col){
		return new WheelData {
			wheelTransform = wheel,
			col = col,
			wheelStartPos = wheel.transform.localPosition
		};
	}

	void FixedUpdate() {
		// accel is rebuilt from zero every step, so it always ends up as -deltaTime*speed. For
		// example, speed 100 with a 0.02 s step gives -2, and with maxAccel 25 the motor torque is
		// -50.
		accel = 0;
		// Layout 1: the buttons only steer and roll the body, and braking comes from the brake
		// button alone.
		if (PlayerPrefs.GetInt ("Controller") == 1)
		{
            if (ButtonLeft == false && ButtonRight == false)
            {
                // With no button held, steer eases toward zero, closing deltaTime*10 of the gap
                // each step, which is a fifth at 0.02 s.
                steer = Mathf.Lerp(steer, 0, Time.deltaTime * 10);
            }
            if (ButtonLeft)
            {
                steer -= Time.deltaTime* Accelerometr;
                transform.Rotate(-Vector3.forward * Time.deltaTime * this.Rotation);
            }
            if (ButtonRight)
            {
                transform.Rotate(Vector3.forward * Time.deltaTime * this.Rotation);
                steer += Time.deltaTime * Accelerometr;
            }
        }
		else
		{
			if (ButtonLeft == false && ButtonRight == false) {
				steer = Mathf.Lerp (steer, 0, Time.deltaTime * 10); }
			// Other layouts: holding both buttons centres the steering and brakes, and otherwise
			// braking is cleared. Here only the two steering buttons decide braking each step.
			if (ButtonLeft && ButtonRight) {
				steer = 0;
				breaking = true;
			} else {
				breaking = false;
				if(ButtonLeft)
				{
					steer -= Time.deltaTime* Accelerometr;
					transform.Rotate(-Vector3.forward * Time.deltaTime*  this.Rotation);
				}
				if(ButtonRight)
				{
					transform.Rotate(Vector3.forward * Time.deltaTime *  this.Rotation);
					steer += Time.deltaTime * Accelerometr;
				}
			}	
		}

		// The clamp keeps the front wheels within plus or minus maxSteer degrees.
		steer = Mathf.Clamp(steer, -1,1);
        accel -= Time.deltaTime * speed;

        // The ray is cast straight down in world space from the car's origin. If it hits nothing,
        // the flight state and counters are left as they were.
        Ray ray= new Ray(transform.position, -Vector3.up);
        RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) {
            if (Vector3.Distance(hit.point, transform.position) > flyHeight)
            {
                CarFly = true;
                // Both counters grow by 10 per second in the air, so a 1.5 s jump adds 15.
                airtimenow += Time.deltaTime*10f;
                AirTime += Time.deltaTime * 10f;
                // The popup is turned on and its text refreshed only while the truncated total is
                // even. Once shown, it stays visible until landing, but its number updates in
                // bursts.
                if ((int)AirTime % 2 == 0){
					Airtime.transform.parent.gameObject.SetActive (true);
					Airtime.GetComponent<Text> ().text ="+"+System.Convert.ToString ((int)airtimenow);
				}
                // In the air the buttons also spin the car about its forward and up axes, on top
                // of the roll already applied above.
                if (ButtonLeft)
                {
                    transform.Rotate(-Vector3.forward * Time.deltaTime * RotateForward);
                    transform.Rotate(-Vector3.up * Time.deltaTime * RotateUp);
				}
                if (ButtonRight)
                {
                    transform.Rotate(Vector3.forward * Time.deltaTime * RotateForward);
                    transform.Rotate(Vector3.up * Time.deltaTime * RotateUp);
				}
			}
			else{
                airtimenow =0;
				Airtime.transform.parent.gameObject.SetActive (false);
				CarFly = false;}
        }

        // Displacement divided by the step time: moving 0.5 units in 0.02 s gives a speed of 25.
        SpeedScore = (transform.position - Old_Pos) / Time.deltaTime;

        Old_Pos = transform.position;

        CarMove( accel, steer);
		UpdateWheels();
	}

	void UpdateWheels ()
	{
		float delta = Time.fixedDeltaTime;
	   
		foreach (WheelData w in wheels) {

			WheelHit hit;
			Vector3 lp = w.wheelTransform.localPosition;
			// Grounded: the mesh moves so its centre sits wheelRadius above the contact point
			// along the car's up axis. For example, a centre 0.2 above the hit with radius 0.13
			// moves down 0.07. Airborne: the mesh hangs wheelOffset below its start height.
			if(w.col.GetGroundHit(out hit)){
				lp.y -= Vector3.Dot(w.wheelTransform.position - hit.point, transform.up) - wheelRadius;
			}else{
				lp.y = w.wheelStartPos.y - wheelOffset;
			}
			w.wheelTransform.localPosition = lp;

			// rpm*360/60 converts to degrees per second, and Repeat keeps the angle in [0,360). At
			// 60 rpm and 0.02 s this adds 7.2 degrees.
			w.rotation = Mathf.Repeat(w.rotation +  delta * w.col.rpm * 360.0f / 60.0f, 360.0f);
			w.wheelTransform.localRotation = Quaternion.Euler(w.rotation, w.col.steerAngle, 90.0f);

		}
	}

	void CarMove( float accel, float steer)
	{
        // Braking cuts drive on the back wheels and applies rpm squared times maxBrake; at 100 rpm
        // with maxBrake 50 that is 500000.
        if (breaking)
        {
            foreach (WheelCollider col in WColBack)
            {
                col.brakeTorque = col.rpm * col.rpm*maxBrake;
                col.motorTorque = 0;
            }
        }
        foreach (WheelCollider side in WColForward)
            side.steerAngle = steer * maxSteer;
        foreach (WheelCollider col in WColBack)
        {
            // When not braking, the back wheels get drive torque and their brake is released.
            if (breaking == false)
            {
                col.brakeTorque = 0;
                col.motorTorque = accel * maxAccel;}
        }
        // This runs last, so it overrides the brake torque set above. Past the rpm limit, the
        // brake torque is rpm squared with no maxBrake factor; for example, 1600 rpm gives
        // 2560000.
        foreach (WheelCollider col in WColBack)
        {
            if (col.rpm > MaxSpeed || col.rpm < -MaxSpeed) { col.brakeTorque = col.rpm * col.rpm; }
        }

    }
}
