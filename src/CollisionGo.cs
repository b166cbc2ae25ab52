/*
 * Scrolls the players and camera to the next area once a Player enters this trigger. A
 * Side1-tagged trigger moves everyone along +z and a Side2-tagged one along +x. OnTriggerEnter
 * only sets a flag. Update then moves each player and the camera every frame until the camera
 * passes its limit, places the scenario and clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;


public class CollisionGo : MonoBehaviour {
    private bool upChoice, rightChoice;
	// Use this for initialization
	void Start () {
        
		
	}
	
    public List<GameObject> players;
    public Transform camera;
    public Transform scenario;
    // Update is called once per frame
	void Update () {
        if (upChoice)
        {
            if (camera.position.z < 12.5)
            {
                foreach (GameObject player in players)
                {
                    player.GetComponent<CharacterController>().Move(new Vector3(0, 0, Time.deltaTime * 10));
                    // This sits inside the loop, so the camera advances 5 units per second for
                    // each listed player. With two players it keeps pace with the 10 units per
                    // second they move.
                    camera.position += new Vector3(0, 0, Time.deltaTime * 5);
                }
            }
            else
            {
                scenario.position = new Vector3(78, scenario.position.y, 35);
                upChoice = false;
            }
        }
        else if(rightChoice)
        {
            if (camera.position.x < 81)
            {
                foreach (GameObject player in players)
                {
                    player.GetComponent<CharacterController>().Move(new Vector3(Time.deltaTime * 10, 0, 0));
                    camera.position += new Vector3(Time.deltaTime * 5, 0, 0);
                }
            }
            else
            {
                scenario.position = new Vector3(92.3f, scenario.position.y, 5.4f);
                rightChoice = false;
            }
        }
	}


    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Player" && tag == "Side1")
        {
            upChoice = true;
        }
        if (coll.tag == "Player" && tag == "Side2")
        {
            rightChoice = true;
        }
    }
}
