/*
 * Each frame places the main camera on a circle around the vertical axis, set by an angle, height
 * and radius, and aims it at a target point. SetP sets the resting view; SetA starts a timed blend
 * toward another view, weighted by tM.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{

    public float camSpeed = 8.0f;
    private float camPTargetAngle = 0.0f;
    private float camPTargetY = 0.0f;
    private Vector3 camPTarget = Vector3.zero;
    private float camPRadius = 20;
    private float camAltTargetTime = 0.0f;
    private float camAltDuration = 1.0f;
    private int camAltType = 0;
    private Vector3 camAltTarget = Vector3.zero;
    private float camAltTargetAngle = 0.0f;
    private float camAltTargetY = 0.0f;
    private float camAltRadius = 15;
    void Start()
    {

    }


    /// <summary>
    /// Angles above 180 are shifted down by 360, e.g. 270 becomes -90, so Update lerps between
    /// values in one range.
    /// </summary>
    public void SetP(Vector3 cT, float cA, float cY)
    {
        camPTarget = cT;
        camPTargetAngle = cA;
        if (camPTargetAngle > 180)
            camPTargetAngle -= 360.0f;
        camPTargetY = cY;
    }
    public void SetA(float aA, float aY, float aTime = 1.0f, float aR = 15, int aType = 0)
    {
        camAltTargetAngle = aA;
        if (camAltTargetAngle > 180)
            camAltTargetAngle -= 360.0f;

        float X = Mathf.Cos(camAltTargetAngle * Mathf.Deg2Rad);
        float Z = Mathf.Sin(camAltTargetAngle * Mathf.Deg2Rad);
        // The look-at point uses the same circle formula as the camera position, at fixed radius
        // 8.7 and half a unit below the height.
        camAltTarget = new Vector3(Z * -8.7f, aY - 0.5f, X * 8.7f);
        camAltTargetY = aY;
        camAltTargetTime = aTime;
        // The full duration is kept so that camAltTargetTime / camAltDuration runs from 1 down
        // to 0 during the blend.
        camAltDuration = aTime;
        camAltType = aType;
        camAltRadius = aR;
    }
    void Update()
    {
        Vector3 tPos = camPTarget;
        float tAngle = camPTargetAngle;
        float tY = camPTargetY;
        float tRadius = camPRadius;

        float tM = 0.0f;
        if (camAltTargetTime > 0)
        {
            float speedMulti = 1.0f;
            camAltTargetTime -= Time.deltaTime;
            // Type 1 undoes the overshoot instead of stopping, so the timer stays just above zero
            // and the alternate view holds.
            if (camAltTargetTime < 0)
            {
                if (camAltType == 1)
                    camAltTargetTime += Time.deltaTime;
                else
                    camAltTargetTime = 0;
            }
            if (camAltType == 0)
            {
                // The timer ratio runs 1 to 0, so tM goes 0, up to 1 at halfway, back to 0: visit
                // and return.
                tM = (Mathf.Cos((camAltTargetTime / camAltDuration) * Mathf.PI * 2.0f) - 1.0f) / -2.0f;
                speedMulti = 0.8f;
            }
            if (camAltType == 1)
            {
                // Starts at cos(π) = -1; Lerp and Slerp clamp it to 0, so the move only begins
                // halfway and ends at full weight.
                tM = Mathf.Cos((camAltTargetTime / camAltDuration) * Mathf.PI);
            }

            if (camAltType == 2)
            {
                float tTM = camAltTargetTime / camAltDuration;
                // Ratio above 0.75 maps to 1..0.5, 0.25 to 0.75 holds 0.5, below 0.25 maps to
                // 0.5..0: ease in, hold the alternate view, ease out.
                if (tTM < 0.25f)
                    tTM *= 2.0f;
                else if (tTM < 0.75f)
                    tTM = 0.5f;
                else
                    tTM = 1.0f - (1.0f - tTM) * 2.0f;
                tM = (Mathf.Cos(tTM * Mathf.PI * 2.0f) - 1.0f) / -2.0f;
            }

            tPos = Vector3.Slerp(camPTarget, camAltTarget, tM);
            tAngle = Mathf.Lerp(camPTargetAngle, camAltTargetAngle, tM * speedMulti);
            tY = Mathf.Lerp(camPTargetY, camAltTargetY, tM * speedMulti);
            tRadius = Mathf.Lerp(camPRadius, camAltRadius, tM);
        }

        float X = Mathf.Cos(tAngle * Mathf.Deg2Rad);
        float Z = Mathf.Sin(tAngle * Mathf.Deg2Rad);
        Vector3 nPos = new Vector3(Z * -tRadius, tY, X * tRadius);
        Camera.main.transform.position = nPos;
        Vector3 tView = tPos - Camera.main.transform.position;
        Camera.main.transform.forward = tView;
    }
}
