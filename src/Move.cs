/*
 * Moves a Unity object along a planned path. FixedUpdate advances a parameter t and calls
 * NumericalPose, which turns t into a pose: x and y in the plane, heading delta and tilt alpha,
 * plus two input values u_1 and u_2. OnGUI then copies that pose onto the object's transform and
 * onto its SW child. The static Met picks one of four closed-form plans. Modes 0 to 2 are shaped
 * by the static targets x_f, y_f, delta_f and alpha_f; mode 3 follows fixed polynomials. The
 * public statics are the shared interface: this class only reads Met and the targets (mode 2 also
 * clamps delta_f) and writes Graph, GraphTime, scaler, u_1 and u_2.
 */
using System;
using UnityEngine;

/// <summary>
/// Every pose target, mode flag and plotted input is static, so all Move instances in a scene share
/// one set of them. Each instance keeps its own t and pose fields, and its own Update-style
/// callbacks write to the shared statics.
/// </summary>
public class Move : MonoBehaviour
{
    /// <summary>
    /// Chooses the plan in NumericalPose. Values 0, 1 and 2 run until the pose comes within 0.05 of
    /// (x_f, y_f). Value 3 runs until t passes 1. Any other value leaves the pose and t unchanged.
    /// </summary>
    public static int Met = 0;
    /// <summary>
    /// True on every fixed step in which t advanced and a new pose was computed. False once
    /// FixedUpdate's stop test fails.
    /// </summary>
    public static bool Graph=false;

    /// <summary>
    /// Path parameter, not wall-clock time. It starts at 0 and only FixedUpdate changes it, by
    /// adding Time.deltaTime times SliderValue on each step that continues.
    /// </summary>
    private double t = 0;
    /// <summary>
    /// Current planar position in the planning frame. OnGUI maps x to Unity -X and y to Unity Z,
    /// and FixedUpdate compares x and y to x_f and y_f.
    /// </summary>
    private double x = 0;
    private double y = 0;
    /// <summary>
    /// Current heading and tilt in degrees, produced by NumericalPose through Math.Atan or linear
    /// formulas scaled by 57.29577951308232, the degrees-per-radian factor.
    /// </summary>
    private double delta = 0;
    private double alpha = 0;

    // desried pose
    public static Transform Robot;
    public static Transform Steer;
    /// <summary>
    /// Child transform named "SW", found in Start and again in each OnGUI call. Its pitch follows
    /// alpha and its yaw follows delta.
    /// </summary>
    public static Transform sw;
    /// <summary>
    /// Start sets the four initial values to zero and uses them only to place the object once. The
    /// later motion always begins from the field pose at t = 0, which every mode except mode 1 puts
    /// at the origin.
    /// </summary>
    public static double x_i;
    /// <summary>
    /// Goal position in the planning frame. FixedUpdate measures dist to it, and the mode 0 to 2
    /// formulas are built from it.
    /// </summary>
    public static double x_f;
    public static double y_i;
    public static double y_f;
    public static double delta_i;
    /// <summary>
    /// Goal heading in radians, as passed to Math.Tan, Sin and Cos. Mode 2 may overwrite it with
    /// ±0.05 to keep it away from zero.
    /// </summary>
    public static double delta_f;
    public static double alpha_i;
    /// <summary>
    /// Goal tilt in radians. Only the mode 0 polynomial branch reads it.
    /// </summary>
    public static double alpha_f;
    
    
    double u;
    double R;
    double dx;
    /// <summary>
    /// Rate at which t grows per second of fixed-step time. Each mode sets its own value inside
    /// NumericalPose, so every step uses the value left by the previous call.
    /// </summary>
    private double SliderValue;
    /// <summary>
    /// Threshold reused by two modes: in mode 0 it is 54 degrees in radians, splitting the
    /// straight-drive plan from the turning plan; in mode 2 it is 0.05, the smallest magnitude
    /// allowed for delta_f.
    /// </summary>
    private double SwitchValue;
    
    //La distance entre 2 trains de roue [m]
    double l = 13;
    /// <summary>
    /// Duration, in t units, of mode 0's turning plan. There delta grows linearly and reaches
    /// delta_f exactly when t equals T.
    /// </summary>
    double T = 8;

    /// <summary>
    /// Plotted inputs. Each mode writes u_1 and u_2 from its own formula. For t of 1 or more, mode
    /// 2 leaves u_2 at its last value.
    /// </summary>
    public static double u_1;
    public static double u_2;
    /// <summary>
    /// Peak magnitude for mode 2's u_2. The three segment values are rescaled so that the largest
    /// in absolute value becomes ±120.
    /// </summary>
    private float MaxValGraph = 120;
    /// <summary>
    /// Written per mode (0.02, 0.05, 0.005 or 0.02). No member of this class reads it back.
    /// </summary>
    public static float GraphTime;
    /// <summary>
    /// Largest absolute value among u_21, u_22 and u_23. Mode 2 divides by it to normalise u_2.
    /// </summary>
    public static float scaler;
    /// <summary>
    /// Mode 2 segment values for u_2: one for t in [0, 0.33), one for [0.33, 0.66) and a scaled
    /// mean of both for [0.66, 1).
    /// </summary>
    private float u_21, u_22, u_23;
    /// <summary>
    /// Straight-line distance from the current pose to the target, recomputed on every fixed step
    /// before the stop test.
    /// </summary>
    private float dist;
    private GameObject Wheel;

    // Start is called before the first frame update
    void Start()
    {
        // Transform.Find only searches direct children by name and returns null when none matches.
        // A missing "SW" child makes the rotation call below throw.
        Robot = transform.Find("Robot");
        sw = transform.Find("SW");
        
        // The initial pose is forced to the origin with zero heading and tilt, whatever the
        // statics held before.
        x_i = 0;
        y_i = 0;
        delta_i = 0;
        alpha_i = 0;

        // The height is fixed at 2. The planning y maps to Unity Z, and here x_i is not negated.
        Vector3 position = new Vector3((float)x_i, 2, (float)y_i);
        this.transform.SetPositionAndRotation(position, Quaternion.Euler(0, (float)delta_i, 0));
        
        // Pitch is 10 times alpha_i, which is 0 here, so the SW child starts level and yawed to
        // delta_i.
        sw.transform.SetPositionAndRotation(sw.transform.position, Quaternion.Euler(10 * (float)alpha_i, (float)delta_i, 0));
        
    }

    /// <summary>
    /// Unity may call OnGUI several times per frame, once per GUI event. Each call re-finds the
    /// children and rewrites the transform from the current fields, so the result only depends on
    /// the last NumericalPose.
    /// </summary>
    void OnGUI()
    {
        Robot = transform.Find("Robot");
        sw = transform.Find("SW");

        // Planning x is negated on the way to Unity X. For example, a pose at x = 3, y = 5 is
        // shown at (-3, 2, 5).
        Vector3 position = new Vector3((float)-x, 2, (float)y);
        this.transform.SetPositionAndRotation(position, Quaternion.Euler(0, (float)delta, 0));

        // The SW child keeps its world position. It is pitched by -2 times alpha and yawed by the
        // same delta as the body.
        sw.transform.SetPositionAndRotation(sw.transform.position, Quaternion.Euler(-2 * (float)alpha, (float)delta, 0));

    }

        /// <summary>
        /// Runs once per physics step. Inside FixedUpdate, Time.deltaTime returns the fixed step
        /// length, so t advances by a constant amount per call for a given SliderValue.
        /// </summary>
        void FixedUpdate()
    {
        // Measured in the planning frame before the new pose is computed, so the stop test judges
        // the pose from the previous step.
        dist = (float) Math.Sqrt(Math.Pow(x - x_f,2)+Math.Pow(y - y_f,2));

        // Modes 0 to 2 continue while the previous pose is more than 0.05 from the target. A
        // target already within 0.05 of the origin therefore never starts moving, because the pose
        // fields begin at zero.
        if (dist>0.05 && Met != 3) {
            // Before the first NumericalPose call SliderValue is 0, so the very first step leaves
            // t at 0. The mode's own rate applies from the second step on.
            t += Time.deltaTime * SliderValue;
            NumericalPose(t);
            Graph = true;
        }
        else if (t <= 1 && Met == 3) {
            t += Time.deltaTime * SliderValue;
            NumericalPose(t);
            Graph = true;
        }
        else
        {
            // The pose is left where it was and t stops growing. Changing Met or the targets later
            // restarts motion from the current t, not from 0.
            Graph = false;
        }

    }

