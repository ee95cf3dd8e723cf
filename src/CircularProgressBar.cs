using UnityEngine;

public class CircularProgressBar : MonoBehaviour {

	public UISprite child;
	public UISprite parent;


	// Use this for initialization
	void Start () {
		child.color = Color.green;


	}
	
	// Update is called once per frame
	void Update () {

		// The child copies the parent's fill every frame, mirroring it in green.
		child.fillAmount = parent.fillAmount;
		
	}
}
