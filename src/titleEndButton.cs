using UnityEngine;

/// <summary>
/// Quits the application when the title's end button is used.
/// </summary>
public class titleEndButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Application.Quit has no effect in the editor.
	/// </summary>
	public void GameEnd(){
        Application.Quit();
        Debug.Log("call");
	
	}
}
