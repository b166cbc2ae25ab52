/*
 * Keeps the camera's x on the two targets each frame: on their midpoint while both live, and on
 * the survivor alone once one Animator reports Dead, while y and z stay unchanged.
 */
using UnityEngine;

public class CameraView : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(target.GetComponent<Animator>().GetBool("Dead"))
        {
            camera.transform.position = new Vector3(target2.position.x, camera.transform.position.y, camera.transform.position.z);
        }
        else if (target2.GetComponent<Animator>().GetBool("Dead"))
        {
            camera.transform.position = new Vector3(target.position.x, camera.transform.position.y, camera.transform.position.z);
        }
        else
        {
            // Example: targets at x 4 and 10 put the camera at x 7.
            camera.transform.position = new Vector3((target.position.x + target2.position.x) / 2, camera.transform.position.y, camera.transform.position.z);
        }
	}
    public Transform target;
    public Transform target2;
}
