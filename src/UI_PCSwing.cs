/*
 * Swing plays sound 0 and spawns the hit effect 1.2 units above this object, parented to it, at
 * double scale and sorting order 16.
 */
using UnityEngine;

public class UI_PCSwing : SE_Inheritance {

    //振ったときにハリセンから呼ばれる関数

    public GameObject hit;

	void Start () {
		
	}
	
	void Update () {
		
	}

    void Swing()
    {
        PlaySE(0);
        GameObject h = Instantiate(hit, transform.position + new Vector3(0f, 1.2f, 0f), transform.rotation);
        h.transform.parent = this.transform;
        h.transform.localScale = new Vector3(2f, 2f, 2f);
        h.GetComponent<SpriteRenderer>().sortingOrder = 16;//エフェクト優先度上げ
    }

}
