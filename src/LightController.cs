/*
 * Tweens this object's Light colour with iTween: ColorTo sets up the tween, and iTween calls the
 * two handlers by name with each intermediate colour and then the final one.
 */
using UnityEngine;
using System.Collections;

public class LightController : MonoBehaviour {

    public void  ColorTo ( Hashtable hash  ){
	    Light thislight = (Light)gameObject.GetComponent(typeof(Light));
	    if(thislight != null){
	    // The caller's Hashtable is changed in place, and Hashtable.Add throws if any of these
	    // keys is already present.
	    hash.Add("from",thislight.color);
	    hash.Add("onupdate", "OnUpdateColorValue");
	    hash.Add("oncomplete", "OnCompleteColorValue");
	    // The target colour is what gets passed on completion, so the light ends at the requested
	    // colour.
	    hash.Add("oncompleteparams", hash["to"]);
	    hash.Add("oncompletetarget", gameObject);
    	iTween.ValueTo (gameObject,hash);
        }
	}

	/// <summary>
	/// If there is no Light, the update is skipped.
	/// </summary>
	public void  OnUpdateColorValue ( Color  curvalue  ){
	    Light thislight = (Light)gameObject.GetComponent(typeof(Light));
	    if(thislight != null){
        	thislight.color = curvalue;
        }
	}

	public void  OnCompleteColorValue ( Color  curvalue  ){
		 Light thislight = (Light)gameObject.GetComponent(typeof(Light));
	    if(thislight != null){
        	thislight.color = curvalue;
        }
	}
}
