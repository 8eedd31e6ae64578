// Stand-in for the vehicle asset's camera: it stands at one of its views and looks at the target;
// the Camera button (UIManager.cameraPressed) takes it to the next view.
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
	public Transform target;
	public Transform[] cameraSwitchView = new Transform[3];
	int view;

	void Update()
	{
		if (UIManager.cameraPressed)
		{
			view = (view + 1) % cameraSwitchView.Length;
			UIManager.cameraPressed = false;
		}
		transform.position = cameraSwitchView[view].position;
		transform.LookAt(target);
	}
}
