/*
 * Supplies smoothly varying pseudo-random values from fractal noise sampled along elapsed time.
 */
using UnityEngine;

public class SmoothRandom
{
	/// <summary>
	/// Created lazily on first use and shared by every caller.
	/// </summary>
	static FractalNoise s_Noise;

	public static Vector3 GetVector3 (float speed)
	{
		float x = Time.time * .01f * speed;
		// Each axis samples the same time at a different second coordinate, so the three
		// components vary independently.
		return new Vector3(
			Get().HybridMultifractal(x, 15.73f, 0.58f),
			Get().HybridMultifractal(x, 63.94f, 0.58f),
		    Get().HybridMultifractal(x, 0.2f, 0.58f));
	}
	
	public static float Get (float speed)
	{
		float x = Time.time * .01f * speed;
		// Scales time down a further hundredfold, so this value drifts much more slowly than
		// GetVector3's.
		return Get().HybridMultifractal(x * .01f, 15.7f , 0.65f);
	}
	
	static FractalNoise Get ()
	{
		if (s_Noise == null)
			s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
		return s_Noise;
	}
}
