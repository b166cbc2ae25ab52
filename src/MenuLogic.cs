using UnityEngine;

public class MenuLogic : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartGame()
    {
        // Scene names here must match the build's scene list exactly.
        Application.LoadLevel("first");
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void GoToMenu()
    {
        Application.LoadLevel("MainMenu");
    }

    public void StartCredits()
    {
        Application.LoadLevel("Credits");
    }
}
