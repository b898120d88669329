using System;
using CameraControl;
using UnityEngine;
using Xunit;

public class CameraTests
{
    /// <summary>
    /// Set by each Load and read by After, so a test must call Load before it calls After.
    /// </summary>
    static Transform camera;

    /// <summary>
    /// A scene of one orthographic camera at the origin, set up before it wakes.
    /// </summary>
    static CameraControl.CameraControl Load(float orthographicSize, Action<CameraControl.CameraControl> setUp)
    {
        Host.RegisterScene("camera", () =>
        {
            GameObject created = new GameObject("Camera");
            created.AddComponent<Camera>().orthographicSize = orthographicSize;
            setUp(created.AddComponent<CameraControl.CameraControl>());
        });
        Host.LoadScene("camera");
        camera = Camera.main.transform;
        return CameraControl.CameraControl.Get();
    }

    static Vector3 After(float seconds)
    {
        Game.Run(seconds);
        return camera.position;
    }

    [Fact]
    public void ShakesMoveTheCameraOneAfterAnotherUnlessParallelAndLeaveItWhereItWas()
    {
        CameraControl.CameraControl control = Load(5, c => { });
        control.AddShake(new PauseShake(0.2f));
        control.AddShake(new SimpleShake(1, 0.3f, false));
        control.AddShake(new RotationShake(10, 0.1f, false, true));
        control.AddShake(new ScaleBounceShake(1, 0.3f, true));

        // The pause holds the position for its 0.2 seconds while the rotation and scale-bounce
        // shakes already run beside it. The checks then fall at 0.2, 0.3, 0.45 and 0.55 seconds,
        // and the simple shake moves the camera only between 0.2 and 0.5.
        Game.Run(0.05f);
        Assert.Equal(Vector3.zero, camera.position);
        Assert.NotEqual(0, camera.localEulerAngles.z);
        Assert.NotEqual(5, camera.camera.orthographicSize);
        Assert.Equal(Vector3.zero, After(0.15f));
        Assert.NotEqual(Vector3.zero, After(0.1f));
        Assert.NotEqual(Vector3.zero, After(0.15f));
        Assert.Equal(Vector3.zero, After(0.1f));
        Assert.Equal(0, camera.localEulerAngles.z);
        Assert.Equal(5, camera.camera.orthographicSize);

        control.AddShake(new SimpleShake(1, 1, false));
        // SetShake puts a pause in place of the queued simple shake, and ClearShakes drops the
        // next one, so neither shake moves the camera.
        control.SetShake(new PauseShake(1));
        Assert.Equal(Vector3.zero, After(0.5f));
        control.AddShake(new SimpleShake(1, 1, false));
        control.ClearShakes();
        Assert.Equal(Vector3.zero, After(1f));
    }

    [Fact]
    public void PlannedMovesReachTheirDestinationsInTurnAndAPauseHolds()
    {
        CameraControl.CameraControl control = Load(5, c => { });
        control.AddPlannedMove(new DestinationPlannedMove(new Vector2(4, 0), 1));
        control.AddPlannedMove(new PausePlannedMove(0.5f));
        control.AddPlannedMove(new OffsetPlannedMove(new Vector2(0, 2), 1));

        // Times add up. At 0.5 s the 1-second move to x 4 is half done, so x is near 2. At 1.05 s
        // that move has ended, and 1.45 s falls inside the half-second pause. At 2.65 s the offset
        // move has added 2 to y.
        Assert.InRange(After(0.5f).x, 1.8f, 2.2f);
        Assert.Equal(new Vector3(4, 0, 0), After(0.55f));
        Assert.Equal(new Vector3(4, 0, 0), After(0.4f));
        Assert.Equal(new Vector3(4, 2, 0), After(1.2f));

        control.AddPlannedMove(new DestinationPlannedMove(new Vector2(9, 9), 1));
        // SetPlannedMove drops the queued move to (9, 9), so the camera returns to the origin.
        control.SetPlannedMove(new DestinationPlannedMove(Vector2.zero, 0.5f));
        Assert.Equal(Vector3.zero, After(2));
    }

    [Fact]
    public void FollowingMovesToTheTargetAndEasesTheSizeTowardItsSpeed()
    {
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(3, 2, 0);
        target.AddComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
        Host.RegisterAsset("Target", target);
        CameraControl.CameraControl control = Load(5, c =>
        {
            c.followingConfig.transform = target.transform;
            c.followingConfig.allowFovChange = true;
        });

        // After one frame the camera sits on the target. The size has only begun easing up from 5,
        // and two seconds later it is well above 5.
        Assert.Equal(new Vector3(3, 2, 0), After(Game.FRAME));
        float size = camera.camera.orthographicSize;
        Assert.InRange(size, 5.01f, 5.1f);
        Game.Run(2);
        Assert.InRange(camera.camera.orthographicSize, 6.5f, 10);
    }

    [Fact]
    public void BoundToSceneKeepsTheViewInsideSceneRect()
    {
        CameraControl.CameraControl control = Load(5, c =>
        {
            c.boundToScene = true;
            c.sceneRect = new Rect(-10, -10, 20, 20);
        });
        // The move aims past the rect's corner. With bounds on, the view's top and right edges
        // stop at 10 instead.
        control.SetPlannedMove(new DestinationPlannedMove(new Vector2(20, 20), 0.1f));

        Game.Run(0.5f);
        Rect view = control.GetWorldRect();
        Assert.InRange(view.xMax, 9.99f, 10.01f);
        Assert.InRange(view.yMax, 9.99f, 10.01f);
    }

    [Fact]
    public void WithPowerBasedOnFovAShakesOffsetFollowsTheSize()
    {
        // Half way up fovMinMax (0 to 5): half the shake's power.
        CameraControl.CameraControl control = Load(2.5f, c => c.shakingConfig.powerBasedOnFov = true);
        control.AddShake(new SimpleShake(1, 1, false));

        float largest = 0;
        for (int i = 0; i < 50; i++)
        {
            // The camera starts at the origin, so the magnitude is the shake's offset. Fifty
            // frames stay inside the one-second shake.
            largest = Mathf.Max(largest, After(Game.FRAME).magnitude);
        }
        Assert.InRange(largest, 0.01f, 0.5f);
    }
}
