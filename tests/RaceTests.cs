/*
 * Drives the race scripts through whole scenes and checks what they show and store. Each test
 * loads a scene with the statics it reads already set, presses controls by calling the car's
 * handlers or setting Input, and advances time one Engine.Frame at a time. The cases cover speed
 * and audio, scoring and coin totals, challenge rewards and progress, the time-trial clock, hits,
 * near misses, and traffic placement. SceneTest's constructor resets PlayerPrefs and the scripts'
 * statics before each test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest
{
    /// <summary>
    /// The mode and level are set before the load because Load runs the scene's first frame, in
    /// which the car can already read them.
    /// </summary>
    static PlayerMovement1 Race(string mode = "_endless1", int level = 0)
    {
        MainMenu.modes = mode;
        MainMenu.LevelNo = level;
        Load("suburb");
        return Find<PlayerMovement1>();
    }

    static float Number(Text text)
    {
        return float.Parse(text.text);
    }

    [Fact]
    public void TheCarDrivesWithTheGarageModelAndItsControls()
    {
        // The saved car index 3 picks the child named model3 out of the car's models.
        PlayerPrefs.SetInt("currentcar", 3);
        Load("menu");
        // Suburb is reached through the menu, and the next frame runs the new scene, so the garage
        // choice travels as a real run would carry it.
        Find<MainMenu>().Suburb();
        Engine.Frame();
        var car = Find<PlayerMovement1>();
        var audio = car.GetComponent<AudioSource>();
        Assert.Equal("model3", car.cars.Single(model => model.activeSelf).name);

        car.Accelerate();
        // Accelerate sets count to 20 at once; after one frame forward velocity is twice that (40)
        // and count has risen by 0.1.
        Assert.Equal(20f, car.count);
        Assert.Same(car.raceconstant, audio.clip);
        Engine.Frame();
        Assert.Equal(40f, car.rigidbody.velocity.z);
        Assert.Equal(20.1f, car.count, 3);

        car.nos();
        Assert.True(car.nosCamera.activeSelf && car.NosObj.All(obj => obj.activeSelf));
        Engine.Frame();
        // With nitro on, one frame adds 1.1: 20.1 becomes 21.2.
        Assert.Equal(21.2f, car.count, 3);

        car.NormalAcceleration();
        Assert.False(car.nosCamera.activeSelf || car.NosObj.Any(obj => obj.activeSelf));
        Assert.Same(car.raceNormal, audio.clip);
        car.brake();
        Assert.Same(car.breakclip, audio.clip);
        Engine.Frame();
        Assert.True(car.BrakeLight.All(light => light.activeSelf));
        // With the brake, one frame takes 4 off the count: 21.2 becomes 17.2.
        Assert.Equal(17.2f, car.count, 3);

        // Below speed 50 the tilt's gain is 20, and velocity is twice that.
        Input.acceleration = new Vector3(0.3f, 0, 0);
        Engine.Frame();
        // Here 0.3 times a gain of 20 gives 6, doubled to 12.
        Assert.Equal(12f, car.rigidbody.velocity.x, 3);
    }

    [Fact]
    public void TheRunScoresPointsDistanceAndCoinsOnTopOfTheCoinsHeld()
    {
        PlayerPrefs.SetInt("coins", 1000);
        var car = Race();
        car.Accelerate();
        Frames(120);

        // 0.25 in the first frame, then 2 a frame while accelerating below speed 100.
        Assert.Equal(("240", "24", 240), (car.scoreText.text, car.CoinscoreText.text, PlayerPrefs.GetInt("highscore")));
        Assert.InRange(Number(car.distanceText) - car.transform.position.z / 1000, -0.01f, 0.01f);
        Assert.Equal(Number(car.distanceText) * 100, Number(car.CoindistanceText), 0);
        // The coin total is the coin score plus the distance coins, allowed to differ by one for
        // rounding.
        Assert.InRange(Number(car.CoinTotal) - Number(car.CoinscoreText) - Number(car.CoindistanceText), -1, 1);
        // The stored coins grow by the run's total, allowing up to one coin lost when it is stored
        // as a whole number.
        Assert.InRange(PlayerPrefs.GetInt("coins") - 1000 - Number(car.CoinTotal), -1, 0);
        Assert.Equal(Color.yellow, car.speedText.color);

        car.nos();
        Frames(20);
        Assert.Equal(Color.green, car.speedText.color);
    }

    [Fact]
    public void AChallengeLevelCompletesOnceAndPaysItsRewardOnce()
    {
        PlayerPrefs.SetInt("coins", 1000);
        var car = Race("speedsCh", 1);
        // Speed challenge level 1 shows a reward of 800 before the run starts.
        Assert.Equal("800", car.rewardeTxt.text);
        car.Accelerate();
        car.nos();
        Frames(60);

        Assert.True(PlayerMovement1.levelCompB && CameraFollw.camov);
        // Once the level completes, the 800 reward is included in the coin total on top of score
        // and distance.
        Assert.InRange(Number(car.CoinTotal) - Number(car.CoinscoreText) - Number(car.CoindistanceText), 799, 801);
        var coins = PlayerPrefs.GetInt("coins");
        Assert.InRange(coins - 1000 - Number(car.CoinTotal), -1, 0);
        // Another 60 frames after completion must not add the coins a second time.
        Frames(60);
        Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
        // Progress for the speed challenge is stored as the level number plus one.
        Assert.Equal(2, PlayerPrefs.GetInt("SC"));
    }

    [Theory]
    [InlineData("PointsCh", "PC")]
    [InlineData("DistsCh", "DC")]
    [InlineData("NMsCh", "NC")]
    [InlineData("speedsCh", "SC")]
    public void PlayingAChallengeLevelRaisesItsModesProgress(string mode, string key)
    {
        PlayerPrefs.SetInt(key, 1);
        Race(mode, 3);
        // Loading level 3 raises the stored progress from 1 to 4 without any driving.
        Assert.Equal(4, PlayerPrefs.GetInt(key));
        Frames(60);
        // Without the accelerator, 60 frames are not enough to complete level 3.
        Assert.False(PlayerMovement1.levelCompB);
    }

    [Fact]
    public void TheTimeTrialEndsTheRunAtZeroAndOtherModesKeepTheClockAt60()
    {
        var car = Race("TimeTrial");
        // After 59 seconds at 60 frames a second the clock shows 1; 90 more frames take it past
        // zero.
        Frames(59 * 60);
        Assert.True(car.time.activeSelf);
        Assert.Equal("1", car.timetext.text);
        Assert.False(PlayerMovement1.gameOver);
        Frames(90);
        Assert.True(PlayerMovement1.gameOver);

        car = Race("_endless1");
        Frames(61 * 60);
        Assert.False(car.time.activeSelf || PlayerMovement1.gameOver);
        Assert.Equal("60", car.timetext.text);
    }

    [Fact]
    public void TheFirstSlowHitOnTheRightIsForgivenTheNextEndsTheRunAndRRevives()
    {
        var car = Race();
        var audio = car.GetComponent<AudioSource>();
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Frames(30);
        Input.acceleration = new Vector3(0, 0, 0);
        Assert.True(car.transform.position.x > 0);
        var traffic = Enumerable.Range(0, car.allcars.transform.childCount).Select(i => car.allcars.transform.GetChild(i).gameObject.GetComponent<BoxCollider>());
        // The traffic is switched off so the first hit can be seen switching it and its colliders
        // back on.
        car.allcars.SetActive(false);

        Scenes.Hit(3);
        // The forgiven hit puts the car back in the centre lane at x 0.
        Assert.Equal(0f, car.transform.position.x);
        Assert.False(PlayerMovement1.gameOver);
        Assert.True(car.allcars.activeSelf);
        Assert.All(traffic, collider => Assert.True(collider.enabled));

        Scenes.Hit(3);
        Assert.True(PlayerMovement1.gameOver && car.exp.activeSelf);
        Assert.Same(car.explosiosSound, audio.clip);

        // These flags are set so that the revive can be seen clearing them.
        CameraFollw.camov = GUI1.onceOnly = true;
        Input.Press(KeyCode.R);
        Frames(2);
        Assert.False(PlayerMovement1.gameOver || CameraFollw.camov || GUI1.onceOnly);
        Assert.True(audio.loop);
        // The revive also leaves the audio looping and NormalSpeed at 5.25.
        Assert.Equal(5.25f, car.NormalSpeed);
    }

    [Fact]
    public void ASoftHitResetsTheEngineAndAHardOneEndsTheRun()
    {
        var car = Race();
        var audio = car.GetComponent<AudioSource>();
        car.Accelerate();
        Frames(10);
        Scenes.Hit(-3);
        Engine.Frame();
        // The soft hit resets the count to 20, so one frame later it reads 20.1 and the normal
        // engine clip plays.
        Assert.Equal(20.1f, car.count, 3);
        Assert.Same(car.raceNormal, audio.clip);
        Assert.False(PlayerMovement1.gameOver);

        car.nos();
        Frames(20);
        Scenes.Hit(-3);
        // After 20 frames of nitro the same hit is hard enough to end the run.
        Assert.True(PlayerMovement1.gameOver && car.exp.activeSelf);
        Assert.Same(car.explosiosSound, audio.clip);
    }

    [Fact]
    public void LeavingAVehicleAtSpeed100CountsANearMiss()
    {
        var car = Race();
        Scenes.Pass();
        Engine.Frame();
        // Passing a vehicle before accelerating counts no near miss.
        Assert.Equal("0", car.NearMissText.text);

        car.Accelerate();
        car.nos();
        Frames(30);
        Scenes.Pass();
        Engine.Frame();
        Assert.Equal("n_miss", car.nearMiss.GetComponent<Animator>().trigger);
        // At speed 100 one near miss is counted and pays 100 coins.
        Assert.Equal(("1", "100"), (car.NearMissText.text, car.CoinNearMissText.text));
    }

    [Fact]
    public void TheSimpleCarDrivesBrakesAndSteersByTiltAndAxis()
    {
        Load("s_2");
        var car = Find<PlayerMovement>();
        car.Accelerate();
        Engine.Frame();
        // The simple car starts at 6.5 after one frame and moves at 12; nitro adds 1.5 and the
        // brake takes 2.5.
        Assert.Equal((12f, 6.5f), (car.rigidbody.velocity.z, car.count));
        car.nos();
        Engine.Frame();
        Assert.Equal(8f, car.count);
        car.NormalAcceleration();
        car.brake();
        Engine.Frame();
        Assert.True(car.BrakeLight.All(light => light.activeSelf));
        Assert.Equal(5.5f, car.count);
        car.NormalAcceleration();

        // Below speed 50 the gain is 10, and velocity is twice that.
        Input.acceleration = new Vector3(0.3f, 0, 0);
        Engine.Frame();
        Assert.Equal(6f, car.rigidbody.velocity.x, 3);
        Input.acceleration = new Vector3(0, 0, 0);
        Input.axes["Horizontal"] = -0.3f;
        Engine.Frame();
        // The Horizontal axis steers like tilt: -0.3 gives -6.
        Assert.Equal(-6f, car.rigidbody.velocity.x, 3);

        // Nitro with the accelerator held goes past the normal cap of 80, up to 130.
        car.Accelerate();
        car.nos();
        Frames(200);
        Assert.InRange(car.count, 130f, 131f);
    }

    [Fact]
    public void TheSimpleCarEndsTheRunOnAHitOnTheRightOrAboveSpeed5()
    {
        Load("s_2");
        var car = Find<PlayerMovement>();
        Scenes.Hit(-3);
        Engine.Frame();
        // A hit on the left while standing still stops the car without ending the run.
        Assert.Equal(0f, car.rigidbody.velocity.z);
        Assert.False(PlayerMovement.gameOver);
        Scenes.Hit(3);
        Assert.True(PlayerMovement.gameOver && CameraFollw.camov && car.gameObject.activeSelf);
        // The hit on the right ends the run, zeroes the count and leaves the car active.
        Assert.Equal(0f, car.count);

        Load("s_2");
        car = Find<PlayerMovement>();
        // The flag is cleared so the next assertions show the hit setting it again.
        CameraFollw.camov = false;
        Engine.Frame();
        Assert.Equal("nearmiss", Printed(Scenes.Pass).Trim());
        Scenes.Hit(-3);
        Assert.True(PlayerMovement.gameOver && CameraFollw.camov);
        // This hit ends the run and deactivates the car.
        Assert.False(car.gameObject.activeSelf);
    }

    [Fact]
    public void TrafficIsPlacedAheadInTheLanesAndRemovedBehindTheWindow()
    {
        var car = Race();
        var traffic = car.GetComponent<TrafficGenerator>();
        // The window is 40 times the camera's orthographic half-height times its aspect ratio.
        var window = 40f * Camera.main.orthographicSize * Camera.main.aspect;
        car.Accelerate();
        car.nos();
        Frames(600);

        var z = car.transform.position.z;
        Assert.True(z > 10 * window);
        // The generator's list must hold exactly the clones in the scene, in order, so removed
        // traffic is also destroyed.
        Assert.Equal(traffic.objects, Engine.scene.Where(obj => obj.name.EndsWith("(Clone)")));
        Assert.All(traffic.objects, obj =>
        {
            Assert.Equal("Vehicles", obj.tag);
            // No vehicle sits within 1.5 of the centre line.
            Assert.True(Math.Abs(obj.transform.position.x) >= 1.5f);
            Assert.InRange(obj.transform.position.z, z - window - 10, z + window + traffic.objectsMaxDistance);
        });
        for (int i = 1; i < traffic.objects.Count; i++)
        {
            // Consecutive vehicles in the list are 20 to 40 apart along the road.
            Assert.InRange(traffic.objects[i].transform.position.z - traffic.objects[i - 1].transform.position.z, 20f, 40f);
        }
    }
}
