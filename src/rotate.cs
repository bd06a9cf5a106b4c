using UnityEngine;

/// <summary>
/// Turns its object about the vertical axis while ifRotate is set. LookAtCamera stops it while a
/// thrown spinner flies and GeneralScript starts it again when a hit is scored.
/// </summary>
public class rotate : MonoBehaviour {

	private static rotate _instance;

	/// <summary>
	/// Like Shop.Instance, this returns null when no rotate exists in the scene.
	/// </summary>
	public static rotate Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<rotate>();
			}
			return _instance;
		}
	}

	public bool ifRotate = true;
	// Degrees per second.
	public float speed = 30;

	// Update is called once per frame
	void Update () {
		if (ifRotate)
		{
			transform.Rotate(0, speed * Time.deltaTime, 0);
		}
	}
}
