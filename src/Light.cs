/*
 * Flashes a lane highlight when that lane's key goes down: num 1 to 4 picks D, F, J or K, and a
 * press sets alpha to 0.7, which then falls by Speed per second. Once the material alpha reaches 0
 * the color stops updating, so only a new press brings it back.
 */
using UnityEngine;

public class Light : MonoBehaviour
{
    [SerializeField]
    int num;

    [SerializeField]
    float Speed = 3.0f;

    Renderer rend;
    float alfa;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        //Lightが見えなくなったら色の更新をしない
        if(!(rend.material.color.a <= 0))
        {
            rend.material.color = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, alfa);
        }
        
        if(num == 1 && Input.GetKeyDown(KeyCode.D))
        {
            colorChange();
        }
        if(num == 2 && Input.GetKeyDown(KeyCode.F))
        {
            colorChange();
        }
        if(num == 3 && Input.GetKeyDown(KeyCode.J))
        {
            colorChange();
        }
        if(num == 4 && Input.GetKeyDown(KeyCode.K))
        {
            colorChange();
        }
        // At the default Speed of 3 a flash fades from 0.7 to 0 in about 0.23 s.
        alfa -= Speed * Time.deltaTime;
    }

    void colorChange()
    {
        alfa = 0.7f;
        rend.material.color = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, alfa);
    }
}
