using UnityEngine;

/// <summary>
/// Accelerometer
/// <para> The device's sideways tilt, measured from the tilt that Reset took as level. </para>
/// </summary>
public class Accelerometer {
	static float s_fLevel;
	
	public static void Reset() { s_fLevel = Input.acceleration.x; }
	public static float GetTilt() { return Input.acceleration.x - s_fLevel; }
}
