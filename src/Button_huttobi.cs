/*
 * On a 2D trigger contact, turns off its BoxCollider2D so this trigger stops firing, then plays
 * sound 0, shakes the main camera, spawns the hit effect here and fires the "swing" animation on
 * obj.
 */
using UnityEngine;

public class Button_huttobi : SE_Inheritance {

    public GameObject obj;
    public GameObject hit;

    CameraShake cs;
	// Use this for initialization
	void Start () {
        cs = GameObject.Find("Main Camera").GetComponent<CameraShake>();
	}

    //触ったとき
    void OnTriggerEnter2D(Collider2D col)
    {
        BoxCollider2D box = GetComponent<BoxCollider2D>();

        box.enabled = false;
        PlaySE(0);
        cs.ShakeStart(0.1f, 0.3f, 1f);

        Instantiate(hit, this.transform.position, this.transform.rotation);

        //アニメーション再生
        Animator anim = obj.GetComponent<Animator>();
        anim.SetTrigger("swing");
       
    }
}
