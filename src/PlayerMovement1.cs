/*
 * Drives the player car each frame: tilt input steers, the count field becomes forward velocity,
 * and score, distance and near misses are turned into coins saved in PlayerPrefs. UI handlers
 * (Accelerate, brake, nos, NormalAcceleration) set the static flags IsAccelerate, IsBrake and NO2,
 * which Update reads to ramp count up or down. Update also checks the selected challenge mode's
 * target and pays its reward once. Collisions either move the car back to x = 0 and start the
 * blinking grace period in reset, or end the run with an explosion. Setting videoWatched resumes a
 * run that has ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlayerMovement1 : MonoBehaviour
{
    /// <summary>
    /// Lowest count allowed while braking, and so the slowest forward speed.
    /// </summary>
    private float BrakeSpeed = 3f;
    /// <summary>
    /// Count that the car coasts down to when no pedal is held; it is zeroed on game over and set
    /// to 5.25 on revive.
    /// </summary>
    public float NormalSpeed = 5f;
    /// <summary>
    /// Cap for count while accelerating, so forward velocity tops out at 2 * speed; boost allows up
    /// to speed + 50.
    /// </summary>
    private float speed = 250f;

    public int[] rewardScore;

    public Text rewardeTxt;

    Color yellowSpeedTxt = Color.yellow;
    Color greenSpeedTxt = Color.green;


    /// <summary>
    /// Coins earned this run only; prevCoins is added to it before saving.
    /// </summary>
    private float totalCoins;

    public float[] speedsCh;
    public float[] pointsCh;
    public float[] nearMissesCh;
    public float[] distancesCh;
    public static bool levelCompB = false;
    public GameObject[] cars;

    public AudioClip raceclip, raceNormal, raceconstant, breakclip, explosiosSound;
    AudioSource audioSource;

    public Text scoreText;
    public Text distanceText;
    public Text speedText;
    public Text NearMissText;

    public Text CoinscoreText;
    public Text CoindistanceText;
    public Text CoinTotal;
    public Text CoinNearMissText;

    /// <summary>
    /// Coin balance read once in Start, so each save writes run total + prevCoins and overwrites
    /// rather than accumulates.
    /// </summary>
    int prevCoins;

    public GameObject nearMiss;
    public GameObject allcars;

    float DisttoCal;
    float scoreToCal;
    int n_miss;
    public static bool gameOver;
    /// <summary>
    /// Forward drive value: Update sets the z velocity to 2 * count, then adjusts count, so a
    /// change takes effect on the next frame.
    /// </summary>
    public float count;
    public float ji;
    public static bool IsAccelerate;
    public static bool IsBrake;

    public GameObject[] BrakeLight;
    public GameObject exp;

    //Boost
    public static bool NO2;
    public GameObject nosCamera;
    public GameObject[] NosObj;

    public bool isHit;

    bool isTime;
    public GameObject time;
    public Text timetext;
    /// <summary>
    /// Seconds left in TimeTrial; it only counts down in that mode, so in other modes it stays at
    /// 60 and never ends the run.
    /// </summary>
    float timer = 60;

    public bool jump;
    float moveHorizontal;
    int levelSelected;

    void Start()
    {
        // The five-entry tables are indexed by levelSelected, so the arrays must already hold at
        // least five elements and LevelNo must be 0–4.
        rewardScore[0] = 500;
        rewardScore[1] = 800;
        rewardScore[2] = 1000;
        rewardScore[3] = 1500;
        rewardScore[4] = 2000;

        speedsCh[0] = 120f;
        speedsCh[1] = 150f;
        speedsCh[2] = 180f;
        speedsCh[3] = 200f;
        speedsCh[4] = 230f;

        pointsCh[0] = 20000f;
        pointsCh[1] = 30000f;
        pointsCh[2] = 40000f;
        pointsCh[3] = 50000f;
        pointsCh[4] = 100000f;

        nearMissesCh[0] = 10f;
        nearMissesCh[1] = 20f;
        nearMissesCh[2] = 30f;
        nearMissesCh[3] = 40f;
        nearMissesCh[4] = 50;

        distancesCh[0] = 10;
        distancesCh[1] = 15;
        distancesCh[2] = 20;
        distancesCh[3] = 25;
        distancesCh[4] = 30;

        levelCompB = false;

        levelSelected = MainMenu.LevelNo;

        AdsManager.Instance.showBanner();

        AdsManager.Instance.HideBannnerTop();

        audioSource = GetComponent<AudioSource>();
        rewardeTxt.text = rewardScore[levelSelected].ToString("F0");
        audioSource.clip = raceNormal;
        audioSource.Play();

        gameOver = false;

        scoreToCal = 0;

        // Only the garage-selected car model is enabled; Garage.currentCar must index into cars.
        cars[Garage.currentCar].SetActive(true);
        // Stored coin balance from before this run.
        prevCoins = PlayerPrefs.GetInt("coins");

        time.SetActive(false);
        if (MainMenu.modes == "TimeTrial")
        {
            isTime = true;
        }

        videoWatched = false;


    }
    /// <summary>
    /// Number of low-speed hits with an obstacle at positive x; the first gives a grace period,
    /// later ones end the run.
    /// </summary>
    int chances;
    void Update()
    {
        if (rigidbody.velocity.magnitude >= 100)
        {
            speedText.color = greenSpeedTxt;
        }
        else
        {
            speedText.color = yellowSpeedTxt;
        }

        // Zeroing both values stops coasting from moving the car after a crash.
        if (gameOver)
        {
            count = 0;
            NormalSpeed = 0;
        }

        // Revive: consumes the flag once, restarts the engine loop, and starts the collider-off
        // blink before play resumes.
        if (videoWatched)
        {
            GUI1.onceOnly = false;
            audioSource.loop = true;
            CameraFollw.camov = false;
            count = 0;
            videoWatched = false;
            StartCoroutine(reset());
            gameOver = false;
            NormalSpeed = 5.25f;
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            videoWatched = true;
        }

        if (isTime)
        {
            if (timer >= 0f)
            {
                timer -= Time.deltaTime;
                time.SetActive(true);

            }
        }

        // Scoring and HUD updates run only while the run is live and no challenge is complete, so
        // totals freeze at either end.
        if (!gameOver && !levelCompB)
        {
            timetext.text = timer.ToString("F0");

            if (timer <= 0f)
            {
                gameOver = true;
            }

            // Distance in thousands of units from a point near the origin; for example z = 2500
            // shows 2.50.
            DisttoCal = Vector3.Distance(new Vector3(0, 0, 0.3f), transform.position) / 1000;
            distanceText.text = DisttoCal.ToString("F2");

            float coinsFromDistance = DisttoCal * 100;
            CoindistanceText.text = coinsFromDistance.ToString("F0");

            speedText.text = rigidbody.velocity.magnitude.ToString("F0");


            // Points are added per frame: 2 below magnitude 100, 5 at or above it, 0.25 when not
            // accelerating.
            if (IsAccelerate)
            {
                if (rigidbody.velocity.magnitude < 100)
                {
                    scoreToCal = scoreToCal + 2;
                }
                else
                {
                    scoreToCal = scoreToCal + 5;
                }
            }
            else
            {
                scoreToCal = scoreToCal + 0.25f;
            }
            scoreText.text = scoreToCal.ToString("F0");

            float coinsFromScore = scoreToCal / 10;
            CoinscoreText.text = coinsFromScore.ToString("F0");

            if (PlayerPrefs.GetInt("highscore") < scoreToCal)
            {
                PlayerPrefs.SetInt("highscore", (int)scoreToCal);
            }

            NearMissText.text = n_miss.ToString("F0");

            float coinsFromNearMisses = n_miss * 100;
            CoinNearMissText.text = coinsFromNearMisses.ToString("F0");

            // Coins = score / 10 + distance * 100 + near misses * 100; for example score 5000,
            // distance 2.5 and 3 misses give 500 + 250 + 300 = 1050.
            totalCoins = coinsFromScore + coinsFromDistance + coinsFromNearMisses;
            CoinTotal.text = totalCoins.ToString("F0");
            // Saved every frame so coins are kept even if the run ends abruptly.
            PlayerPrefs.SetInt("coins", (int)totalCoins + prevCoins);
        }


        if (isHit)
        {
            audioSource.clip = raceNormal;
            audioSource.Play();
            count = 20f;
            isHit = false;
        }
        if (!levelCompB)
        {
            // Each frame in this mode, the stored unlock key is raised to levelSelected + 1 if it
            // is lower, and PlayerPrefs.Save writes it out.
            if (MainMenu.modes == "PointsCh")
            {
                if (scoreToCal >= pointsCh[levelSelected])
                {
                    levelCompB = true;
                }

                if (PlayerPrefs.GetInt("PC", 0) < (levelSelected + 1))
                {
                    PlayerPrefs.SetInt("PC", (levelSelected + 1));
                }
                PlayerPrefs.Save();

            }
            else if (MainMenu.modes == "DistsCh")
            {
                if (DisttoCal >= distancesCh[levelSelected])
                {
                    levelCompB = true;
                }

                if (PlayerPrefs.GetInt("DC", 0) < (levelSelected + 1))
                {
                    PlayerPrefs.SetInt("DC", (levelSelected + 1));
                }

                PlayerPrefs.Save();
            }
            else if (MainMenu.modes == "NMsCh")
            {
                if (n_miss >= nearMissesCh[levelSelected])
                {
                    levelCompB = true;
                }

                if (PlayerPrefs.GetInt("NC", 0) < (levelSelected + 1))
                {
                    PlayerPrefs.SetInt("NC", (levelSelected + 1));
                }

                PlayerPrefs.Save();

            }
            else if (MainMenu.modes == "speedsCh")
            {
                if (rigidbody.velocity.magnitude >= speedsCh[levelSelected])
                {
                    levelCompB = true;

                }
                if (PlayerPrefs.GetInt("SC", 0) < (levelSelected + 1))
                {
                    PlayerPrefs.SetInt("SC", (levelSelected + 1));
                }
                PlayerPrefs.Save();
            }

            // The outer check stops this block once levelCompB is set, so the reward is added only
            // once.
            if (levelCompB)
            {
                totalCoins = totalCoins + rewardScore[levelSelected];
                CoinTotal.text = totalCoins.ToString("F0");
                PlayerPrefs.SetInt("coins", (int)totalCoins + prevCoins);
                // Tells the camera script to change mode at level end.
                CameraFollw.camov = true;
            }
        }

        float x;
        // Tilt from the device accelerometer; it is forced to 0 after a crash so the wreck does
        // not steer.
        x = Input.acceleration.x;
        if (gameOver)
        {
            x = 0;
        }

        // Strong tilts beyond ±0.5 are eased toward ±1 with t = deltaTime / 6; at 60 fps t ≈
        // 0.0028, so 0.6 becomes about 0.6011.
        if (x < -0.5f)
        {
            if (x < 0f)
            {
                x = Mathf.Lerp(x, -1, Time.deltaTime / 6);
            }
        }
        if (x > 0.5f)
        {
            x = Mathf.Lerp(x, 1, Time.deltaTime / 6);
        }

        // Steering gain grows with speed (20, 35, 50, 70), and the velocity doubling below makes
        // the lateral speed, for example, 0.5 * 50 * 2 = 50.
        if (rigidbody.velocity.magnitude < 50f)
        {
            moveHorizontal = x * 20;
        }
        else if (rigidbody.velocity.magnitude > 50f && rigidbody.velocity.magnitude < 80f)
        {
            moveHorizontal = x * 35;
        }
        else if (rigidbody.velocity.magnitude > 80f && rigidbody.velocity.magnitude < 150f)
        {
            moveHorizontal = x * 50;
        }
        else
        {
            moveHorizontal = x * 70;
        }

        Vector3 movement = new Vector3(moveHorizontal, 0.0f, count);

        GetComponent<Rigidbody>().velocity = movement * 2;

        // Boost ramps count by 1 per frame up to speed + 50 and runs before the accelerate branch,
        // which clamps count back to speed only once the boost is off.
        if (NO2)
        {
            if (count <= (speed + 50f))
            {
                count = count + 1f;
            }
            else
            {
                count = speed + 50f;
            }

        }

        if (IsAccelerate)
        {
            foreach (var brakeLight in BrakeLight)
            {
                brakeLight.SetActive(false);
            }
            // Rises by 0.1 per frame to speed; above it, count is held at speed unless boost is
            // active.
            if (count <= speed)
            {
                count = count + 0.1f;
            }
            else if (!NO2)
            {
                count = speed;
            }
        }
        else if (IsBrake)
        {
            foreach (var brakeLight in BrakeLight)
            {
                brakeLight.SetActive(true);
            }
            // Below magnitude 10 braking ends, and the next frame falls into the coasting branch.
            if (rigidbody.velocity.magnitude <= 10)
            {
                IsBrake = false;
            }
            if (rigidbody.velocity.magnitude <= 10)
            {
                audioSource.clip = raceNormal;
                audioSource.Play();

            }
            // Count drops by 3 per frame to a floor of BrakeSpeed.
            if (count > BrakeSpeed)
            {
                count = count - 3;
            }
            else
            {
                count = BrakeSpeed;
            }
        }
        else
        {
            foreach (var brakeLight in BrakeLight)
            {
                brakeLight.SetActive(false);
            }
            // Coasting decay is 0.25 per frame, so going from 250 to 5 takes 980 frames.
            if (count > NormalSpeed)
            {
                count = count - 0.25f;
            }
            else
            {
                count = NormalSpeed;
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Passing and leaving another vehicle's trigger at magnitude 100 or more counts as a near
        // miss.
        if (col.gameObject.tag == "Vehicles")
        {
            if (rigidbody.velocity.magnitude >= 100)
            {
                nearMiss.GetComponent<Animator>().SetTrigger("n_miss");
                n_miss++;
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Freezing rotation and Y keeps impacts from flipping or lifting the car.
        rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
        // A slow hit (magnitude under 40) with something at positive x recentres the car; the
        // first time gives a grace period, later ones end the run.
        if (col.transform.position.x > 0f && rigidbody.velocity.magnitude < 40)
        {
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
            audioSource.clip = raceNormal;
            audioSource.Play();
            StopCoroutine("accSound");
            if (chances == 0)
            {
                StartCoroutine(reset());
            }
            else
            {
                if (!levelCompB)
                {
                    audioSource.clip = explosiosSound;
                    audioSource.Play();
                    audioSource.loop = false;
                    gameOver = true;
                    exp.transform.position = this.gameObject.transform.position;
                    exp.gameObject.SetActive(true);
                }
            }
            chances++;
        }
        else
        {
            // Other hits end the run when count is above 40; gentler ones only set isHit, which
            // resets count to 20 on the next Update.
            if (count > 40f)
            {
                if (!levelCompB)
                {
                    audioSource.clip = explosiosSound;
                    audioSource.Play();
                    audioSource.loop = false;
                    gameOver = true;
                    exp.transform.position = this.gameObject.transform.position;
                    exp.gameObject.SetActive(true);

                }
            }
            else
            {
                isHit = true;
            }
        }


    }

    /// <summary>
    /// Grace period: turns off the colliders of traffic under allcars, blinks the group on and off
    /// with 0.15 s steps (about 1.05 s in total), then turns the colliders back on.
    /// </summary>
    IEnumerator reset()
    {
        for (int i = 0; i < allcars.transform.childCount; i++)
        {
            var child = allcars.transform.GetChild(i).gameObject;

            if (child != null)
            {
                child.GetComponent<BoxCollider>().enabled = false;
            }
        }


        allcars.SetActive(true);

        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(true);

        for (int i = 0; i < allcars.transform.childCount; i++)
        {
            var child = allcars.transform.GetChild(i).gameObject;

            if (child != null)
            {
                child.GetComponent<BoxCollider>().enabled = true;
            }
        }

    }


    /// <summary>
    /// Starts boost; Update then raises count by 1 per frame up to speed + 50.
    /// </summary>
    public void nos()
    {
        speed = 250f;
        NO2 = true;
        nosCamera.SetActive(true);
        foreach (var obj in NosObj)
        {
            obj.SetActive(true);
        }
    }

    public void Accelerate()
    {
        // A standing start jumps count to 20, which means a forward velocity of 40.
        if (rigidbody.velocity.magnitude < 50f)
        {
            count = 20f;
        }
        StartCoroutine("accSound");

        // Accelerating is ignored while braking; the brake flag must clear first.
        if (!IsBrake)
        {
            IsAccelerate = true;
            jump = true;
        }

    }

    /// <summary>
    /// Plays the rev-up clip, then switches to the steady engine loop 0.05 s before that clip ends.
    /// </summary>
    IEnumerator accSound()
    {
        audioSource.clip = raceclip;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length - 0.05f);
        audioSource.clip = raceconstant;
        audioSource.Play();
    }

    /// <summary>
    /// The immediate decrement starts slowing before Update's braking branch runs.
    /// </summary>
    public void brake()
    {
        count = count - 1;
        audioSource.clip = breakclip;
        audioSource.Play();
        IsBrake = true;
    }

    /// <summary>
    /// Pedal release: clears accelerate, brake and boost together, so the car coasts toward
    /// NormalSpeed.
    /// </summary>
    public void NormalAcceleration()
    {
        StopCoroutine("accSound");
        audioSource.clip = raceNormal;
        audioSource.Play();
        jump = false;
        IsAccelerate = false;
        IsBrake = false;
        NO2 = false;
        nosCamera.SetActive(false);
        foreach (var obj in NosObj)
        {
            obj.SetActive(false);

        }
    }

    /// <summary>
    /// Revive request; Update acts on it and clears it, and pressing R also sets it.
    /// </summary>
    public static bool videoWatched;

}
