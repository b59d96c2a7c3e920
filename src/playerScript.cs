/*
 * Drives the player: keys move an invisible target within fixed bounds, a detached "blackHole"
 * child trails it, and the main camera trails the hole. Stars and the rival hole call AddGrowth,
 * and the rival calls SetDead when it is bigger. Growth above 50 is the win state, death shrinks
 * the hole away, and R reloads "space". OnGUI shows the counter, a fading objective and the end
 * messages.
 */
using UnityEngine;

public class playerScript : MonoBehaviour {

	[SerializeField]private float m_speed;
	[SerializeField]private float m_cameraSpeed;
	[SerializeField]private float m_objectiveFadeTime;
	private GameObject m_blackHole;
	[SerializeField]private float m_growth;
	private bool m_growing;
	private int m_starsAbsorbed;
	private GUIStyle[] m_style;
	private Color m_textColor;
	[SerializeField]private bool m_dead;
	
	void Start () {
		m_starsAbsorbed = 0;
		
		m_speed = 6.0f;
		// Camera speed is slightly below move speed so the view lags behind the hole.
		m_cameraSpeed = m_speed - 1.25f;
		m_growth = 1;
		
		m_blackHole = gameObject.transform.Find("blackHole").gameObject;
		// Detaching stops the hole from moving with the player transform, so Move can lerp it
		// separately.
		m_blackHole.transform.parent = null;
		
		m_style = new GUIStyle[2];
		for(int i = 0; i < m_style.Length; i++) {
			m_style[i] = new GUIStyle();
		}
		m_style[0].normal.textColor = Color.white;
		
		m_textColor = new Color(1, 1, 1, 1);
		// The objective text stays opaque for ten seconds, then starts to fade in OnGUI.
		m_objectiveFadeTime = Time.time + 10;
	}

	void Update () {
		// After Dead destroys the hole this test fails, and only the restart key is left.
		if(m_blackHole) {
			m_blackHole.transform.Rotate(new Vector3(0.0f,0.0f,24.0f * 60) * Time.deltaTime);
			if(!m_dead) {
				MoveInput();
				Move();
			
				if(m_growing) {
					m_blackHole.transform.localScale = Vector3.Lerp(m_blackHole.transform.localScale, new Vector3(m_growth,m_growth,m_growth), 3.0f * Time.deltaTime);
					if(m_blackHole.transform.localScale.x >= m_growth)
						m_growing = false;
				}
			
				// Growth starts at 1; ten stars plus the rival's 40 give 51, which passes this
				// test.
				if(m_growth > 50.0f && Input.GetKey(KeyCode.R)) {
					Application.LoadLevel("space");
				}	
			} else if(m_dead) {
				Dead();
				
				if(Input.GetKey(KeyCode.R)) {
					Application.LoadLevel("space");
				}	
			}
			
		} else if(Input.GetKey(KeyCode.R)) {
			Application.LoadLevel("space");
		}
	}
	
	void MoveInput() {
		if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)) {
			if(gameObject.transform.position.y < 40.0f)
				gameObject.transform.Translate(new Vector2(0, m_speed) * Time.deltaTime);
		}
		if(Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)) {
			if(gameObject.transform.position.y > -40.0f)
				gameObject.transform.Translate(new Vector2(0,-m_speed) * Time.deltaTime);
		}
		if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) {
			if(gameObject.transform.position.x > -64.0f)
				gameObject.transform.Translate(new Vector2(-m_speed,0) * Time.deltaTime);
		}
		if(Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) {
			if(gameObject.transform.position.x < 64.0f)
				gameObject.transform.Translate(new Vector2(m_speed,0) * Time.deltaTime);
		}
	}
	
	void Move() {
		// The Vector2 result sets z to 0, and the rate grows as AddGrowth raises m_speed.
		m_blackHole.transform.position = Vector2.Lerp(m_blackHole.transform.position, gameObject.transform.position, m_speed/1.6f * Time.deltaTime);
		Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(m_blackHole.transform.position.x, m_blackHole.transform.position.y, Camera.main.transform.position.z), m_cameraSpeed * Time.deltaTime);
	}
	
	int RandomGen(int min, int max) {
		return Random.Range(min, max);
	}
	float RandomGen(float min, float max) {
		return Random.Range(min, max);
	}
	
	public void AddGrowth(float growth) {
		// Only movement speed rises here; m_cameraSpeed keeps its Start value.
		m_speed++;
		m_starsAbsorbed++;
		m_growth += growth;
		m_growing = true;
	}
	
	public void SetDead(bool dead) {
		m_dead = dead;
	}
	
	void Dead() {
		// Shrinks one unit per second and destroys the hole once its x scale reaches zero.
		m_blackHole.transform.localScale += new Vector3(-1,-1,-1) * Time.deltaTime;
		
		if(m_blackHole.transform.localScale.x <= 0) {
			Destroy(m_blackHole);
		}
	}
	
	void OnGUI() {
		for(int i = 0; i < m_style.Length; i++) {
			// The font scales with screen area: 1920*1080*0.00006 ≈ 124.
			m_style[i].fontSize = (int)(Screen.height * Screen.width * 0.00006f);
		}
		
		m_style[1].normal.textColor = m_textColor;
		
		if(m_growth < 50) {
			GUI.Box(new Rect(16, 16, Screen.width * 0.28f, Screen.height * 0.07f), "Stars Absorbed: " + m_starsAbsorbed + " / 10", m_style[0]);
		}
		// Once alpha reaches zero this branch is skipped, so the death or win text can show.
		if(m_textColor.a > 0.0f && !m_dead) {
			if(Time.time > m_objectiveFadeTime) {
				m_textColor.a -= 0.5f * Time.deltaTime;
			}
				
			GUI.Box(new Rect(16, Screen.height - m_style[1].fontSize - 16, Screen.width * 0.28f, Screen.height * 0.07f), "Absorb ten stars to be bigger than the other black hole!", m_style[1]);
		} else if(m_dead) {
			GUI.Box(new Rect(16, Screen.height - m_style[0].fontSize - 16, Screen.width * 0.28f, Screen.height * 0.07f), "Press 'R' to restart", m_style[0]);
		} else if(m_growth > 50.0f) {
			float width = Screen.width * 0.28f;
			float height = Screen.height * 0.07f;
			
			GUI.Box(new Rect(Screen.width * 0.5f - width * 0.25f, Screen.height * 0.5f - height * 0.25f, width, height), "You win", m_style[0]);
			GUI.Box(new Rect(16, Screen.height - m_style[0].fontSize - 16, Screen.width * 0.28f, Screen.height * 0.07f), "Press 'R' to restart", m_style[0]);
		}
	}
}
