/*
 * Once started, moves the object right at a constant speed and deactivates it after it travels
 * maxX past startX; StartMove puts it back at startX and restarts the run.
 */
using UnityEngine;

public class MoveControl : MonoBehaviour
{
    public bool isNeedMove = false;
    public float startX;
    public float maxX = 200;
    public float time = 1f;
    private float speed;
    void Start() 
    {
        startX = gameObject.transform.position.x;

        // Units per second chosen so that maxX is covered in time seconds, for example 200 / 1 =
        // 200.
        speed = maxX / time;
    }

    void Update()
    {
        if (isNeedMove)
        {
              transform.position = new Vector3(transform.position.x + Time.deltaTime * speed, transform.position.y, transform.position.z);

            if (gameObject.transform.position.x - startX > maxX)
            {
                isNeedMove = false;
                gameObject.SetActive(false);
            }
        }
    }

    public void StartMove()
    {
        gameObject.SetActive(true);
        isNeedMove = true;
        transform.position = new Vector3(startX, transform.position.y, transform.position.z);
    }
}
