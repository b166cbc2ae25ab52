/*
 * Checks the listed players each frame. Once every one of them has been Dead for more than five
 * seconds it loads GameOVer, and Escape loads MainMenu at any time.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public List<GameObject> players;
    private float endTime;
    // Update is called once per frame
    void Update()
    {
        int deadCount = 0;
        foreach (GameObject player in players)
        {
            if (player.GetComponent<Animator>().GetBool("Dead"))
            {
                deadCount++;
            }
        }

        if (players.Count == deadCount)
        {
            if ((Time.time - endTime) > 5)
            {
                Application.LoadLevel("GameOVer");
            }
        }
        else
        {
            // endTime holds the last frame in which someone was alive, so the five seconds count
            // from the moment the final player died.
            endTime = Time.time;
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }

    }
}
