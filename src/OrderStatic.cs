/*
 * Orders sprite drawing by height: a lower y gives a higher sorting order.
 */
using UnityEngine;

public class OrderStatic : MonoBehaviour {

	void Start () {
		setOrderLayer ();
	
	}
	public int x;
	public bool _checkBonus;
	public void setOrderLayer(){
		float y;
		y = gameObject.transform.position.y;
		int z=250;
		// Order starts at 250 and drops one per 0.3 band, so y = -16.8 gets 249, plus x when
		// _checkBonus is set.
		for (float i = -17f; i <= 6f; i = i + 0.3f) {
			if (y > i - 0.3f && y < i) {
				if (_checkBonus) {
					gameObject.GetComponent<Renderer> ().sortingOrder = z+x;
				} else {
					gameObject.GetComponent<Renderer> ().sortingOrder = z;
				}
			}
			z--;
		}
	}
	
}
