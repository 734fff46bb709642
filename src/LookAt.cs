/*
 * Keeps this object facing its target every frame, rolling with it through the target's up vector.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform target;
    
    private Transform myTransform;
    private Transform targetTransform;

    void Start()
    {
        myTransform = transform;
        // The target must be assigned before Start runs, or this line throws.
        targetTransform = target.transform;
    }

    void Update()
    {
        myTransform.LookAt( target, targetTransform.up );
    }
}
