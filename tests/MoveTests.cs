/*
 * Drives Move the way the engine does, through Scene.Load and Scene.Step, and checks its static
 * outputs (u_1, u_2, Graph, delta_f) and the body's transform after one step or after a full run.
 * RunToStop runs a path until Graph rises and then falls again, and the assert helpers compare the
 * final pose against the target. Every test starts from a fresh body, but Move's fields carry over
 * between tests, so tests must run one at a time.
 */
using System;
using UnityEngine;
using Xunit;

// Move's targets and outputs are static fields, so no two tests may drive it at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MoveTests
{
    // Steps the body as the engine does until Graph falls after it rose; gives the number of steps.
    private static int RunToStop(GameObject body)
    {
        bool moved = false;
        // The 50000-step bound is 1000 s of game time at 0.02 s a step; a path that never stops
        // fails rather than hanging.
        for (int step = 1; step <= 50000; step++)
        {
            Scene.Step(body);
            // This test runs before moved is updated, so the first step only counts as a stop once
            // Graph was on in an earlier step.
            if (moved && !Move.Graph)
            {
                return step;
            }
            moved |= Move.Graph;
        }
        throw new Xunit.Sdk.XunitException("Move never stopped");
    }

    private static float Yaw(GameObject body) => body.transform.rotation.eulerAngles.y;

    private static float SteerPitch(GameObject body) => body.transform.Find("SW").rotation.eulerAngles.x;

    private static void AssertDrawnAt(GameObject body, double x, double z, double within)
    {
        Vector3 position = body.transform.position;
        // Distance in the x-z plane only; height is checked separately against the 2 that Start
        // sets.
        Assert.InRange(Math.Sqrt(Math.Pow(position.x - x, 2) + Math.Pow(position.z - z, 2)), 0, within);
        Assert.Equal(2, position.y);
    }

    /// <summary>
    /// Yaw is in degrees, so radian targets are converted first; 0.3 rad gives about 17.19.
    /// </summary>
    private static double Degrees(double radians) => radians * 180 / Math.PI;

    [Fact]
    public void StartPutsTheBodyAtTheOrigin()
    {
        GameObject body = Scene.Load(0, 10, 3, 0.3, 0.1);

        Assert.Equal(new Vector3(0, 2, 0), body.transform.position);
        Assert.Equal(0, Yaw(body));
    }

    [Theory]
    [InlineData(10, 0.3, 5)]
    [InlineData(-10, 0.3, -5)]
    // A step of t (0.08) that would pass over the 0.05 stop window on a steep path.
    [InlineData(10.04, 0.9, 5)]
    public void LateralPathStopsAtTheTarget(double x_f, double delta_f, double u_1)
    {
        GameObject body = Scene.Load(0, x_f, 3, delta_f, 0.1);

        RunToStop(body);

        // The expected stop has x mirrored: for x_f 10 the body should end near (-10, 3) in x-z.
        AssertDrawnAt(body, -x_f, 3, 0.05);
        Assert.Equal(Degrees(delta_f), Yaw(body), 0.05);
        Assert.Equal(u_1, Move.u_1);
    }

    [Fact]
    public void TurningPathReachesTheTargetHeading()
    {
        GameObject body = Scene.Load(0, 10, 3, 1.2, 0.1);

        RunToStop(body);

        AssertDrawnAt(body, -10, 3, 0.05);
        Assert.Equal(Degrees(1.2), Yaw(body), 0.2);
        // alpha is half the heading, turned the other way, and SW pitches by -2 alpha.
        Assert.Equal(Yaw(body), SteerPitch(body));
    }

    [Theory]
    [InlineData(54, -2.356)]
    [InlineData(-54, 2.356)]
    [InlineData(53.9, 5)]
    public void ModeZeroSwitchesToTheTurningPathAt54Degrees(double degrees, double u_1)
    {
        // 54 degrees becomes about 0.9425 rad; the u_1 after one step shows which path was chosen.
        GameObject body = Scene.Load(0, 10, 3, degrees * Math.PI / 180, 0.1);

        Scene.Step(body);

        Assert.Equal(u_1, Move.u_1, 0.001);
    }

    [Fact]
    public void ZeroIcSpeedPathReachesTheTarget()
    {
        GameObject body = Scene.Load(1, 10, 3, 0.3, 0.1);

        RunToStop(body);

        AssertDrawnAt(body, -10, 3, 0.05);
        Assert.Equal(Degrees(0.3), Yaw(body), 0.5);
    }

    [Theory]
    [InlineData(10, 1)]
    [InlineData(100, 0.5)]
    public void ZeroIcSpeedInputsAreScaledFrom50(double x_f, double scale)
    {
        GameObject body = Scene.Load(1, x_f, 3, 0.3, 0.1);

        Scene.Step(body);

        // For x_f 10 this is 10 * (0.015 - 0.1591549431) = -1.441549431; for x_f 100 it is halved,
        // to -0.7207747155.
        Assert.Equal(scale * 10 * (0.05 * 0.3 - 0.1591549431), Move.u_2, 1e-9);
    }

    [Fact]
    public void LinearHeadingPathReachesTheTargetAtTOne()
    {
        GameObject body = Scene.Load(2, 10, 3, 0.3, 0.1);

        // Steps 251 to 253 pass: 250 * 0.004 = 1.0 and 252 * 0.004 = 1.008.
        int steps = RunToStop(body);

        // t grows by 0.02 * 0.2 a step, from the second step on.
        Assert.InRange((steps - 1) * 0.004, 1, 1.01);
        AssertDrawnAt(body, -10, 3, 0.05);
        Assert.Equal(Degrees(0.3), Yaw(body), 0.05);
    }

    [Theory]
    [InlineData(0, 0.05)]
    [InlineData(-0.01, -0.05)]
    [InlineData(0.3, 0.3)]
    public void LinearHeadingClampsASmallHeading(double delta_f, double clamped)
    {
        GameObject body = Scene.Load(2, 10, 3, delta_f, 0.1);

        Scene.Step(body);

        // Move is expected to have rewritten delta_f after one step: 0 and -0.01 become ±0.05, and
        // 0.3 is kept.
        Assert.Equal(clamped, Move.delta_f);
    }

    [Fact]
    public void FittedPathStopsOncePastTOne()
    {
        // With every target zero, mode 3 is expected to end at a fixed point, (-60.13, 80.00).
        GameObject body = Scene.Load(3, 0, 0, 0, 0);

        RunToStop(body);

        AssertDrawnAt(body, -60.13, 80.00, 0.01);
    }

    [Fact]
    public void GraphIsOnWhileTheBodyMovesAndOffOnceItStops()
    {
        GameObject body = Scene.Load(0, 10, 3, 0.3, 0.1);

        Scene.Step(body);
        Assert.True(Move.Graph);

        RunToStop(body);
        Vector3 stoppedAt = body.transform.position;
        // One extra step after the stop checks that the body stays where it stopped.
        Scene.Step(body);

        Assert.False(Move.Graph);
        Assert.Equal(stoppedAt, body.transform.position);
    }

    [Fact]
    public void UnknownModeDoesNotMove()
    {
        GameObject body = Scene.Load(7, 10, 3, 0.3, 0.1);

        // 500 steps is 10 s of game time.
        for (int step = 0; step < 500; step++)
        {
            Scene.Step(body);
        }

        Assert.Equal(new Vector3(0, 2, 0), body.transform.position);
        Assert.Equal(0, Yaw(body));
    }
}
