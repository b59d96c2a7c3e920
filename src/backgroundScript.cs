/*
 * Fills a 2048x2048 texture with grayscale Perlin noise and makes it this object's main material
 * texture, recomputing every pixel each frame.
 */
using UnityEngine;

public class backgroundScript : MonoBehaviour {
	
	private int m_pixWidth;
	private int m_pixHeight;
	private float m_xOrg;
	private float m_yOrg;
	private float m_scale;
	
	private Texture2D m_noiseTexture;
	private Color[] m_pixels;
	
	// Use this for initialization
	void Start () {
		m_pixWidth = 2048;
		m_pixHeight = 2048;
		
		m_noiseTexture = new Texture2D( m_pixWidth, m_pixHeight );
		m_pixels = new Color[m_noiseTexture.width * m_noiseTexture.height];
		renderer.material.mainTexture = m_noiseTexture;
		m_xOrg = 1.2f;
		m_yOrg = .34f;
		m_scale = 11.0F;
	}
	
	// Update is called once per frame
	void Update () {
		CalculateNoise ();
	}
	
	void CalculateNoise() {
		for(int y = 0; y < m_noiseTexture.height; y++) {
			for(int x = 0; x < m_noiseTexture.width; x++) {
				// Dividing by width times scale maps the whole texture onto a small noise patch:
				// x=2048 gives (1.2+2048)/(2048*11) ≈ 0.091.
				float xCoord = (m_xOrg + x) / (m_noiseTexture.width * m_scale);
				float yCoord = (m_yOrg + y) / (m_noiseTexture.height * m_scale);
				
				float sample = Mathf.PerlinNoise( xCoord, yCoord );
				// Row-major index, matching the order SetPixels expects.
				m_pixels[y * m_noiseTexture.width + x] = new Color( sample, sample, sample );
			}
		}
		
		m_noiseTexture.SetPixels( m_pixels );
		// Apply uploads the pixels so the new values are shown.
		m_noiseTexture.Apply();
	}
}
