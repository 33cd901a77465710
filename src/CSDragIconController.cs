/*
 * Moves the drag-icon window to the pointer: on smartphones it follows the first touch, and only
 * while a touch exists; otherwise it follows the mouse. It then runs the inherited CheckLocation.
 */
using LanvoTra;
using MelbeTra;
using UnityEngine;

public class CSDragIconController : CSToolTipController
{
    public CSDragIconController()
    {
    }

    public override void InitByMousePosition()
    {
        BitForm formType = (BitForm)gameObject.GetComponent(typeof(BitForm));
        BitWindow window = formType.SingleWindow;

        if( GlobalConfig.IsSmartPhone() )
        {
            if( Input.touchCount > 0 )
            {
                float posX = Input.GetTouch(0).position.x;
                float posY = Input.GetTouch(0).position.y;

                // Screen input has its origin at the bottom left, so y is flipped for the window
                // position.
                window.ForceSetPosition(posX, Screen.height - posY);
                this.CheckLocation();
            }
        }
        else
        {
            float posX = Input.mousePosition.x;
            float posY = Input.mousePosition.y;

            window.ForceSetPosition(posX, Screen.height - posY);
            this.CheckLocation();
        }
    }
}
