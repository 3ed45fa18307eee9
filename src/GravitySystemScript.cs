/*
 * While another collider tagged "Helper" stays in this object's trigger, each physics step
 * measures that collider's orientation in three passes. Each pass turns an angle between two axes
 * into a value in 0..360 and splits it by quadrant into two components, each between -9 and 9. The
 * first two passes' results are then applied to this object's Rigidbody as acceleration.
 */
using UnityEngine;

public class GravitySystemScript : MonoBehaviour
{
    float angle;
    Vector3 objFwd;
    float angleA;
    float angleB;
    float sign;
    /// <summary>
    /// Components start at 0.0001; the quadrant branches in OnTriggerStay overwrite x1, x2, y1, y2,
    /// z1 and z2.
    /// </summary>
    float x = 0.0001f;
    float x1 = 0.0001f;
    float x2 = 0.0001f;
    float y = 0.0001f;
    float y1 = 0.0001f;
    float y2 = 0.0001f;
    float y3 = 0.0001f;
    float z = 0.0001f;
    float z1 = 0.0001f;
    float z2 = 0.0001f;
    void Start()
    {
    }

    void Update()
    {
        
    }
    void OnTriggerStay(Collider other)
    {        
        // These are zeroed on every call; x1, z1, x2 and z2 are not reset and keep their last
        // values until a quadrant branch overwrites them.
        x = 0;
        y1 = 0;
        y2 = 0;
        z = 0;

        // Colliders with any other tag get only the resets above and receive no force.
        if (other.tag.Equals("Helper"))
        {
            objFwd = other.transform.forward;
            // Vector3.Angle gives only 0..180, and the sign of the cross product's y (Mathf.Sign
            // yields 1 for 0) tells turning left from turning right, giving -180..180.
            angleA = Vector3.Angle(objFwd, Vector3.forward);
            sign = Mathf.Sign(Vector3.Cross(objFwd, Vector3.forward).y);
            angle = angleA * sign;

            // A negative quaternion w mirrors the angle, e.g. -30 becomes 390 here and 30 after
            // the wrap below.
            if (other.transform.localRotation.w<0)
            {
                angle = 360 - angle;
            }

            // After the mirror the angle lies in -180..540, so a single add or subtract of 360
            // brings it into 0..360.
            if (angle >= 360)
                angle -= 360;
            else if (angle < 0)
                angle += 360;

            // A triangle mapping: y1 runs from -9 at 0 through 9 at 180 back to -9 at 360, and z1
            // runs 0, -9, 0, 9, 0 at 0, 90, 180, 270 and 360; e.g. 45 gives y1 = -4.5 and z1 =
            // -4.5.
            if (angle >=0 && angle <= 90)
            {
                y1 = (angle - 90) / 10;
                z1 = (-angle) / 10;
            }
            else if (angle >90 && angle <=180)
            {
                y1 = (angle - 90) / 10;
                z1 = (angle - 180) / 10;
            }

            else if (angle > 180 && angle <= 270)
            {
                y1 = (270 - angle) / 10;
                z1 = (angle - 180) / 10;
            }

            else if (angle > 270 && angle <= 360)
            {
                y1 = (270 - angle) / 10;
                z1 = (360-angle) / 10;
            }

            // Second pass measures the right axis the same way and feeds y2 and x1; a roll turns
            // it about the forward axis, so the cross product's z tells the two roll directions
            // apart.
            objFwd = other.transform.right;
            angleA = Vector3.Angle(objFwd, Vector3.right);
            sign = Mathf.Sign(Vector3.Cross(objFwd, Vector3.right).z);
            angle = angleA * sign;

            if (other.transform.localRotation.w < 0)
            {
                angle = 360 - angle;
            }

            if (angle >= 360)
                angle -= 360;
            else if (angle < 0)
                angle += 360;

            // This uses the same quadrant rule, e.g. 270 gives y2 = 0 and x1 = 9.
            if (angle >= 0 && angle <= 90)
            {
                y2 = (angle - 90) / 10;
                x1 = (-angle) / 10;

            }
            else if (angle > 90 && angle <= 180)
            {
                y2 = (angle - 90) / 10;
                x1 = (angle-180) / 10;
            }

            else if (angle > 180 && angle <= 270)
            {
                y2 = (270 - angle) / 10;
                x1 = (angle-180)/ 10;
            }

            else if (angle > 270 && angle <= 360)
            {
                y2 = (270 - angle) / 10;
                x1 = (360-angle) / 10;
            }

            // The third pass compares the right axis with world up, so a level right axis gives
            // angleA = 90, and it fills x2 and z2 by the same quadrant rule.
            objFwd = other.transform.right ;
            angleA = Vector3.Angle(objFwd, Vector3.up);            
            sign = Mathf.Sign(Vector3.Cross(objFwd, Vector3.forward).y);
            angle = angleA * sign;

            if (other.transform.localRotation.w < 0)
            {
                angle = 360 - angle;
            }

            if (angle > 360)
                angle -= 360;
            else if (angle < 0)
                angle += 360;
            
            if (angle >=0 && angle <= 90)
            {
                x2 = (angle - 90) / 10;
                z2 = (-angle) / 10;
            }
            else if (angle >90 && angle <= 180)
            {
                x2 = (angle-90)/ 10;
                z2 = (angle - 180) / 10;
                
            }
            else if (angle > 180 && angle <= 270)
            {
                x2 = (270 - angle) / 10;
                z2 = (angle-180)/10;

            }
            else if (angle > 270 && angle <= 360)
            {
                x2 = (270 - angle) / 10;
                z2 = (360 - angle) / 10;
            }



            // Acceleration mode ignores mass; the vertical part sums two passes, so it spans
            // -18..18.
            GetComponent<Rigidbody>().AddForce(x1, y1+y2, z1, ForceMode.Acceleration);
        }
    }
}
