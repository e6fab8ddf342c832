using UnityEngine;


public class testeeee : MonoBehaviour {


	public float minimum = 10;
	public float maximum = 20;
	float progress;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Lerp clamps t to 0..1, so x always stays between minimum and maximum.
		progress += Time.deltaTime * 5;
		transform.position = new Vector3(Mathf.Lerp(minimum, maximum, progress),0, 0);
		print ("" + transform.position.x);
	
	}
}
