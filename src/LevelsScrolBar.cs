/*
 * A horizontal level carousel. Start lays the items out 600 local units apart, centred on zero.
 * Each frame, a left-button drag moves this object along world x, clamped between min and max, and
 * items outside a band around world x = 0 shrink to 0.75 scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelsScrolBar : MonoBehaviour {
	public float min;
	public float max;
	public float value;
	
	float bigBorder;
	public Texture2D[] textures;
	public List<UITexture> current;
	private bool[] visibles;
	public float sense;
	float rSense;
	Vector3 lastMousePosition;
	
	void Start () {
		// A min of 0 is treated as unset and becomes -5. A max of 0 stays 0, so the default range
		// is -5 to 0 in world x.
		if(min == 0) {
			min = - 5f;
		}
		if(max == 0) {
			max = 0f;
		}
		// Uses the integer half of the count. With 5 items the start is -1200, which places them
		// at -1200, -600, 0, 600 and 1200.
		float startPosition = -(current.Count/2)*600;
		for(int i = 0; i < current.Count; i++){
			current[i].cachedTransform.localPosition = new Vector3(startPosition + i * 600, 0, 0);
		}
	}
	
	void Update () {
		// 0.002 is the UI root's scale; on a 1000-pixel-wide screen items within 0.4 of x = 0 stay
		// full size.
		bigBorder = ((float) Screen.width / 5) * 0.002f;	
		value = Input.GetAxis("Mouse ScrollWheel");
		// The scroll-wheel reading is overwritten here, so only dragging moves the strip.
		value = GetInput();
		visibles = new bool[current.Count];
		Scroll(value);
	}
	
	private float GetInput(){
		float toReturn = 0f;
		if(Input.GetMouseButtonDown(0)) {
			lastMousePosition = Input.mousePosition;
		}
		if(Input.GetMouseButton(0)) {
			Vector3 calculate = Input.mousePosition - lastMousePosition;
			// The drag is scaled by screen height. With sense 1 and a height of 1000, a 100-pixel
			// drag moves 0.1 world units.
			rSense = sense / Screen.height;
			toReturn = calculate.x * rSense;
			lastMousePosition = Input.mousePosition;
		}
		return toReturn;
	}
	private void Scroll(float value){
		Vector3 toBe = transform.position + new Vector3(value, 0f, 0f);
		toBe.x = Mathf.Clamp(toBe.x, min, max);
		transform.position = toBe;
		foreach(UITexture item in current){
			Resize(item);
		}
	}
	private void Resize(UITexture item){
		// An item exactly at x = 0 keeps its current scale, because neither branch runs.
		if(item.transform.position.x > 0){
			if(item.transform.position.x < bigBorder) {
				item.transform.localScale = Vector3.one;
			} else {	
				item.transform.localScale = Vector3.one * 0.75f;
			}
		} else if (item.transform.position.x < 0){
			if(item.transform.position.x > -bigBorder) {
				item.transform.localScale = Vector3.one;
			} else {	
				item.transform.localScale = Vector3.one * 0.75f;
			}
		}
	}
	private UITexture CreateItem(int num){
		UITexture toReturn = new GameObject().AddComponent<UITexture>();
		toReturn.mainTexture = textures[num];
		return toReturn;
	}
}
