using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
	private Vector3 position;
	public float positionShakeSpeed = 0.1f;
	public Vector3 positionShakeRange = new Vector3(0.1f, 0.1f, 0.1f);

	// Use this for initialization
	void Start () {
		this.position = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {
		// Every physics step puts the camera back at the local position captured in Start.
		this.transform.localPosition = position;
    }
}	
