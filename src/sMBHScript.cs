/*
 * Moves a rival hole toward the player's "blackHole" at a fixed speed while spinning it. On
 * contact the larger one wins. If the rival is bigger the player is marked dead; otherwise the
 * rival shrinks away, gives the player 40 growth and destroys itself.
 */
using UnityEngine;

public class sMBHScript : MonoBehaviour {
	
	private GameObject m_blackHole;
	private GameObject m_player;
	private float m_speed;
	private GUIStyle m_style;
	[SerializeField]private bool m_dead;
	
	// Use this for initialization
	void Start () {
		m_style = new GUIStyle();
		m_style.normal.textColor = Color.white;
		
		m_speed = 4.4f;

		m_blackHole = GameObject.Find("blackHole");
		m_player = GameObject.Find("player");
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0.0f,0.0f,24.0f * 60) * Time.deltaTime);
		if(m_blackHole && m_player && !m_dead) {
			transform.position = Vector3.MoveTowards(transform.position, m_blackHole.transform.position, m_speed * Time.deltaTime);
			
			// Contact radius follows the rival's own scale; scale 3 means closer than 5.25 units.
			if(Vector3.Distance(m_blackHole.transform.position, transform.position) < transform.localScale.x * 1.75f) {
				if(transform.localScale.x > m_blackHole.transform.localScale.x) {
					m_player.GetComponent<playerScript>().SetDead(true);
				} else {
					m_dead = true;
				}
			}
		} else if(m_dead) {
			Dead();
		}	
	}
	
	void Dead() {
		// Shrinks one unit per second before paying out growth once.
		if(transform.localScale.x > 0.0f) {
			transform.localScale += new Vector3(-1,-1,-1) * Time.deltaTime;
		} else {
			m_player.GetComponent<playerScript>().AddGrowth(40);
			Destroy(gameObject);
		}
	}
}
