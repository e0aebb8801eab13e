/*
 * Drives whole runs of the racing example through the host's typed commands and checks what a
 * player would see: the camera, road pieces, controls, fuel, score, crashes, rewards, saved prefs,
 * the screenshot, pausing, the tutorial, sound and the HUD. Each test starts from cleared prefs
 * through the Game base, sometimes seeded with prefs, and reaches a map with Drive. Time advances
 * only through "frames", so frame counts in the asserts stand for elapsed play time. Ground
 * contact comes from the stub wheel colliders, which touch the flat ground at y = 0 only when near
 * it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests : Game
{
    /// <summary>
    /// Both properties look the live instance up on every access instead of holding one, so they
    /// still find it after a restart.
    /// </summary>
    static CarController Car => Find<CarController>();
    static Score Score => Find<Score>();

    [Fact]
    public void TheSavedCarSpawnsAndTheCameraFollowsIt()
    {
        Drive(car: 3);
        var car = Obj("Car3").transform;
        var camera = Obj("Camera").transform;
        // The offset is taken before the car moves; a following camera must keep it, to within 0.1
        // after 100 frames.
        var offset = camera.position - car.position;
        Run("move Car3 4 0 -20", "frames 100");
        Assert.True(Vector3.Distance(camera.position, car.position + offset) < 0.1f);
        Run("tap CameraControll.OtherView", "frames 1");
        var toCar = car.position - camera.position;
        // The cosine between the camera's forward axis and the direction to the car must exceed
        // 0.999, which is within about 2.6 degrees of looking straight at it.
        Assert.True(Vector3.Dot(camera.rotation * Vector3.forward, toCar) / toCar.magnitude > 0.999f);
    }

    [Fact]
    public void EachNewRoadPieceDiffersFromTheLastAndAtMostThreeStay()
    {
        Drive();
        // Repeated twelve times because the new piece is chosen afresh on each run; one pass could
        // match by chance.
        for (int run = 0; run < 12; run++)
        {
            Run("tap GameOver.Restart", "frames 1", "enter RespRoad", "frames 1");
            var road = Find<StartScene>().Road;
            Assert.Equal(2, road.Count);
            Assert.NotEqual(road[0].name, road[1].name);
            // The second piece must sit exactly 100 units further along negative z than the first.
            Assert.Equal(road[0].transform.position.z - 100, road[1].transform.position.z, 3);
        }
        // Three more spawns leave three pieces, not five, so older pieces must be removed as new
        // ones arrive.
        Run("enter RespRoad", "frames 1", "enter RespRoad", "frames 1", "enter RespRoad", "frames 1");
        Assert.Equal(3, Find<StartScene>().Road.Count);
    }

    [Fact]
    public void DrivingWithTheBrakeLayoutSteersBrakesAndCapsSpeed()
    {
        // Controller pref 1 picks the layout with a separate brake button and skips the
        // instructions.
        Drive(prefs: ("Controller", 1));
        Assert.False(Active("Instructions"));
        Run("down ButtonLeft2", "frames 5");
        Assert.All(Car.WColForward, w => Assert.True(w.steerAngle < 0));
        // A z angle between 300 and 359.9 means the car leans by up to 60 degrees while turning.
        Assert.InRange(Car.transform.eulerAngles.z, 300, 359.9f);
        Assert.All(Car.WColBack, w => Assert.Equal(-50, w.motorTorque, 3));
        // Setting rpm by hand is possible because the stub wheel keeps whatever value it is given.
        Car.WColBack[0].rpm = 10;
        Run("up ButtonLeft2", "down Brake", "frames 1");
        Assert.Equal((5000f, 0f), (Car.WColBack[0].brakeTorque, Car.WColBack[0].motorTorque));
        Car.WColBack[0].rpm = 2000;
        Run("up Brake", "frames 1");
        // After release the brake torque is expected to equal rpm squared: 2000 rpm gives
        // 4,000,000.
        Assert.Equal(2000f * 2000, Car.WColBack[0].brakeTorque);
    }

    [Fact]
    public void InTheArrowLayoutBothArrowsBrakeAndOneSteers()
    {
        Drive();
        Car.WColBack[0].rpm = 10;
        // Holding both arrows brakes instead of steering: steer angle 0 and brake torque 5000 at
        // 10 rpm.
        Run("down ButtonLeft", "down ButtonRight", "frames 1");
        Assert.True(Car.breaking);
        Assert.Equal((0f, 5000f), (Car.WColForward[0].steerAngle, Car.WColBack[0].brakeTorque));
        Run("up ButtonLeft", "frames 1");
        Assert.False(Car.breaking);
        Assert.True(Car.WColForward[0].steerAngle > 0);
    }

    [Fact]
    public void AirtimeCountsInTheAirAndTheButtonsTurnTheCar()
    {
        Drive();
        // Raising the car to y = 5 puts its wheels well above the stub ground, so it counts as
        // flying.
        Run("move Car0 0 5 0", "down ButtonRight", "frames 10");
        Assert.True(Car.CarFly);
        // Ten frames in the air give an airtime of 2, so each frame adds 0.2.
        Assert.Equal(2, Car.AirTime, 2);
        Assert.StartsWith("+", TextOf("Airtime"));
        Assert.InRange(Car.transform.eulerAngles.y, 0.5f, 10);
        // Moving back to y = 0 grounds the wheels again, which must end the flight and hide the
        // airtime label.
        Run("up ButtonRight", "move Car0 0 0 0", "frames 1");
        Assert.False(Car.CarFly);
        Assert.False(Active("Airtime"));
    }

    [Fact]
    public void ScoreGrowsFromSpeedOnlyAtNormalTime()
    {
        Drive();
        // The pad pushes the car to a z velocity of -30; 50 frames at that speed are expected to
        // score 14 to 16 points.
        Run("enter Pad", "frames 50");
        Assert.InRange(Score.score, 14, 16);
        Assert.Equal("Score:" + Score.score, TextOf("ScoreText"));
        int score = Score.score;
        // Opening the options stops time, so ten more frames must add nothing.
        Run("tap Option.option", "frames 10");
        Assert.Equal(score, Score.score);
    }

    [Fact]
    public void FuelBurnsRefillsAndEndsTheRunWhenEmpty()
    {
        Drive();
        Run("frames 50");
        // The drop to 97 after 50 frames means 0.06 per frame; at that rate a full tank of 100
        // lasts about 1667 frames, so the run still goes on at 1640 frames and has ended by 1700.
        Assert.Equal("97", TextOf("PetrolUI"));
        Assert.Equal(0.97f, Obj("PetrolFon").GetComponent<Image>().fillAmount, 2);
        Run("enter PetrolCan", "frames 1");
        Assert.Equal("100", TextOf("PetrolUI"));
        Run("frames 1640");
        Assert.False(Active("GameOverScreen"));
        Run("frames 60");
        Assert.True(Active("GameOverScreen"));
    }

    [Fact]
    public void ObstacleCrashPadWallAndDents()
    {
        Drive();
        Run("enter Pad", "frames 1");
        Assert.Equal(-30, Car.GetComponent<Rigidbody>().velocity.z);
        Assert.False(Active("Pad"));
        Run("enter Well");
        Assert.True(!Active("Wall") && Active("WallDie"));
        Run("frames 101");
        Assert.False(Active("WallDie"));
        var body = Obj("Body");
        var corner = body.transform.position + new Vector3(1, 0.5f, 2);
        // The coin is placed at a corner of the body so that the two hits, of force 4 and 10, dent
        // the mesh there; the test expects that corner vertex's z to end at 2.25.
        Run($"move Coin {corner.x} {corner.y} {corner.z}", "hit Coin 4", "hit Coin 10");
        var vertices = body.GetComponent<MeshFilter>().mesh.vertices;
        Assert.Equal(2.25f, vertices.Single(v => v.x == 1 && v.y == 0.5f && v.z > 0).z, 3);
        Run("hit Obstacle 20");
        // A crash drops to slow motion at a time scale of 0.1 before the game-over screen.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.NotNull(Obj("Dirt(Clone)"));
        Assert.True(Find<CameraControll>().smach);
        Run("frames 30");
        Assert.True(Active("GameOverScreen"));
    }

    [Fact]
    public void QuicksandStopsAndSinksTheCarThenEndsTheRun()
    {
        Drive();
        float y = Car.transform.position.y;
        Run("enter Quicksand", "frames 10");
        Assert.All(Object.FindObjectsOfType<WheelCollider>(), w => Assert.False(w.enabled));
        Assert.False(Obj("Car0").GetComponent<CarController>().enabled);
        Assert.True(Obj("Car0").GetComponent<Rigidbody>().isKinematic);
        // Ten frames in quicksand are expected to sink the car by 0.1, about 0.01 a frame.
        Assert.Equal(y - 0.1f, Obj("Car0").transform.position.y, 3);
        Run("frames 20");
        Assert.True(Find<CameraControll>().smach);
        Run("frames 30");
        Assert.True(Active("GameOverScreen"));
    }

    [Fact]
    public void FallZoneEndsTheRun()
    {
        Drive();
        Run("enter FallZone");
        Assert.Equal(0.1f, Time.timeScale);
        Run("frames 20");
        Assert.True(Active("GameOverScreen"));
    }

    [Fact]
    public void CoinsPickedUpCountIntoTheReward()
    {
        Drive();
        Run("enter Pad", "frames 50", "enter Coin", "frames 1");
        Crash();
        // Reward is score times 0.6 plus airtime, truncated, plus one for the coin picked up: a
        // score of 15 with no airtime gives 9 + 1 = 10.
        int reward = (int)(Find<GameOver>().GetComponent<Score>().score * 0.6 + Car.AirTime) + 1;
        Assert.Equal(reward, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("+" + reward, TextOf("Reward"));
    }

    [Fact]
    public void GameOverRewardsRecordsTheBestScoreStopsTimeAndShowsAnAd()
    {
        Drive(prefs: ("Coins", 100));
        // Fifty frames at y = 5 give an airtime near 10, which is needed for the assert that it
        // exceeds 9; the last move lands the car.
        Run("enter Pad", "move Car0 0 5 0", "frames 50", "move Car0 0 0 -15", "frames 1");
        Crash();
        int score = Score.score;
        int reward = (int)(score * 0.6 + Car.AirTime);
        Assert.True(Car.AirTime > 9);
        Assert.Equal(100 + reward, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(("Score: " + score, "AirTime: " + (int)Car.AirTime, "+" + reward), (TextOf("Score"), TextOf("AirTime"), TextOf("Reward")));
        // The map's best score is stored under the key Map1.
        Assert.Equal(score, PlayerPrefs.GetInt("Map1"));
        Assert.True(Active("ScoreNew") && Active("GameOverScreen") && !Active("Game"));
        Assert.Equal(0, Time.timeScale);
        // The shown ad appears as a recorded call to the Java Appodeal class.
        Assert.Contains(AndroidJavaObject.Calls, c => c.className == "com.appodeal.ads.Appodeal" && c.method == "show");
        Run("tap GameOver.Restart", "frames 1");
        Assert.Equal("Map1", SceneManager.GetActiveScene().name);
        Assert.True(Active("Game") && !Active("GameOverScreen"));
        Run("tap GameOver.MainMenu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheBestScoreIsKeptUnlessBeaten()
    {
        // A saved best of 1000 is far above the roughly 15 points this run scores, so it must
        // stay.
        Drive(prefs: ("Map1", 1000));
        Run("enter Pad", "frames 50");
        Crash();
        Assert.Equal(1000, PlayerPrefs.GetInt("Map1"));
        Assert.False(Active("ScoreNew"));
    }

    [Fact]
    public void TheRunsScoreRaisesThePlayersLevel()
    {
        // 990 plus a score of about 15 is about 1005, which the test expects to show as level 1
        // and to carry into the menu's Level.
        Drive(prefs: ("Experience", 990));
        Run("enter Pad", "frames 50");
        Crash();
        Assert.Equal(990 + Score.score, PlayerPrefs.GetInt("Experience"));
        Assert.Equal("1", TextOf("Lvl"));
        Assert.True(Active("LvlUp"));
        Run("tap GameOver.MainMenu");
        Assert.Equal(1, Find<Level>().level);
    }

    [Fact]
    public void GivingUpFromTheOptionsEndsTheRun()
    {
        Drive();
        Run("tap Option.option", "tap GameOver.Rest");
        Assert.False(Active("OptionPanel"));
        Run("frames 20");
        Assert.True(Active("GameOverScreen"));
    }

    [Fact]
    public void ScreenshotIsSavedAsJpegAndShared()
    {
        Drive();
        Run("enter Pad", "frames 50");
        Crash();
        Run("tap GameOver.ScreenShot", "frames 1");
        var shot = Find<ScreenShot>();
        var bytes = File.ReadAllBytes(shot.destination);
        // The persistent data path comes from the environment variable the Game base sets to a
        // temp folder, and the first shot is numbered 1.
        Assert.Equal(Path.Combine(Application.persistentDataPath, "Screenshots", "Screen_1.jpeg"), Path.GetFullPath(shot.destination));
        // FF D8 FF is the start of every JPEG file, showing the stub encoded real image bytes.
        Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, bytes.Take(3));
        Assert.True(Active("ShareButton") && !Active("ButtonShot"));
        Assert.NotNull(shot.ScreenS.texture);
        Run("tap ScreenShot.Share");
        // Each recorded Java call is flattened to its method and arguments so the share intent can
        // be matched as text.
        var calls = AndroidJavaObject.Calls.Select(c => c.method + " " + string.Join(" ", c.args ?? new object[0])).ToList();
        Assert.Contains("parse file://" + shot.destination, calls);
        Assert.Contains($"putExtra EXTRA_TEXT The game Crazy Racing on scored {shot.score} points and got {shot.coins} coins", calls);
        Assert.Contains("setType image/jpeg", calls);
        Assert.Contains("startActivity android.content.Intent.createChooser", calls);
    }

    [Fact]
    public void OptionsPauseAndResume()
    {
        Drive();
        Run("tap Option.option");
        Assert.True(Active("OptionPanel"));
        Assert.Equal(0, Time.timeScale);
        Run("tap Option.option");
        Assert.False(Active("OptionPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TutorialShowsSteeringThenBrakingAndNotAgain()
    {
        Drive();
        Assert.True(Active("LeftAndRight"));
        // After 105 frames the steering hint gives way to the braking hint; braking for 55 frames
        // ends the tutorial for good.
        Run("frames 105");
        Assert.True(Active("BrakeHint") && !Active("LeftAndRight"));
        Run("down ButtonLeft", "down ButtonRight", "frames 55");
        Assert.False(Active("Instructions"));
        Run("tap GameOver.Restart", "frames 1");
        Assert.False(Active("Instructions"));
    }

    [Fact]
    public void PickupsAndTheBrokenWallFollowTheSoundPref()
    {
        Drive();
        Assert.Contains("PlayClipAtPoint Coin volume 1", Run("enter Coin"));
        Assert.Contains("PlayClipAtPoint Petrol volume 1", Run("enter PetrolCan"));
        // The sound switch must outlast the restart, so no pickup sound is printed afterwards.
        Run("tap Option.Sound", "tap GameOver.Restart", "frames 1");
        Assert.DoesNotContain("PlayClipAtPoint", Run("enter Coin", "enter PetrolCan"));
        Run("enter Well");
        Assert.False(Obj("WallDie").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void HudExtras()
    {
        Drive();
        var coin = Obj("Coin").transform;
        // Eleven frames at the target of 50 are expected to read FPS:50; the coin must have begun
        // to turn by then.
        Run("frames 11");
        Assert.Equal("FPS:50", TextOf("FPS"));
        Assert.Equal(50, Application.targetFrameRate);
        Assert.Equal(3, Obj("ScoreText").GetComponent<Text>().fontSize);
        Assert.NotEqual(0, coin.eulerAngles.x);
        var puff = Obj("Puff(Clone)");
        // The puff must grow within 60 frames and be gone within 10 more.
        Run("frames 60");
        Assert.True(puff != null && puff.transform.localScale.x > 1);
        Run("frames 10");
        Assert.True(puff == null);
    }
}
