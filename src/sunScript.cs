/*
 * Gives a sun one of four random light colors. Its light range drains while the player's hole is
 * within twice the hole's scale, and at 3.5 or less the sun grants 1 growth and destroys itself.
 */
using UnityEngine;

public class sunScript : MonoBehaviour {
	
	[SerializeField]private GameObject m_player;
	[SerializeField]private GameObject m_blackHole;
	
	// Use this for initialization
	void Start () {
		m_player = GameObject.Find("player");
		m_blackHole = GameObject.Find("blackHole");
		// The integer Random.Range excludes max, so this returns 0 to 3 and every case is
		// reachable.
		switch(RandomGen(0,4)) {
			case 0:
				light.color = new Color(1.0f,0.5f,0.0f);
				break;
			case 1:
				light.color = new Color(1.0f,0.8f,0.0f);
				break;
			case 2:
				light.color = new Color(0.6f,1.0f,0.0f);
				break;
			case 3:
				light.color = new Color(1.0f,0.3f,0.0f);
				break;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_blackHole) {
			if(Vector3.Distance(m_blackHole.transform.position, transform.position) < m_blackHole.transform.localScale.x * 2.0f) {
				light.range -= 1.0f * Time.deltaTime;
			}
		}
		if(m_player) {
			// A range of 5.5 needs two seconds in reach to drop to 3.5.
			if(light.range <= 3.5f) {
				m_player.GetComponent<playerScript>().AddGrowth(1);
				Destroy(gameObject);
			}
		}
	}
	int RandomGen(int min, int max) {
		return Random.Range(min, max);
	}
	float RandomGen(float min, float max) {
		return Random.Range(min, max);
	}
}
