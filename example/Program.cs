// The engine's part for Move: builds the vehicle body with its children "Robot" and "SW", sets the
// mode and the target, sends Start once, then FixedUpdate and OnGUI on every fixed step.
// Usage: MET X_F Y_F DELTA_F ALPHA_F (angles in radians, numbers in the invariant culture).
using System;
using System.Globalization;
using UnityEngine;

const int boundSeconds = 300;
const int stepsPerSecond = 50;

CultureInfo number = CultureInfo.InvariantCulture;
GameObject body = Scene.Load(int.Parse(args[0], number), double.Parse(args[1], number), double.Parse(args[2], number),
                             double.Parse(args[3], number), double.Parse(args[4], number));

bool moved = false;
for (int step = 1; step <= boundSeconds * stepsPerSecond; step++)
{
    Scene.Step(body);
    bool stopped = moved && !Move.Graph;
    moved |= Move.Graph;
    if (stopped || step % stepsPerSecond == 0)
    {
        Print(step * Time.deltaTime, stopped ? "stopped" : "");
    }
    if (stopped)
    {
        return;
    }
}
Print(boundSeconds, $"no stop within {boundSeconds} s of game time");

void Print(float time, string note)
{
    Vector3 position = body.transform.position;
    Console.WriteLine(string.Format(number, "t={0,7:F2} s  body ({1:F2}, {2:F2}, {3:F2}) yaw {4:F2}  SW pitch {5:F2}  u_1 {6:F3}  u_2 {7:F3}  Graph {8}  {9}",
        time, position.x, position.y, position.z, body.transform.rotation.eulerAngles.y,
        body.transform.Find("SW").rotation.eulerAngles.x, Move.u_1, Move.u_2, Move.Graph, note).TrimEnd());
}

public static class Scene
{
    // The body as the engine holds it: Move, the children "Robot" and "SW", the target set and Start sent.
    public static GameObject Load(int met, double x_f, double y_f, double delta_f, double alpha_f)
    {
        GameObject body = new GameObject("Body");
        new GameObject("Robot").transform.SetParent(body.transform);
        new GameObject("SW").transform.SetParent(body.transform);
        body.AddComponent<Move>();
        Move.Met = met;
        Move.x_f = x_f;
        Move.y_f = y_f;
        Move.delta_f = delta_f;
        Move.alpha_f = alpha_f;
        body.SendMessage("Start");
        return body;
    }

    // One fixed step of the engine, with the frame drawn after it.
    public static void Step(GameObject body)
    {
        body.SendMessage("FixedUpdate");
        body.SendMessage("OnGUI");
    }
}
