/*
 * Starts the logo canvas fade-out right away: Start calls SetFO, which sets the Animator bool "FO"
 * on logo_canvas and then destroys this object.
 */
using UnityEngine;

public class Title_main : MonoBehaviour {

    //黒画面から消えるギミック
    //入るときにコールしておく

    public GameObject logo_canvas;


    private float count;
    private bool fo;

	// Use this for initialization
	void Start () {
        SetFO();
	}

    /// <summary>
    /// Adds value per second to a until it reaches max, then calls SetFO. Once fo is set, it
    /// returns a unchanged.
    /// </summary>
    float Count(float a,float value,float max)
    {
        if (fo == true)
        {
            return a;
        }
        if (a >= max)
        {
            SetFO();
        }
        else
        {
            a += value * Time.deltaTime;
        }
        return a;
    }

    //消去
    void SetFO()
    {
        if (fo == true)
        {
            return;
        }
        fo = true;
        Animator logo_anim = logo_canvas.GetComponent<Animator>();
        logo_anim.SetBool("FO", fo);

        Destroy(this.gameObject);
    }
}
