using UnityEngine;

public class RandomRotation : MonoBehaviour
{
    public float speed;
    private Vector3 axis;

    // Use this for initialization
    void Start( )
    {
        // A zero axis is rejected because normalizing it leaves no rotation. z is fixed at 0, so
        // the axis lies in the XY plane.
        do
        {
            axis = new Vector3(Random.Range(1f, -1f), Random.Range(1f, -1f), 0);
        }
        while (axis == Vector3.zero);
        axis = Vector3.Normalize(axis);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(axis * speed * Time.deltaTime);
    }
}
