/*
 * Positions a tooltip window, reached through the BitForm component's SingleWindow, in one of
 * three ways: following the mouse or last touch each frame, at a fixed point, or relative to a
 * source point. Every placement path ends in CheckLocation. CheckLocation adds the stored offsets,
 * pulls the window back inside the screen, and flips it to the left of or above the pointer when
 * it would overflow.
 */
using UnityEngine;
using LanvoTra;
using Zenmelix.Unity.Gui;


public class CSToolTipController : MonoBehaviour
{
    //ToolTip의 위치를 고정시키는지 여부.

    public bool IsFixedPosition = false;

    /// <summary>
    /// Offsets that CheckLocation adds to the window location; InitOffSet and Init store them
    /// scaled by MainScreenController.
    /// </summary>
    protected float m_xOffset = 10;
    protected float m_yOffset = 10;


    // Update is called once per frame
    void Update()
    {
        // Unless the position is fixed, the window is moved every frame, and only while a BitForm
        // is attached.
        if (IsFixedPosition == false)
        {
            BitForm b = (BitForm)gameObject.GetComponent(typeof(BitForm));

            if (b != null)
            {
                InitByMousePosition();
            }
        }
    }

    public virtual void InitByStaticPosition(float xOffset, float yOffset)
    {
        BitForm b = (BitForm)gameObject.GetComponent(typeof(BitForm));
        BitWindow win = b.SingleWindow;

        // Zeroing the offsets keeps CheckLocation from shifting the given point, so it only clamps
        // it to the screen.
        m_xOffset = 0;
        m_yOffset = 0;

		win.ForceSetPosition(xOffset, yOffset);

        CheckLocation();
    }

    public void InitOffSet(float xOffset, float yOffset)
    {
        m_xOffset = MainScreenController.GetXLength(xOffset);
        m_yOffset = MainScreenController.GetYLength(yOffset);
    }

    public virtual void InitByMousePosition()
    {

        BitForm b = (BitForm)gameObject.GetComponent(typeof(BitForm));
        BitWindow win = b.SingleWindow;
        if (GlobalConfig.IsSmartPhone() )
        {
            Vector2 mousePos = CSCameraManager.Instance.GetLastTouchPosition();

            float nXPos = mousePos.x + MainScreenController.GetXLength(40);
            float nYPos = mousePos.y + MainScreenController.GetYLength(20);

            // Input and touch positions count y from the bottom, so subtracting from Screen.height
            // gives the window a y measured from the top.
            win.ForceSetPosition(nXPos, Screen.height-nYPos);


            CheckLocation();
        }
        else
        {
            float nXPos = Input.mousePosition.x + MainScreenController.GetXLength(10);
            float nYPos = Input.mousePosition.y + MainScreenController.GetYLength(40);

            win.ForceSetPosition(nXPos, Screen.height - nYPos);


            CheckLocation();

        }
    }

    public virtual void Init(float xOffset, float yOffset,Point SrcPosition)
    {
        m_xOffset = MainScreenController.GetXLength(xOffset);
        m_yOffset = MainScreenController.GetYLength(yOffset);

        BitForm b = (BitForm)gameObject.GetComponent(typeof(BitForm));
        BitWindow win = b.SingleWindow;
        float resultXPos, resultYPos;
        MainScreenController.Instance.CalculationSizeByViewRect(SrcPosition.X+xOffset, SrcPosition.Y+yOffset, out resultXPos, out resultYPos);
        
        win.Set_Location(resultXPos, resultYPos);

        CheckLocation();
    }

    public virtual void CheckLocation()
    {
        BitForm b = (BitForm)gameObject.GetComponent(typeof(BitForm));
        BitWindow win = b.SingleWindow;


        float nWidth = win.Size.Width;
        // The height used for the bottom-edge check adds a scaled 30-unit margin below the window.
        float nHeight = win.Size.Height + MainScreenController.GetYLength(30);



        float nXPos = win.Location.X + m_xOffset;
        float nYPos = win.Location.Y + m_yOffset;


        if (nXPos <= 0) //x값 보정
        {
            nXPos = 0;
 
        }
        else if (!MainScreenController.Instance.IsWidthLineInRightScreen(nXPos, nWidth))
        {
            if (GlobalConfig.IsSmartPhone())
            {
                // On phones nYVal holds the x coordinate of the first touch while it is moving,
                // and otherwise the last recorded touch position.
                float nYVal = 0;
                if (Input.touchCount > 0
                    && Input.GetTouch(0).phase == TouchPhase.Moved)
                    nYVal = Input.GetTouch(0).position.x;
                else
                    nYVal = CSCameraManager.Instance.GetLastTouchPosition().x;

                float nTempPos = nYVal - MainScreenController.GetXLength(20);
                nXPos = nTempPos - (nWidth + MainScreenController.GetXLength(m_xOffset));
            }
            else
            {
                nXPos -= nWidth + MainScreenController.GetXLength(m_xOffset) + MainScreenController.GetXLength(10);
            }
            // Whichever branch ran, the flipped x is kept at 30 or more.
            nXPos = Mathf.Max(30, nXPos);

        }


        if (nYPos <= 0)
        {
			// A y at or above the top edge is replaced by 20, not 0.
			nYPos = 20;
        }
        else if ((win.Location.Y + nHeight) >= MainScreenController.CurScreen_Height)
        {
            if (GlobalConfig.IsSmartPhone())
            {
                nYPos = Screen.height - (nHeight + MainScreenController.GetYLength(m_yOffset) + MainScreenController.GetYLength(40));
            }
            else
            {
                nYPos -= nHeight + MainScreenController.GetYLength(m_yOffset) - MainScreenController.GetYLength(40);
            }

            // After moving the window up, y is kept at 10 or more.
            nYPos = Mathf.Max(10, nYPos);
        }

        win.ForceSetPosition(nXPos, nYPos);
    }

}
