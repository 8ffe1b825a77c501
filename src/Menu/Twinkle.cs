/*
 * Flashes a menu Image between a twinkle color and white for a set number of frames after
 * StartTwinkle. Afterwards it shows white when unselected, or a sine-pulsing, half-strength
 * twinkle color when selected.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Menu
{
    public class Twinkle : MonoBehaviour
    {
        private int Time;
        private int TwinkleTImeRemaining;
        public int TwinkleTIme = 20;
        public Color TwinkleColor = Color.black;
        private Color OriginColor = Color.white;
        private Image image;

        public bool MenuSelected{ get; set; }
        void Start()
        {
            image = GetComponent<Image>();
        }

        // Update is called once per frame
        void Update()
        {

            Time++;
            if(TwinkleTImeRemaining > 0)
            {
                // Colors switch only at remainders 0 and 2, so each color holds for two frames; a
                // countdown of 20 gives five flashes.
                if (TwinkleTImeRemaining % 4 == 0) image.color = TwinkleColor;
                else if ((TwinkleTImeRemaining%4 == 2)) image.color = OriginColor;
                TwinkleTImeRemaining--;
            }
            else if (!MenuSelected) image.color = OriginColor;
            //메뉴 부분
            else image.color = 0.5f * TwinkleColor + 0.25f * TwinkleColor * new Color(Mathf.Sin(Time / 5f), Mathf.Sin(Time / 5f), Mathf.Sin(Time / 5f), 1);
        }

        public void StartTwinkle()
        {
            // Calling this again mid-flash restarts the countdown.
            TwinkleTImeRemaining = TwinkleTIme;
        }
    }
}
