// Stand-in for the vehicle asset's car controller: speed in km/h follows UIManager's race and brake
// within what the current gear allows, and the car moves along its heading.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
	public float speed;
	int currentGear;

	public void ShiftUp() { currentGear++; }

	public void ShiftDown() { currentGear--; }

	void Update()
	{
		// Each gear above the first allows 20 km/h more; braking is four times faster than the engine.
		float target = UIManager.brake ? 0 : UIManager.race * 20 * Mathf.Max(currentGear, 1);
		speed = Mathf.MoveTowards(speed, target, (UIManager.brake ? 40 : 10) * Time.deltaTime);
		transform.position += transform.forward * (speed / 3.6f * Time.deltaTime);
	}
}
