/*
 * Draws a list by reusing the first child BitControl as a row renderer, drawing it once per item
 * with that item's text. Items come from a fixed three-entry array, and each row sits in its own
 * nested group inside the list's group.
 */
using UnityEngine;

public class BitList : BitControl
{
    #region Game Objects///////////////////////////////////////////////////////////
    public override string GetTypeName()
    {
        return "List";
    }

    /// <summary>
    /// Returns the first child, in transform order, that has a BitControl component, or null when
    /// none has one.
    /// </summary>
    protected BitControl GetRenderer()
    {
        for (int i = 0, imax = transform.childCount; i < imax; ++i)
        {
            Transform childTr = transform.GetChild(i);
            BitControl bitControl = (BitControl)childTr.GetComponent(typeof(BitControl));
            if (bitControl != null)
            {
                return bitControl;
            }
        }
        return null;
    }
    #endregion

    #region Draw method///////////////////////////////////////////////////////////
    public override void DoDraw()
    {
        object[] TempS = { "orange", "apple", "lemon" };
        BitControl bitControl = GetRenderer();
        // Without a renderer nothing is drawn, not even the background.
        if (bitControl == null) return;

        Rect pos_group = Position;
        Rect pos_renderer = bitControl.Position;

        // contents는 배경. 지금 스타일을입힌다.
        if (Style != null)
        {
            GUI.BeginGroup(Position, Content, Style);
        }
        else
        {
            GUI.BeginGroup(Position, Content);
            GUI.Box(new Rect(0, 0, pos_group.width, pos_group.height), Content);
        }
        {
            for (int j = 0, jmax = TempS.Length; j < jmax; ++j)
            {
                // Rows stack by index: with a renderer height of 30, rows start at 0, 30 and 60.
                Rect pos_group2 = pos_renderer;
                // 리스트라면 개별 위치를 지정한다.
                pos_group2.y = j * pos_group2.height;

                // Coordinates inside the nested group are local, so the renderer draws at 0,0. Its
                // original Position is restored after the loop.
                bitControl.Position = new Rect(0, 0, pos_group2.width, pos_group2.height);
                GUI.BeginGroup(pos_group2);
                {
                    bitControl.Content.text = TempS[j].ToString();

                    // An unstyled, empty button covers each row to catch clicks.
                    if (GUI.Button(bitControl.Position, string.Empty, new GUIStyle()))
                    {
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("Bla");
                        }
                    }
                    bitControl.Draw();
                }
                GUI.EndGroup();
            }
        }
        GUI.EndGroup();
        bitControl.Position = pos_renderer;
    }
    public override void Init()
    {
        if (!IsInit)
        {

        }
        base.Init();
    }
    #endregion
}
