/*
 * Keeps a static handle to the camera and eases it upward when Player lands in a scored bowl.
 * MoveCameraUp keeps x and z and lerps y to the target over one second.
 */
using UnityEngine;
using System.Collections;

public class MainCamera : MonoBehaviour
{
    public static MainCamera instance;
    public Transform bird;

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if(Player.instance!= null)
        {
            float clampValue = Mathf.Clamp(bird.position.y, 0 , Mathf.Infinity);
        }
    }

    IEnumerator MoveCamera(Vector3 fromPos, Vector3 targetPos, float time)
    {
        float t = 0.0f;
        float rate = 1.0f / time;

        // t grows by deltaTime / time each frame, so it passes 1 after about `time` seconds. Lerp
        // clamps t, so the last step lands exactly on targetPos.
        while (t < 1)
        {
            t += rate * Time.deltaTime;
            transform.position = Vector3.Lerp(fromPos, targetPos, t);
            yield return 0;
        }
    }

    public void MoveCameraUp(float y)
    {
        Vector3 pos = transform.position;
        pos.y = y;

        StartCoroutine(MoveCamera(transform.position, pos, 1.0f));
    }
}
