/*
 * Fade overlay: TransitStart snaps the image to origin and halts any fade. TransitEnd restarts the
 * timer, and Update then blends from origin to stop over transitTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 转场 UI 
/// </summary>
 class UI_Tranist: AUIBase
{
    [SerializeField]
    private float transitTime;

    [SerializeField]
    private Color origin;

    [SerializeField]
    private Color stop;



    private bool isFading;

    private float elapsedTime;

    private Image M_Image
    {
        get
        {
            return GetComponent<Image>();
        }
    }

    public UI_Tranist() { }


    internal override void Exit()
    {
    }

    internal override void Init(System.Action[] events)
    {
        
    }

    public void TransitStart()
    {
        isFading = false;
        elapsedTime = 0;
        M_Image.color = origin;
    }
    public void TransitEnd()
    {
        elapsedTime = 0;
        isFading = true;
    }

    private void Update()
    {
        if (isFading)
        {
            elapsedTime += Time.deltaTime;
            // Color.Lerp clamps its factor. With transitTime 0.5 the colour is halfway at 0.25 s,
            // and it lands exactly on stop when the last frame overshoots.
            M_Image.color = Color.Lerp(origin,stop, elapsedTime / transitTime);
            if (elapsedTime >= transitTime)
            {
                isFading = false;
            }
        }
    }






}
