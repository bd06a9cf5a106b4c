/*
 * On enable, moves the object to cameraTransform and remembers its own position. Each frame that
 * an "arrow(Clone)" exists, it eases back there, faces the arrow and clears
 * rotate.Instance.ifRotate; on disable it snaps back.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {

	public GameObject Target;

	public Transform cameraTransform;
	Vector3 pos;

	void OnEnable()
	{
		pos = transform.position;
		transform.position = cameraTransform.position;
	}

	void OnDisable()
	{
		transform.position = pos;
	}

	// Update is called once per frame
	void Update () {

		Target= GameObject.Find("arrow(Clone)");


		if (Target)
        {
            rotate.Instance.ifRotate = false;
			transform.position =  Vector3.Lerp(transform.position, pos, Time.deltaTime * 6);
			transform.LookAt(Target.transform);
		}

	}
}
