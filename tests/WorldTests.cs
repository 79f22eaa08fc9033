/*
 * Scene tests for world objects in GamePlay: gems, the gravity zone, hurdles, turning props,
 * markers that face the car, street lights and scrolling road arrows. Each test starts the scene
 * after Save, drives it with Run steps or direct calls, then checks components on the named
 * objects.
 */
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void AGemGivesOneGemAndIsGoneASecondLater()
    {
        Save();
        Start(Scenes.GamePlay);
        // A trigger from a collider other than the car, here a street light, gives no gem.
        Find("Gem2").SendMessage("OnTriggerEnter", Get<Collider>("StreetLight1"));
        Assert.Equal(0, SaveData.Instance.Gems);

        // Entering twice still pays a single gem; the gem plays its sound, hides its mesh, and
        // after a second is gone along with the gem screen, while other gems stay.
        Run("enter Gem1", "enter Gem1");

        Assert.Equal(1, Saved().Gems);
        Assert.True(Get<AudioSource>("Gem1").isPlaying);
        Assert.False(Get<MeshRenderer>("Gem1").enabled);
        Assert.True(Shown("GemScreen"));
        Run("wait 1");
        Assert.False(Shown("GemScreen"));
        Assert.False(Shown("Gem1"));
        Assert.True(Shown("Gem2"));
    }

    [Fact]
    public void TheGravityZoneTurnsGravityOffWhileTheCarIsInside()
    {
        Save();
        Start(Scenes.GamePlay);

        Run("enter GravityZone");
        Assert.False(Get<Rigidbody>("PlayerCar0").useGravity);
        Run("exit GravityZone");
        Assert.True(Get<Rigidbody>("PlayerCar0").useGravity);
    }

    [Fact]
    public void HurdlesPushTheCarAndAnimateWhileItPasses()
    {
        Save();
        Start(Scenes.GamePlay);

        // Two hits leave the velocity at (10, 0, 0), so a push sets the velocity rather than
        // adding to it.
        Run("hit PushHurdle", "hit PushHurdle");
        Assert.Equal(new Vector3(10, 0, 0), Get<Rigidbody>("PlayerCar0").velocity);

        // The swing hurdle animates only while the car is inside its trigger.
        Run("enter SwingHurdleTrigger");
        Animator animator = Get<Animator>("SwingHurdle");
        Assert.True(animator.enabled);
        Assert.True(animator.GetBool("Point1"));
        Assert.False(animator.GetBool("Point2"));
        Run("exit SwingHurdleTrigger");
        Assert.False(animator.enabled);
    }

    [Fact]
    public void PropsTurnOnlyWhileAnAngleIsAboveZero()
    {
        Save();
        Start(Scenes.GamePlay);
        Transform windmill = Find("Windmill").transform;
        windmill.localRotation = Quaternion.Euler(0, 0, 0);

        // With its default angle the windmill turns 90 degrees in one second; a negative angle
        // stops it, and an angleX of 45 turns it about x instead.
        Run("wait 1");
        Assert.Equal(90f, windmill.eulerAngles.y, 1);

        Get<RotatableObject>("Windmill").angleY = -90;
        Run("wait 1");
        Assert.Equal(90f, windmill.eulerAngles.y, 1);

        Get<RotatableObject>("Windmill").angleY = 0;
        Get<RotatableObject>("Windmill").angleX = 45;
        windmill.localRotation = Quaternion.Euler(0, 0, 0);
        Run("wait 1");
        Assert.Equal(new Vector3(45, 0, 0).ToString(), windmill.eulerAngles.ToString());
    }

    [Fact]
    public void MarkersTurnToTheActiveCarOnTheGround()
    {
        Save();
        Start(Scenes.GamePlay);
        // The billboard turns only about y, so with the car at (0, 5, 0) it reads y 180 and x 0,
        // while the flag eases toward its own heading over several seconds.
        Run("move 0 5 0", "wait 0");
        Assert.Equal(180f, Find("Billboard").transform.eulerAngles.y, 3);
        Assert.Equal(0f, Find("Billboard").transform.eulerAngles.x, 3);
        Assert.InRange(Find("Flag").transform.eulerAngles.y, 207.5f, 359.5f);
        Run("wait 5");
        Assert.InRange(Find("Flag").transform.eulerAngles.y, 206f, 207.2f);

        // With Car1 active at (40, 0, 40) the billboard turns to 90; with no active car it keeps
        // its last angle.
        Find("PlayerCar0").SetActive(false);
        Find("PlayerCar1").SetActive(true);
        Find("PlayerCar1").transform.position = new Vector3(40, 0, 40);
        Run("wait 0", "wait 0");
        Assert.Equal(90f, Find("Billboard").transform.eulerAngles.y, 3);

        Find("PlayerCar1").SetActive(false);
        Run("wait 0");
        Assert.Equal(90f, Find("Billboard").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void ALightFallsOnceTheCarHitsIt()
    {
        Save();
        Start(Scenes.GamePlay);

        // Only the street light that was hit gets gravity.
        Run("hit StreetLight1");

        Assert.True(Get<Rigidbody>("StreetLight1").useGravity);
        Assert.False(Get<Rigidbody>("StreetLight2").useGravity);
    }

    [Fact]
    public void RoadArrowsScrollWhileShownAndRestartEachTimeTheyAreEnabled()
    {
        Save();
        Start(Scenes.GamePlay);
        // Arrows scroll 0.5 per second while shown, and re-enabling their parent resets both
        // offsets to 0.
        Run("wait 1");
        Assert.Equal(0.5f, Get<MeshRenderer>("Arrow1").material.mainTextureOffset.y, 1);

        Find("OtherElements").SetActive(false);
        Run("wait 1");
        Find("OtherElements").SetActive(true);

        Assert.Equal(0f, Get<MeshRenderer>("Arrow1").material.mainTextureOffset.y);
        Assert.Equal(0f, Get<MeshRenderer>("Arrow2").material.mainTextureOffset.y);
        Run("wait 1");
        Assert.Equal(0.5f, Get<MeshRenderer>("Arrow2").material.mainTextureOffset.y, 1);
    }
}