    /// <summary>
    /// NumericalPose writes the pose at parameter t for the mode chosen by Met: x and y in the
    /// internal frame, and delta and alpha in degrees. It also writes the plotted inputs u_1 and
    /// u_2, plus this mode's SliderValue and GraphTime. A Met outside 0-3 changes nothing, so t
    /// never advances.
    /// </summary>
    void NumericalPose(double t)
    {   // The transvers case
        // Mode 0 has two plans chosen by the goal heading: polynomial paths where x moves linearly
        // when |delta_f| is under 54 degrees, and a constant-rate turn for larger headings.
        if (Met == 0) {
            // The same 54 degrees is expressed in radians (about 0.9425) so it can be compared
            // with delta_f.
            GraphTime = 0.02f;
            SwitchValue = 54 * Math.PI / 180f;
            if (Math.Abs(delta_f) < SwitchValue) {
                // The clamp below only limits the method's parameter t. The field t in FixedUpdate
                // keeps growing for as long as this branch runs.
                SliderValue = 4;
                // t ends at abs(x_f), so a step of 0.08 that would pass it cannot carry the body
                // past the target and over the 0.05 stop window.
                t = Math.Min(t, Math.Abs(x_f));
                // The path runs forward with x equal to t. y is a degree-6 polynomial in t with no
                // terms below t^4. At t = x_f the tan(delta_f) coefficients (8 - 18 + 10) and the
                // tan(alpha_f) coefficients (-1 + 2 - 1) cancel, and the y_f coefficients leave
                // -2, so y comes out exactly equal to y_f.
                if (x_f > 0) {
                    x = t;
                    y = -0.5 * Math.Pow(t, 4) * (8 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * x_f
                                                 - 18 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * x_f * x_f
                                                 + 10 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * Math.Pow(x_f, 3)
                                                 - 20 * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * y_f
                                                 + 48 * Math.Pow(Math.Cos(delta_f), 3) * l * t * x_f * y_f
                                                 - 30 * Math.Pow(Math.Cos(delta_f), 3) * l * x_f * x_f * y_f
                                                 - 1 * Math.Tan(alpha_f) * t * t * x_f * x_f
                                                 + 2 * Math.Tan(alpha_f) * t * Math.Pow(x_f, 3)
                                                 - 1 * Math.Tan(alpha_f) * Math.Pow(x_f, 4))
                        * Math.Pow(x_f, -6) * Math.Pow(Math.Cos(delta_f), -3) / l;
                    // The Atan argument is a scaled slope of the y polynomial. At t = x_f its
                    // coefficients (24 - 45 + 20, then -60 + 120 - 60, then -3 + 5 - 2) reduce it
                    // to -tan(delta_f), so delta ends at delta_f in degrees for |delta_f| below 90
                    // degrees. At t = 0 delta is 0.
                    delta = -57.29577951308232 * Math.Atan(
                        Math.Pow(t, 3) * (24 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * x_f
                                          - 45 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * x_f * x_f
                                          + 20 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * Math.Pow(x_f, 3)
                                          - 60 * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * y_f
                                          + 120 * Math.Pow(Math.Cos(delta_f), 3) * l * t * x_f * y_f
                                          - 60 * Math.Pow(Math.Cos(delta_f), 3) * l * x_f * x_f * y_f
                                          - 3 * Math.Tan(alpha_f) * t * t * x_f * x_f
                                          + 5 * Math.Tan(alpha_f) * t * Math.Pow(x_f, 3)
                                          - 2 * Math.Tan(alpha_f) * Math.Pow(x_f, 4))
                        * Math.Pow(x_f, -6) * Math.Pow(Math.Cos(delta_f), -3) / l);
                    // Repeats the delta argument inside Math.Cos(Math.Atan(...)) cubed and
                    // multiplies by a t² polynomial with its own coefficients. At t = 0 the t²
                    // factor makes alpha 0.
                    alpha = -57.29577951308232 * Math.Atan(
                        Math.Pow(Math.Cos(Math.Atan(
                            Math.Pow(t, 3) * (24 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * x_f
                                              - 45 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * x_f * x_f
                                              + 20 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * Math.Pow(x_f, 3)
                                              - 60 * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * y_f
                                              + 120 * Math.Pow(Math.Cos(delta_f), 3) * l * t * x_f * y_f
                                              - 60 * Math.Pow(Math.Cos(delta_f), 3) * l * x_f * x_f * y_f
                                              - 3 * Math.Tan(alpha_f) * t * t * x_f * x_f
                                              + 5 * Math.Tan(alpha_f) * t * Math.Pow(x_f, 3)
                                              - 2 * Math.Tan(alpha_f) * Math.Pow(x_f, 4))
                            * Math.Pow(x_f, -6) * Math.Pow(Math.Cos(delta_f), -3) / l)), 3)
                        * t * t * (120 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * x_f
                                   - 180 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * x_f * x_f
                                   + 60 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * Math.Pow(x_f, 3)
                                   - 300 * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * y_f
                                   + 480 * Math.Pow(Math.Cos(delta_f), 3) * l * t * x_f * y_f
                                   - 180 * Math.Pow(Math.Cos(delta_f), 3) * l * x_f * x_f * y_f
                                   - 15 * Math.Tan(alpha_f) * t * t * x_f * x_f
                                   + 20 * Math.Tan(alpha_f) * t * Math.Pow(x_f, 3)
                                   - 6 * Math.Tan(alpha_f) * Math.Pow(x_f, 4))
                        * Math.Pow(x_f, -6) * Math.Pow(Math.Cos(delta_f), -3));
                    // Constant forward input while x grows with t. The mirrored branch below uses
                    // -5.
                    u_1 = 5;
                    // The whole expression is divided by Math.Cos(alpha_f) and by x_f to the sixth
                    // power. It is 0 at t = 0 because of the leading factor t.
                    u_2 = 4.615384615 * t * (((260 * t * t * y_f - 312 * t * x_f * y_f + 78.00000001 * x_f * x_f * y_f)
                                              * Math.Pow(Math.Cos(delta_f), 3) + (-104 * t * t * x_f + 117
                                                  * t * x_f * x_f - 26 * Math.Pow(x_f, 3))
                                              * Math.Sin(delta_f) * Math.Pow(Math.Cos(delta_f), 2)) * Math.Cos(alpha_f)
                                             + (1 * t * t * x_f * x_f - 1 * t * Math.Pow(x_f, 3) + 0.2 * Math.Pow(x_f, 4)) * Math.Sin(alpha_f))
                          / Math.Cos(alpha_f) * Math.Pow(x_f, -6) * Math.Pow(Math.Cos(delta_f), -3);
                }
                // Mirror of the x_f > 0 plan for a goal behind the start: x moves as -t and every
                // x_f appears as -x_f, which is positive here. When x_f is exactly 0 neither
                // branch runs, and x, y, delta and alpha keep their previous values.
                if (x_f < 0) {
                    x = -t;
                    y = 0.5 * Math.Pow(t, 4) * (8 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * -x_f
                                                - 18 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * -x_f * -x_f
                                                + 10 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * Math.Pow(-x_f, 3)
                                                + 20 * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * y_f
                                                - 48 * Math.Pow(Math.Cos(delta_f), 3) * l * t * -x_f * y_f
                                                + 30 * Math.Pow(Math.Cos(delta_f), 3) * l * -x_f * -x_f * y_f
                                                + Math.Tan(alpha_f) * t * t * -x_f * -x_f
                                                - 2 * Math.Tan(alpha_f) * t * Math.Pow(-x_f, 3)
                                                + Math.Tan(alpha_f) * Math.Pow(-x_f, 4))
                        * Math.Pow(-x_f, -6) * Math.Pow(Math.Cos(delta_f), -3) / l;
                    // Same structure as the forward delta, with the y_f and tan(alpha_f) terms
                    // flipped in sign to match the mirrored y.
                    delta = -57.29577951308232 * Math.Atan(
                        Math.Pow(t, 3) * (24 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * -x_f
                                          - 45 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * -x_f * -x_f
                                          + 20 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * Math.Pow(-x_f, 3)
                                          + 60 * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * y_f
                                          - 120 * Math.Pow(Math.Cos(delta_f), 3) * l * t * -x_f * y_f
                                          + 60 * Math.Pow(Math.Cos(delta_f), 3) * l * -x_f * -x_f * y_f
                                          + 3 * Math.Tan(alpha_f) * t * t * -x_f * -x_f
                                          - 5 * Math.Tan(alpha_f) * t * Math.Pow(-x_f, 3)
                                          + 2 * Math.Tan(alpha_f) * Math.Pow(-x_f, 4))
                        * Math.Pow(-x_f, -6) * Math.Pow(Math.Cos(delta_f), -3) / l);
                    // Unlike the forward branch, the leading factor here is positive, so the tilt
                    // sign is flipped for the mirrored path.
                    alpha = 57.29577951308232 * Math.Atan(
                        Math.Pow(Math.Cos(Math.Atan(
                            Math.Pow(t, 3) * (24 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * -x_f
                                              - 45 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * -x_f * -x_f
                                              + 20 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * Math.Pow(-x_f, 3)
                                              + 60 * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * y_f
                                              - 120 * Math.Pow(Math.Cos(delta_f), 3) * l * t * -x_f * y_f
                                              + 60 * Math.Pow(Math.Cos(delta_f), 3) * l * -x_f * -x_f * y_f
                                              + 3 * Math.Tan(alpha_f) * t * t * -x_f * -x_f
                                              - 5 * Math.Tan(alpha_f) * t * Math.Pow(-x_f, 3)
                                              + 2 * Math.Tan(alpha_f) * Math.Pow(-x_f, 4))
                            * Math.Pow(-x_f, -6) * Math.Pow(Math.Cos(delta_f), -3) / l)), 3)
                        * t * t * (120 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * -x_f
                                   - 180 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * t * -x_f * -x_f
                                   + 60 * Math.Tan(delta_f) * Math.Pow(Math.Cos(delta_f), 3) * l * Math.Pow(-x_f, 3)
                                   + 300 * Math.Pow(Math.Cos(delta_f), 3) * l * t * t * y_f
                                   - 480 * Math.Pow(Math.Cos(delta_f), 3) * l * t * -x_f * y_f
                                   + 180 * Math.Pow(Math.Cos(delta_f), 3) * l * -x_f * -x_f * y_f
                                   + 15 * Math.Tan(alpha_f) * t * t * -x_f * -x_f
                                   - 20 * Math.Tan(alpha_f) * t * Math.Pow(-x_f, 3)
                                   + 6 * Math.Tan(alpha_f) * Math.Pow(-x_f, 4))
                        * Math.Pow(-x_f, -6) * Math.Pow(Math.Cos(delta_f), -3));
                    // Negative constant input for motion toward negative x.
                    u_1 = -5;
                    u_2 = 4.615384615 * (((260 * t * t * y_f - 312 * t * -x_f * y_f + 78.00000001 * -x_f * -x_f * y_f)
                                          * Math.Pow(Math.Cos(delta_f), 3f) + (104 * t * t * -x_f - 117 * t * -x_f * -x_f
                                                                              + 26 * Math.Pow(-x_f, 3f))
                                          * Math.Sin(delta_f) * Math.Pow(Math.Cos(delta_f), 2f)) * Math.Cos(alpha_f)
                                         + (1 * t * t * -x_f * -x_f - 1 * t * Math.Pow(-x_f, 3f) + 0.2 * Math.Pow(-x_f, 4f)) * Math.Sin(alpha_f))
                          * t / Math.Cos(alpha_f) * Math.Pow(-x_f, -6f) * Math.Pow(Math.Cos(delta_f), -3f);
                }
            }
            else {
                // Turning plan: t runs from 0 toward T = 8 at half speed. The heading changes
                // linearly while x and y follow cubic-in-t radii rotated by the current heading.
                SliderValue = 0.5f;
                // At t = T the first term reduces to (x_f·sinδ - y_f·cosδ)·sinδ and the second to
                // (y_f·sinδ + x_f·cosδ)·cosδ, where δ is delta_f. Their sum is x_f. At t = 0 every
                // term carries t², so x is 0.
                x = 0.08333333333 * Math.Sin(delta_f / T * t) * delta_f * t * t
                    * (-12 * (-1 * Math.Sin(delta_f) * y_f * delta_f - 1 * Math.Cos(delta_f) * x_f * delta_f
                              + 3 * x_f * Math.Sin(delta_f) - 3 * y_f * Math.Cos(delta_f)) * Math.Pow(T, -3) / delta_f * t *t
                       + 12 *(-1 * Math.Sin(delta_f) * y_f * delta_f - 1 * Math.Cos(delta_f) * x_f * delta_f
                              + 4 * x_f * Math.Sin(delta_f) - 4 * y_f * Math.Cos(delta_f)) * Math.Pow(T, -2) / delta_f * t)
                    /T + (-4 * (-1 * Math.Sin(delta_f) * y_f * delta_f - 1 * Math.Cos(delta_f) * x_f * delta_f
                                + 3 * x_f * Math.Sin(delta_f) - 3 * y_f * Math.Cos(delta_f)) * Math.Pow(T, -3) / delta_f * Math.Pow(t,3)
                          + 3 * (-1 * Math.Sin(delta_f) * y_f * delta_f - 1 * Math.Cos(delta_f) * x_f * delta_f
                                 + 4 * x_f * Math.Sin(delta_f) - 4 * y_f * Math.Cos(delta_f)) * Math.Pow(T, -2) / delta_f * t * t)
                    * Math.Cos(delta_f/T*t);
                // At t = T this reduces to -(x_f·sinδ - y_f·cosδ)·cosδ + (y_f·sinδ +
                // x_f·cosδ)·sinδ = y_f. The pose therefore reaches the target when t reaches T,
                // and the distance test then stops motion.
                y = -0.08333333333 * delta_f * t *t
                    * (-12 * (-1 * Math.Sin(delta_f) * y_f * delta_f - 1 * Math.Cos(delta_f) * x_f * delta_f
                              + 3 * x_f * Math.Sin(delta_f) - 3 * y_f * Math.Cos(delta_f)) * Math.Pow(T, -3) / delta_f * t *t
                       + 12 *(-1 * Math.Sin(delta_f) * y_f * delta_f - 1 * Math.Cos(delta_f) * x_f * delta_f
                              + 4 * x_f * Math.Sin(delta_f) - 4 * y_f * Math.Cos(delta_f)) * Math.Pow(T, -2) / delta_f * t)
                    /T * Math.Cos(delta_f/T*t) + (-4 * (-1 * Math.Sin(delta_f) * y_f * delta_f - 1 * Math.Cos(delta_f) * x_f * delta_f
                                              + 3 * x_f * Math.Sin(delta_f) - 3 * y_f * Math.Cos(delta_f)) * Math.Pow(T, -3)
                                                    / delta_f * Math.Pow(t,3)
                                                 + 3 * (-1 * Math.Sin(delta_f) * y_f * delta_f - 1 * Math.Cos(delta_f) * x_f * delta_f
                                                        + 4 * x_f * Math.Sin(delta_f) - 4 * y_f * Math.Cos(delta_f)) * Math.Pow(T, -2)
                                                 / delta_f * t * t) * Math.Sin(delta_f/T*t);
                // Linear in t. For example, delta_f = 1.2 and t = 4 with T = 8 give 0.6 rad, about
                // 34.4 degrees.
                delta = 57.29577951308232 * delta_f/T*t;
                // Tilt is tied to heading: always minus half of delta in this plan.
                alpha = -0.5 * delta;
                // Constant, proportional to the heading rate delta_f / T.
                u_1 = 20 * (-delta_f/T);
                // Divides by delta_f, which is at least 54 degrees in size on this branch, so the
                // divisor is well away from zero.
                u_2 = -7.199999999999999 * (((T * x_f - 2 * t * x_f ) * delta_f
                               + 4 * T * y_f - 6 * t *y_f) * Math.Cos(delta_f)
                              + ((T*y_f- 2 * t * y_f ) * delta_f - 4 * T * x_f + 6 * t * x_f) * Math.Sin(delta_f)) * t * Math.Pow(T, -3)/ delta_f;
            }
        }
        // the case when desired IC speed is zero
        else if (Met == 1) {
            // Mode 1 runs t at rate 1 and stops only on the distance test. Its heading oscillates
            // through the 3.183098861·cos(0.3141592654·t) term, which repeats every 20 units of t.
            SliderValue = 1;
            GraphTime = 0.05f;
            // Writing φ for the Atan-free heading angle used in delta below, x = B·cos φ - A·sin φ
            // and y = A·cos φ + B·sin φ. Here A is the long first bracket and B the shorter second
            // one. The pose is therefore the vector (B, A) rotated by the heading. Every term is
            // divided by 3.141592654·delta_f + 187.392088.
            x = -Math.Sin(-(-0.05 * delta_f + 0.1591549431) * t + 3.183098861 * Math.Cos(0.3141592654 * t)) * (
                    5.06605918 * (0.03141592654 * (
                                      -187.392088 * y_f * Math.Sin(delta_f) - 187.392088 * x_f * Math.Cos(delta_f) -
                                      3.141592654 * Math.Sin(delta_f) * y_f * delta_f -
                                      3.141592654 * Math.Cos(delta_f) * x_f * delta_f -
                                      8.162618316E-12 * x_f * Math.Sin(delta_f) + 8.162618316E-12 * y_f * Math.Cos(delta_f)
                                  ) / (3.141592654 * delta_f + 187.392088) * t
                                  - 0.3141592654 *
                                  (
                                      9.869604401 * Math.Sin(delta_f) * y_f * delta_f + 9.869604401 * Math.Cos(delta_f) *
                                      x_f * delta_f + 31.41592654 * y_f * Math.Sin(delta_f) +
                                      31.41592654 * x_f * Math.Cos(delta_f) - 19.7392088 * x_f * Math.Sin(delta_f) +
                                      19.7392088 * y_f * Math.Cos(delta_f)
                                  ) / (3.141592654 * delta_f + 187.392088) * Math.Sin(0.3141592654 * t)
                                  - 0.6283185308 * (-0.05 * delta_f + 0.1591549431) * (
                                      9.869604401 * Math.Sin(delta_f) * y_f * delta_f +
                                      9.869604401 * Math.Cos(delta_f) * x_f * delta_f + 31.41592654 * y_f *
                                      Math.Sin(delta_f) + 31.41592654 * x_f * Math.Cos(delta_f) -
                                      19.7392088 * x_f * Math.Sin(delta_f) + 19.7392088 * y_f * Math.Cos(delta_f)
                                  ) / (3.141592654 * delta_f + 187.392088)) * Math.Cos(0.3141592654 * t)
                    - 0.025 * (-187.392088 * y_f * Math.Sin(delta_f) - 187.392088 * x_f * Math.Cos(delta_f) -
                               3.141592654 * Math.Sin(delta_f) * y_f * delta_f -
                               3.141592654 * Math.Cos(delta_f) * x_f * delta_f - 8.162618316E-12 * x_f * Math.Sin(delta_f) +
                               8.162618316E-12 * y_f * Math.Cos(delta_f)) / (3.141592654 * delta_f + 187.392088)
                    * (-0.05 * delta_f + 0.1591549431) * t * t
                    + 0.5 * (9.869604401 * Math.Sin(delta_f) * y_f * delta_f +
                             9.869604401 * Math.Cos(delta_f) * x_f * delta_f + 31.41592654 * y_f * Math.Sin(delta_f) +
                             31.41592654 * x_f * Math.Cos(delta_f) - 19.7392088 * x_f * Math.Sin(delta_f) +
                             19.7392088 * y_f * Math.Cos(delta_f)) / (3.141592654 * delta_f + 187.392088) * t
                    - 0.506605918 * Math.Sin(0.3141592654 * t) * (
                        -187.392088 * y_f * Math.Sin(delta_f) - 187.392088 * x_f * Math.Cos(delta_f) -
                        3.141592654 * Math.Sin(delta_f) * y_f * delta_f -
                        3.141592654 * Math.Cos(delta_f) * x_f * delta_f - 8.162618316E-12 * x_f * Math.Sin(delta_f) +
                        8.162618316E-12 * y_f * Math.Cos(delta_f)) / (3.141592654 * delta_f + 187.392088))
                + (-0.05 * (-187.392088 * y_f * Math.Sin(delta_f) - 187.392088 * x_f * Math.Cos(delta_f) -
                            3.141592654 * Math.Sin(delta_f) * y_f * delta_f -
                            3.141592654 * Math.Cos(delta_f) * x_f * delta_f - 8.162618316E-12 * x_f * Math.Sin(delta_f) +
                            8.162618316E-12 * y_f * Math.Cos(delta_f)) / (3.141592654 * delta_f + 187.392088) * t
                   + 0.9999999999 * (9.869604401 * Math.Sin(delta_f) * y_f * delta_f +
                                     9.869604401 * Math.Cos(delta_f) * x_f * delta_f + 31.41592654 * y_f * Math.Sin(delta_f) +
                                     31.41592654 * x_f * Math.Cos(delta_f) - 19.7392088 * x_f * Math.Sin(delta_f) +
                                     19.7392088 * y_f * Math.Cos(delta_f)) / (3.141592654 * delta_f + 187.392088)
                   * Math.Sin(0.3141592654 * t))
                * Math.Cos(-(-0.05 * delta_f + 0.1591549431) * t + 3.183098861 * Math.Cos(0.3141592654 * t));
            // Second row of the same rotation: A·cos φ + B·sin φ, with the same A, B and φ as in
            // x, so x and y must be edited together.
            y = (5.06605918 * (0.03141592654 * (
                                   -187.392088 * y_f * Math.Sin(delta_f) - 187.392088 * x_f * Math.Cos(delta_f) -
                                   3.141592654 * Math.Sin(delta_f) * y_f * delta_f -
                                   3.141592654 * Math.Cos(delta_f) * x_f * delta_f -
                                   8.162618316E-12 * x_f * Math.Sin(delta_f) + 8.162618316E-12 * y_f * Math.Cos(delta_f)
                               ) / (3.141592654 * delta_f + 187.392088) * t
                               - 0.3141592654 * (
                                   9.869604401 * Math.Sin(delta_f) * y_f * delta_f + 9.869604401 * Math.Cos(delta_f) * x_f * delta_f +
                                   31.41592654 * y_f * Math.Sin(delta_f) + 31.41592654 * x_f * Math.Cos(delta_f) -
                                   19.7392088 * x_f * Math.Sin(delta_f) + 19.7392088 * y_f * Math.Cos(delta_f)
                               ) / (3.141592654 * delta_f + 187.392088) * Math.Sin(0.3141592654 * t)
                               - 0.6283185308 * (-0.05 * delta_f + 0.1591549431) * (
                                   9.869604401 * Math.Sin(delta_f) * y_f * delta_f +
                                   9.869604401 * Math.Cos(delta_f) * x_f * delta_f + 31.41592654 * y_f *
                                   Math.Sin(delta_f) + 31.41592654 * x_f * Math.Cos(delta_f) -
                                   19.7392088 * x_f * Math.Sin(delta_f) + 19.7392088 * y_f * Math.Cos(delta_f)
                               ) / (3.141592654 * delta_f + 187.392088)) * Math.Cos(0.3141592654 * t)
                  - 0.025 * (-187.392088 * y_f * Math.Sin(delta_f) - 187.392088 * x_f * Math.Cos(delta_f) -
                             3.141592654 * Math.Sin(delta_f) * y_f * delta_f -
                             3.141592654 * Math.Cos(delta_f) * x_f * delta_f - 8.162618316E-12 * x_f * Math.Sin(delta_f) +
                             8.162618316E-12 * y_f * Math.Cos(delta_f)) / (3.141592654 * delta_f + 187.392088)
                  * (-0.05 * delta_f + 0.1591549431) * t * t
                  + 0.5 * (9.869604401 * Math.Sin(delta_f) * y_f * delta_f +
                           9.869604401 * Math.Cos(delta_f) * x_f * delta_f + 31.41592654 * y_f * Math.Sin(delta_f) +
                           31.41592654 * x_f * Math.Cos(delta_f) - 19.7392088 * x_f * Math.Sin(delta_f) +
                           19.7392088 * y_f * Math.Cos(delta_f)) / (3.141592654 * delta_f + 187.392088) * t
                  - 0.506605918 * Math.Sin(0.3141592654 * t) * (
                      -187.392088 * y_f * Math.Sin(delta_f) - 187.392088 * x_f * Math.Cos(delta_f) -
                      3.141592654 * Math.Sin(delta_f) * y_f * delta_f -
                      3.141592654 * Math.Cos(delta_f) * x_f * delta_f - 8.162618316E-12 * x_f * Math.Sin(delta_f) +
                      8.162618316E-12 * y_f * Math.Cos(delta_f)) / (3.141592654 * delta_f + 187.392088))
                * Math.Cos(-(-0.05 * delta_f + 0.1591549431) * t + 3.183098861 * Math.Cos(0.3141592654 * t))
                + (-0.05 * (-187.392088 * y_f * Math.Sin(delta_f) - 187.392088 * x_f * Math.Cos(delta_f) -
                            3.141592654 * Math.Sin(delta_f) * y_f * delta_f -
                            3.141592654 * Math.Cos(delta_f) * x_f * delta_f - 8.162618316E-12 * x_f * Math.Sin(delta_f) +
                            8.162618316E-12 * y_f * Math.Cos(delta_f)) / (3.141592654 * delta_f + 187.392088) * t
                   + 0.9999999999 * (9.869604401 * Math.Sin(delta_f) * y_f * delta_f +
                                     9.869604401 * Math.Cos(delta_f) * x_f * delta_f + 31.41592654 * y_f * Math.Sin(delta_f) +
                                     31.41592654 * x_f * Math.Cos(delta_f) - 19.7392088 * x_f * Math.Sin(delta_f) +
                                     19.7392088 * y_f * Math.Cos(delta_f)) / (3.141592654 * delta_f + 187.392088)
                   * Math.Sin(0.3141592654 * t))
                * Math.Sin(-(-0.05 * delta_f + 0.1591549431) * t + 3.183098861 * Math.Cos(0.3141592654 * t));
            // The same φ used in the x and y rotations, converted to degrees. At t = 0 the cosine
            // term is 1, so the heading starts at about 182 degrees, not 0.
            delta = 57.29577951308232 * (-(-0.05 * delta_f + 0.1591549431) * t +
                                         3.183098861 * Math.Cos(0.3141592654 * t));
            // Tilt is minus half the heading, as in mode 0's turning plan.
            alpha = -0.5 * delta;
            // For x_f below 50 the inputs are used as computed. From 50 upward both are multiplied
            // by 50 / x_f. For example, x_f = 100 halves them, so the plot stays within range for
            // distant goals.
            if (x_f < 50) {
                u_1 = 1.5 * ((
                          ((15.70796326 * x_f * delta_f + 31.41592652 * y_f + 49.99999999 * x_f) * Math.Cos(delta_f)
                           + (15.70796326 * y_f * delta_f - 31.41592652 * x_f + 49.99999999 * y_f) * Math.Sin(delta_f))
                          * Math.Pow(Math.Cos(0.3141592654 * t), 3f)
                          + ((-1.59154943 * x_f * delta_f + 4.135230745E-12 * y_f - 94.93394077 * x_f) * Math.Cos(delta_f)
                             + (-1.59154943 * y_f * delta_f - 4.135230745E-12 * x_f - 94.93394077 * y_f) * Math.Sin(delta_f))
                          * Math.Pow(Math.Cos(0.3141592654 * t), 2f)
                          + (((2.356194489 * x_f * delta_f * delta_f
                               + (-0.4999999999 * t * x_f + 4.712388978 * y_f + 1E-09 * x_f) * delta_f
                               + (1.299121053E-12 * y_f - 29.82437709 * x_f) * t - 14.99999999 * y_f - 23.87324146 * x_f)
                              * Math.Cos(delta_f)
                              + (2.356194489 * y_f * delta_f * delta_f
                                 + (1E-09 * y_f - 4.712388978 * x_f - 0.4999999999 * t * y_f) * delta_f
                                 + (-29.82437709 * y_f - 1.299121053E-12 * x_f) * t - 23.87324146 * y_f + 14.99999999 * x_f)
                              * Math.Sin(delta_f)) * Math.Sin(0.3141592654 * t)
                             + (-0.0785398163 * x_f * Math.Pow(delta_f, 3f)
                                + (0.025 * t * x_f - 0.1570796326 * y_f + 0.2499999999 * x_f) * delta_f * delta_f
                                + ((-6.495605265E-14 * y_f + 1.411641382 * x_f) * t + 0.9999999996 * y_f - 11.81156088 * x_f) * delta_f
                                + (2.067615373E-13 * y_f - 4.746697039 * x_f) * t - 26.80622061 * y_f - 42.66342518 * x_f)
                             * Math.Cos(delta_f)
                             + (-0.0785398163 * y_f * Math.Pow(delta_f, 3f)
                                + (0.025 * t * y_f + 0.2499999999 * y_f + 0.1570796326 * x_f) * delta_f * delta_f
                                + ((1.411641382 * y_f + 6.495605265E-14 * x_f) * t - 11.81156088 * y_f - 0.9999999996 * x_f) * delta_f
                                + (-4.746697039 * y_f - 2.067615373E-13 * x_f) * t - 42.66342518 * y_f + 26.80622061 * x_f)
                             * Math.Sin(delta_f)) * Math.Cos(0.3141592654 * t)
                          + (((-0.0795774715 * x_f - 0.003926990818 * t * t * x_f) * delta_f * delta_f
                              + ((1.02032729E-14 * y_f - 0.22174011 * x_f) * t * t + 4.9348022 * t * x_f
                                 + 2.067615372E-13 * y_f - 4.493394079 * x_f) * delta_f
                              + (-3.247802635E-14 * y_f + 0.7456094275 * x_f) * t * t
                              + (9.8696044 * y_f + 15.70796327 * x_f) * t - 6.581424139E-13 * y_f + 15.10920594 * x_f)
                             * Math.Cos(delta_f)
                             + ((-0.003926990818 * t * t * y_f - 0.0795774715 * y_f) * delta_f * delta_f
                                + ((-0.22174011 * y_f - 1.02032729E-14 * x_f) * t * t + 4.9348022 * t * y_f
                                   - 4.493394079 * y_f - 2.067615372E-13 * x_f) * delta_f
                                + (0.7456094275 * y_f + 3.247802635E-14 * x_f) * t * t
                                + (15.70796327 * y_f - 9.8696044 * x_f) * t + 15.10920594 * y_f + 6.581424139E-13 * x_f)
                             * Math.Sin(delta_f)) * Math.Sin(0.3141592654 * t)
                          + (0.0001963495409 * t * t * Math.Pow(delta_f, 3f) * x_f
                             + ((-5.10163645E-16 * y_f + 0.0104620055 * x_f) * t * t - 0.24674011 * t * x_f) * delta_f * delta_f
                             + ((3.247802636E-15 * y_f - 0.07257150597 * x_f) * t * t
                                + (-0.49348022 * y_f - 1E-10 * x_f) * t + 1.748629063 * x_f) * delta_f
                             + (-5.169038436E-15 * y_f + 0.118667426 * x_f) * t * t
                             + (1.570796327 * y_f + 2.5 * x_f) * t - 4.543361661E-12 * y_f + 104.3035452 * x_f)
                          * Math.Cos(delta_f)
                          + (0.0001963495409 * t * t * y_f * Math.Pow(delta_f, 3f)
                             + ((0.0104620055 * y_f + 5.10163645E-16 * x_f) * t * t - 0.24674011 * t * y_f) * delta_f * delta_f
                             + ((-0.07257150597 * y_f - 3.247802636E-15 * x_f) * t * t
                                + (-1E-10 * y_f + 0.49348022 * x_f) * t + 1.748629063 * y_f) * delta_f
                             + (0.118667426 * y_f + 5.169038436E-15 * x_f) * t * t
                             + (2.5 * y_f - 1.570796327 * x_f) * t + 104.3035452 * y_f + 4.543361661E-12 * x_f)
                          * Math.Sin(delta_f)
                      ) / (3.141592654 * delta_f + 187.392088));
                // Depends on t only through the sine term, so u_2 repeats every 20 units of t
                // around the offset 10·(0.05·delta_f - 0.1591549431).
                u_2 = 10 * (0.05 * delta_f - 0.1591549431 - Math.Sin(0.3141592654 * t));
            }
            else {
                // Same polynomial as the branch above, multiplied by 50 / x_f, which is at most 1
                // here.
                u_1 = 50 / x_f * 1.5 * ((
                          ((15.70796326 * x_f * delta_f + 31.41592652 * y_f + 49.99999999 * x_f) * Math.Cos(delta_f)
                           + (15.70796326 * y_f * delta_f - 31.41592652 * x_f + 49.99999999 * y_f) * Math.Sin(delta_f))
                          * Math.Pow(Math.Cos(0.3141592654 * t), 3f)
                          + ((-1.59154943 * x_f * delta_f + 4.135230745E-12 * y_f - 94.93394077 * x_f) * Math.Cos(delta_f)
                             + (-1.59154943 * y_f * delta_f - 4.135230745E-12 * x_f - 94.93394077 * y_f) * Math.Sin(delta_f))
                          * Math.Pow(Math.Cos(0.3141592654 * t), 2f)
                          + (((2.356194489 * x_f * delta_f * delta_f
                               + (-0.4999999999 * t * x_f + 4.712388978 * y_f + 1E-09 * x_f) * delta_f
                               + (1.299121053E-12 * y_f - 29.82437709 * x_f) * t - 14.99999999 * y_f - 23.87324146 * x_f)
                              * Math.Cos(delta_f)
                              + (2.356194489 * y_f * delta_f * delta_f
                                 + (1E-09 * y_f - 4.712388978 * x_f - 0.4999999999 * t * y_f) * delta_f
                                 + (-29.82437709 * y_f - 1.299121053E-12 * x_f) * t - 23.87324146 * y_f + 14.99999999 * x_f)
                              * Math.Sin(delta_f)) * Math.Sin(0.3141592654 * t)
                             + (-0.0785398163 * x_f * Math.Pow(delta_f, 3f)
                                + (0.025 * t * x_f - 0.1570796326 * y_f + 0.2499999999 * x_f) * delta_f * delta_f
                                + ((-6.495605265E-14 * y_f + 1.411641382 * x_f) * t + 0.9999999996 * y_f - 11.81156088 * x_f) * delta_f
                                + (2.067615373E-13 * y_f - 4.746697039 * x_f) * t - 26.80622061 * y_f - 42.66342518 * x_f)
                             * Math.Cos(delta_f)
                             + (-0.0785398163 * y_f * Math.Pow(delta_f, 3f)
                                + (0.025 * t * y_f + 0.2499999999 * y_f + 0.1570796326 * x_f) * delta_f * delta_f
                                + ((1.411641382 * y_f + 6.495605265E-14 * x_f) * t - 11.81156088 * y_f - 0.9999999996 * x_f) * delta_f
                                + (-4.746697039 * y_f - 2.067615373E-13 * x_f) * t - 42.66342518 * y_f + 26.80622061 * x_f)
                             * Math.Sin(delta_f)) * Math.Cos(0.3141592654 * t)
                          + (((-0.0795774715 * x_f - 0.003926990818 * t * t * x_f) * delta_f * delta_f
                              + ((1.02032729E-14 * y_f - 0.22174011 * x_f) * t * t + 4.9348022 * t * x_f
                                 + 2.067615372E-13 * y_f - 4.493394079 * x_f) * delta_f
                              + (-3.247802635E-14 * y_f + 0.7456094275 * x_f) * t * t
                              + (9.8696044 * y_f + 15.70796327 * x_f) * t - 6.581424139E-13 * y_f + 15.10920594 * x_f)
                             * Math.Cos(delta_f)
                             + ((-0.003926990818 * t * t * y_f - 0.0795774715 * y_f) * delta_f * delta_f
                                + ((-0.22174011 * y_f - 1.02032729E-14 * x_f) * t * t + 4.9348022 * t * y_f
                                   - 4.493394079 * y_f - 2.067615372E-13 * x_f) * delta_f
                                + (0.7456094275 * y_f + 3.247802635E-14 * x_f) * t * t
                                + (15.70796327 * y_f - 9.8696044 * x_f) * t + 15.10920594 * y_f + 6.581424139E-13 * x_f)
                             * Math.Sin(delta_f)) * Math.Sin(0.3141592654 * t)
                          + (0.0001963495409 * t * t * Math.Pow(delta_f, 3f) * x_f
                             + ((-5.10163645E-16 * y_f + 0.0104620055 * x_f) * t * t - 0.24674011 * t * x_f) * delta_f * delta_f
                             + ((3.247802636E-15 * y_f - 0.07257150597 * x_f) * t * t
                                + (-0.49348022 * y_f - 1E-10 * x_f) * t + 1.748629063 * x_f) * delta_f
                             + (-5.169038436E-15 * y_f + 0.118667426 * x_f) * t * t
                             + (1.570796327 * y_f + 2.5 * x_f) * t - 4.543361661E-12 * y_f + 104.3035452 * x_f)
                          * Math.Cos(delta_f)
                          + (0.0001963495409 * t * t * y_f * Math.Pow(delta_f, 3f)
                             + ((0.0104620055 * y_f + 5.10163645E-16 * x_f) * t * t - 0.24674011 * t * y_f) * delta_f * delta_f
                             + ((-0.07257150597 * y_f - 3.247802636E-15 * x_f) * t * t
                                + (-1E-10 * y_f + 0.49348022 * x_f) * t + 1.748629063 * y_f) * delta_f
                             + (0.118667426 * y_f + 5.169038436E-15 * x_f) * t * t
                             + (2.5 * y_f - 1.570796327 * x_f) * t + 104.3035452 * y_f + 4.543361661E-12 * x_f)
                          * Math.Sin(delta_f)
                      ) / (3.141592654 * delta_f + 187.392088));
                // Scaled by the same 50 / x_f factor as u_1.
                u_2 = 50 / x_f * 10 * (0.05 * delta_f - 0.1591549431 - Math.Sin(0.3141592654 * t));
            }
        }
        // the case when desired IC speed is same to desired IC speed
        else if (Met == 2) {
            // Mode 2 turns at a constant heading rate, with delta reaching delta_f at t = 1.
            // Position follows three joined pieces in t (0 to 0.5, 0.5 to 1, and from 1 on), and
            // u_2 follows three constant segments.
            SliderValue = 0.2f;
            GraphTime = 0.005f;
            // Every formula in this mode divides by delta_f, so its magnitude is first raised to
            // at least 0.05.
            SwitchValue = 0.05;
            // Examples: 0.01 becomes 0.05, 0 becomes 0.05 because zero falls in this first range,
            // and -0.02 becomes -0.05. The static itself is changed, so the clamped value remains
            // for later calls and for any other reader.
            if (delta_f >= 0 && delta_f < SwitchValue) {
                delta_f = SwitchValue;
            }
            else if (delta_f > -SwitchValue && delta_f < 0){
                delta_f = -SwitchValue;
            }
            // Linear heading: at t = 1 delta equals delta_f in degrees.
            delta = 57.29577951308232 * delta_f * t;
            // Tilt is tied to heading at twice its size with opposite sign.
            alpha = -2 * delta;
            // First piece: both coordinates are a t² radius term and a t radius term rotated by
            // the angle delta_f·t. They share one bracket coefficient, which is divided by
            // Math.Cos(delta_f) and by delta_f.
            if (t >= 0 && t <0.5f) {
                x = -Math.Sin(delta_f * t) * -0.5 * delta_f * (1.999999999E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2) *
                                                                                x_f * delta_f - 5E+8 *
                                                                                Math.Sin(delta_f) * Math.Cos(delta_f) *
                                                                                y_f * delta_f +
                                                                                6.66666667E+8 * Math.Sin(delta_f) *
                                                                                Math.Cos(delta_f) * x_f -
                                                                                6.66666667E+8 *
                                                                                Math.Pow(Math.Cos(delta_f), 2) * y_f -
                                                                                5E+8 * x_f * delta_f) /
                                                                               Math.Cos(delta_f) / delta_f +
                                                                               2.666666667 * (x_f * Math.Sin(delta_f) -
                                                                                   y_f * Math.Cos(delta_f)) /
                                                                               delta_f) * t * t
                          + (1.999999999E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f -
                                               5E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * y_f * delta_f
                                               + 6.66666667E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * x_f -
                                               6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) * y_f - 5E+8 * x_f *
                                               delta_f) / Math.Cos(delta_f) / delta_f + 2.666666667 * (
                                                   x_f * Math.Sin(delta_f) - y_f * Math.Cos(delta_f))
                                     / delta_f) * t * Math.Cos(delta_f * t);
                y = (-0.5 * delta_f) *
                    (1.999999999E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2) *
                                       x_f * delta_f - 5E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) *
                                       y_f * delta_f + 6.66666667E+8 * Math.Sin(delta_f) *
                                       Math.Cos(delta_f) * x_f - 6.66666667E+8 *
                                       Math.Pow(Math.Cos(delta_f), 2) * y_f -
                                       5E+8 * x_f * delta_f) /
                     Math.Cos(delta_f) / delta_f + 2.666666667 *
                     (x_f * Math.Sin(delta_f) - y_f * Math.Cos(delta_f)) /
                     delta_f) * t * t * Math.Cos(delta_f * t) +
                    (1.999999999E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2) *
                                       x_f * delta_f - 5E+8 *
                                       Math.Sin(delta_f) * Math.Cos(delta_f) * y_f *
                                       delta_f + 6.66666667E+8 * Math.Sin(delta_f) *
                                       Math.Cos(delta_f) * x_f -
                                       6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) *
                                       y_f - 5E+8 * x_f * delta_f) /
                     Math.Cos(delta_f) / delta_f +
                     2.666666667 * (x_f * Math.Sin(delta_f) - y_f *
                                    Math.Cos(delta_f)) / delta_f) * t * Math.Sin(delta_f * t);
            }
            else if (t >= 0.5f && t < 1){
                // Second piece, for t from 0.5 up to 1: the radius terms become a full quadratic
                // in t with different multiples of the same bracket, so the path continues from
                // where the first piece ends.
                x = -Math.Sin(delta_f * t) * -0.5 *
                    (-5.999999999E-9 *
                     (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f -
                      5E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) *
                      y_f * delta_f + 6.66666667E+8 * Math.Sin(delta_f) *
                      Math.Cos(delta_f) * x_f - 6.66666667E+8 * Math.Pow(
                          Math.Cos(delta_f), 2) * y_f - 5E+8 * x_f * delta_f) /
                     Math.Cos(delta_f) / delta_f * t * t +
                     (7.999999997E-9 *
                      (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f -
                       5E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) *
                       y_f * delta_f + 6.66666667E+8 * Math.Sin(delta_f) *
                       Math.Cos(delta_f) * x_f - 6.66666667E+8 * Math.Pow(
                           Math.Cos(delta_f),
                           2) * y_f - 5E+8 * x_f * delta_f) / Math.Cos(delta_f) /
                      delta_f + 2.666666667 *
                      (x_f * Math.Sin(delta_f) - y_f * Math.Cos(delta_f)) / delta_f) * t
                     - 1.999999999E-9 *
                     (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f - 5E+8 *
                      Math.Sin(delta_f) * Math.Cos(delta_f) * y_f * delta_f +
                      6.66666667E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * x_f -
                      6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) * y_f - 5E+8 * x_f * delta_f) /
                     Math.Cos(delta_f) / delta_f - 0.6666666668 *
                     (x_f * Math.Sin(delta_f) - y_f * Math.Cos(delta_f)) / delta_f) * delta_f
                    + (-5.999999999E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f - 5E+8 *
                                          Math.Sin(delta_f) * Math.Cos(delta_f) * y_f * delta_f +
                                          6.66666667E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * x_f -
                                          6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) * y_f - 5E+8 * x_f *
                                          delta_f) / Math.Cos(delta_f) / delta_f * t +
                       3.999999999E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f - 5E+8 *
                                         Math.Sin(delta_f) * Math.Cos(delta_f) * y_f * delta_f +
                                         6.66666667E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * x_f -
                                         6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) * y_f -
                                         5E+8 * x_f * delta_f) / Math.Cos(delta_f) / delta_f + 1.333333334 *
                       (x_f * Math.Sin(delta_f) - y_f * Math.Cos(delta_f)) / delta_f) *
                    Math.Cos(delta_f * t);
                // y for the second piece. It uses the same coefficients as x, with the cosine and
                // sine of delta_f·t swapped, so the two must be kept in step.
                y =
                    -0.5 * (-5.999999999E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2) *
                                               x_f * delta_f - 5E+8 *
                                               Math.Sin(delta_f) * Math.Cos(delta_f) *
                                               y_f * delta_f + 6.66666667E+8 *
                                               Math.Sin(delta_f) * Math.Cos(delta_f) * x_f -
                                               6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) *
                                               y_f - 5E+8 * x_f * delta_f) /
                            Math.Cos(delta_f) / delta_f * t * t +
                            (7.999999997E-9 *
                             (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f - 5E+8 *
                              Math.Sin(delta_f) * Math.Cos(delta_f) * y_f * delta_f +
                              6.66666667E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * x_f -
                              6.66666667E+8 *
                              Math.Pow(Math.Cos(delta_f), 2) * y_f - 5E+8 * x_f * delta_f) /
                             Math.Cos(delta_f) /
                             delta_f + 2.666666667 * (x_f * Math.Sin(delta_f) - y_f *
                                                      Math.Cos(delta_f)) / delta_f) * t
                            - 1.999999999E-9 * (5E+8 *
                                                Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f -
                                                5E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * y_f *
                                                delta_f +
                                                6.66666667E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * x_f -
                                                6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) *
                                                y_f -
                                                5E+8 * x_f * delta_f) / Math.Cos(delta_f) / delta_f -
                            0.6666666668 *
                            (x_f * Math.Sin(delta_f) - y_f * Math.Cos(delta_f)) / delta_f) * delta_f *
                    Math.Cos(delta_f * t) + (-5.999999999E-9 * (5E+8 *
                                                                Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f -
                                                                5E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * y_f *
                                                                delta_f +
                                                                6.66666667E+8 * Math.Sin(delta_f) *
                                                                Math.Cos(delta_f) * x_f -
                                                                6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) * y_f -
                                                                5E+8 * x_f * delta_f) / Math.Cos(delta_f) /
                                                            delta_f * t + 3.999999999E-9 *
                                                            (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f -
                                                             5E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) *
                                                             y_f * delta_f + 6.66666667E+8 *
                                                             Math.Sin(delta_f) *
                                                             Math.Cos(delta_f) * x_f -
                                                             6.66666667E+8 * Math.Pow(
                                                                 Math.Cos(delta_f), 2) * y_f -
                                                             5E+8 * x_f *
                                                             delta_f) / Math.Cos(delta_f) /
                                                            delta_f + 1.333333334 * (
                                                                x_f * Math.Sin(delta_f) - y_f *
                                                                Math.Cos(delta_f)) / delta_f) *
                    Math.Sin(delta_f * t);
            }
            else if (t >= 1) {
                // Third piece, for t of 1 or more: the radius terms are linear in t. FixedUpdate
                // keeps calling this piece until the pose is within 0.05 of the target.
                x = -Math.Sin(delta_f * t) * -0.5 *
                    ((-4E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2)
                                             * x_f * delta_f - 5E+8 * Math.Sin(delta_f) *
                                             Math.Cos(delta_f) *
                                             y_f * delta_f + 6.66666667E+8 * Math.Sin(delta_f) *
                                             Math.Cos(delta_f) * x_f - 6.66666667E+8 * Math.Pow(
                                                 Math.Cos(delta_f),
                                                 2) * y_f - 5E+8 * x_f * delta_f) /
                                     Math.Cos(delta_f)
                                     / delta_f +
                                     2.666666667 * (x_f * Math.Sin(delta_f) - y_f *
                                                    Math.Cos(delta_f)) /
                                     delta_f) * t +
                     4E-9
                     * (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f - 5E+8 *
                        Math.Sin(delta_f) * Math.Cos(delta_f) * y_f * delta_f +
                        6.66666667E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * x_f -
                        6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) * y_f - 5E+8 * x_f * delta_f)
                     / Math.Cos(delta_f)
                     / delta_f - 0.6666666668 * (x_f * Math.Sin(delta_f) - y_f *
                                                 Math.Cos(delta_f)) /
                     delta_f) * delta_f +
                    (-2E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2)
                                            * x_f * delta_f - 5E+8 * Math.Sin(delta_f) *
                                            Math.Cos(delta_f) *
                                            y_f * delta_f + 6.66666667E+8 * Math.Sin(delta_f) *
                                            Math.Cos(delta_f) * x_f - 6.66666667E+8 * Math.Pow(
                                                Math.Cos(delta_f),
                                                2) * y_f - 5E+8 * x_f * delta_f) /
                                    Math.Cos(delta_f) / delta_f +
                                    1.333333334 * (x_f * Math.Sin(delta_f) - y_f *
                                                   Math.Cos(delta_f)) /
                                    delta_f) * Math.Cos(delta_f * t);
                // y for the third piece, built from the same two bracket combinations as the x
                // above.
                y = -0.5 * ((-4E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2)
                                                    * x_f * delta_f - 5E+8 * Math.Sin(delta_f) *
                                                    Math.Cos(delta_f) *
                                                    y_f * delta_f + 6.66666667E+8 * Math.Sin(delta_f) *
                                                    Math.Cos(delta_f) * x_f - 6.66666667E+8 * Math.Pow(
                                                        Math.Cos(delta_f),
                                                        2) * y_f - 5E+8 * x_f * delta_f) /
                                            Math.Cos(delta_f) / delta_f +
                                            2.666666667 * (x_f * Math.Sin(delta_f) - y_f *
                                                           Math.Cos(delta_f)) /
                                            delta_f) * t + 4E-9
                            * (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f - 5E+8 *
                               Math.Sin(delta_f) * Math.Cos(delta_f) * y_f * delta_f +
                               6.66666667E+8 * Math.Sin(delta_f) * Math.Cos(delta_f) * x_f -
                               6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) * y_f - 5E+8 * x_f * delta_f)
                            / Math.Cos(delta_f) / delta_f
                            - 0.6666666668 * (x_f * Math.Sin(delta_f) - y_f *
                                              Math.Cos(delta_f)) /
                            delta_f) * delta_f *
                    Math.Cos(delta_f * t) +
                    (-2E-9 * (5E+8 * Math.Pow(Math.Sin(delta_f), 2) * x_f * delta_f - 5E+8 *
                                             Math.Sin(delta_f) * Math.Cos(delta_f) *
                                             y_f * delta_f + 6.66666667E+8 * Math.Sin(delta_f) * Math.Cos(
                                                 delta_f) *
                                             x_f - 6.66666667E+8 * Math.Pow(Math.Cos(delta_f), 2) * y_f -
                                             5E+8 * x_f * delta_f) / Math.Cos(delta_f) / delta_f +
                        1.333333334 * (x_f * Math.Sin(delta_f) - y_f *
                                       Math.Cos(delta_f)) /
                        delta_f) * Math.Sin(delta_f * t);
            }
            else if (t < 0) {
                // Reached only for negative t. It puts the pose at the origin while heading and
                // tilt still follow delta_f·t.
                x = 0;
                y = 0;
            }
                    
            // Constant input equal to minus the (possibly clamped) goal heading.
            u_1 = -1  * delta_f;
            // First segment value. Like the two below, it is divided by delta_f, which the clamp
            // keeps at least 0.05 in size.
            u_21 = (float) (((-0.9999999999 * y_f * delta_f + 4.000000001 * x_f) * Math.Sin(delta_f)
                    + (-0.9999999999 * x_f * delta_f - 4.000000001 * y_f) * Math.Cos(delta_f))/ delta_f);
            // Second segment value, built from the same x_f, y_f and delta_f terms with different
            // weights.
            u_22 = (float) (((3 * x_f * delta_f + 4.000000001 * y_f) * Math.Cos(delta_f)
                   + (3 * y_f * delta_f - 4.000000001 * x_f) * Math.Sin(delta_f)) / delta_f);
            // Third segment value: 1.3 times the mean of the first two expressions. For example,
            // segment values of 2 and -6 give 1.3·(-4)/2 = -2.6.
            u_23 =(float) (1.3*(((-0.9999999999 * y_f * delta_f + 4.000000001 * x_f) * Math.Sin(delta_f)
                      + (-0.9999999999 * x_f * delta_f - 4.000000001 * y_f) * Math.Cos(delta_f)) / delta_f
                     + ((3 * x_f * delta_f + 4.000000001 * y_f) * Math.Cos(delta_f) + (3 * y_f * delta_f - 4.000000001 * x_f)
                        * Math.Sin(delta_f)) / delta_f)/2);
            // Largest magnitude of the three. With 2, -6 and -2.6 it is 6.
            scaler = Math.Max(Math.Max(Math.Abs(u_21), Math.Abs(u_22)),Math.Abs(u_23));
            // u_2 steps through the three segments as t crosses 0.33 and 0.66. With scaler 6, the
            // values 2, -6 and -2.6 are plotted as 40, -120 and -52. For t of 1 or more no segment
            // matches, and u_2 keeps its last value.
            if (t >= 0 && t < 0.33) {
                u_2 = MaxValGraph / scaler * u_21;
            }
            else if (t >= 0.33 && t < 0.66)
            {
                u_2 = MaxValGraph/scaler * u_22;
            }
            else if (t >= 0.66 && t < 1) {
                u_2 = MaxValGraph / scaler * u_23;
            }
        }
        else if (Met == 3) {
                    // Mode 3 replays fixed polynomial trajectories over t from 0 to 1 at a slow
                    // rate. None of the targets are read, and stopping depends on t alone.
                    SliderValue =0.06f;
                    GraphTime = 0.02f;
            // Numerical Pose
            x = Math.Pow(t, 6) * 62.16554036361618 + Math.Pow(t, 5) * 82.52468311076058
                + Math.Pow(t, 4) * -85.52587607630862 + Math.Pow(t, 3) * -248.07629651137194
                + t * t * 216.6052126517557 + t * 32.30673646154758;
            // Degree-18 polynomial whose lowest term is t³, so y, its slope and its curvature are
            // all zero at t = 0.
            y = Math.Pow(t, 18) * 27570.104896884084 + Math.Pow(t, 17) * 66176.71805110922
                + Math.Pow(t, 16) * -163625.64486695363 + Math.Pow(t, 15) * -395054.12895038724
                + Math.Pow(t, 14) * 449891.6061465641 + Math.Pow(t, 13) * 1212789.0857284341
                + Math.Pow(t, 12) * -1222539.2833348776 + Math.Pow(t, 11) * -1670974.8555250943
                + Math.Pow(t, 10) * 1982115.1390507144 + Math.Pow(t, 9) * 1536086.0145686339
                + Math.Pow(t, 8) * -3411146.647370721 + Math.Pow(t, 7) * 2022320.906424396
                + Math.Pow(t, 6) * -418527.90167354975 + Math.Pow(t, 5) * -31570.02097832222
                + Math.Pow(t, 4) * 15322.471190874956 + Math.Pow(t, 3) * 1246.436642294976;
            // Heading is the arctangent of a degree-12 polynomial q(t) with no term below t². This
            // makes the start heading 0, and later headings stay inside (-90, 90) degrees.
            delta = 57.29577951308232 * Math.Atan(Math.Pow(t, 12) * 1330.4849311510268
                                         + Math.Pow(t, 11) * 1544.3040385001348
                                         + Math.Pow(t, 10) * -7507.006698407256
                                         + Math.Pow(t, 9) * -3511.4524755911925
                                         + Math.Pow(t, 8) * 15421.599610931551
                                         + Math.Pow(t, 7) * 5101.275581399984
                                         + Math.Pow(t, 6) * -29251.72600169039
                                         + Math.Pow(t, 5) * 23258.632101894364
                                         + Math.Pow(t, 4) * -6846.934494404946
                                         + Math.Pow(t, 3) * 345.0794364927797 + t * t * 115.74396972394796);
            // The factor (q² + 1) to the power -1.5 equals cos(atan q) cubed. It is the same form
            // as mode 0's tilt, applied to a degree-6 polynomial times 7 and to the q(t) used for
            // delta.
            alpha = -57.29577951308232 * Math.Atan(7 * (Math.Pow(t, 6) * 42.804580266456554 + Math.Pow(t, 5) * -1.8092222889711131
                                                  + Math.Pow(t, 4) * -160.0027449429224
                                                  + Math.Pow(t, 3) * 176.02268182002015
                                                  + t * t * -64.03775259035598
                                                  + t * 7.1653148786297125) * Math.Pow(
                                        Math.Pow(Math.Pow(t, 12) * 1330.4849311510268
                                                 + Math.Pow(t, 11) * 1544.3040385001348
                                                 + Math.Pow(t, 10) * -7507.006698407256
                                                 + Math.Pow(t, 9) * -3511.4524755911925
                                                 + Math.Pow(t, 8) * 15421.599610931551
                                                 + Math.Pow(t, 7) * 5101.275581399984
                                                 + Math.Pow(t, 6) * -29251.72600169039
                                                 + Math.Pow(t, 5) * 23258.632101894364
                                                 + Math.Pow(t, 4) * -6846.934494404946
                                                 + Math.Pow(t, 3) * 345.0794364927797 +
                                                 t * t * 115.74396972394796, 2) + 1, -1.5));
            // Degree-5 polynomial input. At t = 0 it equals its constant term, about 32.31.
            u_1 = 335.6935288069509 * Math.Pow(t, 5) + 412.623836756129 * Math.Pow(t, 4)
                  - 342.103175697289 * Math.Pow(t, 3) - 744.229350048978 * Math.Pow(t, 2)
                  + 433.210561639808 * t + 32.3067274719344;
            // Degree-5 polynomial input. At t = 0 it equals its constant term, about 7.17.
            u_2 = 231.14463834156658 * Math.Pow(t, 5) - 9.04587437211925 * Math.Pow(t, 4)
                  - 640.011162284174 * Math.Pow(t, 3) + 528.068101911406 * Math.Pow(t, 2)
                  - 128.075511485234 * t + 7.16531503796079;

        }
    }
}
