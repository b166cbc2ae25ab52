/*
 * Shows two markers while a Player is inside this trigger and parks them far off at x 300000
 * otherwise. While they are shown, Time.time % 1 makes one bob in y and the other slide in x.
 */
using UnityEngine;

public class DesicionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    public Transform target1;
    public Transform target2;
    private bool show;
	// Update is called once per frame
	void Update () {
        if (show)
        {
            target1.position = new Vector3(59.3539f, -0.3552113f + Time.time % 1, 10.71993f);
            target2.position = new Vector3(69.41f + Time.time % 1, -0.36f, 8.6f);
        }
        else
        {
            target1.position = new Vector3(300000, -0.3552113f, 10.71993f);
            target2.position = new Vector3(300000, -0.3552113f, 10.71993f);
        }
	}

    /// <summary>
    /// OnTriggerStay fires every physics step, so show becomes true again after one player leaves
    /// while another stays inside.
    /// </summary>
    void OnTriggerStay(Collider coll)
    {
        if (coll.tag == "Player")
        {
            show = true;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "Player")
        {
            show = false;
        }
    }
}
