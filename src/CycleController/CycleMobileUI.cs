/*
 * Turns a UI element's press and release into an input that rises toward 1 while held and falls to
 * 0 when released, at Sensitivity per second. With the default of 5, a full ramp takes 0.2
 * seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CycleController
{
    public class CycleMobileUI: MonoBehaviour , IPointerDownHandler , IPointerUpHandler
    {
        [HideInInspector]
        public bool isPressed;
        [HideInInspector]
        public float input;

        public float Sensitivity =5;

        public void OnPointerDown(PointerEventData eventData)
        {
            isPressed = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isPressed = false;
        }

        private void Update()
        {
            if(isPressed)
                input+=Time.deltaTime * Sensitivity;
            else
                input-=Time.deltaTime * Sensitivity;

            if (input > 1)
                input = 1;
             if (input <0 )
                 input = 0;
        }
    }
}
