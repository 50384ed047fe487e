/*
 * Moves the player vehicle by writing its rigidbody velocity directly each frame. count drives
 * forward (z) speed, and sideways speed comes from keyboard plus tilt input scaled by the current
 * speed band. UI handlers Accelerate, brake, nos and NormalAcceleration set static flags, and
 * Update turns those flags into per-frame ramps of count toward caps. Collisions set the static
 * gameOver and CameraFollw.camov, and either deactivate the car or zero its speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour {

    /// <summary>
    /// Velocity is (moveHorizontal, 0, count) doubled, so count 80 gives a forward velocity of 160.
    /// </summary>
    public float count;
    public static bool gameOver = false;
    float vel;
    public float ji;
    /// <summary>
    /// Static, so they are shared by all instances; NormalAcceleration clears them.
    /// </summary>
    public static bool IsAccelerate, IsBrake;
    public GameObject[] BrakeLight;
    public static bool NO2;
    private float BrakeSpeed = 3f;
    public float NormalSpeed = 5f;

    public bool isHit;
    /// <summary>
    /// Caps count while accelerating; with NO2 set, the cap is speed + 50 = 130.
    /// </summary>
    private float speed = 80f;

    public GameObject pick;
    public bool jump;
    float moveHorizontal;






    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Vehicles")
        {
            print("nearmiss");
        }

    }
   


    void OnCollisionEnter(Collision col){
        // Every contact freezes Y position and all rotation so that a collision cannot lift or tip
        // the car.
        rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX;
        // Hitting an object whose x position is above 0 ends the game and zeroes forward speed.
        if (col.transform.position.x>0)
        {
            gameOver = true;
            CameraFollw.camov = true;
            count = 0;
        }
        // Above magnitude 5 the car is deactivated; otherwise isHit makes the next Update zero
        // count.
        if (rigidbody.velocity.magnitude > 5f)
        {
            gameOver = true;
            CameraFollw.camov = true;
            gameObject.SetActive(false);
        }
        else
        {
            isHit = true;
        }
    }
    public void nos(){

        NO2 = true;

    }

    public void Accelerate(){
        // Each call adds 1 to count on top of the per-frame ramp; acceleration is not flagged
        // while braking.
        count++;
        if (!IsBrake){
            IsAccelerate = true;
            jump = true;
        }

    }
    public void brake(){
        count--;
        IsBrake = true;
    }
    /// <summary>
    /// Clears every flag, so Update falls through to the coasting branch.
    /// </summary>
    public void NormalAcceleration(){
        jump = false;
        IsAccelerate = false;
        IsBrake = false;
        NO2 = false;

    }

	// Use this for initialization
	void Start () {
        
          gameOver = false;
      

  

    }	
	// Update is called once per frame
	void Update () {


        // Consumed once: a soft collision drops forward speed to 0.
        if (isHit) {
            
              count = 0;
            
            isHit = false;
        }
        float tiltInput = Input.acceleration.x;
       
        // Input beyond 0.5 in magnitude is nudged toward full lock by deltaTime/6. For example,
        // -0.8 at 60 fps becomes about -0.8006.
        if(tiltInput < -0.5f && tiltInput <0)
        {
          
            tiltInput = Mathf.Lerp(tiltInput, -1, Time.deltaTime / 6f);
        }
        else if(tiltInput > 0.5f)
        {
           
            tiltInput = Mathf.Lerp(tiltInput, 1, Time.deltaTime / 6f);
        }
        float horizontalInput = Input.GetAxis("Horizontal");
      
        if (horizontalInput < -0.5f && horizontalInput < 0)
        {
            horizontalInput = Mathf.Lerp(horizontalInput,-1, Time.deltaTime / 6f);
        }
        else if (horizontalInput > 0.5f)
        {
            horizontalInput = Mathf.Lerp(horizontalInput,1, Time.deltaTime / 6f);
        }
        // The keyboard and tilt inputs are summed, so the result can reach about -2 to 2.
        horizontalInput += tiltInput;
        // Speed bands scale steering by 10, 20, 30 or 40; a magnitude of exactly 50 or 80 matches
        // no branch and keeps the previous moveHorizontal.
        if (rigidbody.velocity.magnitude< 50)
        {
          
            moveHorizontal =horizontalInput* 10;
        }
        else if(rigidbody.velocity.magnitude > 50 && rigidbody.velocity.magnitude<80)
        {
          
            moveHorizontal =horizontalInput* 20;
        }
        else if(rigidbody.velocity.magnitude >80 && rigidbody.velocity.magnitude < 150)
        {
           
            moveHorizontal =horizontalInput* 30;
        }
        else if (rigidbody.velocity.magnitude > 80)
        {
           
            moveHorizontal =horizontalInput* 40;
        }




        Vector3 movement = new Vector3(moveHorizontal, 0, count);
        // Set before count changes below, so this frame's ramp takes effect on the next frame.
        GetComponent<Rigidbody>().velocity = movement * 2;
        // Boost adds 1 per frame up to 130; because NO2 is set, the accelerate branch below does
        // not pull it back to 80.
        if (NO2)
        {
            if (count <= speed + 50)
            {
                count++;
            }
            else
            {
                count = speed + 50;
            }
        }

        
            if (IsAccelerate)
            {
                foreach (GameObject light in BrakeLight)
                {
                    light.SetActive(false);
                }
                // Adds 0.5 per frame: 80 becomes 80.5, which the next frame clamps back to 80, so
                // count settles between 80 and 80.5.
                if (count <= speed)
                {
                    count = count + 0.5f;
                }
                else if (!NO2)
                {
                    count = speed;
                }
            }
            else if (IsBrake)
            {
                // Braking stops by itself once the velocity magnitude, sideways component
                // included, is 10 or less.
                if (rigidbody.velocity.magnitude <= 10)
                {
                    IsBrake = false;
                }
                foreach (GameObject light in BrakeLight)
                {
                    light.SetActive(true);
                }
                // Braking removes 1.5 per frame, down to a floor of BrakeSpeed (3).
                if (count > BrakeSpeed)
                {
                    count = count - 1.5f;
                }
                else
                {
                    count = BrakeSpeed;
                }
            }
            else
            {
                foreach (GameObject light in BrakeLight)
                {
                    light.SetActive(false);
                }

                // Coasting removes 0.5 per frame down to NormalSpeed (5); any lower count, such as
                // 0 after a hit, jumps straight to 5.
                if (count > NormalSpeed)
                {
                    count = count - 0.5f;
                }
                else
                {
                    count = NormalSpeed;
                }
            }
        
        
	}
}
