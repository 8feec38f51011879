/*
 * Returns its object to the pool after time seconds, through FxManager when fx is set and
 * UIControl otherwise.
 */
using UnityEngine;

public class WaitDespawn : MonoBehaviour {
	public bool parentnull=false;

	public bool fx=false;

	public float time; 

	private float timecounting=0;

	void Start () {
	
	}
	
	void Update () {
		timecounting += Time.deltaTime;
		if(timecounting>=time){
			if(fx){
				FxManager.GetInstance ().Despawn (transform);
			}else{
				UIControl.GetInstance ().Despawn (transform);
			}
			// Resets the timer so a reused object counts again from zero.
			timecounting=0;
		}
	}
}
