/*
 * Moves this object forward or back along the main camera's facing, flattened to the ground plane.
 */
using UnityEngine;

public class PlaterMove_PC : MonoBehaviour
{
    Transform cameraTransform;

    private float moveSpeed = 5;

    void Start()
    {
        cameraTransform = GameObject.FindWithTag("MainCamera").GetComponent<Transform>();

        if (cameraTransform != null)
        {
            Debug.Log("got it");
        }
    }

    void Update()
    {
        float f = Input.GetAxis("Vertical");

        Vector3 dir = new Vector3(0, 0, f);

        dir = cameraTransform.TransformDirection(dir);
        dir.y = 0;
        // After flattening, normalizing gives unit length, so any nonzero axis input moves at full
        // moveSpeed.
        dir.Normalize();

        dir *= moveSpeed;

        transform.position += dir * Time.deltaTime;
    }
}
