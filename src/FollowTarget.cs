using UnityEngine;

public class FollowTarget : MonoBehaviour {

    public Transform target;
    public bool startFollow = false;
    // Update is called once per frame
    void Update () {
        if (startFollow)
        {
            // Camera stays 2.5 units ahead of the target, at y 0 and z -10; target must be set
            // before startFollow is turned on.
            transform.position = new Vector3(target.position.x + 2.5f, 0, -10);
        }
    }
}
