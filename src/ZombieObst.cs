/*
 * Steers a zombie sideways around obstacles each frame by casting forward rays from pairs of probe
 * transforms and passing a side to ZombieController.OffsetPos. The wide pair is tried first. When
 * both of its rays hit, the small pair is tried at 1.4 units; when both of those hit too, the big
 * pair decides by comparing hit distances.
 */
using UnityEngine;

public class ZombieObst : MonoBehaviour
{
    public ZombieController zc;
    public Transform leftRay;
    public Transform rightRay;
    public Transform rightBigRay;
    public Transform leftBigRay;
    public Transform rightSmallRay;
    public Transform leftSmallRay;

    public int mode;

    public void Update()
    {
        RaycastHit hit;
        bool left = false;
        bool right = false;
        int dir = 0;

        // dir -1 from a left hit moves the zombie toward positive local x through OffsetPos, and 1
        // toward negative; a right hit overrides a left one.
        if (Physics.Raycast(leftRay.position, leftRay.TransformDirection(Vector3.forward), out hit, 1.0f))
        {
            left = true;
            dir = -1;
            mode = 1;
        }

        if (Physics.Raycast(rightRay.position, rightRay.TransformDirection(Vector3.forward), out hit, 1.0f))
        {
            right = true;
            dir = 1;
            mode = 2;
        }


        if (right && left)
        { 
            mode = 3;
            left = false;
            right = false;
            dir = 0;

            if (Physics.Raycast(leftSmallRay.position, leftSmallRay.TransformDirection(Vector3.forward), out hit, 1.4f))
            {
                left = true;
                dir = -1;
            }

            if (Physics.Raycast(rightSmallRay.position, rightSmallRay.TransformDirection(Vector3.forward), out hit, 1.4f))
            {
                right = true;
                dir = 1;
            }

            zc.animator.SetBool("Idle", false);

            if (right && left)
            {
                mode = 4;
                left = false;
                right = false;
                dir = 0;
                float dist1 = 0;
                float dist2 = 0;

                if (Physics.Raycast(leftBigRay.position,leftBigRay.TransformDirection(Vector3.forward), out hit, 1.0f))
                {
                    left = true;
                    dir = -1;
                    dist1 = hit.distance;
                }

                if (Physics.Raycast(rightBigRay.position, rightBigRay.TransformDirection(Vector3.forward), out hit, 1.0f))
                {
                    right = true;
                    dir = 1;
                    dist2 = hit.distance;
                }

                // A missed ray leaves its distance at 0, so a lone left hit gives -1, no hits give
                // 1, and two hits give -1 only when the left obstacle is farther.
                if (dist1 > dist2)
                    dir = -1;
                else
                    dir = 1;
            }
        }
        else
        {
            zc.animator.SetBool("Idle", false);
            // mode ends as 6 whenever the wide rays do not both hit, replacing any 1 or 2 set
            // above.
            mode = 6;
        }

        zc.OffsetPos(dir);
	}
}
