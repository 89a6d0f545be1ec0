// Stand-in for the CN Controls joystick: the tilt on each axis is set by whatever reads the touches.
using UnityEngine;

public class CNAbstractController : MonoBehaviour {
	public float Horizontal;
	public float Vertical;

	public float GetAxis (string axisName)
	{
		return axisName == "Horizontal" ? Horizontal : Vertical;
	}
}
