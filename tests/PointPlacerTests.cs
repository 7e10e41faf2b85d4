/*
 * Drives the point-placing scene through Host's simulated mouse, wheel and key input, with each
 * test started on a new world by World.Start("Test"), and checks the named GameObjects and camera
 * transforms that result. Pick turns a button index into a click on the top strip, so a test picks
 * a point type with Pick and then places that point with a plain Host.Mouse click in the scene.
 */
using UnityEngine;
using Xunit;

public class PointPlacerTests
{
    // The button strip along the top: one 100-wide button a type, in GUI order.
    static void Pick(int button) => Host.Mouse(button * 100 + 50, Screen.height - 30);

    [Fact]
    public void FirstPointOfATypeBecomesItsGroupAndLaterOnesAreNumberedUnderIt()
    {
        World.Start("Test");
        // A click before any type is picked places nothing.
        Host.Mouse(360, 640);
        Assert.Null(GameObject.Find("FreePoint"));

        Pick(0);
        // The first click after Pick(0) makes the FreePoint group and the second adds Way0 under
        // it, both at a height of 0.25.
        Host.Mouse(360, 640);
        Host.Mouse(400, 700);
        GameObject group = GameObject.Find("FreePoint");
        Assert.Equal("(0.00, 0.25, 0.00)", group.transform.position.ToString());
        GameObject way = GameObject.Find("Way0");
        Assert.Same(group.transform, way.transform.parent);
        Assert.Equal(0.25f, way.transform.position.y, 4);
    }

    [Fact]
    public void ClickOnTheButtonStripPlacesNothing()
    {
        World.Start("Test");
        Pick(0);
        Pick(1);
        Assert.Null(GameObject.Find("FreePoint"));
        Assert.Null(GameObject.Find("HidePoint"));
    }

    [Fact]
    public void PlayerPosNumberingIsNotShiftedByTopPoints()
    {
        World.Start("Test");
        // Buttons 4 and 2 are each picked three times and interleaved, so the PlayerPos names must
        // count only their own type and still run 0 to 2.
        foreach (int button in new[] { 4, 2, 2, 4, 2, 4 })
        {
            Pick(button);
            Host.Mouse(360, 640);
        }
        Assert.NotNull(GameObject.Find("PlayerPos0"));
        Assert.NotNull(GameObject.Find("PlayerPos1"));
        Assert.NotNull(GameObject.Find("PlayerPos2"));
        Assert.NotNull(GameObject.Find("Toppoint1"));
    }

    [Fact]
    public void RightDragTurnsTheWheelZoomsAndWASDMoves()
    {
        World.Start("Test");
        Transform camera = Camera.main.transform, pivot = camera.parent;

        Host.Look(10, 5);
        Assert.Equal(20, pivot.localEulerAngles.y, 3);
        Assert.Equal(35, camera.localEulerAngles.x, 3);
        Vector3 at = camera.position;
        // One wheel step moves the camera 1 unit, and holding D moves the pivot 1 unit.
        Host.Wheel(1);
        Assert.Equal(1, Vector3.Distance(at, camera.position), 3);
        Host.Key(KeyCode.D, 6);
        Assert.Equal(1, Vector3.Distance(at, pivot.position), 3);
    }

    [Fact]
    public void LogLinesAreDrawnOnceALogwHasStarted()
    {
        World.Round();
        Logw.Log("sheep counted");
        Host.Frames(1);
        // The drawn log text ends each line with a carriage return and line feed.
        Assert.Contains(GUI.labels, label => label.Contains("sheep counted\r\n"));
    }
}
