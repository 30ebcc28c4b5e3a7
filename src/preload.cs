/*
 * Simulated loading bar: from one second after start, fill lights one bar sprite per second. Once
 * five are lit, Update cancels the repeat and loads Intro, so bars needs at least five entries.
 */
using UnityEngine;

public class preload : MonoBehaviour {

    public SpriteRenderer[] bars;
    public bool finished;
    public int count;
	// Use this for initialization
	void Start () {
        count = 0;
	InvokeRepeating("fill", 1f, 1f);
	
	}
	
	// Update is called once per frame
	void Update () {
        if (count == 5)
        {
            finished = true;
            CancelInvoke("fill");
            Application.LoadLevel("Intro");
            
        }
	
	}
    void fill()
    {
        if (!finished)
        {
            bars[count].enabled = true;
            count++;
        }
      
    }
}
