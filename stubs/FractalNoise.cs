// Replacement for the FractalNoise class that SmoothRandom uses: hybrid multifractal noise.

/// Hybrid multifractal (Musgrave) over a 2D gradient noise of its own; deterministic and smooth.
public class FractalNoise
{
	float lacunarity, octaves;
	float[] weights;

	public FractalNoise(float H, float lacunarity, float octaves)
	{
		this.lacunarity = lacunarity;
		this.octaves = octaves;
		weights = new float[(int)octaves + 2];
		for (int i = 0; i < weights.Length; i++)
			weights[i] = (float)System.Math.Pow(lacunarity, -i * H);
	}

	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (Noise(x, y) + offset) * weights[0];
		float weight = result;
		int i = 1;
		for (; i < (int)octaves && weight > 0.001f; i++)
		{
			x *= lacunarity;
			y *= lacunarity;
			if (weight > 1)
				weight = 1;
			float signal = (Noise(x, y) + offset) * weights[i];
			result += weight * signal;
			weight *= signal;
		}
		// The fractional part of octaves adds a partial last octave.
		float rest = octaves - (int)octaves;
		if (rest > 0)
			result += rest * Noise(x * lacunarity, y * lacunarity) * weights[i];
		return result;
	}

	// Gradient noise: a pseudo-random unit gradient at each lattice corner, blended by a quintic fade.
	static float Noise(float x, float y)
	{
		int ix = (int)System.Math.Floor(x), iy = (int)System.Math.Floor(y);
		float fx = x - ix, fy = y - iy;
		float u = Fade(fx), v = Fade(fy);
		float a = Lerp(Grad(ix, iy, fx, fy), Grad(ix + 1, iy, fx - 1, fy), u);
		float b = Lerp(Grad(ix, iy + 1, fx, fy - 1), Grad(ix + 1, iy + 1, fx - 1, fy - 1), u);
		return Lerp(a, b, v);
	}

	static float Grad(int ix, int iy, float dx, float dy)
	{
		uint h = (uint)ix * 374761393u + (uint)iy * 668265263u;
		h = (h ^ (h >> 13)) * 1274126177u;
		double angle = (h ^ (h >> 16)) % 1024 * (System.Math.PI / 512);
		return (float)(System.Math.Cos(angle) * dx + System.Math.Sin(angle) * dy);
	}

	static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

	static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
}
