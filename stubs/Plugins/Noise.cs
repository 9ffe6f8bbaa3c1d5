// Stand-in for the Perlin / FractalNoise helpers: 2D gradient noise and a hybrid multifractal sum of it.
using System;

public class Perlin
{
	readonly int[] perm = new int[512];

	public Perlin()
	{
		var rng = new Random(0);
		var p = new int[256];
		for (int i = 0; i < 256; i++) p[i] = i;
		for (int i = 255; i > 0; i--) { int j = rng.Next(i + 1); int t = p[i]; p[i] = p[j]; p[j] = t; }
		for (int i = 0; i < 512; i++) perm[i] = p[i & 255];
	}

	static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }
	static float Grad(int h, float x, float y)
	{
		switch (h & 7)
		{
			case 0: return x + y; case 1: return x - y; case 2: return -x + y; case 3: return -x - y;
			case 4: return x; case 5: return -x; case 6: return y; default: return -y;
		}
	}

	/// <summary>Gradient noise in about [-1, 1], 0 at whole coordinates.</summary>
	public float Noise(float x, float y)
	{
		int xi = (int)Math.Floor(x) & 255, yi = (int)Math.Floor(y) & 255;
		float xf = x - (float)Math.Floor(x), yf = y - (float)Math.Floor(y);
		float u = Fade(xf), v = Fade(yf);
		int a = perm[xi] + yi, b = perm[xi + 1] + yi;
		float x1 = Lerp(Grad(perm[a], xf, yf), Grad(perm[b], xf - 1, yf), u);
		float x2 = Lerp(Grad(perm[a + 1], xf, yf - 1), Grad(perm[b + 1], xf - 1, yf - 1), u);
		return Lerp(x1, x2, v);
	}
	static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
}

public class FractalNoise
{
	readonly Perlin noise = new Perlin();
	readonly float lacunarity, octaves;
	readonly float[] exponents;

	public FractalNoise(float h, float lacunarity, float octaves)
	{
		this.lacunarity = lacunarity;
		this.octaves = octaves;
		exponents = new float[(int)octaves + 1];
		for (int i = 0; i < exponents.Length; i++) exponents[i] = (float)Math.Pow(lacunarity, -i * h);
	}

	/// <summary>Octaves of noise, each weighted by the running product of the ones before it.</summary>
	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (noise.Noise(x, y) + offset) * exponents[0];
		float weight = result;
		x *= lacunarity; y *= lacunarity;
		int i = 1;
		for (; i < (int)octaves; i++)
		{
			if (weight > 1f) weight = 1f;
			float signal = (noise.Noise(x, y) + offset) * exponents[i];
			result += weight * signal;
			weight *= signal;
			x *= lacunarity; y *= lacunarity;
		}
		float remainder = octaves - (int)octaves;
		if (remainder > 0) result += remainder * noise.Noise(x, y) * exponents[i];
		return result;
	}
}
