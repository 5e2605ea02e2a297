/*
 * Fades a tutorial mask shader and cuts a rectangle into it around maskHelper. alpha grows by acc
 * per frame, not per second, and clamps to 0..0.5, so the default 1.5 reaches 0.5 on the first
 * Update; disappear sets acc negative to fade to 0 the same way.
 */
using UnityEngine;

public class TutorialsMaskController : MonoBehaviour
{
    public Transform maskHelper;
    public float alpha = 0.0f;
    public float acc = 1.5f;
    // Use this for initialization
	void Start () {
	    alpha = 0;
	    Update();
	}
	
	// Update is called once per frame
	void Update () {
	    alpha += acc;
        if(alpha>0.5f){
            alpha = 0.5f;
            acc=0;
        }
        if(alpha<0){
            alpha = 0;
            acc = 0;
        }
	    if(maskHelper!=null && this.GetComponent<Renderer>()!=null && maskHelper.gameObject.activeSelf)
	    {
            // The rectangle spans maskHelper's local position plus or minus half its scale:
            // position (0,0) and scale (2,1) give (-1,-0.5,1,0.5).
            var min = maskHelper.localPosition - new Vector3(maskHelper.localScale.x, maskHelper.localScale.y, 0) / 2;
            var max = maskHelper.localPosition + new Vector3(maskHelper.localScale.x, maskHelper.localScale.y, 0) / 2;
            GetComponent<Renderer>().material.SetVector("_Rect", new Vector4(min.x, min.y, max.x, max.y));
            GetComponent<Renderer>().material.SetFloat("_Alpha", alpha);
	    }
	    else{
	        GetComponent<Renderer>().material.SetVector("_Rect", new Vector4(0, 0, 0, 0));
	        GetComponent<Renderer>().material.SetFloat("_Alpha", alpha);
	    }
	}

    public void disappear()
    {
        acc = -1.5f;
    }
}
