/*
 * Countdown screen: Init stores the finish action and drops the ready tween from the top of the
 * screen. When that ends, the go tween starts, and its end calls GoNext. Meanwhile a hand graphic
 * loops every frame.
 */
using UnityEngine;

class UI_Start : AUIBase
{ 
    [SerializeField]
    private BasicTween readly;
    [SerializeField]
    private BasicTween go;
    [SerializeField]
    private Transform hand;

    public UI_Start() { }

    private void Awake()
    {  
        readly.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, Screen.height);
    }
    internal override void Exit()
    {
    }

    internal override void Init(System.Action[] events)
    {
        onGoNext = events[0];
        ReadlyPlay();
    }

    void ReadlyPlay()
    { 
        go.gameObject.SetActive(false);
        readly.gameObject.SetActive(true);
        readly.from = new Vector3(0, Screen.height);
        readly.to = Vector3.zero;
        readly.OnFinshed = GoPlay;
        readly.Play();
      
    }
    void GoPlay()
    {
        readly.gameObject.SetActive(false);
        go.gameObject.SetActive(true);
        go.Stop();
        go.OnFinshed = GoNext;
        go.Play();


    }


    private void Update()
    {
        HandMove();
    }





    void HandMove()
    {
        // x = 180·sin(5t) and y = 95·cos(10t − π/2) = 95·sin(10t). Because y runs twice as fast,
        // the hand traces a figure-eight every 2π/5 ≈ 1.26 s.
        float time = Time.time * 5;

        float x = 180 * Mathf.Sin(time);
        float y = 95 * Mathf.Cos(time * 2 - Mathf.PI / 2);
            hand.localPosition =new Vector3(x,y,0);

    }


}
