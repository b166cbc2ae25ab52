using UnityEngine;
using UnityEngine.UI;

public class ScriptLifeBar : MonoBehaviour {
    public Transform greenBar;
    public float life;
	// Use this for initialization
	void Start () {
        // life is the bar's y scale, the one Hit shrinks.
        life = greenBar.localScale.y;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Hit(float value)
    {
        float green = 0;
        // Life never goes below 0: a 0.1 hit on 0.05 leaves 0.
        if (greenBar.localScale.y-value > 0)
        {
            green = greenBar.localScale.y - value;
        }
        greenBar.localScale = new Vector3(greenBar.localScale.x, green, greenBar.localScale.z);
        life = green;
    }
}
