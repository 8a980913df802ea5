/*
 * Pans a camera over the ground plane while buttons are held. Each _Start method sets a flag and
 * each _Stop method clears it. Update moves the camera cameraSpeed units per frame along each
 * flagged axis. Two fixed poses can be set at any time.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public GameObject camera;

    public float cameraSpeed;
    public float cameraLockX;
    /// <summary>
    /// Bounds the Z axis, not Y, to plus or minus cameraLockY.
    /// </summary>
    public float cameraLockY;

    bool mvL, mvR, mvU, mvD;
    // Start is called before the first frame update
    void Start()
    {
        mvL = false;
        mvR = false;
        mvU = false;
        mvD = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(mvL)
        {
            // The bound is checked before the step, so the camera can pass it by up to one step:
            // lock 10, speed 3 and x 9 give x 12.
            if(camera.transform.position.x > -cameraLockX)
            {
                // Movement is per frame and not scaled by time, so the pan speed depends on the
                // frame rate.
                camera.transform.position += new Vector3(-cameraSpeed, 0.0f, 0.0f);
            }
        }
        if (mvR)
        {
            if (camera.transform.position.x < cameraLockX)
            {
                camera.transform.position += new Vector3(cameraSpeed, 0.0f, 0.0f);
            }
        }
        if (mvU)
        {
            if (camera.transform.position.z < cameraLockY)
            {
                camera.transform.position += new Vector3(0.0f, 0.0f, cameraSpeed);
            }
        }
        if (mvD)
        {
            if (camera.transform.position.z > -cameraLockY)
            {
                camera.transform.position += new Vector3(0.0f, 0.0f, -cameraSpeed);
            }
        }
    }

    public void ResetCamera()
    {
        camera.transform.position = new Vector3(0.0f, 7.0f, -10.0f);
        camera.transform.rotation = Quaternion.Euler(45.0f, 0.0f, 0.0f);
    }

    public void CreationCamera()
    {
        camera.transform.position = new Vector3(35.0f,4.8f,-91.0f);
        camera.transform.rotation = Quaternion.Euler(30.0f, 0.0f, 0.0f);
    }

    public void MoveCameraLeft_Start()
    {
        Debug.Log("Camera is moving left");
        mvL = true;
    }

    public void MoveCameraLeft_Stop()
    {
        Debug.Log("Camera is not moving left");
        mvL = false;
    }

    public void MoveCameraRight_Start()
    {
        mvR = true;
    }

    public void MoveCameraRight_Stop()
    {
        mvR = false;
    }

    public void MoveCameraUp_Start()
    {
        mvU = true;
    }

    public void MoveCameraUp_Stop()
    {
        mvU = false;
    }

    public void MoveCameraDown_Start()
    {
        mvD = true;
    }

    public void MoveCameraDown_Stop()
    {
        mvD = false;
    }
}
