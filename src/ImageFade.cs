/*
 * Fades an Image's alpha in or out by a fixed step on each Update while keeping its colour. Start
 * caches the RGB, sets alpha to FadeInStartAlpha and begins a fade in. Update then moves alpha
 * toward the active end value and clamps it there. StartFadeIn and StartFadeOut each clear the
 * other flag, so only one fade runs at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageFade : MonoBehaviour {

    public float FadeInStartAlpha;
    public float FadeInEndAlpha = 0.5f;
    public float FadeInVelocity = 6f / 255f;
    bool FadeIn;

    public float FadeOutStartAlpha = 0.5f;
    public float FadeOutEndAlpha;
    public float FadeOutVelocity = 6f / 255f;
    bool FadeOut;

    private Image Img;
    private float R;
    private float G;
    private float B;
    private float A;

    // Use this for initialization
    void Start()
    {
        Img = transform.GetComponent<Image>();
        
        R = Img.color.r;
        G = Img.color.g;
        B = Img.color.b;

        A = FadeInStartAlpha;
        Img.color = new Color(R, G, B, A);

        this.StartFadeIn();
    }

    // Update is called once per frame
    void Update()
    {
        if (FadeIn)
        {
            A += FadeInVelocity;
            // With the defaults, going from 0 to 0.5 in steps of 6/255 takes 22 frames: after 21
            // steps alpha is about 0.494, and the 22nd step overshoots and is clamped.
            if (A >= FadeInEndAlpha)
            {
                FadeIn = false;
                A = FadeInEndAlpha;
            }
            Img.color = new Color(R, G, B, A);
        }
        else if (FadeOut)
        {
            A -= FadeOutVelocity;
            if (A <= FadeOutEndAlpha)
            {
                FadeOut = false;
                A = FadeOutEndAlpha;
            }
            Img.color = new Color(R, G, B, A);
        }
    }

    public void StartFadeIn()
    {
        FadeOut=false;
        FadeIn = true;
    }

    public void StartFadeOut()
    {
        FadeIn = false;
        FadeOut = true;
    }
}
