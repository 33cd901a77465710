/*
 * Scrolling list of styled chat lines drawn with GUILayout. Add appends ChatListItem entries, and
 * DoDraw lays each one out as a label inside a scroll view sized to the control. On repaint it
 * sums the label heights so the view can follow new lines. A scroll position near the bottom is
 * pushed to the end, while one further up is left alone.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenmelix.Unity.Gui;
using MelbeTra;

//Do not directly instantiate this class, use BitControlFabric methods to create instance of this class.
public class BitTextOutputListBox: BitControl
{
    private float m_ChatViewTotalHeight = 0f;

    private Vector2 _scrollPosition = Vector2.zero;

    private List<ChatListItem> _items = new List<ChatListItem>();
		
    public BitTextOutputListBox()
    {
    }

    public List<ChatListItem> Items
    {
        get
        {
            return _items;
        }
    }

    public override void DoDraw()
    {
        if (this.Style != null)
        {
            GUILayout.BeginArea(Position, Content, Style);
        }
        else
        {
            GUILayout.BeginArea(Position, Content);
        }

        m_ChatViewTotalHeight = 0f;
        float lastHeight = 0f;

        _scrollPosition = GUILayout.BeginScrollView(_scrollPosition, GUILayout.Width(this.Size.Width), GUILayout.Height(this.Size.Height));

        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            ChatListItem item = Items[i];

            GUILayout.BeginHorizontal();

            // Falls back to a new label style. When the item has its own style, the width and
            // temporary font size are written into that style.
            GUIStyle csStyle = item.Style ?? new GUIStyle(GUI.skin.label);
            csStyle.fixedWidth = this.Size.Width - 18f;

            int iXSize = 12;
            iXSize = GlobalConfig.GetFontSize(csStyle);
            GlobalConfig.SetFontSize(csStyle, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(iXSize));
				
            GUILayout.Label(item.Value.ToString(), csStyle);

            GlobalConfig.SetFontSize(csStyle, iXSize);
					
            if (Event.current.type == EventType.Repaint)
            {
                Rect rect = GUILayoutUtility.GetLastRect();
                m_ChatViewTotalHeight += rect.height;
                lastHeight = rect.height;
            }
            GUILayout.EndHorizontal();
        }
				
				
        GUILayout.EndScrollView();
				
        if (Event.current.type == EventType.Repaint)
        {
            // Example: a total of 500 and a height of 200 give 305. Any scroll y of at least 305 -
            // 20 (last line) - 20 = 265 snaps to 325.
            int maxVisiableHeight = (int)m_ChatViewTotalHeight - (int)(this.Size.Height - 5f);
            if (_scrollPosition.y >= maxVisiableHeight - (int)lastHeight - 20)
            {
                _scrollPosition.y = maxVisiableHeight + 20;
            }
        }
        GUILayout.EndArea();
    }

    //only internal

    public void Add(string str, GUIStyle csStyle)
    {

        // A null style falls back to the list's own Style, which may also be null, in which case
        // DoDraw uses a label style.
        if (csStyle == null)
            csStyle = this.Style;

        ChatListItem item = new ChatListItem(str, csStyle);
        Items.Add(item);
    }

    public void ClearAllItems()
    {
        if (CSUtils.IsDebug())
            Debug.Log("ClearAllItems  asd ");
        Items.Clear();
    }

    private float GetContentHeight(ChatListItem item, GUIStyle style)
    {
        GUIContent content = new GUIContent(item.Value.ToString());

        return style.CalcSize(content).y;
    }

    public override void Init()
    {
        base.Init();
    }
}
